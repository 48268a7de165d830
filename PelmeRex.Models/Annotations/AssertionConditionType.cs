namespace PelmeRex.Models.Annotations
{
    public enum AssertionConditionType
    {
        /// <summary>
        /// Members have implicit values 0 to 3, so reordering them changes the stored numbers.
        /// </summary>
        IS_TRUE,
        IS_FALSE,
        IS_NULL,
        IS_NOT_NULL
    }
}
