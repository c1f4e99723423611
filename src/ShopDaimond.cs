/*
 * Reads a diamond package entry from a ByteBuf and registers its package id with the in-app
 * purchase controller.
 */
using System.Net.Sockets;
using UnifiedNetwork;
using UnityEngine;

public class ShopDaimond : BaseShop, Inbound
{
    public string packageid;
    public int diamond;
    public int description;
    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        diamond = buffer.GetInt();
        packageid = buffer.GetString(true);
        // isActive comes after the string here, unlike other shop types.
        isActive = buffer.GetBool();
        // Runs on every call, adding this id again each time.
        InAppPurchaseController.instance.listSku.Add(packageid);

    }
}
