/*
 * Exercises the connector's send and receive paths with two op codes: one carrying a fixed set of
 * typed test values (string, byte, short, int, long, float), and one carrying no payload. The
 * constructor registers receivers for both codes, and the handlers write whatever arrives to
 * Unity's debug log.
 */
using UnityEngine;

namespace UnifiedNetwork.Test
{
    public class TestHandler : AbstractHandler
    {
        private const byte TEST_OP_CODE = 5;
        private const byte TEST_OP_CODE_EMPTY = 6;

        public TestHandler(Connector connector) : base(connector)
        {
            // The single outbound object is reused by every send, and each send overwrites all of
            // its fields.
            testOutboundMessage = new TestOutbound();
            RegisterAllReceiver();
        }

        private TestOutbound testOutboundMessage { get; set; }

        public void RegisterAllReceiver()
        {
            RegisterReceiver(TEST_OP_CODE, new TestInbound(), new OnMessageReceived(OnTestReceived));
            // Op code 6 gets no inbound object, matching the payload-free send in TestSendEmpty.
            RegisterReceiver(TEST_OP_CODE_EMPTY, null, new OnMessageReceived(OnTestReceivedEmpty));
        }

        public void TestSend()
        {
            testOutboundMessage.testString = "test ă â ẩ ơ ư ộ ễ";
            testOutboundMessage.testByte = 0x01;
            testOutboundMessage.testShort = 100;
            testOutboundMessage.testInt = 100000;
            testOutboundMessage.testLong = 1000000000000;
            testOutboundMessage.testFloat = 1.23f;

            connector.Send(TEST_OP_CODE, testOutboundMessage);
        }

        public void TestSendEmpty()
        {
            connector.Send(TEST_OP_CODE_EMPTY);
        }
        public void TestSendWithoutOutbound()
        {
            testOutboundMessage.testString = "test ă â ẩ ơ ư ộ ễ";
            testOutboundMessage.testByte = 0x01;
            testOutboundMessage.testShort = 100;
            testOutboundMessage.testInt = 100000;
            testOutboundMessage.testLong = 1000000000000;
            testOutboundMessage.testFloat = 1.23f;

            // Passes the same six values as separate arguments and also passes the filled outbound
            // object.
            connector.Send(TEST_OP_CODE, "test ă â ẩ ơ ư ộ ễ",(byte)0x01, (short)100, 100000, 1000000000000, 1.23f, testOutboundMessage );
        }

        private void OnTestReceived(Inbound inbound)
        {
            // The cast relies on the TestInbound registered for op code 5. Any other Inbound type
            // here would throw InvalidCastException.
            TestInbound testInboundMessage = (TestInbound)inbound;
            Debug.Log(testInboundMessage.testString);
            Debug.Log(testInboundMessage.testByte);
            Debug.Log(testInboundMessage.testShort);
            Debug.Log(testInboundMessage.testInt);
            Debug.Log(testInboundMessage.testLong);
            Debug.Log(testInboundMessage.testFloat);
        }

        private void OnTestReceivedEmpty(Inbound inbound)
        {
            Debug.Log("Received empty message");
        }
    }
}
