// Stand-in for the SqlSugar ORM: its mapping attributes, connection settings, parameters, query
// conditions and the ObjTo* conversions, as EscortService and GalveVo use them.
using System;
using System.Globalization;

namespace SqlSugar
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SugarTable : Attribute
    {
        public string TableName { get; }
        public SugarTable(string tableName) { TableName = tableName; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumn : Attribute
    {
        public string ColumnName { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsIdentity { get; set; }
        /// <summary>Never written; still filled when a query returns a column of its name.</summary>
        public bool IsIgnore { get; set; }
    }

    public enum DbType { MySql, SqlServer, PostgreSQL }

    public enum InitKeyType { Attribute }

    public enum OrderByType { Asc, Desc }

    public enum ConditionalType { Equal, Like }

    public class ConnectionConfig
    {
        public string ConnectionString { get; set; }
        public DbType DbType { get; set; }
        /// <summary>The connection closes after each command unless a transaction is open.</summary>
        public bool IsAutoCloseConnection { get; set; }
        public InitKeyType InitKeyType { get; set; }
    }

    public class SugarParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }

        public SugarParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }
    }

    public interface IConditionalModel { }

    /// <summary>FieldName is the column name; Like matches FieldValue anywhere in the column.</summary>
    public class ConditionalModel : IConditionalModel
    {
        public string FieldName { get; set; }
        public ConditionalType ConditionalType { get; set; }
        public string FieldValue { get; set; }
    }
}

namespace SqlSugar.Extensions
{
    public static class UtilConvert
    {
        /// <summary>0 when the value is null, DBNull or not an integer.</summary>
        public static int ObjToInt(this object value)
        {
            int result;
            if (value == null || value is DBNull) return 0;
            if (value is Enum) return Convert.ToInt32(value);
            return int.TryParse(value.ToString(), out result) ? result : 0;
        }

        /// <summary>0 when the value is null, DBNull or not a number.</summary>
        public static decimal ObjToDecimal(this object value)
        {
            decimal result;
            if (value == null || value is DBNull) return 0;
            return decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>"" for null, otherwise the trimmed text.</summary>
        public static string ObjToString(this object value)
        {
            return value == null ? "" : value.ToString().Trim();
        }
    }
}
