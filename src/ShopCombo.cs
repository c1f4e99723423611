/*
 * Reads a combo shop entry from a ByteBuf: shared header and prices, then a one-byte count of
 * Package items, each built by reading from the same buffer.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using UnifiedNetwork;
using UnityEngine;

public class ShopCombo : BaseShop, Inbound
{
    public int description;
    public int shortDescription;
    public int coin;
    public int diamond;
    public int sale;
    public int requirement;
    public List<Package> products;
    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        isActive = buffer.GetBool();
        coin = buffer.GetInt();
        diamond = buffer.GetInt();
        sale = buffer.GetInt();
        requirement = buffer.GetByte();
        shortDescription = buffer.GetShort();
        int count = buffer.GetByte();
        // A new list is created on each call, so repeated deserialization replaces earlier
        // products.
        products = new List<Package>() ;
        for (int i = 0; i < count; i++)
        {
            // Each Package consumes five bytes (one-byte id, four-byte quantity); count 2 advances
            // the buffer by ten bytes.
            products.Add(new Package(buffer));
        }
    }
}
/// <summary>
/// One product inside a combo, read directly from the buffer at its current position.
/// </summary>
public class Package
{
    public int id;
    public int quantity;
    public Package(ByteBuf buffer)
    {
        id = buffer.GetByte();
        quantity = buffer.GetInt();
    }
}
