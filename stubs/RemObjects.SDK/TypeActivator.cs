// Stands in for RemObjects SDK's TypeActivator: builds the empty instance of a remotable type that
// the Serializer then fills.
namespace RemObjects.SDK
{
    public abstract class TypeActivator
    {
        public abstract object CreateInstance();
    }
}
