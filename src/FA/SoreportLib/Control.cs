using System.Collections.Generic;
using System.Data;
using FA.Form.Control;
using FA.Global;
using Npgsql;

namespace SoreportLib
{
    public static class Control
    {
        /// <summary>
        /// Fills the combo from sql (columns id and name): first an "all" entry valued allValue,
        /// then one entry per row; the "all" entry is selected.
        /// </summary>
        public static void Init_Combobox(FACombo combo, NpgsqlConnection cn, string table, string sql, string allValue)
        {
            DataSet ds = new DataSet();
            Sql.SQLRetrieve(cn, sql, table, ref ds);
            List<FAList> items = new List<FAList>();
            items.Add(new FAList { Value = allValue, Display = SysMessage.Str("ALL") });
            foreach (DataRow row in ds.Tables[table].Rows)
            {
                items.Add(new FAList { Value = Public.Get_String(row["id"]).Trim(), Display = Public.Get_String(row["name"]) });
            }
            combo.List = items.ToArray();
            combo.select = items[0];
        }
    }
}
