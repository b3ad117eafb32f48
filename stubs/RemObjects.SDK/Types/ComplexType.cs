// Stands in for RemObjects SDK's ComplexType: a record that writes and reads its own fields, by
// name, through the Serializer it is given.
namespace RemObjects.SDK.Types
{
    public abstract class ComplexType
    {
        public abstract void ReadComplex(Serializer aSerializer);

        public abstract void WriteComplex(Serializer aSerializer);
    }
}
