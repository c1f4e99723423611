/*
 * Parses the PvP start message: mode byte, map layout, local id and position, a character count,
 * then character records. CharacterPVP reads one record in the same layout as InfoPVP but without
 * the user id. The number of records read depends on the mode, not on the count byte: mode 1 reads
 * one record and any other mode reads three.
 */
using System.Collections.Generic;
using UnifiedNetwork;
using UnityEngine;
using ConstDefine;

/// <summary>
/// Map layout: type, width, height and one byte per cell in mapId.
/// </summary>
public class MapPVP
{

    public byte type;
    public byte width;
    public byte height;
    public List<byte> mapId;
}

public class StartPVPInbound : Inbound {
    public byte mode;
    public MapPVP mapPVP;
    public byte myId;
    public short myPosition;
    public byte sizeCharacter;
    public List<CharacterPVP> listCharacter;
    public void Deserialize(ByteBuf buffer) {
        mode = buffer.GetByte();
        mapPVP = new MapPVP();
        mapPVP.type = buffer.GetByte();
        mapPVP.width = buffer.GetByte();
        mapPVP.height = buffer.GetByte();
        // The product is computed as an int, so two byte dimensions cannot overflow; for example,
        // 11 by 9 gives 99 cell reads.
        var dim = mapPVP.width * mapPVP.height;
        mapPVP.mapId = new List<byte>(dim);
        for(int i = 0; i < dim; i++) {
            mapPVP.mapId.Add(buffer.GetByte());
        }
        myId = buffer.GetByte();
        myPosition = buffer.GetShort();
        sizeCharacter = buffer.GetByte();
        // sizeCharacter only sets the list's starting capacity; it does not decide how many
        // records are read.
        listCharacter = new List<CharacterPVP>(sizeCharacter);
        if (mode == 1) {

            CharacterPVP enemy = new CharacterPVP();
            enemy.Deserialize(buffer);
            listCharacter.Add(enemy);
        }
        else {
            // Any mode other than 1 reads exactly three records, whatever sizeCharacter holds.
            for(int i = 0; i < 3; i++) {
                CharacterPVP enemies = new CharacterPVP();
                enemies.Deserialize(buffer);
                listCharacter.Add(enemies);
            }
        }
    }
}

public class CharacterPVP : Inbound
{
    public int idPlayer;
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
        name = buffer.GetString(true);
        idAvatar = buffer.GetByte();
        idFlag = buffer.GetByte();
        heroID = buffer.GetByte();
        level = buffer.GetByte();
        star = buffer.GetByte();
        // Gender and element bytes are present only for hero id 1.
        if (heroID == 1)
        {
            gender = buffer.GetByte();
            element = buffer.GetByte();
        }
        bombstyleID = buffer.GetByte();
        bombfxID = buffer.GetByte();
        skinheroID = buffer.GetByte();
        // Items and powerups each arrive as a byte count followed by that many byte ids.
        int longth = buffer.GetByte();
        listItem = new int[longth];
        for (int i = 0; i < longth; i++)
        {
            listItem[i] = buffer.GetByte();
        }
        longth = buffer.GetByte();
        listPowerup = new int[longth];
        for (int i = 0; i < longth; i++)
        {
            listPowerup[i] = buffer.GetByte();
        }
        // Position is the final field, read as a two-byte value.
        position = buffer.GetShort();
    }
}
