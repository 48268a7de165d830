/*
 * Pattern checks on digit strings.
 */
using System.Linq;

namespace PelmeRex.PCL.Helpers
{
    public static class StringHelper
    {
        #region Methods

        internal static bool IsIncreasing(string value)
        {
            // True when value is a run of consecutive ascending digits, such as "345". "35" is not
            // a substring, so it gives false.
            return "0123456789".Contains(value);
        }

        internal static bool IsDecreasing(string value)
        {
            // Same as IsIncreasing with the digits in descending order, so "543" gives true.
            return "9876543210".Contains(value);
        }

        internal static bool IsSame(string value)
        {
            // True when every character is the same, such as "7777"; "7787" has two distinct
            // characters and gives false.
            return value.Distinct().Count() == 1;
        }

        #endregion
    }
}
