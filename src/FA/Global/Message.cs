using System;
using System.Collections.Generic;
using System.Data;

namespace FA.Global
{
    public static class Message
    {
        static Dictionary<string, DataRow> texts = new Dictionary<string, DataRow>();

        public static void InitMessage(string sysId)
        {
            texts = Texts(Public.syscn.Query("SELECT id, text_v, text_e FROM messages WHERE sysid = @p0", sysId));
        }

        public static string Str(string id)
        {
            return Text(texts, id);
        }

        internal static Dictionary<string, DataRow> Texts(DataTable dt)
        {
            Dictionary<string, DataRow> result = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow dr in dt.Rows)
            {
                result[(string)dr["id"]] = dr;
            }
            return result;
        }

        // text_e when the language is English, otherwise text_v; "" for an unknown id.
        internal static string Text(Dictionary<string, DataRow> texts, string id)
        {
            DataRow dr;
            if (id == null || !texts.TryGetValue(id, out dr))
            {
                return "";
            }
            return Public.Get_String(dr[Public.M_LAN == "E" ? "text_e" : "text_v"]);
        }
    }
}
