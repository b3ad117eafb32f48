// Stands in for RemObjects SDK's IMessage: one call (library, interface, method and its named
// values) and, after dispatch, its answer.
using System;

namespace RemObjects.SDK
{
    public interface IMessage
    {
        void InitializeRequestMessage(IChannel aChannel, string aLibraryName, string aInterfaceName, string aMessageName);
        void FinalizeMessage();
        void Clear();

        void WriteInt32(string aName, int aValue);
        void WriteDouble(string aName, double aValue);
        void WriteBoolean(string aName, bool aValue);
        void WriteDateTime(string aName, DateTime aValue);
        void WriteGuid(string aName, Guid aValue);
        void WriteUtf8String(string aName, string aValue);
        void WriteWideString(string aName, string aValue);
        void WriteAnsiString(string aName, string aValue);
        void Write(string aName, object aValue, Type aType, StreamingFormat aFormat);

        int ReadInt32(string aName);
        double ReadDouble(string aName);
        bool ReadBoolean(string aName);
        DateTime ReadDateTime(string aName);
        Guid ReadGuid(string aName);
        string ReadUtf8String(string aName);
        string ReadWideString(string aName);
        string ReadAnsiString(string aName);
        object Read(string aName, Type aType, StreamingFormat aFormat);
    }
}
