using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace SimpleDictation.Tests
{
    public class AddWordTaskTests : IDisposable
    {
        private string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private Process dictionary;

        public AddWordTaskTests()
        {
            dictionary = Process.Start("python3", Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath) + "/../../../../stubs/dictionary.py");
            // Up to 50 tries 100 ms apart, about five seconds; if the port never opens the loop
            // just ends and the test runs anyway.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", 8765).Close();
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            dictionary.Kill();
            Directory.Delete(root, true);
        }

        [Fact]
        public void addsKnownWordsOnceAndReportsUnknownOnes()
        {
            Directory.CreateDirectory(root + "\\books");
            File.WriteAllText(root + "\\books\\b.sdb", "{\"name\":\"b\",\"words\":[{\"name\":\"book\",\"mean\":\"mine\"}]}");
            Form1.books = Book.getAllBooks(root);
            Form1.doneTaskCount = 0;
            // "apple\r" checks that a trailing carriage return is dropped, "zzzz" is unknown to
            // the stub, and "book" is already in the file.
            var tasks = new List<AddWordTask> { new AddWordTask("apple\r", 0), new AddWordTask("zzzz", 0), new AddWordTask("book", 0) };
            tasks.ForEach(t => t.addWord());
            Assert.Equal(new[] { true, false, true }, tasks.ConvertAll(t => t.result));
            Assert.Equal(3, Form1.doneTaskCount);
            var words = Form1.books[0].words;
            // apple is appended after the existing entry, book is not added twice, and its stored
            // meaning stays as written.
            Assert.Equal(new[] { "book", "apple" }, words.ConvertAll(w => w.name));
            Assert.Equal("n. a round fruit with red or green skin", words[1].mean);
            Assert.Equal("mine", words[0].mean);
        }
    }
}
