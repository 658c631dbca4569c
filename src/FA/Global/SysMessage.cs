using System.Collections.Generic;
using System.Data;

namespace FA.Global
{
    public static class SysMessage
    {
        static Dictionary<string, DataRow> texts;

        public static string Str(string id)
        {
            // Loaded once, on first use. Later edits to sysmessages are not seen while the process
            // runs.
            if (texts == null)
            {
                texts = Message.Texts(Public.syscn.Query("SELECT id, text_v, text_e FROM sysmessages"));
            }
            return Message.Text(texts, id);
        }
    }
}
