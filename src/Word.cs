/*
 * Holds a word as a name and its meaning, and looks a meaning up by appending the URL-escaped name
 * to the dictionaryUrl app setting and reading the reply as UTF-8 text.
 */
using System;
using System.Configuration;
using System.Net;
using System.Text;

namespace SimpleDictation
{
    public class Word
    {
        private string _name;
        private string _mean;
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
        public string mean
        {
            get
            {
                return this._mean;
            }
            set
            {
                this._mean = value;
            }
        }

        // Asks the dictionary for the word's meaning; "" where it has no such word or can't be
        // reached.
        public static string getMean(string name)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    // The name is appended with no separator, so the setting must already end
                    // where the word belongs; EscapeDataString turns "ice cream" into
                    // "ice%20cream".
                    return client.DownloadString(ConfigurationManager.AppSettings["dictionaryUrl"] + Uri.EscapeDataString(name));
                }
            }
            catch (WebException)
            {
                return "";
            }
        }
    }
}
