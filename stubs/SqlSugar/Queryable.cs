// Stand-in for the SqlSugar ORM: Queryable (where, select, order, list, first, count, pages),
// Insertable, Updateable and Deleteable, each building one parameterised statement.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SqlSugar
{
    public class SugarQueryable<T>
    {
        private readonly SqlSugarClient client;
        private readonly EntityInfo table;
        private readonly SqlBuilder where;
        private string select;
        private string orderBy;

        internal SugarQueryable(SqlSugarClient client, EntityInfo table, SqlBuilder where = null, string select = null, string orderBy = null)
        {
            this.client = client;
            this.table = table;
            this.where = where ?? new SqlBuilder(client, table);
            this.select = select ?? string.Join(", ", table.Columns.Select(c => client.quote(c.Name)));
            this.orderBy = orderBy;
        }

        public SugarQueryable<T> Where(Expression<Func<T, bool>> predicate)
        {
            where.and(predicate.Body);
            return this;
        }

        /// <summary>Equal compares the column with FieldValue; Like finds FieldValue anywhere in it.</summary>
        public SugarQueryable<T> Where(List<IConditionalModel> conditions)
        {
            // Only ConditionalModel entries are read, and any ConditionalType other than Like is
            // compared with equals. SqlSugar also honours its other condition types and grouped
            // ConditionalCollections, which this stub skips or turns into equality.
            foreach (ConditionalModel c in conditions.OfType<ConditionalModel>())
            {
                bool like = c.ConditionalType == ConditionalType.Like;
                where.and(client.quote(c.FieldName) + (like ? " LIKE " : " = ") + where.parameter(like ? "%" + c.FieldValue + "%" : c.FieldValue));
            }
            return this;
        }

        /// <summary>A member gives that one column; a member init gives each column under its new name.</summary>
        public SugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> selector)
        {
            string columns;
            if (selector.Body is MemberInitExpression init)
                columns = string.Join(", ", init.Bindings.OfType<MemberAssignment>()
                    .Select(b => where.sql(b.Expression) + " AS " + client.quote(EntityInfo.Get(typeof(TResult)).column(b.Member)?.Name ?? b.Member.Name)));
            else
                columns = where.sql(selector.Body);
            return new SugarQueryable<TResult>(client, table, where, columns, orderBy);
        }

        public SugarQueryable<T> OrderBy(Expression<Func<T, object>> column, OrderByType type = OrderByType.Asc)
        {
            string item = where.sql(column.Body) + (type == OrderByType.Desc ? " DESC" : " ASC");
            orderBy = orderBy == null ? item : orderBy + ", " + item;
            return this;
        }

        public List<T> ToList() { return query(null, null); }

        public T First() { return query(0, 1).FirstOrDefault(); }

        public int Count()
        {
            return client.Ado.GetInt("SELECT COUNT(1) FROM " + client.quote(table.TableName) + where.whereClause(), where.parameters);
        }

        /// <summary>pageIndex counts from 1.</summary>
        public List<T> ToPageList(int pageIndex, int pageSize)
        {
            return query(Math.Max(0, pageIndex - 1) * pageSize, pageSize);
        }

        public List<T> ToPageList(int pageIndex, int pageSize, ref int totalNumber)
        {
            totalNumber = Count();
            return ToPageList(pageIndex, pageSize);
        }

        private List<T> query(int? skip, int? take)
        {
            string from = " FROM " + client.quote(table.TableName) + where.whereClause();
            string order = orderBy == null ? "" : " ORDER BY " + orderBy;
            string sql;
            if (take == null)
                sql = "SELECT " + select + from + order;
            else
                sql = "SELECT " + select + from + order + " LIMIT " + take + " OFFSET " + skip;
            return client.Ado.SqlQuery<T>(sql, where.parameters);
        }
    }

    public class Insertable<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly List<T> entities;
        private readonly EntityInfo table = EntityInfo.Get(typeof(T));

        internal Insertable(SqlSugarClient client, List<T> entities)
        {
            this.client = client;
            this.entities = entities;
        }

        /// <summary>Inserts every row, leaving out identity and ignored columns; returns the rows written.</summary>
        public int ExecuteCommand()
        {
            return entities.Sum(e => client.Ado.ExecuteCommand(insertSql(e, out List<SugarParameter> pars), pars));
        }

        /// <summary>Inserts the (first) row and returns the identity the database gave it.</summary>
        public int ExecuteReturnIdentity()
        {
            string sql = insertSql(entities[0], out List<SugarParameter> pars);
            switch (client.CurrentConnectionConfig.DbType)
            {
                case DbType.SqlServer: sql += ";SELECT SCOPE_IDENTITY()"; break;
                case DbType.PostgreSQL: sql += ";SELECT LASTVAL()"; break;
                // Every database type other than SQL Server and PostgreSQL gets LAST_INSERT_ID()
                // here, SQLite included. SqlSugar builds the identity query to suit each database
                // type.
                default: sql += ";SELECT LAST_INSERT_ID()"; break;
            }
            return Extensions.UtilConvert.ObjToInt(client.Ado.GetScalar(sql, pars));
        }

        /// <summary>Inserts the row and returns it with its identity set.</summary>
        public T ExecuteReturnEntity()
        {
            int id = ExecuteReturnIdentity();
            ColumnInfo identity = table.Columns.FirstOrDefault(c => c.IsIdentity);
            if (identity != null) identity.Property.SetValue(entities[0], EntityInfo.convert(id, identity.Property.PropertyType), null);
            return entities[0];
        }

        private string insertSql(T entity, out List<SugarParameter> pars)
        {
            List<ColumnInfo> columns = table.Columns.Where(c => !c.IsIdentity).ToList();
            pars = columns.Select((c, i) => new SugarParameter("@p" + i, c.Property.GetValue(entity, null))).ToList();
            return "INSERT INTO " + client.quote(table.TableName) + " (" + string.Join(", ", columns.Select(c => client.quote(c.Name)))
                + ") VALUES (" + string.Join(", ", pars.Select(p => p.ParameterName)) + ")";
        }
    }

    public class Updateable<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly List<T> entities;
        private readonly EntityInfo table = EntityInfo.Get(typeof(T));
        private readonly SqlBuilder builder;
        private readonly List<string> sets = new List<string>();
        private bool ignoreNull;

        internal Updateable(SqlSugarClient client, List<T> entities)
        {
            this.client = client;
            this.entities = entities;
            builder = new SqlBuilder(client, table);
        }

        /// <summary>true leaves out the columns whose value is null.</summary>
        public Updateable<T> IgnoreColumns(bool ignoreAllNullColumns)
        {
            ignoreNull = ignoreAllNullColumns;
            return this;
        }

        /// <summary>Takes a member init (new T { a = x }) or a comparison (it.a == x): each sets column a to x.</summary>
        public Updateable<T> SetColumns(Expression<Func<T, T>> columns)
        {
            foreach (MemberAssignment b in ((MemberInitExpression)columns.Body).Bindings.OfType<MemberAssignment>())
                sets.Add(client.quote(table.column(b.Member).Name) + " = " + builder.sql(b.Expression));
            return this;
        }

        public Updateable<T> SetColumns(Expression<Func<T, bool>> column)
        {
            BinaryExpression b = (BinaryExpression)column.Body;
            sets.Add(builder.sql(b.Left) + " = " + builder.sql(b.Right));
            return this;
        }

        public Updateable<T> Where(Expression<Func<T, bool>> predicate)
        {
            builder.and(predicate.Body);
            return this;
        }

        /// <summary>With SetColumns, one statement over the Where rows; otherwise each entity by its primary key.</summary>
        public int ExecuteCommand()
        {
            if (sets.Count > 0)
                return client.Ado.ExecuteCommand("UPDATE " + client.quote(table.TableName) + " SET " + string.Join(", ", sets) + builder.whereClause(), builder.parameters);
            List<ColumnInfo> keys = table.Columns.Where(c => c.IsPrimaryKey).ToList();
            if (keys.Count == 0) throw new InvalidOperationException(typeof(T).Name + " has no primary key");
            int count = 0;
            foreach (T entity in entities)
            {
                List<SugarParameter> pars = new List<SugarParameter>();
                Func<ColumnInfo, string> assign = c =>
                {
                    pars.Add(new SugarParameter("@p" + pars.Count, c.Property.GetValue(entity, null)));
                    return client.quote(c.Name) + " = " + pars[pars.Count - 1].ParameterName;
                };
                List<string> set = table.Columns.Where(c => !c.IsPrimaryKey && !c.IsIdentity && !(ignoreNull && c.Property.GetValue(entity, null) == null)).Select(assign).ToList();
                if (set.Count == 0) continue;
                string sql = "UPDATE " + client.quote(table.TableName) + " SET " + string.Join(", ", set) + " WHERE " + string.Join(" AND ", keys.Select(assign));
                count += client.Ado.ExecuteCommand(sql, pars);
            }
            return count;
        }
    }

    public class Deleteable<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly SqlBuilder builder;

        internal Deleteable(SqlSugarClient client)
        {
            this.client = client;
            builder = new SqlBuilder(client, EntityInfo.Get(typeof(T)));
        }

        public Deleteable<T> Where(Expression<Func<T, bool>> predicate)
        {
            builder.and(predicate.Body);
            return this;
        }

        /// <summary>Without Where, every row goes.</summary>
        public int ExecuteCommand()
        {
            return client.Ado.ExecuteCommand("DELETE FROM " + client.quote(builder.table.TableName) + builder.whereClause(), builder.parameters);
        }
    }
}
