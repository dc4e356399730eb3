using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;
using MySqlClient;
using xLab.Enums;

namespace xLabShared
{
    /// <summary>
    /// A row of an xLab table held in memory: its columns are public container fields named as
    /// the columns (or marked [Column("name")]); status says what the next save does with it.
    /// </summary>
    public abstract class LabRecord
    {
        public eStatus status { get; set; }
    }

    /// <summary>
    /// Reads rows into records and writes records back, matching container fields to the columns
    /// by name. Values always go to the server as parameters.
    /// </summary>
    internal static class DbRecord
    {
        private static readonly ConcurrentDictionary<Type, Dictionary<string, FieldInfo>> s_Fields = new ConcurrentDictionary<Type, Dictionary<string, FieldInfo>>();
        private static readonly ConcurrentDictionary<string, List<string>> s_Columns = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public static T Read<T>(DataRow row_) where T : new()
        {
            T record = new T();
            Fill(record, row_);
            return record;
        }

        public static ABList<T> ReadAll<T>(DataTable dt_) where T : new()
        {
            ABList<T> list = new ABList<T>();
            foreach (DataRow dr in dt_.Rows)
                list.Add(Read<T>(dr));
            return list;
        }

        /// <summary>Sets every container whose column is in the row; the record is then Unchanged.</summary>
        public static void Fill(object record_, DataRow row_)
        {
            foreach (var f in Fields(record_.GetType()))
            {
                if (row_.Table.Columns.Contains(f.Key))
                    Container(record_, f.Value).Set(row_[f.Key]);
            }
            if (record_ is LabRecord)
                ((LabRecord)record_).status = eStatus.Unchanged;
        }

        /// <summary>Inserts the record's columns except key_; the new id goes into key_'s container.</summary>
        public static int Insert(MySqlClientProxy db_, string table_, object record_, string key_)
        {
            List<string> cols = Columns(db_, table_, record_).Where(c => !c.Equals(key_, StringComparison.OrdinalIgnoreCase)).ToList();
            db_.ClearParameters();
            foreach (string c in cols)
                db_.AddWithValue("@" + c, Value(record_, c));
            int id = db_.Insert(string.Format("Insert Into `{0}` ({1}) Values ({2})", table_,
                string.Join(", ", cols.Select(c => "`" + c + "`")), string.Join(", ", cols.Select(c => "@" + c))));
            if (id > 0 && Fields(record_.GetType()).ContainsKey(key_))
                Container(record_, Fields(record_.GetType())[key_]).Set(id);
            if (id > 0 && record_ is LabRecord)
                ((LabRecord)record_).status = eStatus.Unchanged;
            return id;
        }

        /// <summary>Updates the row whose key_ column holds the record's key_ value.</summary>
        public static bool Update(MySqlClientProxy db_, string table_, object record_, string key_)
        {
            List<string> cols = Columns(db_, table_, record_).Where(c => !c.Equals(key_, StringComparison.OrdinalIgnoreCase)).ToList();
            db_.ClearParameters();
            foreach (string c in cols)
                db_.AddWithValue("@" + c, Value(record_, c));
            db_.AddWithValue("@Key_", Value(record_, key_));
            bool ok = db_.Update(string.Format("Update `{0}` Set {1} Where `{2}` = @Key_", table_,
                string.Join(", ", cols.Select(c => "`" + c + "` = @" + c)), key_));
            if (ok && record_ is LabRecord)
                ((LabRecord)record_).status = eStatus.Unchanged;
            return ok;
        }

        public static bool Delete(MySqlClientProxy db_, string table_, string key_, object value_)
        {
            db_.ClearParameters();
            return db_.Delete(string.Format("Delete From `{0}` Where `{1}` = {2}", table_, key_, db_.SetAndAdd("@Key_", value_)));
        }

        /// <summary>
        /// Writes the record as its status asks: New inserts, Modified updates, Deleted deletes.
        /// Returns the record's key value, -1 when the statement fails.
        /// </summary>
        public static int Save(MySqlClientProxy db_, string table_, LabRecord record_, string key_)
        {
            switch (record_.status)
            {
                case eStatus.New:
                    return Insert(db_, table_, record_, key_);
                case eStatus.Modified:
                    if (!Update(db_, table_, record_, key_)) return -1;
                    break;
                case eStatus.Deleted:
                    if (!Delete(db_, table_, key_, Value(record_, key_))) return -1;
                    break;
            }
            object key = Value(record_, key_);
            return key is int ? (int)key : 0;
        }

        /// <summary>The value of the record's container for column_ (null when it has none).</summary>
        public static object Value(object record_, string column_)
        {
            FieldInfo f;
            return Fields(record_.GetType()).TryGetValue(column_, out f) ? Container(record_, f).Value : null;
        }

        private static IValueContainer Container(object record_, FieldInfo field_)
        {
            return (IValueContainer)field_.GetValue(record_);
        }

        /// <summary>Columns of the table that the record has a container for.</summary>
        private static IEnumerable<string> Columns(MySqlClientProxy db_, string table_, object record_)
        {
            List<string> all = s_Columns.GetOrAdd(table_, t =>
            {
                db_.ClearParameters();
                return db_.DtQuery(string.Format("Select * From `{0}` Limit 0", t)).Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
            });
            var fields = Fields(record_.GetType());
            return all.Where(c => fields.ContainsKey(c));
        }

        private static Dictionary<string, FieldInfo> Fields(Type type_)
        {
            return s_Fields.GetOrAdd(type_, t =>
            {
                var d = new Dictionary<string, FieldInfo>(StringComparer.OrdinalIgnoreCase);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => typeof(IValueContainer).IsAssignableFrom(f.FieldType)))
                {
                    var col = f.GetCustomAttribute<ColumnAttribute>();
                    d[col != null ? col.Name : f.Name] = f;
                }
                return d;
            });
        }
    }
}
