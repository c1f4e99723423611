/*
 * Parses a PvP match start: mode, element and map size bytes, one byte per map cell, a short game
 * duration, then player records. InfoPVP reads one player record. PVPInbound reads one uncounted
 * record first and then a counted list, so listPlayer always holds at least one entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnifiedNetwork;

public class PVPInbound : Inbound {

    public int modeID;
    public int element;
    public int width;
    public int height;
    public int[] map;
    public List<InfoPVP> listPlayer;
    public int timeLongGame;

    public void Deserialize(ByteBuf buffer)
    {
        modeID = buffer.GetByte();
        element = buffer.GetByte();
        width = buffer.GetByte();
        height = buffer.GetByte();
        // The cell count is width times height; for example, 13 by 11 gives 143 byte reads.
        int dim = width * height;
        map = new int[dim];
        for( int i = 0; i < dim; i++)
        {
            map[i] = buffer.GetByte();
        }
        timeLongGame = buffer.GetShort();
        listPlayer = new List<InfoPVP>();
        // This record has no count before it and always ends up at index 0.
        InfoPVP mine = new InfoPVP();
        mine.Deserialize(buffer);
        listPlayer.Add(mine);
        // This count covers only the records after the first, so the player total is the count
        // plus one.
        int length = buffer.GetByte();
        for ( int i = 0;i < length;i++ )
        {
            InfoPVP c = new InfoPVP();
            c.Deserialize(buffer);
            listPlayer.Add(c);
        }
    }
}


public class InfoPVP : Inbound
{
    public int idPlayer;
    public long userId;
    public string name;

    public int heroID;
    public int star;
    public int level;

    public int gender;
    public int element;

    public int bombstyleID;
    public int skinheroID;
    public int bombfxID;

    public int[] listItem;
    public int[] listPowerup;
    public int position;

    public int idFlag;
    public int idAvatar;

    public void Deserialize(ByteBuf buffer)
    {
        idPlayer = buffer.GetByte();
        userId = buffer.GetLong();
        name = buffer.GetString(true);
        idAvatar = buffer.GetByte();
        idFlag = buffer.GetByte();
        heroID = buffer.GetByte();
        level = buffer.GetByte();
        star = buffer.GetByte();
        // Only hero id 1 carries gender and element bytes; for other heroes those fields keep
        // their defaults.
        if (heroID == 1)
        {
            gender = buffer.GetByte();
            element = buffer.GetByte();
        }
        bombstyleID = buffer.GetByte();
        bombfxID = buffer.GetByte();
        skinheroID = buffer.GetByte();
        // Items and powerups are each a byte count followed by that many byte ids.
        int longth = buffer.GetByte();
        listItem = new int[longth];
        for ( int i = 0; i < longth; i++)
        {
            listItem[i] = buffer.GetByte();
        }
        longth = buffer.GetByte();
        listPowerup = new int[longth];
        for (int i = 0;i < longth; i++ )
        {
            listPowerup[i] = buffer.GetByte();
        }
        position = buffer.GetShort();
    }
}
