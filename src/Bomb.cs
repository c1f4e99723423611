/*
 * Runs a grid bomb's life on the map. It marks the cells the bomb occupies while it sits or
 * slides, and when Explosion runs it walks the blast along four arms, spawns pooled fire effects,
 * damages whatever stands on the reached cells and clears breakable elements. ExplosionAura fills
 * four arm-list fields, CheckCollision reads them, and UpdateAreaExplosion then overwrites them,
 * so that order must hold. Map state is shared through MainManage: cell values in listNoteMap, the
 * per-cell bomb table listBomb and the per-cell effect flags arrExploision. RocketBomb and
 * PushBomb step rocket and push movement and keep occupancy in step as the bomb moves.
 */
using System.Collections.Generic;
using UnityEngine;
using Gamecore.Scriptable;

/// <summary>
/// Abstract base for bombs. Subclasses can override Explosion, CheckCollision and PushBomb, and
/// this class never calls Explosion itself.
/// </summary>
public abstract class Bomb : CacheBehaviour
{
    /// <summary>
    /// When false, IsBombEnemy returns true, which keeps the blast off monsters, dragons and the
    /// mini boss. The local player, the ice boss, the towers and the Saturn boss are still checked.
    /// </summary>
    public bool isBombPlayer;
    /// <summary>
    /// Cell indices reached by each arm of the blast, in order outward from the bomb. The capacity
    /// of 17 matches the row width used in the arm walks. The same four lists hold this bomb's own
    /// blast and, inside UpdateAreaExplosion, each live bomb's danger area in turn, so their
    /// contents only reflect the latest walk.
    /// </summary>
    private List<int> listIndexCellUp;
    private List<int> listIndexCellDown;
    private List<int> listIndexCellLeft;
    private List<int> listIndexCellRight;
    /// <summary>
    /// Filled by Helper.GetListExplosionRocket alongside the up list. It is created on the first
    /// rocket explosion.
    /// </summary>
    private List<int> listMid;
    /// <summary>
    /// Cell-centre world position a pushed bomb slides to; the next field is the normalized
    /// direction it moves in on each PushBomb call.
    /// </summary>
    private Vector3 targetPushBomb;
    private Vector3 dirPushBomb;

    /// <summary>
    /// Next cell centre a rocket bomb heads for. Vector3.zero means no target yet, which sends
    /// RocketBomb straight to SetTargetRocketBomb.
    /// </summary>
    private Vector3 targetRocketBomb;
    private Vector3 dirRocketBomb;
    private bool isEnd;
    /// <summary>
    /// Set when the blast reaches another bomb. That bomb takes over the element list, so this bomb
    /// skips DestroyElement in CheckCollision.
    /// </summary>
    protected bool isHaveNeighboor;
    /// <summary>
    /// Value read from the neighbouring cell in the rocket's direction and tested with
    /// Helper.isAbleMoveRocketBomb.
    /// </summary>
    private int targetCell;
    /// <summary>
    /// One-shot switch set by SetRocketBomb. The next ExplosionAura uses the rocket blast shape
    /// instead of the four timed arms and then clears it.
    /// </summary>
    private bool isRocketExplosion;

    /// <summary>
    /// Per-blast hit guards, reset at the start of CheckCollisionCampaign. The ice boss and the
    /// Saturn boss share isBoss, so at most one of them is hit. The mini boss takes at most one
    /// hit, and the two towers together take at most one hit per blast, even when several reached
    /// cells overlap them.
    /// </summary>
    private bool isBoss;
    private bool isMiniboss;
    private bool isTower;
    
    public float timeWait;

    public bool isBombRocket;
    public GameObject bomb;
    private GameObject fxBombRocket;
    private GameObject fxBombtimer;
    private GameObject fxPushBomb;
    /// <summary>
    /// World units per second for both rocket and push sliding.
    /// </summary>
    private float speed = 2.4f;
    /// <summary>
    /// Target steps left for a rocket bomb; SetRocketBomb resets it to 4. SetTargetRocketBomb only
    /// stops once the value drops below zero, so a rocket can pick up to five targets, at counter
    /// values 4, 3, 2, 1 and 0.
    /// </summary>
    private int maxMoveRocketBomb = 4;
    /// <summary>
    /// Cleared while SetTargetRocketBomb runs and set again at its end. RocketBomb only asks for a
    /// new target while it is true.
    /// </summary>
    private bool isCheckTargetBombRocket = true;
    /// <summary>
    /// Cleared and set again around each rocket movement step in RocketBomb; a step only starts
    /// while it is true.
    /// </summary>
    private bool isCheckMoveBombRoket = true;

    private BossIce bossIce;
    private Saturn bossLand;
    /// <summary>
    /// Shared per-cell bomb table from MainManage, indexed like listNoteMap. A cell holds this bomb
    /// while the bomb occupies that cell, and null after the bomb leaves or explodes.
    /// </summary>
    private  Bomb[] listBomb;
    private MiniBoss miniBoss;
    private TowerEnemy towerEnemy;
    private TowerPlayer towerPlayer;
    public int idBomb { get; set; }
    public int idBombFX { get; set; }

    /// <summary>
    /// Map cell the bomb occupies. RocketBomb and PushBomb update it as the bomb slides, and
    /// Explosion frees it.
    /// </summary>
    public int indexCell { get; set; }

    public bool isPushBomb { get; set; }  //push bomb
    public bool isRocketBomb { get; set; }
    /// <summary>
    /// Set on a bomb caught in another bomb's blast (CheckCollisionBomb) or on a rocket that can no
    /// longer move (SetTargetRocketBomb). This class never reads it.
    /// </summary>
    public bool isCheckExplosion { get; set; }  //explosion with element

    public int sizeExplosion { get; set; }

    public AbstractCharacterBehavior player { get; set; }

    public float damage { get; set; }

    public float timeExplosion { get; set; }

    /// <summary>
    /// Indices of breakable element cells the blast has gathered; the linear checks before each Add
    /// keep out duplicates. A chained bomb receives this same list instance, so elements from the
    /// whole chain accumulate in it. The bomb that finds no further bomb then destroys them all
    /// together.
    /// </summary>
    public System.Collections.Generic.List<int> listCheckElemen { get; set; }
    public TypeBomb typeBomb { get; set; }
    public List<Enemy> listMonster { get; set; }
    public List<Dragon> listDragon { get; set; }
    public MapControl mapController { get; set; }
    public GameObject m_gameObject;

