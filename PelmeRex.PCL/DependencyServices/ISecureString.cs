namespace PelmeRex.PCL.DependencyServices
{
    /// <summary>
    /// The index argument picks which password buffer a call acts on. It must stay the same across
    /// rebuilds of one field, or edits land in another password.
    /// </summary>
    public interface ISecureString
    {
        /// <summary>
        /// Appends the char to the list of chars.
        /// </summary>
        /// <param name="number">Place wise entered character code of the char.</param>
        /// <param name="index">Index of the char used to make sure a correct char is edited on element rebuilds.</param>
        void AppendChar(int number, int index);

        /// <summary>
        /// Removes the char from the list of chars.
        /// </summary>
        /// <param name="charIndex">Index of chars list (-1 to remove last char).</param>
        /// <param name="index">Index of a password used to make sure a correct password is edited on element rebuilds.</param>
        void RemoveChar(int charIndex, int index);

        /// <summary>
        /// Gets the value string.
        /// </summary>
        /// <param name="index">Index of a password used to make sure a correct password is edited on element rebuilds.</param>
        /// <returns>A password</returns>
        string GetValue(int index);

        /// <summary>
        /// Clears the value of password.
        /// </summary>
        /// <param name="index">Index of a password used to make sure a correct password is edited on element rebuilds.</param>
        void Clear(int index);
    }
}
