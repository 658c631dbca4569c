using System;
using System.Collections.Generic;
using System.Data;

namespace FA.Global
{
    public static class Options
    {
        static Dictionary<string, string> values;

        internal static void Load()
        {
            values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow dr in Public.syscn.Query("SELECT name, val FROM options").Rows)
            {
                values[(string)dr["name"]] = Public.Get_String(dr["val"]);
            }
        }

        public static int Int(string key)
        {
            return Public.Get_Int(Str(key));
        }

        public static string Str(string key)
        {
            if (values == null)
            {
                Load();
            }
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }
    }
}
