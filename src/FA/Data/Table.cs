/*
 * Builds and runs the SQL that reads one PostgreSQL table, with columns optionally joined in from
 * other tables, and writes a DataTable's changes back by primary key. Column lists come from the
 * system catalog on every read and save, so the table as it stands in the database decides what is
 * read and written. SetDataRelation must be called before ReadData: it gathers the join text,
 * joined column names and per-relation lookup queries that ReadData puts into its SELECT and that
 * Follow runs to refresh joined columns as foreign keys are edited. SaveData leaves out the
 * columns ReadData marks as joined.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FA.Global;
using Npgsql;

namespace FA.Data
{
    // Reads and writes one table through Public.cn.
    public class Table : DataTier
    {
        /// <summary>
        /// Key set in a column's ExtendedProperties to mark it as joined; SaveData skips columns
        /// that carry it.
        /// </summary>
        const string Joined = "joined";
        /// <summary>
        /// Join text appended by SetDataRelation; each piece starts with its own separator, so
        /// ReadData places them directly after FROM and after the table's columns.
        /// </summary>
        string joins = "";
        string joinColumns = "";
        /// <summary>
        /// Join aliases: ReadData drops table columns of the same name so the joined one is the
        /// only column of that name, and marks these columns after the fill.
        /// </summary>
        List<string> joinNames = new List<string>();
        // Each relation's foreign keys, its aliases, and the query of their values for given keys.
        List<Tuple<string[], string[], string>> relations = new List<Tuple<string[], string[], string>>();

        public Table(string tableName)
            : base(tableName)
        {
        }

        // The rows of the table, with the columns that SetDataRelation joins in.
        public DataTable ReadData()
        {
            string columns = "";
            // Each catalog column is selected qualified by the table name and quoted, in catalog
            // column order.
            foreach (DataRow dr in Catalog().Rows)
            {
                if (!joinNames.Contains((string)dr["attname"]))
                {
                    columns += ", " + TableName + ".\"" + dr["attname"] + "\"";
                }
            }
            // Substring(2) drops the leading ", "; Catalog throws for a table with no columns, so
            // the list is never empty. First above zero adds e.g. " LIMIT 50"; zero or less reads
            // every row.
            string sql = "SELECT " + columns.Substring(2) + joinColumns + " FROM " + TableName + joins
                         + Sql.Clause(" WHERE ", Where) + Sql.Clause(" GROUP BY ", Group) + Sql.Clause(" ORDER BY ", Order)
                         + (First > 0 ? " LIMIT " + First : "");
            DataTable dt = new DataTable(TableName);
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(sql, Public.cn))
            {
                da.Fill(dt);
            }
            foreach (string name in joinNames)
            {
                // The marks can only be set after Fill, as the columns exist only once filled.
                dt.Columns[name].ExtendedProperties[Joined] = true;
            }
            // Subscribed after the fill, so that edits made after the read trigger Follow, each
            // refreshing from this Table's relations.
            dt.ColumnChanged += Follow;
            AffectedRecords = dt.Rows.Count;
            return dt;
        }

        // Writes the added, changed and deleted rows by the table's primary key; columns the
        // table lacks and joined columns are left out. A failure is kept in Exception.
        public void SaveData(DataTable table)
        {
            Exception = null;
            AffectedRecords = 0;
            try
            {
                List<string> columns = new List<string>(), keys = new List<string>();
                HashSet<string> notNull = new HashSet<string>();
                foreach (DataRow dr in Catalog().Rows)
                {
                    string name = (string)dr["attname"];
                    DataColumn column = table.Columns[name];
                    // Key columns come from the database whether or not the DataTable has them, so
                    // the DataTable must carry every key column for updates and deletes.
                    if ((bool)dr["pk"])
                    {
                        keys.Add(name);
                    }
                    // A column is written only if it is in the table, in the DataTable, and not
                    // marked as joined.
                    if (column != null && column.ExtendedProperties[Joined] == null)
                    {
                        columns.Add(name);
                    }
                    if ((bool)dr["attnotnull"])
                    {
                        notNull.Add(name);
                    }
                }
                // With no key no row could be matched; the catch below stores this error in
                // Exception.
                if (keys.Count == 0)
                {
                    throw new Exception("Table " + TableName + " has no primary key.");
                }
                // All writes share one transaction: a failing row throws before Commit, disposing
                // the uncommitted transaction rolls back every earlier write, and AffectedRecords
                // returns to zero.
                using (NpgsqlTransaction tx = Public.cn.BeginTransaction())
                {
                    // Deletes run first, then updates, then inserts, so a key freed by a deleted
                    // or changed row can be taken by a new row in the same save.
                    foreach (DataRowState state in new[] { DataRowState.Deleted, DataRowState.Modified, DataRowState.Added })
                    {
                        foreach (DataRow dr in table.Rows)
                        {
                            if (dr.RowState == state)
                            {
                                AffectedRecords += Write(dr, columns, keys, notNull);
                            }
                        }
                    }
                    // The DataTable's row states are not changed here.
                    tx.Commit();
                }
            }
            catch (Exception ex)
            {
                Exception = ex;
                AffectedRecords = 0;
            }
        }

        int Write(DataRow dr, List<string> columns, List<string> keys, HashSet<string> notNull)
        {
            List<object> args = new List<object>();
            List<string> values = new List<string>();
            string where = "";
            // An added row has no original version, so only changed and deleted rows get a WHERE.
            if (dr.RowState != DataRowState.Added)
            {
                foreach (string key in keys)
                {
                    where += (where == "" ? " WHERE \"" : " AND \"") + key + "\" = @p" + args.Count;
                    args.Add(dr[key, DataRowVersion.Original]);
                }
            }
            // A deleted row's current values cannot be read, so no values are built for it.
            if (dr.RowState != DataRowState.Deleted)
            {
                foreach (string column in columns)
                {
                    // An empty value takes the column's default in a new row or where the column may not be null.
                    if (dr[column] == DBNull.Value && (dr.RowState == DataRowState.Added || notNull.Contains(column)))
                    {
                        // DEFAULT takes no parameter, so args.Count keeps the @p numbers aligned
                        // with the values that do.
                        values.Add("DEFAULT");
                    }
                    else
                    {
                        values.Add("@p" + args.Count);
                        args.Add(dr[column]);
                    }
                }
            }
            string sql;
            if (dr.RowState == DataRowState.Deleted)
            {
                sql = "DELETE FROM " + TableName + where;
            }
            else if (dr.RowState == DataRowState.Added)
            {
                // Columns and values pair by position, one DEFAULT or parameter per column.
                sql = "INSERT INTO " + TableName + " (\"" + string.Join("\", \"", columns) + "\") VALUES (" + string.Join(", ", values) + ")";
            }
            else
            {
                string set = "";
                for (int i = 0; i < columns.Count; i++)
                {
                    // E.g. columns [name, qty] with qty empty and qty not null give "name" = @p1,
                    // "qty" = DEFAULT.
                    set += (i == 0 ? "\"" : ", \"") + columns[i] + "\" = " + values[i];
                }
                sql = "UPDATE " + TableName + " SET " + set + where;
            }
            using (NpgsqlCommand cmd = Sql.Command(Public.cn, sql, args.ToArray()))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        // Joins columns of another table: fields of table (aliased alias in the query) become the
        // columns aliases, matched where table's keys equal parentTable's foreignKeys (comma lists,
        // pairwise); where and order filter and sort table, distinct drops its repeated rows.
        public void SetDataRelation(string fields, string aliases, string alias, string keys, string table, string foreignKeys, string parentTable, string where, string order, bool distinct)
        {
            // Builds a subquery that selects keys as k0.. and fields as f0.. and is left-joined on
            // k_i = parentTable.fk_i, pairing lists by position. E.g. fields "name", aliases
            // "item_name", alias "x", keys "code", table "items", foreignKeys "item", parentTable
            // "lines" give LEFT JOIN (SELECT code AS k0, name AS f0 FROM items) x ON x.k0 =
            // lines.item and the column x.f0 AS "item_name".
            string[] f = Split(fields), a = Split(aliases), k = Split(keys), fk = Split(foreignKeys);
            string select = "";
            string on = "";
            string match = "";
            string values = "";
            for (int i = 0; i < k.Length; i++)
            {
                select += ", " + k[i] + " AS k" + i;
                on += (i == 0 ? " ON " : " AND ") + alias + ".k" + i + " = " + parentTable.ToLowerInvariant() + "." + fk[i];
                // The same subquery filtered by @p0.. in foreign-key order, which Follow fills
                // from the row's foreign-key values.
                match += (i == 0 ? " WHERE " : " AND ") + alias + ".k" + i + " = @p" + i;
            }
            for (int i = 0; i < f.Length; i++)
            {
                select += ", " + f[i] + " AS f" + i;
                joinColumns += ", " + alias + ".f" + i + " AS \"" + a[i] + "\"";
                values += ", " + alias + ".f" + i;
                joinNames.Add(a[i]);
            }
            string from = "(SELECT " + (distinct ? "DISTINCT " : "") + select.Substring(2) + " FROM " + table
                          + Sql.Clause(" WHERE ", where) + Sql.Clause(" ORDER BY ", order) + ") " + alias;
            joins += " LEFT JOIN " + from + on;
            // The lookup returns the joined fields in alias order, LIMIT 1 keeping only the first
            // matching row.
            relations.Add(Tuple.Create(fk, a, "SELECT " + values.Substring(2) + " FROM " + from + match + " LIMIT 1"));
        }

        // A row's joined columns follow its foreign keys: setting one reads the joined columns again as
        // the join does, empty for keys that are not found.
        void Follow(object sender, DataColumnChangeEventArgs e)
        {
            // Split lowercased the foreign keys, so the changed column's name is lowercased to
            // compare. Each relation whose foreign keys include it is queried again with all of
            // its foreign-key values from the row, in order. Setting the joined columns raises
            // this event again; that queries again only where an alias is also a foreign key of a
            // relation.
            foreach (Tuple<string[], string[], string> relation in relations)
            {
                if (Array.IndexOf(relation.Item1, e.Column.ColumnName.ToLowerInvariant()) >= 0)
                {
                    DataRowCollection found = Public.cn.Query(relation.Item3, Array.ConvertAll(relation.Item1, key => e.Row[key])).Rows;
                    for (int i = 0; i < relation.Item2.Length; i++)
                    {
                        // With no match each joined column becomes DBNull; with a match
                        // found[0][i] is f_i, copied to alias i.
                        e.Row[relation.Item2[i]] = found.Count > 0 ? found[0][i] : DBNull.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Splits a comma list, trimming and lowercasing each item; empty items stay, so "a,,b"
        /// gives three items.
        /// </summary>
        static string[] Split(string list)
        {
            string[] items = list.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = items[i].Trim().ToLowerInvariant();
            }
            return items;
        }

        // The table's columns (attname), whether each may not be null (attnotnull) and is part of the primary key (pk).
        DataTable Catalog()
        {
            // Reads the user columns (attnum > 0) that are not dropped, in column order.
            // to_regclass gives null for an unknown name, so no rows come back and the check below
            // throws. With no primary key the left join gives null, which coalesce turns into
            // false.
            DataTable dt = Public.cn.Query("SELECT a.attname::text AS attname, a.attnotnull, coalesce(a.attnum = ANY(i.indkey), false) AS pk"
                                           + " FROM pg_attribute a LEFT JOIN pg_index i ON i.indrelid = a.attrelid AND i.indisprimary"
                                           + " WHERE a.attrelid = to_regclass(@p0) AND a.attnum > 0 AND NOT a.attisdropped ORDER BY a.attnum", TableName);
            if (dt.Rows.Count == 0)
            {
                throw new Exception("Table " + TableName + " not found.");
            }
            return dt;
        }

        public long AffectedRecords { get; set; }
        public System.Exception Exception { get; set; }
        public int First { get; set; }
        public string Group { get; set; }
        public string Order { get; set; }
        public string Where { get; set; }
    }
}
