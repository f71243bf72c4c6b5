/*
 * Adds a Join extension that concatenates a string sequence with a separator between items.
 */
using System.Collections.Generic;

namespace CalroNor.Common.Ext35.Extensions
{
    public static class EnumerableExtensions
    {
        public static string Join(this IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values);
        }
    }
}
