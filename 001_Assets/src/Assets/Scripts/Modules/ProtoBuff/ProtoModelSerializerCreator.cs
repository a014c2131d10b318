/*
 * Declares a protobuf-net TypeModel subclass that can be created without arguments.
 */
using ProtoBuf.Meta;

public sealed partial class ProtoModelSerializerCreator : TypeModel
{
    public ProtoModelSerializerCreator()
    {
    }
}
