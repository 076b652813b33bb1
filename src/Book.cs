/*
 * Keeps each book as a UTF-8 JSON file named "<name>.sdb" under rootPath\books, mapped to the
 * words and name properties with Newtonsoft.Json. getBook loads one book by name and getAllBooks
 * loads every file in the folder. creatBook writes a new file from a resource template, deleteBook
 * removes a file, and renameBook moves the file and then rewrites it with the new name. Create,
 * delete and rename report failure by returning false rather than throwing. getBook returns null
 * when the file is absent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Newtonsoft.Json;
namespace SimpleDictation
{
    public class Book
    {
        private List<Word> _words;
        private string _name;
        public List<Word> words
        {
            get
            {
                return this._words;
            }
            set
            {
                this._words = value;
            }
        }
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
        public static Book getBook(string name, string rootPath)
        {
            // The path is built by plain string concatenation, so a name containing path
            // separators leads outside the books folder.
            string filePath = rootPath+"\\books\\" + name + ".sdb";
            if (File.Exists(filePath))
            {
                string json=File.ReadAllText(filePath, Encoding.UTF8);
                return JsonConvert.DeserializeObject<Book>(json);
            }
            return null;
        }
        /// <summary>
        /// Every file in the books folder is parsed as a book, whatever its extension. A missing
        /// folder gives an empty list rather than null.
        /// </summary>
        public static List<Book> getAllBooks(string rootPath)
        {
            string booksDir = rootPath + @"\books";
            if (Directory.Exists(booksDir))
            {
                List<Book> bs = new List<Book>();
                DirectoryInfo directory = new DirectoryInfo(booksDir);
                foreach (FileInfo finfo in directory.GetFiles())
                {
                    string json = File.ReadAllText(finfo.FullName, Encoding.UTF8);
                    Book b = JsonConvert.DeserializeObject<Book>(json);
                    //remove the '\n' and '\r' in the string of book's word's name property
                    foreach (var word in b.words)
                    {
                        // Both line-break characters are removed, so a name saved as "apple\r\n"
                        // comes back as "apple".
                        word.name = word.name.Replace("\n", "");
                        word.name = word.name.Replace("\r", "");
                    }


                    bs.Add(b);
                }
                return bs;
            }

            return new List<Book>();

        }


        public string toJsonText()
        {
            // Only the public properties, words and name, end up in the JSON. This mirrors what
            // the deserializers read back.
            return JsonConvert.SerializeObject(this);
        }
        public static bool creatBook(string name, string rootPath)
        {
            string booksDir = rootPath + @"\books";
            // The books folder is created on first use, so creating a book works on a fresh
            // rootPath.
            if(!Directory.Exists(booksDir))//if dir fo books not exist
            {
                try
                {
                    Directory.CreateDirectory(booksDir);
                }
                catch(Exception)
                {
                    
                    return false;
                }
            }

            string fileFullName = rootPath + "\\books\\" + name + ".sdb";
            // An existing book of the same name is never overwritten; the call reports false
            // instead.
            if (File.Exists(fileFullName))
            {
                
                return false;
            }
            try
            {
                // Every occurrence of "tobefilledin" in the resource template is replaced by the
                // book name before the file is written.
                File.WriteAllText(fileFullName, Properties.Resources.bookInitText.Replace("tobefilledin", name), Encoding.UTF8);
                return true;
            }
            catch (Exception)
            {
                
                return false;
            }
        }

        public static bool deleteBook(string name, string rootPath)
        {
            try
            {
                // File.Delete does not throw for a missing file, so deleting an absent book still
                // returns true as long as the books folder exists.
                File.Delete(rootPath + "\\books\\" + name + ".sdb");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool renameBook(string oldName, string newName, string rootPath)
        {
            string fileFullName = rootPath + "\\books\\" + oldName + ".sdb";
            string fileFullNewName = rootPath + "\\books\\" + newName + ".sdb";
            if (File.Exists(fileFullName))
            {
                // The book is read before the move so that its stored name can be changed. That
                // name is then written back into the moved file.
                Book b = Book.getBook(oldName, rootPath);
                b.name = newName;
                try
                {
                    // The file is moved before the new name is written into it, so a bad or taken
                    // new name fails the move and neither book is lost.
                    File.Move(fileFullName, fileFullNewName);
                    File.WriteAllText(fileFullNewName, b.toJsonText()); 
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }
    }
}
