/*
 * Loads a key=value text file into a dictionary, lets callers read and change entries, and writes
 * the dictionary back to the same file. Comment, blank and unparsable lines are kept under
 * generated keys ";0", ";1" and so on, so that save writes them back unchanged. Reading and
 * writing both use Encoding.Default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;

namespace InsuranceClient
{
    public class IniConfig
    {
        /// <summary>
        /// Public, so callers can change it directly. On save, any key starting with ';' is written
        /// as the bare value, without the key.
        /// </summary>
        public Dictionary<string, string> configData;
        string fullFileName;
        public IniConfig(string fullFileName)
        {
            configData = new Dictionary<string, string>();
            this.fullFileName = fullFileName;
            if (!File.Exists(fullFileName))
            {
                // A missing file is created empty, so the reader below opens an existing file.
                StreamWriter sw = new StreamWriter(File.Create(fullFileName), Encoding.Default);
                sw.Close();
            }
            using (StreamReader sr = new StreamReader(fullFileName, Encoding.Default))
            {
                string line;
                int count = 0;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.StartsWith(";") || string.IsNullOrEmpty(line))
                    {
                        // count numbers only the kept lines. A file with two comments stores them
                        // under ";0" and ";1".
                        this.configData.Add(";" + count++,line);
                        continue;
                    }
                    // The key ends at the first '=', so "a=b=c" gives key "a" and value "b=c". A repeated
                    // key makes Add throw.
                    string[] keyValue = line.Split(new char[] { '=' }, 2);
                    if (keyValue.Length >= 2)
                        configData.Add(keyValue[0], keyValue[1]);
                    else
                    {
                        this.configData.Add(";" + count++, line);
                    }
                }
            }

        }

        public string get(string key)
        {
            // Missing keys, and an empty dictionary, give an empty string instead of throwing.
            if (configData.Count <= 0)
                return "";
            if (configData.ContainsKey(key))
            {
                return configData[key];
            }
            else
            {
                return "";
            }
        }

        public void set(string key, string value)
        {
            if (configData.ContainsKey(key))
            {
                configData[key] = value;
            }
            else
            {
                // A new key is added to the dictionary and reaches the file only when save is
                // called.
                configData.Add(key, value);
            }
        }

        public void save()
        {
            // Overwrites the whole file with every dictionary entry.
            using (StreamWriter sw = new StreamWriter(fullFileName, false, Encoding.Default))
            {
                var enu = (IDictionaryEnumerator)configData.GetEnumerator();
                while (enu.MoveNext())
                {
                    if (enu.Key.ToString().StartsWith(";"))
                    {
                        sw.WriteLine(enu.Value );
                    }
                    else
                    {
                        sw.WriteLine(enu.Key + "=" + enu.Value);
                    }
                }
            }
        }
    }
}
