/*
 * Checks Book's file-backed operations in a fresh temporary root per test instance. Books are
 * books\<name>.sdb JSON files holding a name and a words array, and the tests write such files by
 * hand to mix prepared content with Book's own calls.
 */
using System;
using System.IO;
using Xunit;

namespace SimpleDictation.Tests
{
    public class BookTests : IDisposable
    {
        private string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public void Dispose()
        {
            // Guarded because a test can finish without anything creating the root.
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void listingReadsEveryBookAndCleansWordNames()
        {
            // A root with no books folder lists as empty instead of failing.
            Assert.Empty(Book.getAllBooks(root));
            Assert.True(Book.creatBook("first", root));
            // The word name ends in \r\n so the listing can be checked for trimming it to "cat".
            File.WriteAllText(root + "\\books\\second.sdb", "{\"name\":\"second\",\"words\":[{\"name\":\"cat\\r\\n\",\"mean\":\"n.\"}]}");
            var books = Book.getAllBooks(root);
            Assert.Equal(2, books.Count);
            Assert.Equal("cat", books.Find(b => b.name == "second").words[0].name);
        }

        [Fact]
        public void createMakesAnEmptyBookOnlyOnce()
        {
            Assert.True(Book.creatBook("mine", root));
            File.WriteAllText(root + "\\books\\mine.sdb", "{\"name\":\"mine\",\"words\":[{\"name\":\"cat\",\"mean\":\"n.\"}]}");
            // A second create of an existing name returns false and leaves the file's contents
            // alone, as the single word shows.
            Assert.False(Book.creatBook("mine", root));
            Assert.Single(Book.getBook("mine", root).words);
            Assert.True(Book.creatBook("other", root));
            Book b = Book.getBook("other", root);
            Assert.Equal("other", b.name);
            Assert.Empty(b.words);
        }

        [Fact]
        public void renameChangesFileAndInnerName()
        {
            Assert.False(Book.renameBook("none", "new", root));
            Book.creatBook("old", root);
            Assert.True(Book.renameBook("old", "new", root));
            Assert.Null(Book.getBook("old", root));
            Assert.Equal("new", Book.getBook("new", root).name);
            Book.creatBook("other", root);
            // Renaming onto an existing name or a name containing a backslash fails, and the book
            // keeps its old name.
            Assert.False(Book.renameBook("new", "other", root));
            Assert.False(Book.renameBook("new", "a\\b", root));
            Assert.Equal("new", Book.getBook("new", root).name);
        }

        [Fact]
        public void deleteRemovesTheBookFromTheListing()
        {
            Book.creatBook("gone", root);
            Assert.True(Book.deleteBook("gone", root));
            Assert.Empty(Book.getAllBooks(root));
        }
    }
}
