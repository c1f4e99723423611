/*
 * Reads one reward from a network buffer as a type byte, a subtype byte and an int value, in that
 * order; Mail and ReceiveMailRewardInbound build their reward lists from it.
 */
using UnifiedNetwork;

namespace ALLATRO.App.Common
{
    public class Reward : Inbound
    {
        public Reward()
        {
        }

        public byte type {
            get;
            set;
        }

        public byte subType {
            get;
            set;
        }

        public int value {
            get;
            set;
        }
        
        public virtual void Deserialize(ByteBuf buffer)
        {
            type = buffer.GetByte();
            subType = buffer.GetByte();
            value = buffer.GetInt();
        }

    }
}
