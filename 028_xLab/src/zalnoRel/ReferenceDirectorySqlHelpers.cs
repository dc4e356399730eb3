/*
 * Static SQL Server helpers for directory code: building connections from the "AsumsSql" setting,
 * reading lookup rows, mapping reader columns and nullable parameters, and explaining why a row
 * cannot be deleted. LoadDeleteBlockersFromForeignKeys asks LoadForeignKeyMetadata for the
 * catalog's foreign keys that point at a parent table. It then counts the matching rows per child
 * table and returns the blockers, whose table names and counts CreateDeleteBlockedMessage can turn
 * into text. LoadLookupItems opens and disposes its own connection. The foreign key methods use a
 * connection that the caller has already opened.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ZALNOREL
{
    internal static class ReferenceDirectorySqlHelpers
    {
        /// <summary>
        /// Throws InvalidOperationException when the entry is missing or blank; the returned
        /// connection is not opened, and the caller owns it.
        /// </summary>
        public static SqlConnection CreateConnection()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["AsumsSql"];
            if (settings == null || string.IsNullOrWhiteSpace(settings.ConnectionString))
            {
                throw new InvalidOperationException("В App.config не найдено подключение AsumsSql.");
            }

            return new SqlConnection(settings.ConnectionString);
        }

        /// <summary>
        /// The query must return an int "Id" column and a "Name" column; a NULL name becomes an
        /// empty string, and no rows yields an empty list.
        /// </summary>
        public static IReadOnlyList<DirectoryLookupItem> LoadLookupItems(string sql)
        {
            List<DirectoryLookupItem> items = new List<DirectoryLookupItem>();

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        items.Add(new DirectoryLookupItem
                        {
                            Id = GetInt32(reader, "Id"),
                            Name = GetString(reader, "Name")
                        });
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// The connection must already be open, since every command here runs on it directly; an id
        /// with no referencing rows gives an empty list.
        /// </summary>
        public static List<DeleteBlockerInfo> LoadDeleteBlockersFromForeignKeys(SqlConnection connection, string parentTableName, int id, IEnumerable<string> excludedChildTables = null)
        {
            // Exclusion compares the child table name only, case-insensitively, whatever its
            // schema.
            HashSet<string> excluded = new HashSet<string>(excludedChildTables ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
            // Grouping by schema-qualified name gives one query per child table even when several
            // columns or keys reference the parent; e.g. Orders.A and Orders.B both pointing at
            // the parent form one group with Columns [A, B].
            var relations = LoadForeignKeyMetadata(connection, parentTableName)
                .Where(item => !excluded.Contains(item.TableName))
                .GroupBy(item => item.SchemaName + "." + item.TableName)
                .Select(group =>
                {
                    ForeignKeyMetadata metadata = group.First();
                    return new
                    {
                        metadata.SchemaName,
                        metadata.TableName,
                        Columns = group.Select(item => item.ColumnName).Distinct(StringComparer.OrdinalIgnoreCase).ToList()
                    };
                })
                .ToList();

            List<DeleteBlockerInfo> blockers = new List<DeleteBlockerInfo>();

            foreach (var relation in relations)
            {
                // For columns A and B this yields "[A] = @Id OR [B] = @Id", so a row referencing
                // the parent through both columns is counted once.
                string predicate = string.Join(" OR ", relation.Columns.Select(columnName => string.Format("[{0}] = @Id", EscapeIdentifier(columnName))));
                // Names sit inside brackets with ']' doubled, and the id goes in as a parameter
                // rather than into the text.
                string sql = string.Format("SELECT COUNT(*) FROM [{0}].[{1}] WHERE {2};", EscapeIdentifier(relation.SchemaName), EscapeIdentifier(relation.TableName), predicate);

                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    command.CommandTimeout = 60;
                    command.Parameters.Add("@Id", SqlDbType.Int).Value = id;
                    int rowCount = Convert.ToInt32(command.ExecuteScalar());
                    // Tables with no matching rows are dropped, so only actual references block
                    // the delete.
                    if (rowCount > 0)
                    {
                        blockers.Add(new DeleteBlockerInfo
                        {
                            TableName = relation.TableName,
                            RowCount = rowCount
                        });
                    }
                }
            }

            // Sorted by table name alone; equal table names in different schemas stay as separate
            // entries.
            return blockers.OrderBy(blocker => blocker.TableName).ToList();
        }

        /// <summary>
        /// Example: blockers Orders 3 and Items 1 give "Items: 1, Orders: 3"; null or empty
        /// blockers fall back to a generic phrase instead of the list.
        /// </summary>
        public static string CreateDeleteBlockedMessage(string tableName, IEnumerable<DeleteBlockerInfo> blockers)
        {
            string details = string.Join(", ", (blockers ?? Enumerable.Empty<DeleteBlockerInfo>())
                .OrderBy(blocker => blocker.TableName)
                .Select(blocker => string.Format("{0}: {1}", blocker.TableName, blocker.RowCount)));

            return string.Format("Запись {0} не может быть удалена, потому что на неё есть ссылки в таблицах: {1}.", tableName, string.IsNullOrWhiteSpace(details) ? "связанные данные" : details);
        }

        /// <summary>
        /// For deletes the database itself rejected; the server message is appended after a space,
        /// trimmed, or omitted when the exception is null or its message is blank.
        /// </summary>
        public static string CreateDeleteBlockedMessage(string tableName, SqlException ex)
        {
            string suffix = ex == null || string.IsNullOrWhiteSpace(ex.Message) ? string.Empty : " " + ex.Message.Trim();
            return string.Format("Запись {0} не может быть удалена из-за ограничений ссылочной целостности в БД.{1}", tableName, suffix);
        }

        /// <summary>
        /// 2601 and 2627 are SQL Server's duplicate key errors for a unique index and a unique
        /// constraint; the message must also name indexName, case-insensitively, so a clash on a
        /// different index returns false.
        /// </summary>
        public static bool IsDuplicateViolation(SqlException ex, string indexName)
        {
            return ex != null && (ex.Number == 2601 || ex.Number == 2627) && ex.Message.IndexOf(indexName, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// GetOrdinal throws when the column is absent, and GetInt32 throws on NULL; nullable
        /// columns need GetNullableInt32.
        /// </summary>
        public static int GetInt32(SqlDataReader reader, string columnName)
        {
            return reader.GetInt32(reader.GetOrdinal(columnName));
        }

        public static int? GetNullableInt32(SqlDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal) ? (int?)null : reader.GetInt32(ordinal);
        }

        /// <summary>
        /// Any column type is converted to text, and NULL becomes an empty string, so callers
        /// cannot tell NULL from an empty value.
        /// </summary>
        public static string GetString(SqlDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal) ? string.Empty : Convert.ToString(reader.GetValue(ordinal));
        }

        public static DateTime? GetNullableDateTime(SqlDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal) ? (DateTime?)null : reader.GetDateTime(ordinal);
        }

        public static bool? GetNullableBoolean(SqlDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal) ? (bool?)null : reader.GetBoolean(ordinal);
        }

        /// <summary>
        /// Null is mapped to DBNull.Value because ADO.NET does not send a parameter whose Value is
        /// null, and the command would then fail for a missing parameter.
        /// </summary>
        public static void AddNullableIntParameter(SqlCommand command, string name, int? value)
        {
            command.Parameters.Add(name, SqlDbType.Int).Value = (object)value ?? DBNull.Value;
        }

        public static void AddNullableStringParameter(SqlCommand command, string name, SqlDbType dbType, int size, string value)
        {
            SqlParameter parameter = command.Parameters.Add(name, dbType, size);
            parameter.Value = (object)value ?? DBNull.Value;
        }

        public static void AddNullableDateTimeParameter(SqlCommand command, string name, DateTime? value)
        {
            command.Parameters.Add(name, SqlDbType.DateTime).Value = (object)value ?? DBNull.Value;
        }

        /// <summary>
        /// Size -1 declares the parameter as varchar(max), so long text is not truncated.
        /// </summary>
        public static void AddNullableTextParameter(SqlCommand command, string name, string value)
        {
            SqlParameter parameter = command.Parameters.Add(name, SqlDbType.VarChar, -1);
            parameter.Value = (object)value ?? DBNull.Value;
        }

        /// <summary>
        /// Matches the referenced table by name in any schema; a composite foreign key yields one
        /// row per column.
        /// </summary>
        private static IReadOnlyList<ForeignKeyMetadata> LoadForeignKeyMetadata(SqlConnection connection, string parentTableName)
        {
            List<ForeignKeyMetadata> result = new List<ForeignKeyMetadata>();
            const string sql = @"
SELECT
    OBJECT_SCHEMA_NAME(fk.parent_object_id) AS SchemaName,
    OBJECT_NAME(fk.parent_object_id) AS TableName,
    childColumn.name AS ColumnName
FROM sys.foreign_keys fk
JOIN sys.foreign_key_columns fkc ON fkc.constraint_object_id = fk.object_id
JOIN sys.columns childColumn ON childColumn.object_id = fkc.parent_object_id AND childColumn.column_id = fkc.parent_column_id
WHERE OBJECT_NAME(fk.referenced_object_id) = @ParentTableName
ORDER BY TableName, ColumnName;";

            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.CommandTimeout = 60;
                // 128 is the length of SQL Server's sysname, the type of object names.
                command.Parameters.Add("@ParentTableName", SqlDbType.VarChar, 128).Value = parentTableName;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new ForeignKeyMetadata
                        {
                            SchemaName = GetString(reader, "SchemaName"),
                            TableName = GetString(reader, "TableName"),
                            ColumnName = GetString(reader, "ColumnName")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Doubling ']' only makes the name safe inside square brackets, which is how every caller
        /// here uses it.
        /// </summary>
        private static string EscapeIdentifier(string identifier)
        {
            return (identifier ?? string.Empty).Replace("]", "]]");
        }

        /// <summary>
        /// One row of the catalog query: a child column in a table whose foreign key references the
        /// parent table.
        /// </summary>
        private sealed class ForeignKeyMetadata
        {
            public string ColumnName { get; set; }
            public string SchemaName { get; set; }
            public string TableName { get; set; }
        }
    }
}
