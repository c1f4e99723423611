/*
 * Writes a test message into a ByteBuf as string, byte, short, int, long, float;
 * TestInbound.Deserialize reads in the same order, so a change on one side needs the same change
 * on the other.
 */
namespace UnifiedNetwork.Test {
    public class TestOutbound : Outbound {
        public string testString;
        public byte testByte;
        public short testShort;
        public int testInt;
        public long testLong;
        public float testFloat;

        public void Serialize(ByteBuf buffer) {
            buffer.PutString(testString, true);
            buffer.PutByte(testByte);
            buffer.PutShort(testShort);
            buffer.PutInt(testInt);
            buffer.PutLong(testLong);
            buffer.PutFloat(testFloat);
        }
    }
}
