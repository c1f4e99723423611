/*
 * Reads an event chest entry from a ByteBuf. After the shared header and prices it reads one-byte
 * counts and bounds, a length-prefixed hero id list and a trailing countdown.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using UnifiedNetwork;
using UnityEngine;

public class ShopChestEvent : BaseShop, Inbound
{
    public int coin;
    public int diamond;
    public int requirement ;

    public int description;
    public int sale;
    public int min_hero_card;
    public int max_hero_card;
    public List<int> list_hero_id ;
    public int count_down_time;
    public int numberOpenReceiveCard;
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
        numberOpenReceiveCard = buffer.GetByte();
        min_hero_card = buffer.GetByte();
        max_hero_card = buffer.GetByte();
        // A single length byte precedes the ids; for example, count 3 consumes three id bytes
        // before count_down_time's four bytes.
        int count = buffer.GetByte();
        list_hero_id = new List<int>(count);
        for (int i = 0; i < count; i++)
        {
            list_hero_id.Add(buffer.GetByte());
        }
        // Read last, so it is only correct if the list length byte was right.
        count_down_time = buffer.GetInt();
    }
}
