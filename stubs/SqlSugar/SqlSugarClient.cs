// Stand-in for the SqlSugar ORM: SqlSugarClient, its Ado (raw SQL, transactions) and Aop (statement
// log), and the attribute mapping of entities to tables. MySql runs on MySqlConnector, PostgreSQL on
// Npgsql, and SqlServer on the SQL Server stand-in (PostgreSQL from stubs/sqlserver.sh) through Npgsql.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SqlSugar
{
    public class SqlSugarClient : IDisposable
    {
        public ConnectionConfig CurrentConnectionConfig { get; }
        public AdoProvider Ado { get; }
        public AopProvider Aop { get; } = new AopProvider();

        public SqlSugarClient(ConnectionConfig config)
        {
            CurrentConnectionConfig = config;
            Ado = new AdoProvider(this);
        }

        public SugarQueryable<T> Queryable<T>() where T : class, new() { return new SugarQueryable<T>(this, EntityInfo.Get(typeof(T))); }
        public Insertable<T> Insertable<T>(T entity) where T : class, new() { return new Insertable<T>(this, new List<T> { entity }); }
        public Insertable<T> Insertable<T>(List<T> entities) where T : class, new() { return new Insertable<T>(this, entities); }
        public Updateable<T> Updateable<T>() where T : class, new() { return new Updateable<T>(this, new List<T>()); }
        public Updateable<T> Updateable<T>(T entity) where T : class, new() { return new Updateable<T>(this, new List<T> { entity }); }
        public Updateable<T> Updateable<T>(List<T> entities) where T : class, new() { return new Updateable<T>(this, entities); }
        public Deleteable<T> Deleteable<T>() where T : class, new() { return new Deleteable<T>(this); }

        public void BeginTran() { Ado.BeginTran(); }
        public void CommitTran() { Ado.CommitTran(); }
        public void RollbackTran() { Ado.RollbackTran(); }

        /// <summary>Rolls back a transaction still open, then closes the connection.</summary>
        public void Dispose() { Ado.Dispose(); }

        /// <summary>
        /// Unlike SqlSugar, which wraps names in square brackets on SQL Server, this stub leaves
        /// names bare for SqlServer, so a name that is a reserved word or holds a space goes
        /// unquoted there.
        /// </summary>
        internal string quote(string name)
        {
            switch (CurrentConnectionConfig.DbType)
            {
                // The SQL Server stand-in folds unquoted names, as SQL Server ignores their case.
                case DbType.SqlServer: return name;
                case DbType.PostgreSQL: return "\"" + name + "\"";
                default: return "`" + name + "`";
            }
        }
    }

    public class AopProvider
    {
        /// <summary>Called with each statement and its parameters before it runs.</summary>
        public Action<string, SugarParameter[]> OnLogExecuting { get; set; }
    }

    public class AdoProvider : IDisposable
    {
        private readonly SqlSugarClient client;
        private DbConnection connection;
        private DbTransaction transaction;

        /// <summary>Seconds; 0 keeps the provider's default.</summary>
        public int CommandTimeOut { get; set; }

        internal AdoProvider(SqlSugarClient client) { this.client = client; }

        public int ExecuteCommand(string sql, object parameters = null)
        {
            return run(sql, parameters, cmd => cmd.ExecuteNonQuery());
        }

        public object GetScalar(string sql, object parameters = null)
        {
            return run(sql, parameters, cmd => cmd.ExecuteScalar());
        }

        public string GetString(string sql, object parameters = null)
        {
            return Convert.ToString(GetScalar(sql, parameters), CultureInfo.InvariantCulture);
        }

        public int GetInt(string sql, object parameters = null)
        {
            return Extensions.UtilConvert.ObjToInt(GetScalar(sql, parameters));
        }

        public DataTable GetDataTable(string sql, object parameters = null)
        {
            return run(sql, parameters, cmd =>
            {
                DataTable table = new DataTable();
                using (DbDataReader reader = cmd.ExecuteReader()) table.Load(reader);
                return table;
            });
        }

        /// <summary>
        /// Parameters: none, an anonymous object (each property an @name), or a list or array of
        /// SugarParameter. A scalar T takes the first column, object gives one ExpandoObject per
        /// row, any other T is filled by column name.
        /// </summary>
        public List<T> SqlQuery<T>(string sql, object parameters = null)
        {
            return run(sql, parameters, cmd =>
            {
                using (DbDataReader reader = cmd.ExecuteReader()) return EntityInfo.read<T>(reader);
            });
        }

        public T SqlQuerySingle<T>(string sql, object parameters = null)
        {
            return SqlQuery<T>(sql, parameters).FirstOrDefault();
        }

        public void BeginTran()
        {
            open();
            transaction = connection.BeginTransaction();
        }

        public void CommitTran()
        {
            if (transaction == null) return;
            transaction.Commit();
            endTran();
        }

        public void RollbackTran()
        {
            if (transaction == null) return;
            transaction.Rollback();
            endTran();
        }

        public void Dispose()
        {
            try { RollbackTran(); }
            finally
            {
                connection?.Dispose();
                connection = null;
            }
        }

        private void endTran()
        {
            transaction.Dispose();
            transaction = null;
            closeIfAuto();
        }

        private void open()
        {
            if (connection == null)
            {
                string cs = client.CurrentConnectionConfig.ConnectionString;
                switch (client.CurrentConnectionConfig.DbType)
                {
                    // For SqlServer this stub opens an Npgsql connection, not the SqlClient one
                    // SqlSugar uses, which is what lets run cast each parameter to
                    // NpgsqlParameter.
                    case DbType.SqlServer: connection = new Npgsql.NpgsqlConnection(postgres(cs)); break;
                    case DbType.PostgreSQL: connection = new Npgsql.NpgsqlConnection(cs); break;
                    default: connection = new MySqlConnector.MySqlConnection(cs); break;
                }
            }
            if (connection.State != ConnectionState.Open) connection.Open();
        }

        /// <summary>
        /// A SqlClient connection string (server as host or host,port; database, login and password)
        /// in Npgsql's terms, for the SQL Server stand-in on SQL Server's port 1433.
        /// </summary>
        private static string postgres(string cs)
        {
            System.Data.SqlClient.SqlConnectionStringBuilder sql = new System.Data.SqlClient.SqlConnectionStringBuilder(cs);
            string[] server = sql.DataSource.Split(',');
            // Only the host before any backslash is kept, so a named instance is dropped rather
            // than resolved as SQL Server would. A missing port falls back to 1433, the SQL Server
            // default, and only the host, port, database, login and password are carried over.
            return new Npgsql.NpgsqlConnectionStringBuilder
            {
                Host = server[0].Split('\\')[0],
                Port = server.Length > 1 ? int.Parse(server[1]) : 1433,
                Database = sql.InitialCatalog,
                Username = sql.UserID,
                Password = sql.Password
            }.ConnectionString;
        }

        private void closeIfAuto()
        {
            if (transaction == null && client.CurrentConnectionConfig.IsAutoCloseConnection && connection != null) connection.Close();
        }

        internal TResult run<TResult>(string sql, object parameters, Func<DbCommand, TResult> action)
        {
            SugarParameter[] pars = toParameters(parameters);
            client.Aop.OnLogExecuting?.Invoke(sql, pars);
            bool sqlServer = client.CurrentConnectionConfig.DbType == DbType.SqlServer;
            if (sqlServer)
            {
                // The one T-SQL form the stand-in can't define as a function.
                sql = Regex.Replace(sql, @"\bConvert\s*\(\s*varchar\s*,\s*([^()]*)\)", "cast($1 as varchar)", RegexOptions.IgnoreCase);
            }
            open();
            try
            {
                using (DbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Transaction = transaction;
                    if (CommandTimeOut > 0) cmd.CommandTimeout = CommandTimeOut;
                    foreach (SugarParameter p in pars)
                    {
                        DbParameter dp = cmd.CreateParameter();
                        dp.ParameterName = p.ParameterName;
                        dp.Value = p.Value ?? DBNull.Value;
                        if (sqlServer && p.Value is string)
                        {
                            // Text takes the type its place asks for, as SQL Server converts it.
                            ((Npgsql.NpgsqlParameter)dp).NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
                        }
                        cmd.Parameters.Add(dp);
                    }
                    return action(cmd);
                }
            }
            finally
            {
                closeIfAuto();
            }
        }

        private static SugarParameter[] toParameters(object parameters)
        {
            if (parameters == null) return new SugarParameter[0];
            if (parameters is IEnumerable<SugarParameter> list) return list.ToArray();
            return parameters.GetType().GetProperties()
                .Select(p => new SugarParameter("@" + p.Name, p.GetValue(parameters, null))).ToArray();
        }
    }

    internal class ColumnInfo
    {
        public PropertyInfo Property;
        public string Name;
        public bool IsPrimaryKey;
        public bool IsIdentity;
        public bool IsIgnore;
    }

    /// <summary>The table and columns of an entity, read from SugarTable and SugarColumn.</summary>
    internal class EntityInfo
    {
        private static readonly ConcurrentDictionary<Type, EntityInfo> cache = new ConcurrentDictionary<Type, EntityInfo>();

        public string TableName;
        /// <summary>Every readable and writable property, ignored ones included.</summary>
        public List<ColumnInfo> All;
        /// <summary>The columns that are read and written: all but the ignored ones.</summary>
        public List<ColumnInfo> Columns;

        public static EntityInfo Get(Type type)
        {
            return cache.GetOrAdd(type, t =>
            {
                SugarTable table = t.GetCustomAttribute<SugarTable>();
                List<ColumnInfo> all = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                    .Select(p =>
                    {
                        SugarColumn c = p.GetCustomAttribute<SugarColumn>() ?? new SugarColumn();
                        return new ColumnInfo { Property = p, Name = c.ColumnName ?? p.Name, IsPrimaryKey = c.IsPrimaryKey, IsIdentity = c.IsIdentity, IsIgnore = c.IsIgnore };
                    }).ToList();
                return new EntityInfo { TableName = table?.TableName ?? t.Name, All = all, Columns = all.Where(c => !c.IsIgnore).ToList() };
            });
        }

        public ColumnInfo column(MemberInfo member)
        {
            return All.FirstOrDefault(c => c.Property.Name == member.Name);
        }

        internal static bool isScalar(Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid);
        }

        internal static List<T> read<T>(DbDataReader reader)
        {
            List<T> result = new List<T>();
            Type type = typeof(T);
            if (isScalar(type))
            {
                while (reader.Read()) result.Add((T)convert(reader.GetValue(0), type));
                return result;
            }
            if (type == typeof(object))
            {
                while (reader.Read())
                {
                    IDictionary<string, object> row = new ExpandoObject();
                    for (int i = 0; i < reader.FieldCount; i++) row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    result.Add((T)(object)row);
                }
                return result;
            }
            // Column names match without regard to case, each filling every property mapped to it; a
            // column the entity lacks is skipped.
            EntityInfo info = Get(type);
            List<PropertyInfo>[] props = new List<PropertyInfo>[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = reader.GetName(i);
                props[i] = info.Columns.Where(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase))
                    .Concat(info.All.Where(x => x.IsIgnore && string.Equals(x.Property.Name, name, StringComparison.OrdinalIgnoreCase))).Select(x => x.Property).ToList();
            }
            while (reader.Read())
            {
                T item = Activator.CreateInstance<T>();
                for (int i = 0; i < props.Length; i++)
                {
                    foreach (PropertyInfo p in props[i]) p.SetValue(item, convert(reader.GetValue(i), p.PropertyType), null);
                }
                result.Add(item);
            }
            return result;
        }

        internal static object convert(object value, Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull) return type.IsValueType && t == type ? Activator.CreateInstance(type) : null;
            if (t.IsInstanceOfType(value)) return value;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ChangeType(value, Enum.GetUnderlyingType(t), CultureInfo.InvariantCulture));
            if (t == typeof(Guid)) return Guid.Parse(value.ToString());
            if (t == typeof(string)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }
    }
}
