// Stands in for Apache.NMS's ITextMessage: a message whose body is text.
namespace Apache.NMS
{
    public interface ITextMessage : IMessage
    {
        string Text { get; set; }
    }
}
