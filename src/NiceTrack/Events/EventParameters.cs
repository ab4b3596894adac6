/*
 * Holds string name/value pairs in a Hashtable and converts them to and from one
 * "name=value;name=value" string, with each name stored once.
 */
using System;
using System.Collections;

namespace NiceTrack.Events
{
	public class EventParameters
	{
        private Hashtable ht = new Hashtable();

        public EventParameters()
        {
        }
        public EventParameters(string paramList)
        {
            Parse(paramList);
        }

        public void Parse(string paramList)
        {
            string[] words = paramList.Split(';');

            foreach (string word in words)
            {
                // Splits at the first '=', so a value may contain '=' but not ';'. A segment
                // without '=' is stored with itself as both name and value. This includes the
                // empty segment left by empty input or a trailing ';'.
                int i = word.IndexOf("=");
                if (i != -1)
                {
                    string name = word.Substring(0, i);
                    string value = word.Substring(i + 1, word.Length - i - 1);
                    // A later duplicate name replaces the earlier one instead of making
                    // Hashtable.Add throw.
                    if(ht.Contains(name)) ht.Remove(name);
                    ht.Add(name, value);
                }
                else
                {
                    if(ht.Contains(word)) ht.Remove(word);
                    ht.Add(word, word);
                }

            }
        }

        public override string ToString()
        {
            string paramList = "";
            // Hashtable key order is unspecified, so the output order need not match the order of
            // Set calls.
            foreach (string s in ht.Keys)
            {
                if(paramList != "") paramList += ";";
                paramList += s;
                paramList += "=";
                paramList += ht[s].ToString();
            }
            return paramList;
        }

        public void Set(string name, string value)
        {
            if (ht.Contains(name)) ht.Remove(name);
            ht.Add(name, value);
        }

        public string Get(string name)
        {
            // A missing name returns an empty string rather than null.
            if (ht.ContainsKey(name))
                return ht[name].ToString();
            else
                return "";
        }
	}
}