    public override void Awake()
    {
        base.Awake();

        listIndexCellUp = new System.Collections.Generic.List<int>(17);
        listIndexCellDown = new System.Collections.Generic.List<int>(17);
        listIndexCellLeft = new System.Collections.Generic.List<int>(17);
        listIndexCellRight = new System.Collections.Generic.List<int>(17);
        listCheckElemen = new System.Collections.Generic.List<int>();

        // The map controller and the bomb table come from the MainManage singleton, so every bomb
        // reads and writes the same grid.
        mapController = MainManage.instance.mapController;
        listBomb = MainManage.instance.listBomb;

        // Monster, dragon, boss and tower references are only filled in campaign. In other modes
        // they stay null, and CheckCollision sends them down the PvE path, which does not touch
        // them.
        if (GameManager.instance.type_Mode == TYPE_MODE.CAMPAIGN)//offline bom
        {
            InitDataCampaign();
        }
    }

    /// <summary>
    /// Copies references from the campaign scene manager. The lists are shared by reference, so
    /// monsters or dragons added to or removed from them later are seen here.
    /// </summary>
    private void InitDataCampaign()
    {
        listMonster = MainManage.instance.campaignSceneManager.listMonster;
        listDragon = MainManage.instance.campaignSceneManager.listDragon;
        bossIce = MainManage.instance.campaignSceneManager.boss;
        bossLand = MainManage.instance.campaignSceneManager.saturn;
        miniBoss = MainManage.instance.campaignSceneManager.miniBoss;
        towerEnemy = MainManage.instance.campaignSceneManager.towerEnemy;
        towerPlayer = MainManage.instance.campaignSceneManager.towerPlayer;
    }
    /// <summary>
    /// spawn effect fx they
    /// </summary>
    /// <param name="pos"></param>
    private void SpawnEffectAura(Vector3 pos, int index)
    {
        BombFxOffline bombFx;
        GameObject fx = MainManage.instance.poolManager.SpawnFxAuraObj(idBombFX);
        pos.y = 0;

        bombFx = fx.GetComponent<BombFxOffline>();
        if (bombFx == null)
        {
            bombFx = fx.AddComponent<BombFxOffline>();
        }
        if (!bombFx.isInit)
        {
            bombFx.Init();
        }

        bombFx.indexInArr = MainManage.instance.poolManager.hashBombFx[idBombFX];
        bombFx.m_trans.position = pos;
        bombFx.isMid = false;
        bombFx.indexCell = MainManage.instance.mapController.GetIndexCell(pos);
        bombFx.isCheckSpawnFX = false;

        fx.SetActive(true);
            
    }

    /// <summary>
    /// Same pooling steps as SpawnEffectAura, but it draws from the mid pool and sets isMid to
    /// true.
    /// </summary>
    private void SpawnEffectMid(Vector3 pos)
    {
        BombFxOffline bombFx;
        GameObject fx = MainManage.instance.poolManager.SpawnFxMIdObj(idBombFX);
        pos.y = 0;

        bombFx = fx.GetComponent<BombFxOffline>();
        if (bombFx == null)
        {
            bombFx = fx.AddComponent<BombFxOffline>();
        }

        if (!bombFx.isInit)
        {
            bombFx.Init();
        }
        bombFx.indexCell = MainManage.instance.mapController.GetIndexCell(pos);
        bombFx.isCheckSpawnFX = false;

        bombFx.indexInArr = MainManage.instance.poolManager.hashBombFx[idBombFX];
        bombFx.m_trans.position = pos;
        bombFx.isMid = true;
        fx.SetActive(true);
    }

    /// <summary>
    /// Places the centre effect and flags the bomb's own cell in arrExploision. While that flag
    /// stays 1, another blast reaching this cell does not stack a second effect there.
    /// </summary>
    protected void ExplosionMid()
    {
        Vector3 pos = transform.position;
        pos.y = -0.15f;
        SpawnEffectMid(pos);

        //update arr exploision
        if(MainManage.instance.arrExploision[indexCell] == 0)
        {
            MainManage.instance.arrExploision[indexCell] = 1;
        }
    }

    /// <summary>
    /// spawn effect fx they and update arr Exploision
    /// </summary>
    protected void ExplosionAura()
    {
        // Fills the four arm lists, then spawns an aura effect on each listed cell whose
        // arrExploision flag is still 0 and sets the flag to 1, so overlapping blasts show one
        // effect per cell. CheckCollision reads these lists next.
        int index = 0;
        // A rocket blast takes its whole shape from Helper.GetListExplosionRocket into the up
        // list. Cells holding an element (per AiHelper.IsElement) join listCheckElemen unless
        // already present. The other three arms are emptied so that only this shape is drawn and
        // checked.
        if (isRocketExplosion)
        {
            isRocketExplosion = false;
            if (listMid == null)
            {
                listMid = new List<int> ();
            }
            Helper.GetListExplosionRocket(indexCell, listIndexCellUp, listMid, 1, mapController);
                        
            for(int i = 0; i < listIndexCellUp.Count; i++)
            {
                if (AiHelper.IsElement(mapController.listNoteMap[listIndexCellUp[i]].value))
                {
                    index = listIndexCellUp[i];
                    for(int k = 0; k < listCheckElemen.Count; k++)
                    {
                        if (index == listCheckElemen[k])
                        {
                            // -99 marks an index already present so that it is not added twice.
                            index = -99;
                            break;
                        }
                            
                    }
                    if (index != -99)
                    {
                        listCheckElemen.Add(index);
                    }
                       
                }
            }
            listIndexCellDown.Clear();
            listIndexCellRight.Clear();
            listIndexCellLeft.Clear();
        }
        else
        {
            // Timed blast: each arm walks up to sizeExplosion cells in normal mode (isCheckArea
            // false), so element cells it stops on are recorded in listCheckElemen.
            GetListIndexCellUp(mapController, transform.position,sizeExplosion, false);
            GetListIndexCellDown(mapController, transform.position, sizeExplosion, false);
            GetListIndexCellLeft(mapController, transform.position, sizeExplosion, false);
            GetListIndexCellRight(mapController, transform.position, sizeExplosion, false);
        }

        
        for (int i = 0; i < listIndexCellUp.Count; i++)
        {
            if (MainManage.instance.arrExploision[listIndexCellUp[i]] == 0)
            {
                SpawnEffectAura(mapController.listPositionCell[listIndexCellUp[i]],i);
                MainManage.instance.arrExploision[listIndexCellUp[i]] = 1;
            }
        }
        for (int i = 0; i < listIndexCellDown.Count; i++)
        {
            if (MainManage.instance.arrExploision[listIndexCellDown[i]] == 0)
            {
                SpawnEffectAura(mapController.listPositionCell[listIndexCellDown[i]],i);
                MainManage.instance.arrExploision[listIndexCellDown[i]] = 1;
            }
        }
        for (int i = 0; i < listIndexCellLeft.Count; i++)
        {
            if (MainManage.instance.arrExploision[listIndexCellLeft[i]] == 0)
            {
                SpawnEffectAura(mapController.listPositionCell[listIndexCellLeft[i]],i);
                MainManage.instance.arrExploision[listIndexCellLeft[i]] = 1;
            }
        }
        for (int i = 0; i < listIndexCellRight.Count; i++)
        {
            if (MainManage.instance.arrExploision[listIndexCellRight[i]] == 0)
            {
                SpawnEffectAura(mapController.listPositionCell[listIndexCellRight[i]],i);
                MainManage.instance.arrExploision[listIndexCellRight[i]] = 1;
            }
        }

    }

