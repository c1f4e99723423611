/*
 * Holds one framed message in a fixed-size ByteBuf and is used both to build outgoing messages and
 * to reassemble incoming ones. For sending, WriteOpCode skips the header space and writes the
 * opcode, the caller appends body bytes, and AddLengthPrefixHeader fills in the length and marks
 * the message COMPLETED. For receiving over TCP, the chunk-based TryFillBuffer is called
 * repeatedly, moving through the MessageState values until COMPLETED. It returns how many bytes it
 * consumed, so the caller can start the next message on the rest. Reset returns the instance to
 * EMPTY for reuse.
 */
using System;
using System.Text;
using ByteConverter = GameEvent.ByteConverter;

namespace UnifiedNetwork
{
    /// <summary>
    /// message composition: header (Two bytes show body length) + body(1byte opcode + body content)
    /// </summary>
    public class Message
    {
        /// <summary>
        /// This is 2 for TCP and stays 0 for any other protocol, so non-TCP messages carry no
        /// length prefix.
        /// </summary>
        public int headerSize { get; private set; }
        public int bodySize { get; private set; }
        public byte opCode { get; private set; }
        public ByteBuf buffer { get; private set; }
        public MessageState state { get; private set; }

        private ConnectionProtocol protocol;

        public Message(ConnectorOptions options)
        {
            protocol = options.ConnectionProtocol;
            if (protocol == ConnectionProtocol.TCP)
            {
                headerSize = 2;
            }
            // The buffer capacity caps header plus body; TryReadBody rejects declared lengths that
            // would exceed it.
            buffer = new ByteBuf(options.MaxMessageSize);
            state = MessageState.EMPTY;
        }

        public void Reset()
        {
            bodySize = 0;
            opCode = 0;
            buffer.Reset();
            state = MessageState.EMPTY;
        }

        public bool IsIncomplete()
        {
            return state == MessageState.INCOMPLETE_HEADER || state == MessageState.INCOMPLETE_BODY;
        }

        public void AddLengthPrefixHeader()
        {
            // The length counts everything written after the header, opcode included; for example,
            // headerSize 2 and writePos 10 give bodySize 8. Only TCP writes it into the first two
            // buffer bytes.
            bodySize = buffer.writePos - headerSize;
            if (protocol == ConnectionProtocol.TCP)
            {
                byte[] bs = ByteConverter.ToByteArray(bodySize);
                buffer.Data[0] = bs[0];
                buffer.Data[1] = bs[1];
            }
            state = MessageState.COMPLETED;
        }

        public void WriteOpCode(byte opCode)
        {
            // Offsetting by headerSize leaves the first bytes free for AddLengthPrefixHeader, so
            // this is the first write into a freshly reset buffer.
            buffer.OffsetWrite(headerSize);
            this.opCode = opCode;
            buffer.PutByte(opCode);
        }

        /// <summary>
        /// This whole-datagram variant copies bytesNeedRead bytes at the write position and
        /// extracts the opcode, with no length parsing and no state change.
        /// </summary>
        public void TryFillBuffer(byte[] receivedData, int bytesNeedRead)
        {
            // fill message body
            Buffer.BlockCopy(receivedData, 0, buffer.Data, buffer.writePos, bytesNeedRead);
            buffer.OffsetWrite(bytesNeedRead);
            ReadOpCode();
        }

