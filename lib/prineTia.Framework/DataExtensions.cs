using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace prineTia.Framework
{
    /// <summary>Marks a property that DataTableExtensions.ConvertToList leaves alone.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SkipAttribute : Attribute
    {
        public SkipAttribute(bool skip_ = true)
        {
            Skip = skip_;
        }

        public bool Skip { get; private set; }
    }

    /// <summary>Typed reads of a row's columns, DBNull giving an empty or null value.</summary>
    public static class DataRowExtensions
    {
        public static string ToDbString(this DataRow row_, string column_)
        {
            object v = row_[column_];
            return v == null || v == DBNull.Value ? string.Empty : Convert.ToString(v);
        }

        /// <summary>DBNull gives null, or 0 when zeroIfNull_ is set. The column may be named as in SQL, in backticks.</summary>
        public static int? ToInt(this DataRow row_, string column_, bool zeroIfNull_ = false)
        {
            object v = row_[column_.Trim('`')];
            if (v == DBNull.Value) return zeroIfNull_ ? 0 : (int?)null;
            return Convert.ToInt32(v);
        }

        /// <summary>A bool, a number other than 0, or the text "true"/"1" is true.</summary>
        public static bool ToBool(this DataRow row_, string column_)
        {
            return row_[column_].OtoBool();
        }

        public static decimal? ToDecimal(this DataRow row_, string column_)
        {
            object v = row_[column_];
            return v == DBNull.Value ? (decimal?)null : Convert.ToDecimal(v);
        }

        public static float? toFloat(this DataRow row_, string column_)
        {
            object v = row_[column_];
            return v == DBNull.Value ? (float?)null : Convert.ToSingle(v);
        }

        public static byte[] ToByte(this DataRow row_, string column_)
        {
            object v = row_[column_];
            return v == DBNull.Value ? null : (byte[])v;
        }

        public static DateTime? ToDbDateTime(this DataRow row_, string column_)
        {
            object v = row_[column_];
            return v == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(v);
        }

        /// <summary>DBNull gives DateTime.MinValue.</summary>
        public static DateTime DbToDateTime(this DataRow row_, string column_)
        {
            return row_.ToDbDateTime(column_) ?? DateTime.MinValue;
        }

        /// <summary>Stores a value in the column; null is stored as DBNull.</summary>
        public static void FromDbItem(this DataRow row_, string column_, object value_)
        {
            row_[column_] = value_ ?? DBNull.Value;
        }
    }

    /// <summary>Conversions between tables and lists of objects, column by property name.</summary>
    public static class DataTableExtensions
    {
        /// <summary>
        /// One T per row; each property (public or not) whose name matches a column, ignoring
        /// case, takes the column's value, except those marked [Skip(true)].
        /// </summary>
        public static List<T> ConvertToList<T>(this DataTable table_) where T : new()
        {
            var map = MappedProperties(typeof(T))
                .Where(p => p.CanWrite && table_.Columns.Contains(p.Name))
                .Select(p => new { Property = p, Column = table_.Columns[p.Name] }).ToList();
            var list = new List<T>();
            foreach (DataRow row in table_.Rows)
            {
                T item = new T();
                foreach (var m in map)
                    m.Property.SetValue(item, ChangeType(row[m.Column], m.Property.PropertyType));
                list.Add(item);
            }
            return list;
        }

        public static List<T> ConvertTo<T>(this DataTable table_) where T : new()
        {
            return table_.ConvertToList<T>();
        }

        /// <summary>A table with a column per public property of T (except [Skip(true)]) and a row per item.</summary>
        public static DataTable ToDataTable<T>(this IEnumerable<T> items_, string tableName_ = null)
        {
            var props = MappedProperties(typeof(T)).Where(p => p.GetGetMethod() != null).ToList();
            var table = new DataTable(tableName_ ?? typeof(T).Name);
            foreach (var p in props)
                table.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (T item in items_)
                table.Rows.Add(props.Select(p => p.GetValue(item) ?? DBNull.Value).ToArray());
            return table;
        }

        private static IEnumerable<PropertyInfo> MappedProperties(Type type_)
        {
            return type_.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(p => p.GetIndexParameters().Length == 0 && !(p.GetCustomAttribute<SkipAttribute>()?.Skip ?? false));
        }

        private static object ChangeType(object value_, Type type_)
        {
            Type target = Nullable.GetUnderlyingType(type_) ?? type_;
            if (value_ == null || value_ == DBNull.Value)
                return type_.IsValueType && Nullable.GetUnderlyingType(type_) == null ? Activator.CreateInstance(type_) : null;
            if (target.IsInstanceOfType(value_)) return value_;
            if (target.IsEnum) return Enum.ToObject(target, Convert.ToInt64(value_));
            if (target == typeof(bool)) return value_.OtoBool();
            if (target == typeof(Guid)) return Guid.Parse(value_.ToString());
            return Convert.ChangeType(value_, target);
        }
    }
}
