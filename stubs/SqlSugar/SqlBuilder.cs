// Stand-in for the SqlSugar ORM: turns the lambdas of Where, Select, OrderBy and SetColumns into
// SQL. Entity members become quoted columns; every other value (constants, captured locals) is
// evaluated and passed as a parameter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SqlSugar
{
    internal class SqlBuilder
    {
        private readonly SqlSugarClient client;
        internal readonly EntityInfo table;
        internal readonly List<SugarParameter> parameters = new List<SugarParameter>();
        private readonly List<string> conditions = new List<string>();

        internal SqlBuilder(SqlSugarClient client, EntityInfo table)
        {
            this.client = client;
            this.table = table;
        }

        internal void and(Expression predicate) { conditions.Add(sql(predicate)); }

        internal void and(string condition) { conditions.Add(condition); }

        internal string whereClause()
        {
            return conditions.Count == 0 ? "" : " WHERE " + string.Join(" AND ", conditions.Select(c => "(" + c + ")"));
        }

        internal string parameter(object value)
        {
            string name = "@w" + parameters.Count;
            parameters.Add(new SugarParameter(name, value));
            return name;
        }

        internal string sql(Expression e)
        {
            e = strip(e);
            if (!usesParameter(e)) return parameter(Expression.Lambda(e).Compile().DynamicInvoke());
            switch (e)
            {
                case MemberExpression m when m.Expression is ParameterExpression:
                    return client.quote(EntityInfo.Get(m.Expression.Type).column(m.Member)?.Name ?? m.Member.Name);
                case UnaryExpression u when u.NodeType == ExpressionType.Not:
                    return "NOT (" + sql(u.Operand) + ")";
                case BinaryExpression b:
                    return binary(b);
                case MethodCallExpression call when call.Method.Name == "Equals":
                    return compare(call.Object ?? call.Arguments[0], call.Arguments[call.Arguments.Count - 1], ExpressionType.Equal);
                case MethodCallExpression call when call.Method.Name == "Contains":
                    // list.Contains(it.x) or Enumerable.Contains(list, it.x): column IN (@a, @b, ...)
                    Expression list = call.Object ?? call.Arguments[0];
                    Expression item = call.Arguments[call.Arguments.Count - 1];
                    // A Contains whose collection uses the lambda parameter, such as
                    // it.Name.Contains("x"), breaks out and reaches the throw below, whereas
                    // SqlSugar turns a string Contains into a LIKE test.
                    if (usesParameter(list)) break;
                    List<string> names = ((IEnumerable)Expression.Lambda(list).Compile().DynamicInvoke()).Cast<object>().Select(parameter).ToList();
                    return names.Count == 0 ? "1 = 0" : sql(item) + " IN (" + string.Join(", ", names) + ")";
            }
            // Unlike SqlSugar, which translates many more forms such as arithmetic, string methods
            // and SqlFunc calls, this stub throws for anything outside members, NOT, comparisons,
            // AND/OR, Equals and a Contains over a constant collection.
            throw new NotSupportedException("expression not supported: " + e);
        }

        private string binary(BinaryExpression b)
        {
            switch (b.NodeType)
            {
                case ExpressionType.AndAlso: return "(" + sql(b.Left) + ") AND (" + sql(b.Right) + ")";
                case ExpressionType.OrElse: return "(" + sql(b.Left) + ") OR (" + sql(b.Right) + ")";
                default: return compare(b.Left, b.Right, b.NodeType);
            }
        }

        private string compare(Expression left, Expression right, ExpressionType type)
        {
            string op;
            switch (type)
            {
                case ExpressionType.Equal: op = " = "; break;
                case ExpressionType.NotEqual: op = " <> "; break;
                case ExpressionType.GreaterThan: op = " > "; break;
                case ExpressionType.GreaterThanOrEqual: op = " >= "; break;
                case ExpressionType.LessThan: op = " < "; break;
                case ExpressionType.LessThanOrEqual: op = " <= "; break;
                default: throw new NotSupportedException("operator not supported: " + type);
            }
            // A comparison with null becomes IS NULL / IS NOT NULL.
            foreach (Expression[] pair in new[] { new[] { left, right }, new[] { right, left } })
            {
                if ((type == ExpressionType.Equal || type == ExpressionType.NotEqual) && !usesParameter(pair[1])
                    && Expression.Lambda(strip(pair[1])).Compile().DynamicInvoke() == null)
                    return sql(pair[0]) + (type == ExpressionType.Equal ? " IS NULL" : " IS NOT NULL");
            }
            return sql(left) + op + sql(right);
        }

        private static Expression strip(Expression e)
        {
            while (e.NodeType == ExpressionType.Convert || e.NodeType == ExpressionType.ConvertChecked || e.NodeType == ExpressionType.Quote)
                e = ((UnaryExpression)e).Operand;
            return e;
        }

        private static bool usesParameter(Expression e)
        {
            ParameterFinder finder = new ParameterFinder();
            finder.Visit(e);
            return finder.found;
        }

        private class ParameterFinder : ExpressionVisitor
        {
            internal bool found;

            protected override Expression VisitParameter(ParameterExpression node)
            {
                found = true;
                return node;
            }
        }
    }
}
