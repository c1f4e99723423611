/*
 * Hands the buffer to DataPVPController's use-item handler; nothing is stored here.
 */
using UnityEngine;
using UnifiedNetwork;

public class UseItemShopInbound : Inbound {

    public void Deserialize(ByteBuf buffer)
    {
        DataPVPController.DeserializeUseItemAndEnqueue(buffer);
    }

}
