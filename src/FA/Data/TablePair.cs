/*
 * Bundles two values for JSON output, writing each through RowsConverter, which turns a DataTable
 * into an array of row objects carrying their row state and every column. Reading back is refused.
 * A value that is not a DataTable is handed to the serializer as it is.
 */
using System;
using System.Data;
using Newtonsoft.Json;

namespace FA.Data
{
    // Two tables written together, serialised as {"First": [...], "Second": [...]}.
    public class TablePair<T1, T2>
    {
        public TablePair(T1 a, T2 b)
        {
            First = a;
            Second = b;
        }

        [JsonConverter(typeof(RowsConverter))]
        public T1 First;
        [JsonConverter(typeof(RowsConverter))]
        public T2 Second;
    }

    // Writes a table of changes as an array of rows with their row_state; a deleted row shows
    // its original values (the default converter cannot read deleted rows).
    class RowsConverter : JsonConverter
    {
        /// <summary>
        /// With CanRead false Json.NET does not call ReadJson when deserialising and reads these
        /// values its default way.
        /// </summary>
        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(DataTable).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            DataTable dt = value as DataTable;
            if (dt == null)
            {
                serializer.Serialize(writer, value);
                return;
            }
            writer.WriteStartArray();
            foreach (DataRow dr in dt.Rows)
            {
                // A deleted row has only an Original version; other rows write Current, so a
                // modified row shows its new values. E.g. an edited row comes out as {"row_state":
                // "Modified", ...}.
                DataRowVersion version = dr.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
                writer.WriteStartObject();
                writer.WritePropertyName("row_state");
                writer.WriteValue(dr.RowState.ToString());
                foreach (DataColumn column in dt.Columns)
                {
                    writer.WritePropertyName(column.ColumnName);
                    writer.WriteValue(dr[column, version]);
                }
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
        }
    }
}
