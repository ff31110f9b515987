/*
 * Keeps a table of display strings keyed by name and fills it from an XML file. Callers register
 * keys with AddKey, then setting Lang loads the file named by filename. Each registered key takes
 * the inner text of the root's child element of the same name. get returns that value, or a fixed
 * error text for a key that was never registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace MarkITNow {
    /// <summary>
    /// Strings and help functions for multiple language support
    /// </summary>
    public class Language {

        private static string MainTag = "Language";
        private static string sError = "No Value Found";
        
        public string languageFile = string.Empty;
        public string filename = string.Empty;
        private Dictionary<string, string> dict;
        /// <summary>
        /// Storing a value here always triggers a reload through the Lang setter.
        /// </summary>
        private int lang;
        private XmlDocument xd;

        public XmlTextReader xtr;
        private string v = string.Empty;

        public Language() {
            dict = new Dictionary<string, string>();
        }

        public Language(string langFile) {
            dict = new Dictionary<string, string>();
            filename = langFile;
        }

        public int Lang {
            get { return lang; }
            set {
                lang = value;
                ReadLangFile();
            }
        }


        private string ReadValue(string key) {
            string t = string.Empty;
            try {
                // A missing element or an unloaded document ends up in the catch and gives an
                // empty string.
                t = xd.DocumentElement[key].InnerText;
            } catch (Exception) {
                t = string.Empty;
            }
            return t;
        }

        public bool ReadLangFile() {
            xd = new XmlDocument();
            XmlTextReader xtr = new XmlTextReader(filename);
            try {
                xd.Load(xtr);
            } catch (Exception e) {
                // Loading continues after this message. The following lookups then return empty,
                // so every key keeps its old value, and the method still returns true.
                MessageBox.Show("Error loading language file", e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            // Results are gathered in separate lists first, because assigning dictionary entries
            // while enumerating its Keys throws InvalidOperationException.
            ArrayList newKeys = new ArrayList();
            ArrayList newValues = new ArrayList();
            string temp = string.Empty;
            foreach (string key in dict.Keys) {
                temp = string.Empty;
                if ((temp = ReadValue(key)) != string.Empty) {
                    newKeys.Add(key);
                    newValues.Add(temp);
                }
            }
            for (int u = 0; u < newKeys.Count; u++) {
                dict[(string)newKeys[u]] = (string)newValues[u];
            }
            newKeys.Clear();
            newValues.Clear();
            xtr.Close();
            return true;
        }

        public string get(string key) {
            string retStr = string.Empty;
            try {
                retStr = dict[key];
            } catch {
                retStr = sError;
            }
            return retStr;
        }
        public void AddKey(string key) {
            // Dictionary.Add throws on a duplicate key. The placeholder remains until the file
            // supplies a non-empty value.
            dict.Add(key, "Uninitilized");
        }
    }
}
