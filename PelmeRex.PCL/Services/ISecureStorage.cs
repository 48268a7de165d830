namespace PelmeRex.PCL.Services
{
    /// <summary>
    /// Values are stored by string key, and Insert replaces any existing value for that key.
    /// FindValueForKey returns defaultValue when the key is absent. Changes may only reach platform
    /// storage after Save is called, so call it after Insert or Delete when they must persist.
    /// </summary>
    public interface ISecureStorage
    {
        /// <summary>
        /// Gets specific type object for provided key. If the value doesn't exists default (empty) is returned.
        /// </summary>
        /// <typeparam name="T">Specific type of object</typeparam>
        /// <param name="key">A key.</param>
        /// <param name="defaultValue">Default value for a type.</param>
        /// <returns>Object of specific type for a key.</returns>
        T FindValueForKey<T>(string key, T defaultValue = default(T));

        /// <summary>
        /// Insert or replace object for a specific key.
        /// </summary>
        /// <param name="value">Object to save.</param>
        /// <param name="key">A key.</param>
        void Insert(object value, string key);

        /// <summary>
        /// Deletes a key from the storage.
        /// </summary>
        /// <param name="key">A key.</param>
        void Delete(string key);

        /// <summary>
        /// Saves whole storage to independent platform storage.
        /// </summary>
        void Save();
    }
}
