/*
 * Adds one word to a book in Form1's static book list. The constructor records the word and the
 * book index. addWord either finds the word already present or looks up its meaning through
 * Word.getMean and appends a new Word. Each of its three paths sets result and done and increments
 * Form1.doneTaskCount exactly once.
 */
using System;

namespace SimpleDictation
{
    class AddWordTask
    {

        private string _name;
        private int _bookIndex;
        private bool _result;
        private bool _done;

        public string name{
            get
            {
                return _name;
            }
            set
            {
                this._name = value;
            }
        }

        private int bookIndex
        {
            get
            {
                return this._bookIndex;
            }
            set
            {
                this._bookIndex = value;
            }
        }

        public bool result
        {
            get
            {
                return _result;
            }
            set
            {
                this._result = value;
            }
        }
        public bool done
        {
            get
            {
                return this._done;
            }
            set
            {
                this._done = value;
            }
        }

        public AddWordTask(string name,int bookIndex)
        {
            // Only carriage returns are stripped from the name; a '\n' in it is kept.
            this.name = name.Replace("\r", "");
            this.bookIndex = bookIndex;
        }

        public void addWord()
        {
            // A word already in the book counts as success. The task finishes without a lookup and
            // without adding a duplicate.
            if (Form1.wordExist(name, bookIndex))
            {
                result = true;
                done = true;
                Form1.doneTaskCount += 1;
                return;
            }


            string mean = Word.getMean(name);
            // An empty meaning is treated as a failed lookup: result is false and the book is left
            // unchanged.
            if (mean.Length == 0)
            {
                result = false;
                done = true;
                Form1.doneTaskCount += 1;
            }
            else//add mean to file
            {
                Word w = new Word();
                w.name = name;
                w.mean = mean;
                // bookIndex must be a valid index into Form1.books, or this line throws before the
                // task is marked done.
                Form1.books[bookIndex].words.Add(w);
                Form1.doneTaskCount += 1;
                result = true;
                done = true;
            }


        }

    }
}
