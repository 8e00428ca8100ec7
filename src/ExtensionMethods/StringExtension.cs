/*
 * Returns the leading part of a string, at most maxLength characters long.
 */
using System;

namespace ExtensionMethods
{
    public static class StringExtension
    {
        public static string TruncateLongString(this string str, int maxLength)
        {
            return str.Substring(0, Math.Min(str.Length, maxLength));  
        }
    }
}
