/*
 * Reads a test message from a ByteBuf in a fixed order (string, byte, short, int, long, float)
 * matching TestOutbound.Serialize; Deserialize leaves testFragmented unset.
 */
namespace UnifiedNetwork.Test {

    public class TestInbound : Inbound {
        public string testString;
        public byte testByte;
        public short testShort;
        public int testInt;
        public long testLong;
        public float testFloat;
        public long[] testFragmented;

        public void Deserialize(ByteBuf buffer) {
            testString = buffer.GetString(true);
            testByte = buffer.GetByte();
            testShort = buffer.GetShort();
            testInt = buffer.GetInt();
            testLong = buffer.GetLong();
            testFloat = buffer.GetFloat();
        }
    }
}
