/*
 * Pairs raw bytes with an extension string, both stored exactly as the constructor receives them.
 */
namespace Area.Setores.Models
{
    public class FileModel
    {
        public FileModel(byte[] arrayByte, string extension)
        {
            ArrayByte = arrayByte;
            Extension = extension;
        }

        public byte[] ArrayByte { get; set; }
        public string Extension { get; set; }
    }
}
