/*
 * Reads a one-time purchase reply: on error code zero, a byte count of rewards followed by the
 * SKU. Success also clears the shared one-time offer flag.
 */
using System.Collections.Generic;
using UnifiedNetwork;

public class IAPOnTimeBuyInbound : Inbound {
    public int errorCode;
    public List<RewardServer> rewards;
	public string sku;

    public void Deserialize(ByteBuf buffer)
    {
        errorCode = buffer.GetByte();
        if (errorCode == 0)
        {
            var length = buffer.GetByte();
            rewards = new List<RewardServer>(length);
            for (int i = 0; i < length; i++)
            {
                rewards.Add(new RewardServer(buffer));
            }

            // This runs before the SKU read, so the flag is cleared even if that read fails.
            GameManager.instance.data.iapOntimeData.isOntime = false;

            sku = buffer.GetString(true);
        }
    }
}
