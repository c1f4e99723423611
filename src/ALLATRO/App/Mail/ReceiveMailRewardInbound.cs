/*
 * Reads the reply to a reward claim: a return code byte, then on SUCCESS a count byte and that
 * many Reward records.
 */
using System.Collections.Generic;
using ALLATRO.App.Common;
using UnifiedNetwork;

namespace ALLATRO.App.Mail
{
    public class ReceiveMailRewardInbound : Inbound
    {
        public byte returnCode { get; private set; }
        public List<Reward> rewards { get; private set; }

        public void Deserialize(ByteBuf buffer)
        {
            returnCode = buffer.GetByte();
            // A fresh list is made each time and stays empty on any non-SUCCESS code, so rewards
            // from an earlier reply never carry over.
            rewards = new List<Reward>();
            if (returnCode == ReturnCode.SUCCESS)
            {
                byte numberOfRewards = buffer.GetByte();
                for (int i = 0; i < numberOfRewards; ++i)
                {
                    Reward reward = new Reward();
                    reward.Deserialize(buffer);
                    rewards.Add(reward);
                }
            }
        }
    }
}
