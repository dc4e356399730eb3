// Stand-in for Dapper.Contrib (not served here): [Table], [Key] and [Write] map a class onto a
// MySQL/MariaDB table, and the Get/GetAll/Insert/Update/Delete helpers build the SQL from them and
// run it through Dapper.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Dapper;

namespace Dapper.Contrib.Extensions
{
    /// <summary>The table a class is stored in; without it the class name plus "s".</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string tableName) { Name = tableName; }
        public string Name { get; }
    }

    /// <summary>The database-generated key: left out of inserts, set from the new row's id.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute { }

    /// <summary>Write(false) leaves the property out of inserts and updates.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class WriteAttribute : Attribute
    {
        public WriteAttribute(bool write) { Write = write; }
        public bool Write { get; }
    }

    public static class SqlMapperExtensions
    {
        class Map
        {
            public string Table;
            public PropertyInfo Key;
            public PropertyInfo[] Columns;   // written columns, key excluded
        }

        static readonly ConcurrentDictionary<Type, Map> maps = new ConcurrentDictionary<Type, Map>();

        static bool IsColumnType(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(byte[])
                || SqlMapper.HasTypeHandler(t);
        }

        static Map MapOf(Type type) => maps.GetOrAdd(type, t =>
        {
            var props = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsColumnType(p.PropertyType))
                .ToArray();
            var key = props.FirstOrDefault(p => p.GetCustomAttribute<KeyAttribute>() != null)
                ?? props.FirstOrDefault(p => string.Equals(p.Name, "id", StringComparison.OrdinalIgnoreCase));
            return new Map
            {
                Table = t.GetCustomAttribute<TableAttribute>()?.Name ?? t.Name + "s",
                Key = key,
                Columns = props.Where(p => p != key && p.GetCustomAttribute<WriteAttribute>()?.Write != false).ToArray(),
            };
        });

        static PropertyInfo KeyOf(Map map, Type type) =>
            map.Key ?? throw new DataException("Entity " + type.Name + " has no [Key] property");

        public static Task<T> GetAsync<T>(this IDbConnection connection, object id, IDbTransaction transaction = null) where T : class
        {
            var map = MapOf(typeof(T));
            var key = KeyOf(map, typeof(T));
            return connection.QueryFirstOrDefaultAsync<T>(
                $"SELECT * FROM `{map.Table}` WHERE `{key.Name}` = @id", new { id }, transaction);
        }

        public static async Task<IEnumerable<T>> GetAllAsync<T>(this IDbConnection connection, IDbTransaction transaction = null) where T : class
        {
            return await connection.QueryAsync<T>($"SELECT * FROM `{MapOf(typeof(T)).Table}`", null, transaction);
        }

        /// <summary>Inserts the entity and returns the new row's id, which is also set on its [Key].</summary>
        public static async Task<int> InsertAsync<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null) where T : class
        {
            var map = MapOf(typeof(T));
            var sql = $"INSERT INTO `{map.Table}` ({string.Join(", ", map.Columns.Select(c => "`" + c.Name + "`"))}) " +
                      $"VALUES ({string.Join(", ", map.Columns.Select(c => "@" + c.Name))}); SELECT LAST_INSERT_ID();";
            var id = await connection.ExecuteScalarAsync<long>(sql, entity, transaction);
            var keyType = map.Key == null ? null : Nullable.GetUnderlyingType(map.Key.PropertyType) ?? map.Key.PropertyType;
            if (keyType != null && id != 0 && (keyType == typeof(int) || keyType == typeof(long)))
                map.Key.SetValue(entity, Convert.ChangeType(id, keyType));
            return (int)id;
        }

        /// <summary>Updates the row of the entity's [Key]; true when a row was found.</summary>
        public static async Task<bool> UpdateAsync<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null) where T : class
        {
            var map = MapOf(typeof(T));
            var key = KeyOf(map, typeof(T));
            var sql = $"UPDATE `{map.Table}` SET {string.Join(", ", map.Columns.Select(c => $"`{c.Name}` = @{c.Name}"))} " +
                      $"WHERE `{key.Name}` = @{key.Name}";
            return await connection.ExecuteAsync(sql, entity, transaction) > 0;
        }

        /// <summary>Deletes the row of the entity's [Key]; true when a row was deleted.</summary>
        public static async Task<bool> DeleteAsync<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null) where T : class
        {
            var map = MapOf(typeof(T));
            var key = KeyOf(map, typeof(T));
            return await connection.ExecuteAsync($"DELETE FROM `{map.Table}` WHERE `{key.Name}` = @{key.Name}", entity, transaction) > 0;
        }
    }
}
