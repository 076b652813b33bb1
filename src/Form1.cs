/*
 * Builds a WinForms window for managing word books: a book list, the selected book's words, a name
 * box with Create, Rename, Delete and Add buttons, and a multi-line box of words to add. Book
 * operations call Book's static methods against the startup folder, and every outcome reloads the
 * shared static books list and redraws both lists. Adding words runs one AddWordTask per non-empty
 * line on a single background thread, while a UI timer polls the static doneTaskCount. Once every
 * task has counted in, the timer saves the book back to its .sdb file and lists the names that
 * failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SimpleDictation
{
    public class Form1 : Form
    {
        /// <summary>
        /// Public and static, so code outside the form, such as the tests, sets and reads it; its
        /// order matches bookList's items because loadBooks fills both from the same loop.
        /// </summary>
        public static List<Book> books;
        /// <summary>
        /// Progress counter that timerTick compares with tasks.Count; the tests expect one
        /// increment per finished addWord call.
        /// </summary>
        public static int doneTaskCount;

        private string rootPath = Application.StartupPath;
        private ListBox bookList = new ListBox();
        private ListBox wordList = new ListBox();
        private TextBox nameBox = new TextBox();
        private TextBox wordsBox = new TextBox();
        private Label progress = new Label();
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private List<AddWordTask> tasks;
        /// <summary>
        /// Captured when Add is pressed, so the save in timerTick targets that book even if the
        /// selection changes meanwhile.
        /// </summary>
        private Book addingBook;

        /// <summary>
        /// Compares names with exact, case-sensitive equality, and throws if bookIndex is outside
        /// books.
        /// </summary>
        public static bool wordExist(string name, int bookIndex)
        {
            return books[bookIndex].words.Exists(w => w.name == name);
        }

        public Form1()
        {
            Text = "SimpleDictation";
            Width = 700;
            Height = 450;
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Top;
            panel.AutoSize = true;
            panel.Controls.Add(nameBox);
            addButton(panel, "Create", (s, e) => done(Book.creatBook(nameBox.Text, rootPath), "Could not create the book."));
            // With no selection Rename counts as a failure and shows its message.
            addButton(panel, "Rename", (s, e) => done(bookList.SelectedIndex >= 0 && Book.renameBook(books[bookList.SelectedIndex].name, nameBox.Text, rootPath), "Could not rename the book."));
            // With no selection the || short-circuits to true, so Delete shows no message and only
            // reloads.
            addButton(panel, "Delete", (s, e) => done(bookList.SelectedIndex < 0 || Book.deleteBook(books[bookList.SelectedIndex].name, rootPath), "Could not delete the book."));
            addButton(panel, "Add", addWords);
            panel.Controls.Add(progress);
            wordsBox.Multiline = true;
            wordsBox.Dock = DockStyle.Right;
            bookList.Dock = DockStyle.Left;
            wordList.Dock = DockStyle.Fill;
            bookList.SelectedIndexChanged += (s, e) => showWords();
            // wordList is added first so that, with WinForms docking in reverse z-order, it fills
            // only the space left by the panel and the two side controls.
            Controls.Add(wordList);
            Controls.Add(wordsBox);
            Controls.Add(bookList);
            Controls.Add(panel);
            timer.Tick += timerTick;
            loadBooks();
        }

        private void addButton(FlowLayoutPanel panel, string text, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.Click += click;
            panel.Controls.Add(b);
        }

        private void done(bool ok, string message)
        {
            if (!ok)
            {
                MessageBox.Show(message);
            }
            loadBooks();
        }

        /// <summary>
        /// Clearing the items resets the selection to -1, so after any Create, Rename or Delete no
        /// book is selected and showWords empties the word list.
        /// </summary>
        private void loadBooks()
        {
            books = Book.getAllBooks(rootPath);
            bookList.Items.Clear();
            foreach (Book b in books)
            {
                bookList.Items.Add(b.name);
            }
            showWords();
        }

        private void showWords()
        {
            wordList.Items.Clear();
            if (bookList.SelectedIndex >= 0)
            {
                foreach (Word w in books[bookList.SelectedIndex].words)
                {
                    wordList.Items.Add(w.name + "    " + w.mean);
                }
            }
        }

        private void addWords(object sender, EventArgs e)
        {
            int index = bookList.SelectedIndex;
            // Ignored without a selected book or while an earlier add is still being polled.
            if (index < 0 || timer.Enabled)
            {
                return;
            }
            doneTaskCount = 0;
            tasks = new List<AddWordTask>();
            foreach (string line in wordsBox.Lines)
            {
                // Only empty lines are skipped; a line of spaces still becomes a task.
                if (line.Length > 0)
                {
                    tasks.Add(new AddWordTask(line, index));
                }
            }
            addingBook = books[index];
            // The tasks run one after another on this one thread, not in parallel.
            new Thread(() => tasks.ForEach(t => t.addWord())).Start();
            timer.Start();
        }

        private void timerTick(object sender, EventArgs e)
        {
            // Shows, for example, "2/5" while two of five lines are done; with no lines at all the
            // count is 0/0 and the first tick saves the unchanged book.
            progress.Text = doneTaskCount + "/" + tasks.Count;
            if (doneTaskCount < tasks.Count)
            {
                return;
            }
            timer.Stop();
            // For a book named b this writes books\b.sdb under the startup folder.
            File.WriteAllText(rootPath + "\\books\\" + addingBook.name + ".sdb", addingBook.toJsonText(), Encoding.UTF8);
            showWords();
            List<string> failed = tasks.FindAll(t => !t.result).ConvertAll(t => t.name);
            if (failed.Count > 0)
            {
                MessageBox.Show("Not found: " + string.Join(", ", failed));
            }
        }
    }
}
