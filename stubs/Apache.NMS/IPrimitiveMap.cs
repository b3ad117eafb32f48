// Stands in for Apache.NMS's IPrimitiveMap: the named string properties carried with a message.
namespace Apache.NMS
{
    public interface IPrimitiveMap
    {
        /// <summary>
        /// Null when the message carries no property of that name.
        /// </summary>
        string GetString(string key);

        void SetString(string key, string value);
    }
}
