/*
 * Reads the active-events response: a result code, then, only when it is zero, a count and that
 * many Event records.
 */
using System.Collections.Generic;
using UnifiedNetwork;

namespace ALLATRO.App.Events
{
    public class GetAllActiveEventInbound : Inbound
    {
        public byte Code { get; set; }
        public List<Event> ListEvent { get; set; }

        public void Deserialize(ByteBuf buffer)
        {
            Code = buffer.GetByte();
            if (Code == 0)
            {
                // The count is a single byte, so at most 255 events. A nonzero Code leaves
                // ListEvent unchanged on this reused object.
                int size = buffer.GetByte();
                ListEvent = new List<Event>();
                for (int i = 0; i < size; i++)
                {
                    var e = new Event();
                    e.Deserialize(buffer);
                    ListEvent.Add(e);
                }
            }
        }
    }
}
