/*
 * Parses a full PvP state snapshot in a fixed sequence: map size and cells, dropped items, the
 * current time, each player followed directly by that player's bombs, then traps. Positions arrive
 * as shorts in hundredths and are divided by 100 into floats. Bombs from all players go into one
 * flat list and are linked back to their owner through idPlayer. The helper classes below only
 * hold what Deserialize fills in.
 */
using UnityEngine;
using UnifiedNetwork;
using System.Collections.Generic;

public class PVPCurrentDataInbound : Inbound
{
    public int width;
    public int height;
    public int[] map;
    /// <summary>
    /// These lists are created with the instance and replaced on each read, so a reused instance
    /// holds only the latest snapshot.
    /// </summary>
    public List<ItemGames> listItemGames = new List<ItemGames>();
    public int timeCurrent;
    public List<CurrentPlayer> listPlayer = new List<CurrentPlayer>();
    public List<CurrentBomb> listBomb = new List<CurrentBomb>();
    public List<CurrentTrap> listTrap = new List<CurrentTrap>();

    public void Deserialize(ByteBuf buffer)
    {
        listItemGames = new List<ItemGames>();
        listPlayer = new List<CurrentPlayer>();
        listBomb = new List<CurrentBomb>();
        listTrap = new List<CurrentTrap>();
        width = buffer.GetByte();
        height = buffer.GetByte();
        // Map cells are one byte each; a 15 by 13 map means 195 reads.
        int dim = width * height;
        map = new int[dim];
        for (int i = 0; i < dim; i++)
        {
            map[i] = buffer.GetByte();
        }
        // Each item entry is a type byte followed by a two-byte map index.
        int length = buffer.GetByte();
        for (int i = 0; i < length; i++)
        {
            ItemGames item = new ItemGames();
            item.typeItem = buffer.GetByte();
            item.indexItem = buffer.GetShort();
            Helper.ShowDebug(item.indexItem);
            listItemGames.Add(item);
        }
        timeCurrent = buffer.GetShort();
        byte size = buffer.GetByte();
        for (int i = 0; i < size; i++)
        {
            CurrentPlayer p = new CurrentPlayer();
            p.id = buffer.GetByte();
            p.hp = buffer.GetShort();
            p.speed = buffer.GetShort();
            // Dividing by 100f turns hundredths into units, so a raw 1250 becomes 12.5.
            p.posX = buffer.GetShort()/100f;
            p.posZ = buffer.GetShort()/100f;
            p.timeStunCountDown = buffer.GetShort();
            p.reasonStun = buffer.GetByte();
            p.remainningTimeSkillEffect = buffer.GetShort();
            p.remainReloadSkin = buffer.GetShort();
            int bombCount = 0;
            // This player's bombs sit right after the player's fields, so they must be read inside
            // the player loop before the next player begins.
            bombCount = buffer.GetByte();
            for(int j = 0;j < bombCount;j++)
            {
                CurrentBomb b = new CurrentBomb();
                b.id = buffer.GetByte();
                b.type = buffer.GetByte();
                b.posX = buffer.GetShort()/100f;
                b.posZ = buffer.GetShort()/100f;
                b.direction = buffer.GetByte();
                b.speed = buffer.GetShort();
                listBomb.Add(b);
                // Setting this after Add still works because the list holds a reference to the
                // same object.
                b.idPlayer = p.id;
            }
            
            listPlayer.Add(p);
        }
        int lengthTrap = 0;
        // Traps come after all players and carry their own owner byte instead of being nested
        // under a player.
        lengthTrap = buffer.GetByte();
        for (int i = 0; i < lengthTrap;i++)
        {
            CurrentTrap trap = new CurrentTrap();
            trap.idTrap = buffer.GetByte();
            trap.idOwnTrap = buffer.GetByte();
            trap.typeTrap = buffer.GetByte();
            trap.posX = buffer.GetShort()/100f;
            trap.posZ = buffer.GetShort()/100f;
            trap.dir = buffer.GetByte();
            trap.speed = buffer.GetShort();
            trap.remainingTime = buffer.GetShort();
            listTrap.Add(trap);
        }
    }

}

/// <summary>
/// One dropped item: its type and the map index where it lies.
/// </summary>
public class ItemGames
{
    public int typeItem;
    public short indexItem;
}

/// <summary>
/// Per-player snapshot; hp, speed and timers are raw shorts, while positions are already scaled to
/// floats.
/// </summary>
public class CurrentPlayer
{
    public int id;
    public float hp;
    public short speed;
    public float posX;
    public float posZ;
    public int timeStunCountDown;
    public int reasonStun;
    public float remainningTimeSkillEffect;
    public float remainReloadSkin;
}

/// <summary>
/// One bomb; idPlayer is not on the wire and is copied from the enclosing player record.
/// </summary>
public class CurrentBomb
{
    public int id;
    public int type;
    public float posX;
    public float posZ;
    public int direction;
    public float speed;
    public int idPlayer;
}

/// <summary>
/// One trap; speed and remainingTime are raw shorts and are not scaled like the positions.
/// </summary>
public class CurrentTrap
{
    public int idTrap;
    public int idOwnTrap;
    public int typeTrap;
    public float posX;
    public float posZ;
    public int dir;
    public float speed;
    public float remainingTime;

}
