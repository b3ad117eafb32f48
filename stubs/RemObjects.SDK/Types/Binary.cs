// Stands in for RemObjects SDK's Binary: a block of bytes (a memory stream) that travels as one value.
using System.IO;

namespace RemObjects.SDK.Types
{
    public class Binary : MemoryStream
    {
        public Binary(byte[] dados)
        {
            Write(dados, 0, dados.Length);
            Position = 0;
        }
    }
}
