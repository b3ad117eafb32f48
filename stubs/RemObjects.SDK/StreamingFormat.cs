// Stands in for RemObjects SDK's StreamingFormat: how a value is put on the wire. The JSON envelope
// of this stand-in keeps every string as Unicode, so the format only travels with the call.
namespace RemObjects.SDK
{
    public enum StreamingFormat
    {
        Default = 0,
        AnsiString = 1,
        WideString = 2,
        Utf8String = 3,
        UTF8String = 3,
        Native = 4
    }
}