    /// <summary>
    /// An offline player bomb clears the owner's isPlacingBombRocket flag when it goes off. The
    /// cast requires a BOMB_PLAYER_OFLINE bomb's player to be a PlayerBehavior, or it throws.
    /// </summary>
    private void CheckPlacingBombRocket()
    {
        if (typeBomb== TypeBomb.BOMB_PLAYER_OFLINE)
        {
            PlayerBehavior playerBehavior = (PlayerBehavior)player;

            if (playerBehavior.isPlacingBombRocket)
            {
                playerBehavior.isPlacingBombRocket = false;
            }

        }
    }

    /// <summary>
    /// check collisition with cell
    /// mid bom timer explosion
    /// </summary>
    protected virtual void Explosion()
    {
        // Order matters. The effects come first because they fill the arm lists, then the bomb
        // leaves its cell, then collisions read the lists. UpdateAreaExplosion runs only after
        // that, because it overwrites the same lists while recomputing every remaining bomb's
        // danger cells.
        CheckPlacingBombRocket();

        ExplosionMid();
        ExplosionAura();

        // Clearing the cell value and table slot before CheckCollision stops the centre check in
        // CheckCollisionBomb from seeing this bomb as a neighbour (-9 or -8). Doing it before
        // UpdateAreaExplosion also leaves this bomb out of the danger-area scan.
        mapController.listNoteMap[indexCell].value = 0;//update indexCell
        listBomb[indexCell] = null;
        CheckCollision();
        // Gives the owner back one bomb slot.
        player.characterInfo.tempQuantityBomb--;

        UpdateAreaExplosion();

        // On mini boss maps the freed centre cell is also passed to
        // UpdateMapMiniBossWithExplosion.
        if (MainManage.instance.campaignSceneManager != null && MainManage.instance.campaignSceneManager.isMapMiniBoss)
        {
            mapController.UpdateMapMiniBossWithExplosion(indexCell);
        }

    }

    /// <summary>
    /// A spider-man skill marker on the cell is used up by the blast: its flag clears, the
    /// explosion effect shows, and the alert and idle effects hide.
    /// </summary>
    private void CheckBombSpiderMan(int index)
    {
        if (mapController.listNoteMap[index].isSkillSpiderMan)
        {
            mapController.listNoteMap[index].isSkillSpiderMan = false;
            mapController.listNoteMap[index].skillSpiderMan.fxExplosion.SetActive(true);
            mapController.listNoteMap[index].skillSpiderMan.fxAlert.SetActive(false);
            mapController.listNoteMap[index].skillSpiderMan.fxIdle.SetActive(false);
           
        }
    }

