/*
 * Keys that name the POS data source: one of three database engines, or a URL.
 */
namespace EscortService.escort.constant
{
    public class PosDbType
    {
        public static readonly string SQLSERVER = "sqlserver";
        public static readonly string MYSQL = "mysql";
        public static readonly string PG_SQL = "pg_sql";
        public static readonly string URL = "url";
    }
}
