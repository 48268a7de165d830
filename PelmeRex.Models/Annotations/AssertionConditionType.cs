/*
 * Names four conditions a value can be checked against: true, false, null or non-null.
 */
namespace PelmeRex.Models.Annotations
{
    public enum AssertionConditionType
    {
        IS_TRUE,
        IS_FALSE,
        IS_NULL,
        IS_NOT_NULL
    }
}
