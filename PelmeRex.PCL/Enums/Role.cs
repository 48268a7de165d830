namespace PelmeRex.PCL.Enums
{
    /// <summary>
    /// User roles
    /// </summary>
    public enum Role
    {
        /// <summary>
        /// Numbering starts at 1, so default(Role), which is 0, matches neither Admin nor User.
        /// </summary>
        Admin = 1,
        User = 2,
    }
}
