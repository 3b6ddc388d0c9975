/*
 * Null and emptiness checks for strings, object argument lists, lists and dictionaries, all
 * returning booleans. Each negative form simply inverts its positive one, and CmdUtil uses
 * isNotBlank to decide whether to set optional process settings.
 */
using System.Collections.Generic;
using System;

namespace ToolsCommon.escort.util
{
    public class Assert
    {
        /// <summary>
        /// Only null and "" count as blank; a string of spaces is not blank.
        /// </summary>
        public static bool isBlank(string arg)
        {
            return string.IsNullOrEmpty(arg);
        }
        public static bool isNotBlank(string arg)
        {
            return !isBlank(arg);
        }
        public static bool isNotBlanks(string[] args)
        {
            return !isBlanks(args);
        }
        /// <summary>
        /// Returns true at the first blank element. An empty array gives false, and a null array
        /// throws when the loop iterates it.
        /// </summary>
        public static bool isBlanks(params string[] args)
        {
            // 是否有空参数
            foreach (var arg in args)
            {
                if (isBlank(arg)) { return true; }
            }
            return false;
        }

        /// <summary>
        /// An argument also fails when its ToString() is null or empty, so an empty string counts
        /// as missing. A null array gives false, while an empty array gives true.
        /// </summary>
        public static bool nonNull(params object[] args)
        {
            if (args == null) { return false; }
            foreach (var arg in args)
            {
                if (arg == null || string.IsNullOrEmpty(arg.ToString())) { return false; }
            }
            return true;
        }

        public static bool anyNull(params object[] args)
        {
            return !nonNull(args);
        }
        public static bool isNull(object arg)
        {
            return arg == null;
        }
        public static bool isNotNull(object arg)
        {
            return !isNull(arg);
        }
        public static bool isEmpty<T>(List<T> list)
        {
            return list == null || list.Count < 1;
        }
        public static bool nonEmpty<T>(List<T> list)
        {
            return !isEmpty(list);
        }
        public static bool isEmpty<K, V>(Dictionary<K, V> dict)
        {
            return dict == null || dict.Count < 1;
        }
        public static bool nonEmpty<K, V>(Dictionary<K, V> dict)
        {
            return !isEmpty(dict);
        }
    }
}