    /// <summary>
    /// The ice boss covers the cells that PosBoss lists for its own cell. A hit on any of them
    /// deals damage once, and the boss takes no damage while isBlink is true.
    /// </summary>
    private void CheckCollisionBossIce(int cellCheck)
    {
        if (bossIce != null && !isBoss && !bossIce.isBlink)
        {
            int indexBoss = mapController.GetIndexCell(bossIce.transform.position);
            int[] listCheckExplosion = mapController.PosBoss(indexBoss);
            for (int i = 0; i < listCheckExplosion.Length; i++)
            {
                if (listCheckExplosion[i] == cellCheck)
                {
                    bossIce.HP(damage);
                    isBoss = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// On a mini boss map, a player bomb damages the mini boss once if the checked cell is among
    /// those that GetIndexConnectMiniBoss returns for the mini boss's cell.
    /// </summary>
    private void CheckCollisionMiniBoss(int cellCheck)
    {
        if (IsBombEnemy())
        {
            return;
        }

        if (MainManage.instance.campaignSceneManager.isMapMiniBoss && miniBoss != null && !isMiniboss)
        {
            int[] listCheckExplosion = mapController.GetIndexConnectMiniBoss(miniBoss.indexCell);
           
            for(int i = 0; i < listCheckExplosion.Length; i++)
            {
                if(listCheckExplosion[i] == cellCheck)
                {
                    miniBoss.HP(damage);
                    isMiniboss = true;
                    break; ;
                }
            }
        }
    }

    /// <summary>
    /// Saturn boss positions come from GetIndexCellBoss on a wider grid whose rows are columns + 4
    /// wide. A hit is a cell two steps left, right, up or down of the boss cell. With 17 columns
    /// the stride is 21, so for boss cell 100 the hit cells are 98, 102, 58 and 142. The switch
    /// tests the offset matching areaCurent first; after that, any of the four offsets counts.
    /// </summary>
    private  void CheckCollisionBossSaturn(int cellCheck)
    {
        if (isBoss)
        {
            return;
        }

        int index = mapController.GetIndexCellBoss(mapController.listPositionCell[cellCheck]);

        int indexBoss = mapController.GetIndexCellBoss(bossLand.transform.position);


        switch (bossLand.areaCurent)
        {
            case 0:
                if (index == indexBoss - 2)
                {
                    isBoss = true;
                    bossLand.HP(damage);
                }
                break;
            case 1:
                if (index == indexBoss + 2 * (mapController.columns + 4))
                {
                    isBoss = true;
                    bossLand.HP(damage);
                }
                break;
            case 2:
                if (index == indexBoss + 2)
                {
                    isBoss = true;
                    bossLand.HP(damage);
                }
                break;
            case 3:
                if (index == indexBoss - 2 * (mapController.columns + 4))
                {
                    isBoss = true;
                    bossLand.HP(damage);
                }
                break;
        }
        if (isBoss)
        {
            return;
        }
        if (index == indexBoss + 2)
        {
            isBoss = true;
            bossLand.HP(damage);
        }else if (index == indexBoss - 2)
        {
            isBoss = true;
            bossLand.HP(damage);
        }
        else if (index == indexBoss - 2 * (mapController.columns + 4))
        {
            isBoss = true;
            bossLand.HP(damage);
        }
        else if (index == indexBoss + 2 * (mapController.columns + 4))
        {
            isBoss = true;
            bossLand.HP(damage);
        }

    }

    /// <summary>
    /// Cell value 19 sends damage to towerEnemy and 18 to towerPlayer. Both tower references must
    /// be set, and isTower allows one tower hit per blast.
    /// </summary>
    private void CheckCollisionTower(int cellCheck)
    {
        if (towerEnemy != null && towerPlayer != null && !isTower)
        {
            if (mapController.listNoteMap[cellCheck].value == 19)
            {
                isTower = true;
                towerEnemy.HP(damage);
            }else if (mapController.listNoteMap[cellCheck].value == 18)
            {
                isTower = true;
                towerPlayer.HP(damage);
            }
        }
    }

    /// <summary>
    /// kiem tra xem bomb la bom enemy
    /// </summary>
    /// <returns></returns>
    private bool IsBombEnemy()
    {
        if (!isBombPlayer)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A player bomb damages each dragon whose first or second collider cell is the checked cell.
    /// isCheckBomb, reset per blast in CheckCollisionCampaign, stops a dragon that spans two
    /// reached cells from being hit twice.
    /// </summary>
    private  void CheckCollisionDragon(int cellCheck)
    {
        if (IsBombEnemy())
        {
            return;
        }

        if (listDragon == null || listDragon.Count == 0)
        {
            return;
        }

        for (int i = 0; i < listDragon.Count; i++)
        {
            if (!listDragon[i].isCheckBomb)
            {

                if (listDragon[i].indexCellCollider == cellCheck)
                {
                    listDragon[i].isCheckBomb = true;
                    EffectedBomb(typeBomb, listDragon[i], damage);
                }
                else if (listDragon[i].indexCellCollider2 == cellCheck)
                {
                    listDragon[i].isCheckBomb = true;
                    EffectedBomb(typeBomb, listDragon[i], damage);
                }
            }
        }
    }

    /// <summary>
    /// A cell value of -9 or -8 means another bomb sits there. That bomb is flagged to explode and
    /// handed this bomb's element list, and isHaveNeighboor leaves element destruction to it.
    /// </summary>
    private void CheckCollisionBomb(int cellCheck)
    {
        if (mapController.listNoteMap[cellCheck].value == -9 || mapController.listNoteMap[cellCheck].value == -8)
        {
            listBomb[cellCheck].isCheckExplosion = true;
            if (!isHaveNeighboor)
            {
                isHaveNeighboor = true;
            }
            listBomb[cellCheck].listCheckElemen = listCheckElemen;
        }
    }

    /// <summary>
    /// Applies the once-per-blast rule from CheckCollisionDragon to monsters, using the same two
    /// collider cells.
    /// </summary>
    private void CheckCollisionEnemy(int cellCheck)
    {
        if (IsBombEnemy())
        {
            return;
        }

        for (int i = 0; i < listMonster.Count; i++)//check bomb va monter
        {
            if (!listMonster[i].isCheckBomb)
            {
                if (listMonster[i].indexCellCollider == cellCheck)
                {
                    listMonster[i].isCheckBomb = true;
                    EffectedBomb(typeBomb, listMonster[i], damage);
                }
                else if (listMonster[i].indexCellCollider2 == cellCheck)
                {
                    listMonster[i].isCheckBomb = true;
                    EffectedBomb(typeBomb, listMonster[i], damage);
                }
            }
        }
    }

    

    /// <summary>
    /// Hits every PvE player whose current cell is the checked cell.
    /// </summary>
    private void CheckCollisionPlayerPVE(int cellCheck)
    {
        List<PlayerBehavior> listPlayer = MainManage.instance.pveSceneManager.listPlayerPVE;
        for (int j = 0; j < listPlayer.Count; j++)
        {
            if (mapController.GetIndexCell(listPlayer[j].transform.position) == cellCheck)
            {
                EffectedBomb(typeBomb, listPlayer[j], damage);
            }
        }
    }

    //check cham de truyen vao effectbomb
    protected virtual void CheckCollision()
    {
        // Other modes run no target checks here, only the element step below.
        switch (GameManager.instance.type_Mode)
        {
            case TYPE_MODE.CAMPAIGN:
                CheckCollisionCampaign();
                break;
            case TYPE_MODE.PVE:
                CheckCollisionPVE();
                break;

        }

        // With no chained bomb, this blast ends the chain and destroys every collected element.
        // With one, the list stays alive for that bomb.
        if (!isHaveNeighboor)//neu k co ai nen -> ban can co( neu gio no dc ban thi no dc goi da destroyelement trong bombrocketpush
        {
            DestroyElement(listCheckElemen);            
        }
        
       
    }

    /// <summary>
    /// Checks one reached cell against each campaign target type in turn, then against the local
    /// player from MainManage. The player check runs for enemy and player bombs alike.
    /// </summary>
    private void CheckCollisionElementCampaign(int index)
    {
        //check bomb
        CheckCollisionBomb(index);
        //check dragon
        CheckCollisionDragon(index);
        //check boss ice
        CheckCollisionBossIce(index);
        //check tower
        CheckCollisionTower(index);
        //check monter
        CheckCollisionEnemy(index);
        //check miniboss
        CheckCollisionMiniBoss( index);

        CheckBombSpiderMan(index);

        if (mapController.GetIndexCell(MainManage.instance.player.transform.position) == index)
        {
            EffectedBomb(typeBomb, MainManage.instance.player, damage);
        }
    }

    /// <summary>
    /// Clears all per-blast guards first, so hits from an earlier explosion do not block this one,
    /// then checks each arm cell and the bomb's own cell. The Saturn boss is only tested against
    /// the last cell of each non-empty arm and the centre.
    /// </summary>
    private void CheckCollisionCampaign()
    {
        isBoss = false;
        isMiniboss = false;
        isTower = false;
        int length = 0;


        int explosionCell = 0;
        explosionCell = mapController.GetIndexCell(transform.position);

        length = listMonster.Count;
        for (int i = 0; i < length; i++)
        {
            listMonster[i].isCheckBomb = false;
        }

        length = listDragon.Count;
        for (int i = 0; i < length; i++)
        {
            listDragon[i].isCheckBomb = false;
        }

        length = listIndexCellUp.Count;
        for (int i = 0; i < length; i++)//check dk bomb
        {
            CheckCollisionElementCampaign(listIndexCellUp[i]);
        }

        for (int i = 0; i < listIndexCellDown.Count; i++)//check bomb dragon monster
        {
            CheckCollisionElementCampaign(listIndexCellDown[i]);
        }
        for (int i = 0; i < listIndexCellLeft.Count; i++)
        {
            CheckCollisionElementCampaign(listIndexCellLeft[i]);
        }
        for (int i = 0; i < listIndexCellRight.Count; i++)
        {
            CheckCollisionElementCampaign(listIndexCellRight[i]);
        }
        CheckCollisionElementCampaign(explosionCell);

        if (bossLand != null)//boss land
        {
            if (listIndexCellUp.Count > 0)
            {
                CheckCollisionBossSaturn(listIndexCellUp[listIndexCellUp.Count -1]);
            }
            if (listIndexCellDown.Count > 0)
            {
                CheckCollisionBossSaturn(listIndexCellDown[listIndexCellDown.Count - 1]);
            }
            if (listIndexCellRight.Count > 0)
            {
                CheckCollisionBossSaturn(listIndexCellRight[listIndexCellRight.Count - 1]);
            }
            if (listIndexCellLeft.Count >0)
            {
                CheckCollisionBossSaturn(listIndexCellLeft[listIndexCellLeft.Count - 1]);
            }
            CheckCollisionBossSaturn(explosionCell);
        }
    }

    private void CheckCollisionElementPVE(int index)
    {
        CheckCollisionBomb(index);
        //PvE
        if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
        {
            CheckCollisionPlayerPVE(index);
        }
    }
    /// <summary>
    /// Mirrors the campaign walk but checks only bombs and players, so there are no guards to
    /// reset.
    /// </summary>
    private void CheckCollisionPVE()
    {
        int length = 0;
        int explosionCell = 0;
        explosionCell = mapController.GetIndexCell(transform.position);

        length = listIndexCellUp.Count;
        for (int i = 0; i < length; i++)//check dk bomb
        {
            CheckCollisionElementPVE(listIndexCellUp[i]);
        }
        length = listIndexCellDown.Count;
        for (int i = 0; i < length; i++)//check bomb dragon monster
        {
            CheckCollisionElementPVE(listIndexCellDown[i]);
        }

        length = listIndexCellLeft.Count;
        for (int i = 0; i < length; i++)
        {
            CheckCollisionElementPVE(listIndexCellLeft[i]);
        }

        length = listIndexCellRight.Count;
        for (int i = 0; i < length; i++)
        {
            CheckCollisionElementPVE(listIndexCellRight[i]);
        }
        CheckCollisionElementPVE(explosionCell);
    }

    //death charactor
    private void EffectedBomb(TypeBomb typeBomb, AbstractCharacterBehavior characterBehavior,float damage)
    {
        // Water and ice enemy bombs apply their own effects. Every other type, normal included,
        // deals plain HP damage, and EmotionEnemy runs after any hit.
        switch (typeBomb)
        {
            case TypeBomb.BOMB_ENEMY_WATER:
                characterBehavior.EffectedWater(damage);
                break;
            case TypeBomb.BOMB_ENEMY_ICE:
                characterBehavior.EffectedIce(damage);
                break;
            case TypeBomb.BOMB_ENEMY_NORMAL:
                characterBehavior.HP(damage);
                break;
            default:
                characterBehavior.HP(damage);
                break;
        }
        characterBehavior.EmotionEnemy();
    }

    /// <summary>
    /// Walks upward from the bomb's cell, one row of 17 per step, for up to sizeExplosion steps,
    /// asking Helper about the cell above each step. For size 3 from cell 60, the steps start at
    /// 60, 43 and 26. The walk stops early on the codes handled below.
    /// </summary>
    private void GetListIndexCellUp(MapControl controlMap, Vector3 pos, int sizeExplosion, bool isCheckArea)
    {
        if(listIndexCellUp != null)
        {
            listIndexCellUp.Clear();
        }        
        int cellCheckExplosion, explosionCell;
        int cellTemp = controlMap.GetIndexCell(pos);

        for (int i = 0; i < sizeExplosion; i++)
        {
            explosionCell = cellTemp - i * 17;
            cellCheckExplosion = Helper.GetIndexNeighboorUp(explosionCell, controlMap.listNoteMap, 17, 11);
            // A value that is none of the four codes is a reachable cell index: it is added and
            // the walk continues. -3 adds the next cell and continues; -1 stops without adding
            // anything.
            if (cellCheckExplosion != -1 && cellCheckExplosion != -2 && cellCheckExplosion != -3 && cellCheckExplosion != -4)//0 or element
            {
                listIndexCellUp.Add(cellCheckExplosion);
            }
            else if (cellCheckExplosion == -3)
            {
                listIndexCellUp.Add(explosionCell - 17);
            }
            else
            {
                // In normal mode, -2 adds the cell, records it once in listCheckElemen and stops;
                // -4 adds the cell and stops. In area mode (isCheckArea true), both codes stop
                // without adding, so danger areas never touch element state.
                if (!isCheckArea)
                {
                    if (cellCheckExplosion == -2)
                    {
                        cellCheckExplosion = explosionCell - 17;
                        listIndexCellUp.Add(cellCheckExplosion);
                        for (int j = 0; j < listCheckElemen.Count; j++)
                        {
                            if (cellCheckExplosion == listCheckElemen[j])
                            {
                                cellCheckExplosion = -99;
                                break;
                            }

                        }
                        if (cellCheckExplosion != -99)
                        {
                            listCheckElemen.Add(cellCheckExplosion);

                            if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
                            {
                                // In PvE the element cell is marked isUnEnelement until
                                // DestroyElement clears the mark.
                                controlMap.listNoteMap[cellCheckExplosion].isUnEnelement = true;
                            }                            
                        }
                    }
                    else if (cellCheckExplosion == -4)
                    {
                        listIndexCellUp.Add(explosionCell - 17);
                        break;
                    }
                }
                
                break;
            }
        }
    }
    /// <summary>
    /// Mirror of GetListIndexCellUp that steps down by 17 per step, with the same codes and stop
    /// rules. Unlike the up walk, it clears its list without a null check and relies on Awake
    /// having created it.
    /// </summary>
    private void GetListIndexCellDown(MapControl controlMap, Vector3 pos, int sizeExplosion, bool isCheckArea)
    {
        listIndexCellDown.Clear();
        int cellCheckExplosion, explosionCell;
        int cellTemp = controlMap.GetIndexCell(pos);

        for (int i = 0; i < sizeExplosion; i++)
        {
            explosionCell = cellTemp + i * 17;
            cellCheckExplosion = Helper.GetIndexNeighboorDown(explosionCell, controlMap.listNoteMap, 17, 11);
            if (cellCheckExplosion != -1 && cellCheckExplosion != -2 && cellCheckExplosion != -3 && cellCheckExplosion != -4)//0 or element
            {
                listIndexCellDown.Add(cellCheckExplosion);
            }
            else if (cellCheckExplosion == -3)
            {
                listIndexCellDown.Add(explosionCell + 17);
            }
            else
            {
                if (!isCheckArea)
                {
                    if (cellCheckExplosion == -2)
                    {
                        cellCheckExplosion = explosionCell + 17;
                        listIndexCellDown.Add(cellCheckExplosion);
                        for (int j = 0; j < listCheckElemen.Count; j++)
                        {
                            if (cellCheckExplosion == listCheckElemen[j])
                            {
                                cellCheckExplosion = -99;
                                break;
                            }

                        }
                        if (cellCheckExplosion != -99)
                        {
                            listCheckElemen.Add(cellCheckExplosion);
                            if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
                            {
                                controlMap.listNoteMap[cellCheckExplosion].isUnEnelement = true;
                            }
                        }
                    }
                    else if (cellCheckExplosion == -4)
                    {
                        listIndexCellDown.Add(explosionCell + 17);
                        break;
                    }
                }

                break;
            }
        }
    }
    /// <summary>
    /// Mirror of GetListIndexCellUp that steps left one cell per step. It passes Helper the same
    /// literal width 17 and height 11 as the other arms.
    /// </summary>
    private void GetListIndexCellLeft(MapControl controlMap, Vector3 pos, int sizeExplosion, bool isCheckArea)
    {
        listIndexCellLeft.Clear();
        int cellCheckExplosion, explosionCell;
        int cellTemp = controlMap.GetIndexCell(pos);

        for (int i = 0; i < sizeExplosion; i++)
        {
            explosionCell = cellTemp - i;
            cellCheckExplosion = Helper.GetIndexNeighboorLeft(explosionCell, controlMap.listNoteMap, 17, 11);
            if (cellCheckExplosion != -1 && cellCheckExplosion != -2 && cellCheckExplosion != -3 && cellCheckExplosion != -4)//0 or element
            {
                listIndexCellLeft.Add(cellCheckExplosion);
            }
            else if (cellCheckExplosion == -3)
            {
                listIndexCellLeft.Add(explosionCell - 1);
            }
            else
            {
                if (!isCheckArea)
                {
                    if (cellCheckExplosion == -2)
                    {
                        cellCheckExplosion = explosionCell - 1;
                        listIndexCellLeft.Add(cellCheckExplosion);
                        for (int j = 0; j < listCheckElemen.Count; j++)
                        {
                            if (cellCheckExplosion == listCheckElemen[j])
                            {
                                cellCheckExplosion = -99;
                                break;
                            }

                        }
                        if (cellCheckExplosion != -99)
                        {
                            listCheckElemen.Add(cellCheckExplosion);
                            if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
                            {
                                controlMap.listNoteMap[cellCheckExplosion].isUnEnelement = true;
                            }
                        }
                    }
                    else if (cellCheckExplosion == -4)
                    {
                        listIndexCellLeft.Add(explosionCell - 1);
                        break;
                    }
                }
                break;
            }
        }
    }

    
    /// <summary>
    /// Mirror of GetListIndexCellUp that steps right one cell per step.
    /// </summary>
    private void GetListIndexCellRight(MapControl controlMap, Vector3 pos, int sizeExplosion, bool isCheckArea)
    {
        listIndexCellRight.Clear();
        int cellCheckExplosion, explosionCell;
        int cellTemp = controlMap.GetIndexCell(pos);

        for (int i = 0; i < sizeExplosion; i++)
        {
            explosionCell = cellTemp + i;
            cellCheckExplosion = Helper.GetIndexNeighboorRight(explosionCell, controlMap.listNoteMap, 17, 11);
            if (cellCheckExplosion != -1 && cellCheckExplosion != -2 && cellCheckExplosion != -3 && cellCheckExplosion != -4)//0 or element
            {
                listIndexCellRight.Add(cellCheckExplosion);
            }
            else if (cellCheckExplosion == -3)
            {
                listIndexCellRight.Add(explosionCell + 1);
            }
            else
            {
                if (!isCheckArea)
                {
                    if (cellCheckExplosion == -2)
                    {
                        cellCheckExplosion = explosionCell + 1;
                        listIndexCellRight.Add(cellCheckExplosion);
                        for (int j = 0; j < listCheckElemen.Count; j++)
                        {
                            if (cellCheckExplosion == listCheckElemen[j])
                            {
                                cellCheckExplosion = -99;
                                break;
                            }

                        }
                        if (cellCheckExplosion != -99)
                        {
                            listCheckElemen.Add(cellCheckExplosion);
                            if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
                            {
                                controlMap.listNoteMap[cellCheckExplosion].isUnEnelement = true;
                            }
                        }
                    }
                    else if (cellCheckExplosion == -4)
                    {
                        listIndexCellRight.Add(explosionCell + 1);
                        break;
                    }
                }
                break;
            }
        }
    }

    //Effect item
    private void DestroyElement(List<int> listCheckElement)
    {
        // Handles a whole chain's collected elements in one pass. For each cell it hides the
        // element object, clears the isUnEnelement mark in PvE, spawns any drop, sets the cell
        // value to 0 and, on campaign mini boss maps, syncs the cell.
        for (int i = 0; i < listCheckElement.Count; i++)
        {
            if(mapController.listElement[listCheckElement[i]] != null)
            {
                mapController.listElement[listCheckElement[i]].SetActive(false);
                if(GameManager.instance.type_Mode == TYPE_MODE.PVE)
                {
                    mapController.listNoteMap[listCheckElement[i]].isUnEnelement = false;
                }
            }            
            
            // listItemMap stores item ids one higher than the pool expects, with 0 meaning no
            // drop. A stored 3 spawns item 2 at the cell centre, and the cell joins
            // listItemAppear.
            if (mapController.listItemMap[listCheckElement[i]] > 0)
            {
                MainManage.instance.poolManager.SpawnItem(mapController.listPositionCell[listCheckElement[i]],mapController.listItemMap[listCheckElement[i]] -1);
                mapController.listItemAppear.Add(listCheckElement[i]);
            }
            mapController.listNoteMap[listCheckElement[i]].value = 0;



            if (GameManager.instance.type_Mode == TYPE_MODE.CAMPAIGN && MainManage.instance.campaignSceneManager.isMapMiniBoss)
            {
                mapController.UpdateMapMiniBossWithExplosion(listCheckElement[i]);
            }
        }
        // Clearing empties the list for every bomb in the chain, because they all share this
        // instance.
        listCheckElement.Clear();
    }

    /// <summary>
    /// Only campaign mini boss maps forward the cell to SetMapMiniBoss.
    /// </summary>
    private void SetMapMiniBoss(int index)
    {
        if (GameManager.instance.type_Mode == TYPE_MODE.CAMPAIGN && MainManage.instance.campaignSceneManager.isMapMiniBoss)
        {
            mapController.SetMapMiniBoss(index);
        }
    }

    /// <summary>
    /// Rebuilds the danger area from scratch. Every -7 cell goes back to 0, then each bomb still in
    /// listBomb walks its four arms in area mode and marks empty (value 0) cells as -7, so occupied
    /// cells keep their values. Afterwards the arm lists hold the last scanned bomb's arms, which
    /// is why Explosion calls this only after CheckCollision.
    /// </summary>
    public void UpdateAreaExplosion()
    {
        int num = mapController.listNoteMap.Length;
        for (int i = 0; i < num; i++)//reset fx bomb in map
        {
            if (mapController.listNoteMap[i].value == -7)//explosion area
            {
                mapController.listNoteMap[i].value = 0;
               
                if(GameManager.instance.type_Mode == TYPE_MODE.CAMPAIGN &&MainManage.instance.campaignSceneManager.isMapMiniBoss)
                {
                    mapController.UpdateMapMiniBossWithExplosion(i);
                }  
            }
        }

        num = listBomb.Length;
        for (int i = 0; i < num; i++)
        {
            if (listBomb[i] != null)//update area explosion
            {
                GetListIndexCellDown(mapController, listBomb[i].transform.position, listBomb[i].sizeExplosion, true);
                GetListIndexCellUp(mapController, listBomb[i].transform.position,listBomb[i].sizeExplosion, true);
                GetListIndexCellLeft(mapController, listBomb[i].transform.position,listBomb[i].sizeExplosion, true);
                GetListIndexCellRight(mapController, listBomb[i].transform.position, listBomb[i].sizeExplosion, true);

                for (int j = 0; j < listIndexCellUp.Count; j++)
                {
                    if (mapController.listNoteMap[listIndexCellUp[j]].value == 0)
                    {
                        mapController.listNoteMap[listIndexCellUp[j]].value = -7;
                        SetMapMiniBoss(listIndexCellUp[j]);
                        
                    }
                }
                for (int j = 0; j < listIndexCellDown.Count; j++)
                {
                    if (mapController.listNoteMap[listIndexCellDown[j]].value == 0)
                    {
                        mapController.listNoteMap[listIndexCellDown[j]].value = -7;
                        SetMapMiniBoss(listIndexCellDown[j]);
                    }
                }
                for (int j = 0; j < listIndexCellLeft.Count; j++)
                {
                    if (mapController.listNoteMap[listIndexCellLeft[j]].value == 0)
                    {
                        mapController.listNoteMap[listIndexCellLeft[j]].value = -7;
                        SetMapMiniBoss(listIndexCellLeft[j]);
                    }
                }
                for (int j = 0; j < listIndexCellRight.Count; j++)
                {
                    if (mapController.listNoteMap[listIndexCellRight[j]].value == 0)
                    {
                        mapController.listNoteMap[listIndexCellRight[j]].value = -7;
                        SetMapMiniBoss(listIndexCellRight[j]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the model and both effect objects, then shows one: 0 the model, 1 the rocket effect, 2
    /// the timer effect. Each effect is instantiated once, as a child of the bomb, the first time
    /// it is needed. Any other id leaves the bomb invisible.
    /// </summary>
    public void SetBomb(int id)
    {
        if(fxBombRocket != null)
        {
            fxBombRocket.SetActive(false);
        }
        if(fxBombtimer != null)
        {
            fxBombtimer.SetActive(false);

        }
        bomb.SetActive(false);

        switch (id)
        {
            case 0:
                bomb.SetActive(true);
                break;
            case 1:
                if (fxBombRocket == null)
                {
                    fxBombRocket = Instantiate(MainManage.instance.dataInGame.LoadEffectUseItemShop(Config.FX_ROCKET_BOMB));
                    fxBombRocket.transform.SetParent(transform,false);

                }
                fxBombRocket.SetActive(true);
                break;
            case 2:
                if (fxBombtimer == null)
                {
                    fxBombtimer = Instantiate(MainManage.instance.dataInGame.LoadEffectUseItemShop(Config.FX_TIME_BOMB));
                    fxBombtimer.transform.SetParent(transform, false);
                   
                }
                fxBombtimer.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Arms a rocket launch. It resets the step budget to 4 and clears the target so the first
    /// RocketBomb call picks one. It also sets isRocketExplosion so the blast uses the rocket
    /// shape. fxBombRocket must already exist (through SetBomb(1)), because this method rotates it.
    /// </summary>
    public void SetRocketBomb(Vector3 dir)
    {
        isRocketBomb = true;
        isBombRocket = true;
        isCheckMoveBombRoket = true;
        isCheckTargetBombRocket = true;
        if(dir == Vector3.zero)
        {
            dir = Vector3.forward;
        }
        dirRocketBomb = dir;
        isRocketExplosion = true;
        targetRocketBomb = Vector3.zero;
        maxMoveRocketBomb = 4;
        // The rotation depends on the exact direction: forward -90°, back 90°, right 0°, and
        // anything else 180°.
        if (dir == Vector3.forward)
        {
            fxBombRocket.transform.localEulerAngles = new Vector3(0, -90, 0);
        }else if(dir == Vector3.back)
        {
            fxBombRocket.transform.localEulerAngles = new Vector3(0, 90, 0);
        }else if(dir == Vector3.right)
        {
            fxBombRocket.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            fxBombRocket.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
    }
    /// <summary>
    /// Slides the bomb away from the player. Helper.GetPositionPushBomb picks the destination cell
    /// (it is passed the value 20), the direction is the normalized vector toward that cell's
    /// centre, and PushBomb carries out the move. The push effect is created once without a parent,
    /// placed at the player, and turned by exact direction; any direction other than exact forward,
    /// back or right gets 90°.
    /// </summary>
    public void SetPushBomb(Vector3 posPlayer)//lan 1 trc khi rocket
    {
        int index = Helper.GetPositionPushBomb(posPlayer,transform.position, mapController, 20);
        targetPushBomb = mapController.listPositionCell[index];
        dirPushBomb = ( -transform.position + targetPushBomb).normalized;
        isPushBomb = true;

        SoundManager.instance.PlayFxSoundShop("PushBomb", false);
        if (fxPushBomb == null)
        {
            fxPushBomb = Instantiate(MainManage.instance.dataInGame.LoadEffectUseItemShop(Config.FX_PUSH_BOMB));
        }

        fxPushBomb.transform.position = player.transform.position;
        if (dirPushBomb == Vector3.forward)
        {
            fxPushBomb.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else if(dirPushBomb == Vector3.back)
        {
            fxPushBomb.transform.localEulerAngles = new Vector3(0, 0, 0);
        }else if(dirPushBomb == Vector3.right)
        {
            fxPushBomb.transform.localEulerAngles = new Vector3(0, -90, 0);
        }
        else
        {
            fxPushBomb.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        fxPushBomb.SetActive(true);
        
    }

    /// <summary>
    /// Chooses the next cell for a moving rocket. If maxMoveRocketBomb is below zero, or the
    /// neighbour value in dirRocketBomb fails Helper.isAbleMoveRocketBomb, movement stops and
    /// isCheckExplosion is set. Otherwise the target becomes that neighbour's centre, at indexCell
    /// ± columns for back/forward or ± 1 for right/left.
    /// </summary>
    private void  SetTargetRocketBomb(MapControl controlMap)
    {
        isCheckTargetBombRocket = false;
        isRocketBomb = false;
        if(maxMoveRocketBomb < 0)
        {
            isRocketBomb = false;
            isCheckExplosion = true;
            return;
        }        
        maxMoveRocketBomb --;
        if (dirRocketBomb == Vector3.forward)
        {

            targetCell = AiHelper.GetValueNeighboorUp(indexCell, controlMap.listNoteMap, controlMap.columns, controlMap.rows);
            if (Helper.isAbleMoveRocketBomb(targetCell))
            {
                targetRocketBomb = controlMap.listPositionCell[indexCell - controlMap.columns];
                isRocketBomb = true;
            }
            else
            {
                isRocketBomb = false;
                isCheckExplosion = true;
            }
            Debug.Log("targetRocketBomb4" + targetRocketBomb);
        }
        else if (dirRocketBomb == Vector3.back)
        {
            targetCell = AiHelper.GetValueNeighboorDown(indexCell, controlMap.listNoteMap, controlMap.columns, controlMap.rows);
            if (Helper.isAbleMoveRocketBomb(targetCell))
            {
                targetRocketBomb = controlMap.listPositionCell[indexCell + controlMap.columns];
                isRocketBomb = true;
            }
            else
            {
                isRocketBomb = false;
                isCheckExplosion = true;
            }
            Debug.Log("targetRocketBomb3" + targetRocketBomb);
        }
        else if (dirRocketBomb == Vector3.right)
        {
            targetCell = AiHelper.GetValueNeighboorRight(indexCell, controlMap.listNoteMap, controlMap.columns, controlMap.rows);
            if (Helper.isAbleMoveRocketBomb(targetCell))
            {
                targetRocketBomb = controlMap.listPositionCell[indexCell + 1];
                isRocketBomb = true;
            }
            else
            {
                isRocketBomb = false;
                isCheckExplosion = true;
            }
            Debug.Log("targetRocketBomb2" + targetRocketBomb);
        }
        else
        {
            targetCell = AiHelper.GetValueNeighboorLeft(indexCell, controlMap.listNoteMap, controlMap.columns, controlMap.rows);
            if (Helper.isAbleMoveRocketBomb(targetCell))
            {
                targetRocketBomb = controlMap.listPositionCell[indexCell - 1];
                isRocketBomb = true;
            }
            else
            {
                isRocketBomb = false;
                isCheckExplosion = true;
            }
            Debug.Log("targetRocketBomb1" + targetRocketBomb);
        }
        isCheckTargetBombRocket = true;

        
    }

    /// <summary>
    /// Moves the rocket one step per call, sized with Time.fixedDeltaTime; at speed 2.4 and a 0.02
    /// s fixed step, the bomb advances 0.048 units. Each step frees the old cell (value 0, table
    /// entry null), recomputes indexCell and claims the new cell (value -9, table entry this).
    /// Within 0.1 units of the target, or with no target yet, it asks SetTargetRocketBomb for the
    /// next cell.
    /// </summary>
    public void RocketBomb()
    {
        if (isRocketBomb)
        {
            if (Helper.GetDistance(transform.position, targetRocketBomb) > 0.1f && targetRocketBomb != Vector3.zero && isCheckMoveBombRoket)
            {
                isCheckMoveBombRoket = false;
                transform.position += speed * Time.fixedDeltaTime * dirRocketBomb;
                mapController.listNoteMap[indexCell].value = 0;
                listBomb[indexCell] = null;
                indexCell = mapController.GetIndexCell(transform.position);
                mapController.listNoteMap[indexCell].value = -9;
                listBomb[indexCell] = this;
                isCheckMoveBombRoket = true;
            }
            else if (isCheckTargetBombRocket)
            {
                SetTargetRocketBomb(mapController);
            }

        }
    }

    /// <summary>
    /// Push counterpart of RocketBomb: it steps with Time.deltaTime and makes the same occupancy
    /// updates. On arriving within 0.1 units, it snaps to its cell centre, stops, and recomputes
    /// the danger area for the bomb's new position.
    /// </summary>
    protected virtual void PushBomb()
    {
        if (isPushBomb)
        {
            if (Helper.GetDistance(transform.position, targetPushBomb) > 0.1f)
            {
                transform.position += speed * Time.deltaTime * dirPushBomb;
                mapController.listNoteMap[indexCell].value = 0;
                listBomb[indexCell] = null;
                indexCell = mapController.GetIndexCell(transform.position);
                mapController.listNoteMap[indexCell].value = -9;
                listBomb[indexCell] = this;

            }
            else
            {
                isPushBomb = false;
                transform.position = mapController.listPositionCell[indexCell];
                UpdateAreaExplosion();
            }
        }
    }

    /// <summary>
    /// Reuses a pooled bomb: it reparents the bomb under the pool manager, moves it to the given
    /// position and activates it.
    /// </summary>
    public void Active(Vector3 pos)
    {
        transform.parent = MainManage.instance.poolManager.transform;
        transform.position = pos;
        gameObject.SetActive(true);
    }
}
