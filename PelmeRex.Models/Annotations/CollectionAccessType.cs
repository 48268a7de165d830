/*
 * Combinable bit flags for how a collection is accessed, where zero means no access.
 */
namespace PelmeRex.Models.Annotations
{
    [System.Flags] 
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// Equals 6, so setting it always sets ModifyExistingContent as well.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }
}
