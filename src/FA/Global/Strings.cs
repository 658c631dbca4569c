using System;

namespace FA.Global
{
    public static class Strings
    {
        // The index-th (from 1) word of value split at separator; "" when there is none.
        public static string GetWordNum(string value, int index, char separator)
        {
            string[] words = (value ?? "").Split(separator);
            return index >= 1 && index <= words.Length ? words[index - 1] : "";
        }

        // Whether value is one of the comma-separated items of list (the caller passes the list first).
        public static bool InList(string list, string value)
        {
            return Array.Exists(Trim(list).Split(','), item => item.Trim() == Trim(value));
        }

        public static string Trim(string value)
        {
            return (value ?? "").Trim();
        }
    }
}
