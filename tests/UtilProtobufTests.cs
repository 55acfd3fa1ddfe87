/*
 * Round-trips a protobuf-net contract through UtilProtobuf and checks that its bytes are
 * gzip-wrapped.
 */
using System.Collections.Generic;
using ProtoBuf;

public class UtilProtobufTests
{
    [ProtoContract]
    public class Sample
    {
        [ProtoMember(1)] public int Id;
        [ProtoMember(2)] public List<string> Names = new List<string>();
    }

    [Fact]
    public void SerializeGzipsAndDeserializeRestores()
    {
        Sample sample = new Sample { Id = 42, Names = { "a", "bb" } };
        byte[] bytes = UtilProtobuf.Serialize(sample);
        // 1f 8b is the gzip magic number, so Serialize's output is gzip data around the protobuf
        // bytes.
        Assert.Equal(0x1f, bytes[0]);
        Assert.Equal(0x8b, bytes[1]);
        Sample back = UtilProtobuf.Deserialize<Sample>(bytes);
        Assert.Equal(42, back.Id);
        Assert.Equal(new[] { "a", "bb" }, back.Names);
    }
}
