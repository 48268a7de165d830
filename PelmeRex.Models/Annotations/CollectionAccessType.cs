namespace PelmeRex.Models.Annotations
{
    [System.Flags] 
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// UpdatedContent includes the ModifyExistingContent bit, giving 6, so it also matches a
        /// test for 2.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }
}