        /// <summary>
        /// Example with headerSize 2 and a declared body of 6: a 5-byte chunk stores the header,
        /// then 3 body bytes, and returns 5 in INCOMPLETE_BODY. A following 10-byte chunk takes
        /// only the missing 3, becomes COMPLETED and returns 3, leaving 7 bytes for the next
        /// message.
        /// </summary>
        public int TryFillBuffer(byte[] receivedData, int start, int remainingBytes)
        {
            int fillLength = 0;
            int bytesProcessed = 0;
            switch (state)
            {
                case MessageState.EMPTY:
                    // The length can only be decoded once every header byte is present; a shorter
                    // chunk is kept as a partial header.
                    if (remainingBytes >= headerSize)
                    {
                        Buffer.BlockCopy(receivedData, start, buffer.Data, buffer.writePos, headerSize);
                        buffer.OffsetWrite(headerSize);
                        remainingBytes -= headerSize;
                        start += headerSize;
                        bytesProcessed = headerSize;
                        fillLength = TryReadBody(remainingBytes);
                    }
                    else
                    {
                        state = MessageState.INCOMPLETE_HEADER;
                        // The partial header bytes are copied by the shared block below, not here.
                        fillLength = remainingBytes;
                    }
                    break;
                case MessageState.INCOMPLETE_HEADER:
                    // writePos counts header bytes already stored, so with 1 of 2 stored, one more
                    // byte completes the header.
                    int incompletedHeaderRemains = headerSize - buffer.writePos;
                    if (remainingBytes >= incompletedHeaderRemains)
                    {
                        Buffer.BlockCopy(receivedData, start, buffer.Data, buffer.writePos, incompletedHeaderRemains);
                        buffer.OffsetWrite(incompletedHeaderRemains);
                        remainingBytes -= incompletedHeaderRemains;
                        start += incompletedHeaderRemains;
                        bytesProcessed = incompletedHeaderRemains;
                        fillLength = TryReadBody(remainingBytes);
                    }
                    else
                    {
                        state = MessageState.INCOMPLETE_HEADER;
                        fillLength = remainingBytes;
                    }
                    break;
                case MessageState.INCOMPLETE_BODY:
                    fillLength = TryReadBody(remainingBytes);
                    break;
                case MessageState.COMPLETED:
                    break;
            }

            if (fillLength > 0)
            {
                // Copies whatever the state handling chose (body bytes or partial header bytes)
                // directly after the data already stored.
                Buffer.BlockCopy(receivedData, start, buffer.Data, buffer.writePos, fillLength);
                buffer.OffsetWrite(fillLength);
                bytesProcessed += fillLength;

            }

            switch (state)
            {
                case MessageState.EMPTY:
                    break;
                case MessageState.INCOMPLETE_HEADER:
                    break;
                case MessageState.INCOMPLETE_BODY:
                    break;
                case MessageState.COMPLETED:
                    // Only a finished message has its opcode extracted; incomplete states wait for
                    // more chunks.
                    ReadOpCode();
                    break;
            }
            return bytesProcessed;
        }

        private int TryReadBody(int remainingBytes)
        {
            // The declared length is decoded from the header bytes. It must be at least 1 so the
            // body can hold the opcode, and header plus body must fit the buffer, otherwise an
            // ArgumentException is thrown.
            bodySize = ByteConverter.ToShort(buffer.Data);
            if (bodySize < 1 || bodySize + headerSize > buffer.Size)
            {
                throw new ArgumentException(string.Format("Invalid message body size: {0}, max message size: {1}", bodySize, buffer.Size));
            }
            // This is the number of bytes still missing; for example, bodySize 6, header 2 and
            // writePos 5 leave 3. Any surplus in the chunk is not taken.
            int bytesRemainsInMessage = bodySize + headerSize - buffer.writePos;
            if (remainingBytes >= bytesRemainsInMessage)
            {
                state = MessageState.COMPLETED;
                return bytesRemainsInMessage;
            }
            else
            {
                state = MessageState.INCOMPLETE_BODY;
                return remainingBytes;
            }
        }

        private void ReadOpCode()
        {
            // The opcode is the first byte after the header. OffsetRead is given headerSize + 1 to
            // step past both header and opcode.
            opCode = buffer.Data[headerSize];
            buffer.OffsetRead(headerSize + 1);
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder("\n");
            str.AppendFormat("headerSize: {0}\n", headerSize);
            str.AppendFormat("bodySize: {0}\n", bodySize);
            str.AppendFormat("opCode: {0}\n", opCode);
            str.AppendFormat("maxMessageSize: {0}\n", buffer.Size);
            return str.ToString();
        }
    }
}
