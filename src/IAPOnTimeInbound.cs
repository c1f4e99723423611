/*
 * Resets the shared one-time offer data, then fills it from the buffer: byte id, SKU string, image
 * link string and active flag.
 */
using UnifiedNetwork;

public class IAPOnTimeInbound : Inbound {
    public DataIAPOntime iapOntimeData;

    public void Deserialize(ByteBuf buffer) {
        iapOntimeData = GameManager.instance.data.iapOntimeData;
        iapOntimeData.Init();

         iapOntimeData.id = buffer.GetByte ();
        iapOntimeData.SkuOnTime = buffer.GetString(true);
        iapOntimeData.strLinkImage = buffer.GetString(true);
        iapOntimeData.isActive = buffer.GetBool();
    }
}
