// Stand-in for ELMAH's ErrorLogEntry (package elmah, not served here): an error read back from the
// log, with the id it was stored under.
namespace Elmah
{
    public class ErrorLogEntry
    {
        public ErrorLogEntry(ErrorLog log, string id, Error error)
        {
            Log = log;
            Id = id;
            Error = error;
        }

        public ErrorLog Log { get; private set; }
        public string Id { get; private set; }
        public Error Error { get; private set; }
    }
}
