/*
 * Parses PVP and friend-room network messages from a ByteBuf into plain data objects. In-match
 * events go through an Inbound wrapper whose Deserialize hands the buffer to a static
 * DataPVPController method. That method builds the matching Data* object under a lock on the
 * shared dataQueue, lets it read its fields and tag itself with an opCode, then enqueues it so a
 * consumer can tell the message kinds apart by that number. Room, link-code and end-of-game
 * messages instead keep their parsed fields on the Inbound object itself. Every reader consumes
 * fields in a fixed order, so the order in each Deserialize must match what the sender writes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnifiedNetwork;

public class InformationThierJoinGame {
    int idPlayer;
    int idCharacter;
    int idBomb;
    int idFx;
    int idSkin;
    int idElement;
    int posX;
    int posY;
}
/// <summary>
/// Writes into the dataLinkDevice object held by GameManager.instance.data instead of a new object,
/// so any code holding that object sees the new values; Init is called on it before every read.
/// </summary>
public class LinkDeviceReceiveCodeInbound : Inbound {
    public DataLinkDeviceReceiveCode dataLink;
    public void Deserialize(ByteBuf buffer)
    {
        dataLink = GameManager.instance.data.dataLinkDevice;
        dataLink.Init();
        dataLink.errorCode = buffer.GetByte();
        // A non-zero error byte ends the read, so timeLife and strCode are read only when the
        // error byte is 0; on error they keep whatever Init left in them.
        if(dataLink.errorCode != 0)
        {
            return;
        }
        dataLink.timeLife = buffer.GetShort();
        dataLink.strCode = buffer.GetString(true);
    }
}
/// <summary>
/// Result of one explosion (opCode 134): six sections read back to back (bombs, heroes, destroyed
/// elements, spawned items, destroyed items and trap ids), each prefixed by a one-byte count.
/// </summary>
public class DataBombExplosivePVP : DataBase
{
    public int quantityBomb, quantityHero, quantityItemSpawn, quantityItemDestroy,
        quantityElementDestroy, quantityTrap;

    public List<BombExplosiveInbound> listBombInfo = new List<BombExplosiveInbound>();
    public List<HeroExplosiveInbound> listHeroInfo = new List<HeroExplosiveInbound>();
    public List<ElementExplosiveInbound> listElementInfo = new List<ElementExplosiveInbound>();
    public List<ItemSpawnExplosiveInbound> listInfoItemSpawn = new List<ItemSpawnExplosiveInbound>();
    public List<ItemDestroyExplosiveInbound> listInfoItemDestroy = new List<ItemDestroyExplosiveInbound>();
    public List<int> listIdTrap = new List<int>();

    /// <summary>
    /// The bomb, hero, item-spawn, item-destroy and element lists are cleared before filling, so
    /// the lists reflect this message even if the instance is deserialized again; DataPVPController
    /// creates a new instance per message.
    /// </summary>
    public void Deserialize(ByteBuf buffer) {
        opCode = 134;
        listBombInfo.Clear();
        listHeroInfo.Clear();
        listInfoItemSpawn.Clear();
        listInfoItemDestroy.Clear();
        listElementInfo.Clear();

        // GetByte returns a byte, so each section holds 0 to 255 entries; a count of 0 skips the
        // loop and moves straight to the next section's count.
        quantityBomb = buffer.GetByte();
        for (int i = 0; i < quantityBomb; i++) {
            BombExplosiveInbound bomb_Info = new BombExplosiveInbound();
            // Bomb entry order on the wire: id (byte), cell position (short), range (byte), effect
            // type (byte).
            bomb_Info.id = buffer.GetByte();
            bomb_Info.pos = buffer.GetShort();
            bomb_Info.ranger = buffer.GetByte();
            bomb_Info.typeFX = buffer.GetByte();
            listBombInfo.Add(bomb_Info);
        }

        quantityHero = buffer.GetByte();
        for (int i = 0; i < quantityHero; i++) {
            HeroExplosiveInbound hero_Info = new HeroExplosiveInbound();
            hero_Info.id = buffer.GetByte();
            hero_Info.hp = buffer.GetShort();
            listHeroInfo.Add(hero_Info);
        }

        // Destroyed elements and destroyed items carry only a cell position; spawned items carry
        // an item type byte before the position.
        quantityElementDestroy = buffer.GetByte();
        for (int i = 0; i < quantityElementDestroy; i++) {
            ElementExplosiveInbound element_Info = new ElementExplosiveInbound();
            element_Info.pos = buffer.GetShort();
            listElementInfo.Add(element_Info);
        }

        quantityItemSpawn = buffer.GetByte();
        for (int i = 0; i < quantityItemSpawn; i++) {
            ItemSpawnExplosiveInbound itemSpawn_Info = new ItemSpawnExplosiveInbound();
            itemSpawn_Info.typeItem = buffer.GetByte();
            itemSpawn_Info.pos = buffer.GetShort();
            listInfoItemSpawn.Add(itemSpawn_Info);
        }

        quantityItemDestroy = buffer.GetByte();
        for (int i = 0; i < quantityItemDestroy; i++) {
            ItemDestroyExplosiveInbound itemDestroy_Info = new ItemDestroyExplosiveInbound();
            itemDestroy_Info.pos = buffer.GetShort();
            listInfoItemDestroy.Add(itemDestroy_Info);
        }

        // Trap ids are single bytes appended to listIdTrap in the order received.
        quantityTrap = buffer.GetByte();
        for (int i = 0; i < quantityTrap; i++) {
            int temp = buffer.GetByte();
            listIdTrap.Add(temp);
        }
    }
}

/// <summary>
/// One bomb entry of an explosion message; pos is read with GetShort, the other fields with
/// GetByte.
/// </summary>
public class BombExplosiveInbound {
    public int id;
    public int pos;
    public int ranger;
    public int typeFX;
}

/// <summary>
/// One hero hit by an explosion; hp is read as a short and stored without scaling.
/// </summary>
public class HeroExplosiveInbound {
    public int id;
    public int hp;
}

public class ElementExplosiveInbound {
    public int pos;
}

public class ItemSpawnExplosiveInbound {
    public int typeItem;
    public int pos;
}

public class ItemDestroyExplosiveInbound {
    public int pos;
}

/// <summary>
/// Bomb placement (opCode 131). Direction and speed are present in the message only when typeBomb
/// is 2; for any other type they are not read and keep their defaults.
/// </summary>
public class DataPlaceBombPVP : DataBase{
    public int idPlayer, idBomb, typeBomb, indexPlace,typeSkinBomb,direct;
    public float speed;
    public void Deserialize(ByteBuf buffer) {
        opCode = 131;
        idPlayer = buffer.GetByte();
        idBomb = buffer.GetByte();
        typeBomb = buffer.GetByte();
        typeSkinBomb = buffer.GetByte();
        indexPlace = buffer.GetShort();
        if (typeBomb == 2) {
            direct = buffer.GetByte();
            // Speed arrives as a whole number in hundredths: a raw 250 becomes 2.5 after the
            // division.
            speed = buffer.GetShort();
            speed = speed / 100f;
        }
    }
}
/// <summary>
/// Bomb push (opCode 132); speed and both coordinates arrive in hundredths, e.g. a raw posX of 1234
/// gives 12.34.
/// </summary>
public class DataPushBombPVP : DataBase {
    public int idPlayer, idBomb, dir;
    public float speed, posX, posY;
    public void Deserialize(ByteBuf buffer) {
        opCode = 132;
        idPlayer = buffer.GetByte();
        idBomb = buffer.GetByte();
        dir = buffer.GetByte();
        speed = buffer.GetShort() / 100f;
        posX = buffer.GetShort() / 100f;
        posY = buffer.GetShort() / 100f;
    }
}
/// <summary>
/// Bomb position update (opCode 133): coordinates in hundredths followed by a flag saying whether
/// the bomb is still moving.
/// </summary>
public class DataUpdatePosBomb : DataBase {
    public int idBomb;
    public float posX, posY;
    public bool isMove;
    public void Deserialize(ByteBuf buffer) {
        opCode = 133;
        idBomb = buffer.GetByte();
        posX = buffer.GetShort() / 100f;
        posY = buffer.GetShort() / 100f;
        isMove = buffer.GetBool();

    }
}
/// <summary>
/// Skill activation (opCode 138): player, target cell, then a one-byte count of trap entries; with
/// a count of 0 the trap list stays empty.
/// </summary>
public class DataActiveSkillPVP : DataBase {
    public int idPlayer, indexCell, numberTrap;
    public List<InfoTrapPVP> listInfoTrap = new List<InfoTrapPVP>();
    public void Deserialize(ByteBuf buffer) {
        opCode = 138;
        idPlayer = buffer.GetByte();
        indexCell = buffer.GetShort();
        numberTrap = buffer.GetByte();
        if (numberTrap < 1) { return; }
        for (int i = 0; i < numberTrap; i++) {
            InfoTrapPVP infoTrapPVP = new InfoTrapPVP();
            infoTrapPVP.idTrap = buffer.GetByte();
            infoTrapPVP.dirSkill = buffer.GetByte();
            listInfoTrap.Add(infoTrapPVP);
        }
    }
}
/// <summary>
/// One trap created by a skill: its id and the skill direction, both single bytes.
/// </summary>
public class InfoTrapPVP {
    public int idTrap;
    public int dirSkill;
}
/// <summary>
/// Element destroyed (opCode 139): element index as a short, then the item type as a byte.
/// </summary>
public class DataDestroyElementPVP : DataBase {
    public int indexElement, typeItem;
    public void Deserialize(ByteBuf buffer) {
        opCode = 139;
        indexElement = buffer.GetShort();
        typeItem = buffer.GetByte();
    }
}
/// <summary>
/// Item removal (opCode 141), carrying only the item's cell index.
/// </summary>
public class DataRemoveItem : DataBase {
    public int indexItem;
    public void Deserialize(ByteBuf buffer) {
        opCode = 141;
        indexItem = buffer.GetShort();
    }
}
/// <summary>
/// Trap destroying an element (opCode 142): trap id, element index, item type, in that order.
/// </summary>
public class DataRemoveTrapElement : DataBase {
    public int idTrap, indexElement, typeItem;
    public void Deserialize(ByteBuf buffer) {
        opCode = 142;
        idTrap = buffer.GetByte();
        indexElement = buffer.GetShort();
        typeItem = buffer.GetByte();
    }
}
/// <summary>
/// Traps whose time ran out (opCode 144): a one-byte count followed by that many trap id bytes.
/// </summary>
public class DataRemoveTrapTimeUp : DataBase {
    public int trapNumber;
    public List<int> listIdTrap = new List<int>();
    public void Deserialize(ByteBuf buffer) {
        opCode = 144;
        trapNumber = buffer.GetByte();
        for (int i = 0; i < trapNumber; i++) {
            int temp = buffer.GetByte();
            listIdTrap.Add(temp);
        }
    }
}
/// <summary>
/// Trap touch result (opCode 143): trap id, a removal flag, then for each affected player a nested
/// list of effects, so the body is read with two levels of one-byte counts.
/// </summary>
public class DataTouchTrapRemove : DataBase {
    public int idTrap;
    public bool isRemoveTrap;
    public List<InfoPlayerBeingAttacked> listInfoPlayerBeingAttacked = new List<InfoPlayerBeingAttacked>();
    public void Deserialize(ByteBuf buffer) {
        opCode = 143;
        idTrap = buffer.GetByte();
        isRemoveTrap = buffer.GetBool();
        byte numberPlayer = buffer.GetByte();
        for (int i = 0; i < numberPlayer; i++) {
            InfoPlayerBeingAttacked playerBeingAttacked = new InfoPlayerBeingAttacked();
            playerBeingAttacked.idPlayer = buffer.GetByte();
            byte numberEffect = buffer.GetByte();
            for (int x = 0; x < numberEffect; x++) {
                effectTrap effect = new effectTrap();
                effect.typeEffect = buffer.GetByte();
                effect.value = buffer.GetShort();
                // Only effect type 2 is scaled from hundredths, e.g. raw 150 becomes 1.5; other
                // effect types keep the raw short as a whole-number float.
                if (effect.typeEffect == 2) {
                    effect.value = effect.value / 100f;
                }
                playerBeingAttacked.listEffectTrap.Add(effect);
            }
            listInfoPlayerBeingAttacked.Add(playerBeingAttacked);
        }
    }
}
/// <summary>
/// One effect applied by a trap: its type byte and a value that is scaled only for type 2.
/// </summary>
public class effectTrap {
    public int typeEffect;
    public float value;
}
/// <summary>
/// One player hit by a trap, with the effects applied to that player in message order.
/// </summary>
public class InfoPlayerBeingAttacked {
    public int idPlayer;
    public List<effectTrap> listEffectTrap = new List<effectTrap>();
}
/// <summary>
/// Trap position update (opCode 140): x and z in hundredths plus a moving flag.
/// </summary>
public class DataUpdatePosTrap : DataBase {
    public int idtrap;
    public float posX, posZ;
    public bool isMoving;
    public void Deserialize(ByteBuf buffer) {
        opCode = 140;
        idtrap = buffer.GetByte();
        posX = buffer.GetShort() / 100f;
        posZ = buffer.GetShort() / 100f;
        isMoving = buffer.GetBool();
    }
}
/// <summary>
/// Base of every queued PVP message; opCode is set inside each subclass's Deserialize rather than
/// in a constructor, so it is 0 until Deserialize runs.
/// </summary>
public class DataBase {
    public int opCode;
}
/// <summary>
/// Blink (opCode 137): player id byte and a target index read as a short.
/// </summary>
public class DataBlinkPVP : DataBase {
    public int idPlayer,index;
    public void Deserialize(ByteBuf buffer) {
        opCode = 137;
        idPlayer = buffer.GetByte();
        index = buffer.GetShort();
    }
}
/// <summary>
/// Item pickup (opCode 135); value is read from a short and stored without the divide-by-100 used
/// for coordinates.
/// </summary>
public class DataEatItemPVP : DataBase {
    public int pos, idPlayer, typeItem;
    public float value;
    public void Deserialize(ByteBuf buffer) {
        opCode = 135;
        pos = buffer.GetShort();
        idPlayer = buffer.GetByte();
        typeItem = buffer.GetByte();
        value = buffer.GetShort();
    }
}
/// <summary>
/// Skill finished (opCode 148): player id and the final x and z position in hundredths.
/// </summary>
public class DataFinishSkill : DataBase {
    public int idPlayer;
    public float posX, posZ;
    public void Deserialize(ByteBuf buffer) {
        opCode = 148;
        idPlayer = buffer.GetByte();
        posX = buffer.GetShort() / 100f;
        posZ = buffer.GetShort() / 100f;
    }
}
/// <summary>
/// Pass through a wall finished (opCode 145): player id and end position in hundredths, same layout
/// as DataFinishSkill.
/// </summary>
public class DataFinishThroughWall : DataBase {
    public int idPlayer;
    public float posX, posZ;
    public void Deserialize(ByteBuf buffer) {
        opCode = 145;
        idPlayer = buffer.GetByte();
        posX = buffer.GetShort() / 100f;
        posZ = buffer.GetShort() / 100f;
    }
}
/// <summary>
/// Player movement (opCode 130): player id and x and y position in hundredths, e.g. raw 550 and
/// 1020 give 5.5 and 10.2.
/// </summary>
public class DataMovePVP : DataBase {
    public int idPlayer;
    public float posX, posY;
    public void Deserialize(ByteBuf buffer) {
        opCode = 130;
        idPlayer = buffer.GetByte();
        posX = buffer.GetShort() / 100f;
        posY = buffer.GetShort() / 100f;
    }
}
/// <summary>
/// Static hub that turns raw buffers into Data* objects and queues them. Each method holds the lock
/// on dataQueue for both the parse and the enqueue, so a reader of the queue must lock the same
/// object; while one message is being parsed, other enqueuers wait.
/// </summary>
public class DataPVPController {
    /// <summary>
    /// readonly fixes only the reference; the queue's contents change, and the single static queue
    /// is shared by every caller.
    /// </summary>
    public readonly static Queue<DataBase> dataQueue = new Queue<DataBase>();
    public static void DeserializeMoveAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataMovePVP dataMovePVP = new DataMovePVP();
            dataMovePVP.Deserialize(buffer);
            dataQueue.Enqueue(dataMovePVP);
        }
    }

    public static void DeserializePutBombAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataPlaceBombPVP dataPlaceBombPVP = new DataPlaceBombPVP();
            dataPlaceBombPVP.Deserialize(buffer);
            dataQueue.Enqueue(dataPlaceBombPVP);
        }
    }
    public static void DeserializeEatItemAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataEatItemPVP dataEatItemPVP = new DataEatItemPVP();
            dataEatItemPVP.Deserialize(buffer);
            dataQueue.Enqueue(dataEatItemPVP);
        }
    }
    /// <summary>
    /// Shop item use is queued as DataUseItemShopPVP with opCode 136.
    /// </summary>
    public static void DeserializeUseItemAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataUseItemShopPVP dataUseItem = new DataUseItemShopPVP();
            dataUseItem.Deserialize(buffer);
            dataQueue.Enqueue(dataUseItem);
        }
    }
    public static void DeserializePushBombAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataPushBombPVP dataPushBomb = new DataPushBombPVP();
            dataPushBomb.Deserialize(buffer);
            dataQueue.Enqueue(dataPushBomb);
        }
    }
    public static void DeserializeBombExplosiveAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataBombExplosivePVP dataBombExplosive = new DataBombExplosivePVP();
            dataBombExplosive.Deserialize(buffer);
            dataQueue.Enqueue(dataBombExplosive);
        }
    }
    public static void DeserializeBlinkAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataBlinkPVP dataBlink = new DataBlinkPVP();
            dataBlink.Deserialize(buffer);
            dataQueue.Enqueue(dataBlink);
        }
    }
    /// <summary>
    /// Takes the same lock as the enqueuing methods, so a clear cannot interleave with an enqueue;
    /// every message still waiting in the queue is dropped.
    /// </summary>
    public static void ResetData() { // reset data when handle disconnected
        Helper.ShowDebugColor("Reset data disconnected");
        lock (dataQueue) {
            dataQueue.Clear();
        }
    }

    public static void DeserializeActiveSkillAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataActiveSkillPVP data = new DataActiveSkillPVP();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }
    public static void DeserializeDestroyElementAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataDestroyElementPVP data = new DataDestroyElementPVP();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }
    public static void DeserializeRemoveItemAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataRemoveItem data = new DataRemoveItem();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }
    public static void DeserializeRemoveTrapElementAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataRemoveTrapElement data = new DataRemoveTrapElement();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }
    public static void DeserializeTouchTrapRemoveAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataTouchTrapRemove data = new DataTouchTrapRemove();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }
    public static void DeserializeUpdatePosTrapAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataUpdatePosTrap data = new DataUpdatePosTrap();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }
    public static void DeserializeRemoveTrapTimeUpAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataRemoveTrapTimeUp data = new DataRemoveTrapTimeUp();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }
    public static void DeserializeUpdatePosBombAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataUpdatePosBomb data = new DataUpdatePosBomb();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }
    public static void DeserializeFinishThroughWallAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataFinishThroughWall data = new DataFinishThroughWall();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }
    /// <summary>
    /// Death notices are queued as DataPlayerDead, which can name several players at once.
    /// </summary>
    public static void DeserializeDeadAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataPlayerDead data = new DataPlayerDead();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }
    public static void DeserializeFinishSkillAndEnqueue (ByteBuf buffer) {
        lock (dataQueue) {
            DataFinishSkill data = new DataFinishSkill();
            data.Deserialize(buffer);
            dataQueue.Enqueue(data);
        }
    }

}

/// <summary>
/// Death notice (opCode 146): a one-byte count followed by that many player id bytes; a count of 0
/// gives an empty array rather than null.
/// </summary>
public class DataPlayerDead : DataBase {
    public int[] idPlayer;
    public void Deserialize(ByteBuf buffer) {
        opCode = 146;
        int length = buffer.GetByte();
        idPlayer = new int[length];
        for (int i = 0; i < length; i++) {
            idPlayer[i] = buffer.GetByte();
        }
    }
}
/// <summary>
/// Shop item use in a match (opCode 136): player id and item id, both single bytes.
/// </summary>
public class DataUseItemShopPVP : DataBase {
    public int idPlayer, idItem;
    public void Deserialize(ByteBuf buffer) {
        opCode = 136;
        idPlayer = buffer.GetByte();
        idItem = buffer.GetByte();
    }
}
/// <summary>
/// Each of these Inbound types only forwards the buffer to the matching DataPVPController method,
/// so the parsed data ends up in the shared queue and not on the Inbound instance.
/// </summary>
public class ExplosiveBombInbound : Inbound{
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeBombExplosiveAndEnqueue(buffer);
    }
}
public class PushBombInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializePushBombAndEnqueue(buffer);
    }
}

public class PutBombInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializePutBombAndEnqueue(buffer);
    }
}
public class UpdateBombInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeUpdatePosBombAndEnqueue(buffer);
    }
}
public class ActiveSkillPVPInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeActiveSkillAndEnqueue(buffer);
    }
}
public class DestroyElementInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeDestroyElementAndEnqueue(buffer);
    }
}
/// <summary>
/// Logs a debug line before forwarding; the parse itself is the same as for the other forwarding
/// types.
/// </summary>
public class FinishSkillInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        Helper.ShowDebugColor(" Deserialize Finish Skill Hulk");
        DataPVPController.DeserializeFinishSkillAndEnqueue(buffer);
    }
}
public class RemoveItemInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeRemoveItemAndEnqueue(buffer);
    }
}
public class RemoveTrapElementInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeRemoveTrapElementAndEnqueue(buffer);
    }
}
public class RemoveTrapTimeUpInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        Helper.ShowDebug("Inbound Remove Trap TimeUp");
        DataPVPController.DeserializeRemoveTrapTimeUpAndEnqueue(buffer);
    }
}
public class TouchTrapRemoveInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeTouchTrapRemoveAndEnqueue(buffer);
    }
}
public class UpdatePosTrapInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeUpdatePosTrapAndEnqueue(buffer);
    }
}
public class BlinkPVPInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeBlinkAndEnqueue(buffer);
    }
}
public class EatItemInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeEatItemAndEnqueue(buffer);
    }
}
public class FinishThroughWallInbound : Inbound {
    public void Deserialize(ByteBuf buffer) {
        DataPVPController.DeserializeFinishThroughWallAndEnqueue(buffer);

    }
}

/// <summary>
/// Reply to a friend-room request, holding only a one-byte return code.
/// </summary>
public class FriendRoomInbound : Inbound {
    public int returnCode;

    public void Deserialize(ByteBuf buffer) {
        returnCode = buffer.GetByte();
    }
}

/// <summary>
/// Friend-room invitation; the fields after content are read only when content is 0, otherwise on a
/// fresh instance they keep their defaults (hostName null, numbers 0).
/// </summary>
public class FriendRoomInvitation : Inbound {
    public int content;
    public int roomId;
    public long hostId;
    public string hostName;
    public int avatar;

    public int group;
    public int capacity;
    public byte timeWait;

    public void Deserialize(ByteBuf buffer) {
        content = buffer.GetByte();
        if ( content == 0 ) {
            roomId = buffer.GetShort();
            // The host id is read as a long, while room id is a short and the remaining fields are
            // single bytes.
            hostId = buffer.GetLong();
            hostName = buffer.GetString(true);
            avatar = buffer.GetByte();

            group = buffer.GetByte();
            capacity = buffer.GetByte();
            timeWait = buffer.GetByte();
        }
    }
}

/// <summary>
/// Friends and their join state for a room; a new list is created on every read, so earlier results
/// are replaced rather than appended to.
/// </summary>
public class FriendRoomState : Inbound {
    public int sizeFriend;
    public List<FriendJoinRoom> listFriend;

    public void Deserialize(ByteBuf buffer) {
        sizeFriend = buffer.GetByte();
        listFriend = new List<FriendJoinRoom>();
        for(int i = 0; i < sizeFriend; i++ ) {
            FriendJoinRoom friend = new FriendJoinRoom();
            friend.id = buffer.GetLong();
            friend.state = buffer.GetByte();
            friend.name = buffer.GetString(true);
            friend.avatar = buffer.GetByte();
            listFriend.Add(friend);
        }
    }
}

public class FriendJoinRoom {
    public long id;
    public int state;
    public string name;
    public int avatar;
}

/// <summary>
/// End-of-match result. Mode, winner id, drawer ids and the other players' ratings are always read;
/// when mode is 3 the read stops there, so the reward fields keep earlier values and listReward
/// stays null on a fresh instance.
/// </summary>
public class PVPEndGameInbound : Inbound {
	public byte mode;
	public byte idPlayerWin;
	public List<byte> listDrawerIds;
	public List<OtherPlayer> listOtherPlayer;

	public int coin;
	public int diamond;
	public int exp;
	public int mmr;
	public int sizeItem;
	public List<ItemReward> listReward;
	public int crown;
	public int kill;
	public int numOfRival;

	public void Deserialize( ByteBuf buffer )
	{
		mode = buffer.GetByte();
		idPlayerWin = buffer.GetByte();
		int size = buffer.GetByte ();
		listDrawerIds = new List<byte> ();
		for (int i = 0; i < size; ++i) {
			listDrawerIds.Add (buffer.GetByte ());
		}
		int countPlayer = buffer.GetByte ();
		// The list is created with the count as its capacity; the loop then adds exactly that many
		// players.
		listOtherPlayer = new List<OtherPlayer> (countPlayer);
		for (int i = 0; i < countPlayer; ++i) {
			OtherPlayer op = new OtherPlayer ();
			op.id = buffer.GetByte ();
			// Other players' mmr is read as a four-byte int, while this player's own mmr further
			// down is read with GetShort.
			op.mmr = buffer.GetInt ();
			listOtherPlayer.Add (op);
		}
		if (mode == 3)
			return;

		// Reward section order: coin, diamond, exp and mmr as shorts, a one-byte item count with
		// id and quantity pairs, then crown, kill and rival count as bytes.
		coin = buffer.GetShort();
		diamond = buffer.GetShort();
		exp = buffer.GetShort();
		mmr = buffer.GetShort();
		sizeItem = buffer.GetByte ();
		listReward = new List<ItemReward> (sizeItem);
		for ( int i = 0; i < sizeItem; ++i ) {
			ItemReward reward = new ItemReward ();
			reward.id = buffer.GetByte ();
			reward.quantity = buffer.GetByte ();
			listReward.Add (reward);
		}
		crown = buffer.GetByte ();
		kill = buffer.GetByte ();
		numOfRival = buffer.GetByte ();
	}
}

/// <summary>
/// Same reward layout as PVPEndGameInbound without the winner and player sections: mode comes
/// first, and mode 3 again ends the read before any reward field.
/// </summary>
public class PVPEndGameRewardMineInbound : Inbound
{
    public byte mode;
    public int coin;
    public int diamond;
    public int exp;
    public int mmr;
    public int sizeItem;
    public List<ItemReward> listReward;
    public int crown;
    public int kill;
    public int numOfRival;

    public void Deserialize(ByteBuf buffer)
    {
        mode = buffer.GetByte();
        if (mode == 3)
            return;

        coin = buffer.GetShort();
        diamond = buffer.GetShort();
        exp = buffer.GetShort();
        mmr = buffer.GetShort();
        sizeItem = buffer.GetByte();
        listReward = new List<ItemReward>(sizeItem);
        for (int i = 0; i < sizeItem; ++i)
        {
            ItemReward reward = new ItemReward();
            reward.id = buffer.GetByte();
            reward.quantity = buffer.GetByte();
            listReward.Add(reward);
        }
        crown = buffer.GetByte();
        kill = buffer.GetByte();
        numOfRival = buffer.GetByte();
    }
}

/// <summary>
/// One reward item; both id and quantity are single bytes, so quantity is at most 255.
/// </summary>
public class ItemReward {
	public int id;
	public int quantity;
}

/// <summary>
/// Another player's id and rating from an end-of-match message.
/// </summary>
public class OtherPlayer {
	public int id;
	public int mmr;
}

/// <summary>
/// Match result after reconnecting: a non-zero returncode stops the read before mode, and reward
/// fields are read only when mode is 2; unlike the other end-of-game messages there is no kill or
/// rival count.
/// </summary>
public class PVPEndGame_Reconnect_Inbound : Inbound {
	public byte returncode;
	public byte mode;
	public byte result;

	public int coin;
	public int diamond;
	public int exp;
	public int mmr;
	public int sizeItem;
	public List<ItemReward> listReward;
	public int crown;

	public void Deserialize( ByteBuf buffer )
	{
		returncode = buffer.GetByte ();
		if ( returncode != 0 )
			return;
		mode = buffer.GetByte();
		result = buffer.GetByte ();
		if (mode == 2) {
			coin = buffer.GetShort ();
			diamond = buffer.GetShort ();
			exp = buffer.GetShort ();
			mmr = buffer.GetShort ();

			sizeItem = buffer.GetByte ();
			listReward = new List<ItemReward> (sizeItem);
			for (int i = 0; i < sizeItem; ++i) {
				ItemReward reward = new ItemReward ();
				reward.id = buffer.GetByte ();
				reward.quantity = buffer.GetByte ();
				listReward.Add (reward);
			}
			crown = buffer.GetByte ();
		}
	}
}
