// Stand-in for the SubSonic 2 runtime: only the members the order system calls, doing real,
// parameterised SQL on MariaDB through MySqlConnector. Connections opened in a TransactionScope enlist in it.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using MySqlConnector;

namespace SubSonic
{
    public enum QueryType { Select, Update, Delete }

    public enum Comparison { Is, LessOrEquals }

    internal static class Db
    {
        //连接字符串：环境变量 ORDERBLL_DB，否则为 stubs/mariadb/start 建的库
        private static string ConnectionString => Environment.GetEnvironmentVariable("ORDERBLL_DB")
            ?? "Server=localhost;Database=orderbll;User ID=orderbll;Password=orderbll";

        public static MySqlCommand Command(string sql, IEnumerable<object> args)
        {
            var conn = new MySqlConnection(ConnectionString);
            conn.Open();
            var cmd = new MySqlCommand(sql, conn);
            foreach (var arg in args)
                cmd.Parameters.AddWithValue("@p" + cmd.Parameters.Count, arg ?? DBNull.Value);
            return cmd;
        }

        public static void Execute(string sql, IEnumerable<object> args)
        {
            using var cmd = Command(sql, args);
            using (cmd.Connection) cmd.ExecuteNonQuery();
        }

        public static DataSet Fill(string sql, IEnumerable<object> args)
        {
            using var cmd = Command(sql, args);
            using (cmd.Connection)
            {
                var ds = new DataSet();
                new MySqlDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }
    }

    public class Query
    {
        private readonly string table;
        private readonly List<string> wheres = new List<string>(), sets = new List<string>();
        private readonly List<object> args = new List<object>();
        private string orderBy = "";

        public Query(string table) { this.table = table; }

        public QueryType QueryType { get; set; }

        public void AddWhere(string column, object value) => AddWhere(column, Comparison.Is, value);

        public void AddWhere(string column, Comparison comparison, object value)
        {
            if (value == null) { wheres.Add($"`{column}` IS NULL"); return; }
            wheres.Add($"`{column}` {(comparison == Comparison.LessOrEquals ? "<=" : "=")} @p{args.Count}");
            args.Add(value);
        }

        public void AddUpdateSetting(string column, object value)
        {
            sets.Add($"`{column}` = @p{args.Count}");
            args.Add(value);
        }

        public void ORDER_BY(string column, string direction) => orderBy = $" ORDER BY `{column}` {(direction == "desc" ? "DESC" : "ASC")}";

        private string Where => wheres.Count == 0 ? "" : " WHERE " + string.Join(" AND ", wheres);

        private string Select => $"SELECT * FROM `{table}`{Where}{orderBy}";

        public void Execute() => Db.Execute(QueryType == QueryType.Delete ? $"DELETE FROM `{table}`{Where}"
            : $"UPDATE `{table}` SET {string.Join(", ", sets)}{Where}", args);

        public DataSet ExecuteDataSet() => Db.Fill(Select, args);

        public IDataReader ExecuteReader() => Db.Command(Select, args).ExecuteReader(CommandBehavior.CloseConnection);
    }

    public class StoredProcedure
    {
        private readonly string name;
        private readonly object[] args;

        public StoredProcedure(string name, params object[] args) { this.name = name; this.args = args; }

        public DataSet GetDataSet() => Db.Fill($"CALL `{name}`({string.Join(", ", args.Select((a, i) => "@p" + i))})", args);
    }

    public abstract class ActiveRecord<T> where T : ActiveRecord<T>, new()
    {
        private static readonly string Table = typeof(T).GetCustomAttribute<TableAttribute>()?.Name ?? typeof(T).Name;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private bool loaded;

        public static Query CreateQuery() => new Query(Table);

        protected TValue Get<TValue>([CallerMemberName] string column = null)
        {
            values.TryGetValue(column, out var value);
            if (value == null || value is DBNull) return default;
            return (TValue)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue));
        }

        protected void Set(object value, [CallerMemberName] string column = null) => values[column] = value;

        //新记录插入所设的列；读出的记录按主键（第一列）更新
        public void Save()
        {
            // After an insert, loaded stays false, so saving the same object again inserts a
            // second row, and a loaded record is updated by whichever column came first in its
            // row; SubSonic itself marks a record as old once it is saved and updates by the
            // schema's primary key.
            var columns = values.Keys.ToList();
            Db.Execute(loaded
                ? $"UPDATE `{Table}` SET {string.Join(", ", columns.Select((c, i) => $"`{c}` = @p{i}"))} WHERE `{columns[0]}` = @p0"
                : $"INSERT INTO `{Table}` (`{string.Join("`, `", columns)}`) VALUES ({string.Join(", ", columns.Select((c, i) => "@p" + i))})",
                values.Values);
        }

        public void MarkNew() => loaded = false;

        internal void Load(IDataRecord record)
        {
            for (var i = 0; i < record.FieldCount; i++) values[record.GetName(i)] = record.GetValue(i);
            loaded = true;
        }
    }

    public class ActiveList<T, TList> : List<T> where T : ActiveRecord<T>, new() where TList : ActiveList<T, TList>
    {
        public void SaveAll() { foreach (var item in this) item.Save(); }

        public void LoadAndCloseReader(IDataReader reader)
        {
            using (reader)
                while (reader.Read())
                {
                    var item = new T();
                    item.Load(reader);
                    Add(item);
                }
        }
    }
}
