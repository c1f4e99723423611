/*
 * Sets up and runs one offline campaign level: it loads the map, spawns the player hero and the
 * enemies listed in the level data, tracks the result, and reports the outcome to the server. Init
 * must run first; it stores MainManage's shared objects, calls CreateCampaign to build the level,
 * and registers CallBackCampaignComplete for the server's reply. Win or Lose fills in the
 * statistics through DataCampaignComplete and sends the single CampaignCompleteOutbound built in
 * Init. When the reply arrives, the callback grants rewards, updates missions and statistics on
 * the profile, and shows the win or lose screen. Revive and ShowTutDefend are coroutines that
 * change the player, the enemies and the towers over several seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CampaignSceneManager : MonoBehaviour
{
	public UISceneCampain uiSceneCampain;

	public int numberRevive;

	public bool isFreezeAllEnemy;

	public bool isRequestRevive;

	public Sprite sprHPEnemy;

	public Sprite sprBorderHPEnemy;

	/// <summary>
	/// Built once in Init and sent unchanged by Win, Lose and ReconnectComplete, so every send
	/// carries the same msgId and campaign id.
	/// </summary>
	private CampaignCompleteOutbound campaignCompleteOutbound;

	protected MainManage mainManage;

	protected PlayerBehavior player;

	/// <summary>
	/// Counts the spawned monsters, dragons and feature enemies. Mini bosses and bosses are not
	/// counted. DataCampaignComplete subtracts it from the level's enemy total to get the kill
	/// count.
	/// </summary>
	public int numMonster;

	public MapCampaignController mapController
	{
		get;
		set;
	}

	public DataCampaign dataGame
	{
		get;
		set;
	}

	public Transform transMap
	{
		get;
		set;
	}

	public CameraController cameraController
	{
		get;
		set;
	}

	public CampaignBase dataCampaignServer
	{
		get;
		set;
	}

	public List<Dragon> listDragon
	{
		get;
		set;
	}

	public List<Enemy> listMonster
	{
		get;
		set;
	}

	public Saturn saturn
	{
		get;
		set;
	}

	public BossIce boss
	{
		get;
		set;
	}

	public MiniBoss miniBoss
	{
		get;
		set;
	}

	public int[] arrExploision
	{
		get;
		set;
	}

	public bool isMapMiniBoss
	{
		get;
		set;
	}

	public bool isMapDefence
	{
		get;
		set;
	}

	public TowerEnemy towerEnemy
	{
		get;
		set;
	}

	public TowerPlayer towerPlayer
	{
		get;
		set;
	}

	/// <summary>
	/// Entry point; the order matters. The lists must exist and the UI must be initialised before
	/// CreateCampaign spawns into them. numEnemyStart is copied only after CreateCampaign has
	/// finished incrementing numMonster.
	/// </summary>
	public virtual void Init(MainManage mainManage)
	{
		this.mainManage = mainManage;
		dataGame = mainManage.dataInGame;
		mapController = (MapCampaignController)mainManage.mapController;
		transMap = mainManage.transMap;
		cameraController = mainManage.cameraController;
		listMonster = new List<Enemy>();
		listDragon = new List<Dragon>();
		uiSceneCampain = mainManage.uiIngame.GetComponent<UISceneCampain>();
		uiSceneCampain.Init();
		CreateCampaign(GameManager.instance.levelCamp);
		campaignCompleteOutbound = new CampaignCompleteOutbound();
		campaignCompleteOutbound.msgId = MsgIdGenerator.GetMsgId();
		// levelCamp is zero-based, while the id sent to the server and stored in the statistics is
		// one-based, so level index 0 is campaign 1.
		campaignCompleteOutbound.campainId = GameManager.instance.levelCamp + 1;
		mainManage.statisticDataIngame.campainId = GameManager.instance.levelCamp + 1;
		GameManager.instance.gameConnector.callbackCampaignComplete = CallBackCampaignComplete;
		// Pads the one-based level number to two digits for the analytics label. levelCamp 8 gives
		// "Play_level_campaign_09", and levelCamp 9 gives "Play_level_campaign_10".
		if (GameManager.instance.levelCamp < 9)
		{
			GAManager.TrackEvent("CampaignGo", "Play_level_campaign_0" + (GameManager.instance.levelCamp + 1));
		}
		else
		{
			GAManager.TrackEvent("CampaignGo", "Play_level_campaign_" + (GameManager.instance.levelCamp + 1));
		}
		uiSceneCampain.numEnemyStart = numMonster;
	}

	/// <summary>
	/// Spawns the chosen hero at map cell pos and attaches that hero's offline behaviour component.
	/// It then publishes the hero as MainManage.instance.player and sets the skill icon indexed by
	/// the hero type.
	/// </summary>
	public virtual void InitPlayerCampaign(int pos, TYPE_PLAYER_HEROS typePlayer, int idSkin)
	{
		int idModel = Config.ConvertIdSkinToIdModel(idSkin);
		// A skin that converts to a negative model id falls back to model 0.
		if (idModel < 0)
		{
			idModel = 0;
		}
		GameObject objPlayer;
		switch (typePlayer)
		{
		case TYPE_PLAYER_HEROS.HULK:
			objPlayer = UnityEngine.Object.Instantiate(dataGame.LoadPlayerHulk(idModel), mapController.listPositionCell[pos], Quaternion.identity);
			player = objPlayer.AddComponent<HulkOffline>();
			break;
		case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
			objPlayer = UnityEngine.Object.Instantiate(dataGame.LoadPlayerHulkHummanTouch(idModel), mapController.listPositionCell[pos], Quaternion.identity);
			player = objPlayer.AddComponent<HumanTouchOffline>();
			break;
		case TYPE_PLAYER_HEROS.IRON_MAN:
			objPlayer = UnityEngine.Object.Instantiate(dataGame.LoadPlayerIronMan(idModel), mapController.listPositionCell[pos], Quaternion.identity);
			player = objPlayer.AddComponent<IronOffline>();
			break;
		case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
			objPlayer = UnityEngine.Object.Instantiate(dataGame.LoadPlayerCaptain(idModel), mapController.listPositionCell[pos], Quaternion.identity);
			player = objPlayer.AddComponent<CaptainOffline>();
			break;
		case TYPE_PLAYER_HEROS.WOLVERINE:
			objPlayer = UnityEngine.Object.Instantiate(dataGame.LoadPlayerWolverin(idModel), mapController.listPositionCell[pos], Quaternion.identity);
			player = objPlayer.AddComponent<WolfOffline>();
			break;
		case TYPE_PLAYER_HEROS.WONDER_WOMAN:
			objPlayer = UnityEngine.Object.Instantiate(dataGame.LoadPlayerWonderWoman(idModel), mapController.listPositionCell[pos], Quaternion.identity);
			player = objPlayer.AddComponent<WonderWomanOffline>();
			break;
		case TYPE_PLAYER_HEROS.SPIDER_MAN:
			objPlayer = UnityEngine.Object.Instantiate(dataGame.LoadPlayerSpiderMan(idModel), mapController.listPositionCell[pos], Quaternion.identity);
			player = objPlayer.AddComponent<SpiderManOffline>();
			break;
		case TYPE_PLAYER_HEROS.LOKI:
			objPlayer = UnityEngine.Object.Instantiate(dataGame.LoadPlayerLoki(idModel), mapController.listPositionCell[pos], Quaternion.identity);
			player = objPlayer.AddComponent<LokiOffline>();
			break;
		case TYPE_PLAYER_HEROS.HAWKE:
			objPlayer = UnityEngine.Object.Instantiate(dataGame.LoadPlayerHawkeyes(idModel), mapController.listPositionCell[pos], Quaternion.identity);
			player = objPlayer.AddComponent<HawkeyesOffline>();
			break;
		default:
			// Unlisted hero types ignore the skin and use the enum's integer value as the model id
			// for the default prefab.
			idModel = (int)typePlayer;
			objPlayer = UnityEngine.Object.Instantiate(dataGame.LoadPlayerDefault(idModel), mapController.listPositionCell[pos], Quaternion.identity);
			player = objPlayer.AddComponent<DefaultOffline>();
			break;
		}
		player.publicController.typePlayer = typePlayer;
		player.characterInfo = new CharacterInfo(typePlayer, TYPE_MODE.NONE);
		MainManage.instance.uiIngame.imgIconSkill.sprite = GameManager.instance.data.listIconSkillCampaign[(int)typePlayer];
		MainManage.instance.player = player;
	}

	/// <summary>
	/// Spawns a regular monster at map cell pos, copies the four patrol bounds (minX, maxX, minY,
	/// maxY) into rangerArea, and sets tower targeting. An AI type of 1 means attack the tower; any
	/// other value does not.
	/// </summary>
	private void InitMonster(int pos, int[] area, int levelAI, int enemyid, int typeAiEnemy, int power)
	{
		TypeMonster typeEnemy = ConvertMonster(enemyid);
		Enemy monster = UnityEngine.Object.Instantiate(dataGame.listPrefabMonster[(int)typeEnemy], mapController.listPositionCell[pos], Quaternion.identity).GetComponent<Enemy>();
		monster.levelAI = levelAI;
		monster.typeMonster = typeEnemy;
		monster.idEnemy = enemyid;
		monster.characterInfo = new CharacterInfo(enemyid, power);
		for (int i = 0; i < area.Length; i++)
		{
			monster.rangerArea[i] = area[i];
		}
		if (typeAiEnemy == 1)
		{
			monster.isAttackTower = true;
		}
		else
		{
			monster.isAttackTower = false;
		}
		monster.Init();
		// Power 0 keeps the prefab's material. A positive power replaces the texture on every mesh
		// with listTexture[power], so power must be a valid index into that array.
		if (power > 0)
		{
			for (int j = 0; j < monster.listMesh.Length; j++)
			{
				monster.listMesh[j].material.mainTexture = monster.listTexture[power];
			}
		}
		listMonster.Add(monster);
		numMonster++;
	}

	/// <summary>
	/// Works like InitMonster but uses the dragon prefab table and adds to listDragon. The position
	/// is set after instantiation, and no texture is swapped by power.
	/// </summary>
	private void InitDragon(int pos, int[] area, int levelAI, int enemyid, int typeAiEnemy, int power)
	{
		TypeDragon typeDragon = ConvertDragon(enemyid);
		Dragon dragon = UnityEngine.Object.Instantiate(dataGame.listPrefabDragon[(int)typeDragon]).GetComponent<Dragon>();
		dragon.transform.position = mapController.listPositionCell[pos];
		dragon.typeDragon = typeDragon;
		dragon.idEnemy = enemyid;
		dragon.levelAI = levelAI;
		dragon.characterInfo = new CharacterInfo(enemyid, power);
		if (typeAiEnemy == 1)
		{
			dragon.isAttackTower = true;
		}
		else
		{
			dragon.isAttackTower = false;
		}
		for (int i = 0; i < area.Length; i++)
		{
			dragon.rangerArea[i] = area[i];
		}
		dragon.Init();
		listDragon.Add(dragon);
		numMonster++;
	}

	/// <summary>
	/// Spawns a feature enemy (ids 5–9) as a MonsterPlaceBomb. It goes into listMonster, so Revive
	/// unfreezes it together with the regular monsters.
	/// </summary>
	private void InitEnemyFeature(int pos, int[] area, int levelAI, int enemyid, int typeAiEnemy, int power)
	{
		TypeEnemyFeature typeEnemyFeature = ConvertEnemyFeature(enemyid);
		MonsterPlaceBomb enemyFeature = UnityEngine.Object.Instantiate(dataGame.listPrefabFeature[(int)typeEnemyFeature], mapController.listPositionCell[pos], Quaternion.identity).GetComponent<MonsterPlaceBomb>();
		enemyFeature.levelAI = levelAI;
		enemyFeature.typeEnemyFeature = typeEnemyFeature;
		enemyFeature.idEnemy = enemyid;
		enemyFeature.characterInfo = new CharacterInfo(enemyid, power);
		if (typeAiEnemy == 1)
		{
			enemyFeature.isAttackTower = true;
		}
		else
		{
			enemyFeature.isAttackTower = false;
		}
		for (int i = 0; i < area.Length; i++)
		{
			enemyFeature.rangerArea[i] = area[i];
		}
		enemyFeature.Init();
		listMonster.Add(enemyFeature);
		numMonster++;
	}

	/// <summary>
	/// Places a stone mini boss on the separate mini boss cell grid rather than the normal cells,
	/// and starts it with zero bombs.
	/// </summary>
	private void InitMiniBoss(int pos, TypeMiniBoss typeMiniBoss, int idEnemy, int powerEnemy, int levelAI)
	{
		miniBoss = UnityEngine.Object.Instantiate(dataGame.listPrefabMiniBoss[(int)typeMiniBoss]).GetComponent<HumanStone>();
		miniBoss.transform.position = mapController.listPositionCellMiniboss[pos];
		miniBoss.typeMiniBoss = typeMiniBoss;
		miniBoss.characterInfo = new CharacterInfo(idEnemy, powerEnemy);
		miniBoss.characterInfo.quantityBomb = 0;
		miniBoss.levelAI = levelAI;
		miniBoss.Init();
	}

	/// <summary>
	/// Works like InitMiniBoss but fetches a ClayControl component. CreateCampaign uses it on the
	/// second map type.
	/// </summary>
	private void InitMiniBossClay(int pos, TypeMiniBoss typeMiniBoss, int idEnemy, int powerEnemy, int levelAI)
	{
		miniBoss = UnityEngine.Object.Instantiate(dataGame.listPrefabMiniBoss[(int)typeMiniBoss]).GetComponent<ClayControl>();
		miniBoss.transform.position = mapController.listPositionCellMiniboss[pos];
		miniBoss.typeMiniBoss = typeMiniBoss;
		miniBoss.characterInfo = new CharacterInfo(idEnemy, powerEnemy);
		miniBoss.characterInfo.quantityBomb = 0;
		miniBoss.levelAI = levelAI;
		miniBoss.Init();
	}

	private void InitBossIce()
	{
		boss = UnityEngine.Object.Instantiate(dataGame.listPrefabBoss[0]).GetComponent<BossIce>();
		boss.characterInfo = new CharacterInfo(20, 0);
		boss.InitInfoSkill();
	}

	private void InitBossLand()
	{
		saturn = UnityEngine.Object.Instantiate(dataGame.listPrefabBoss[1]).GetComponent<Saturn>();
		saturn.characterInfo = new CharacterInfo(21, 0);
		saturn.InitInfoSkill();
	}

	/// <summary>
	/// Applies the level mode from the server type. 1 turns on the time trial, 2 marks a defence
	/// map, and 3 marks a mini boss map and builds both the normal map and the mini boss grid.
	/// Other values change nothing.
	/// </summary>
	private void SwichMode(int type, TypeMap typeMap)
	{
		switch (type)
		{
		case 1:
			uiSceneCampain.isTimeTrial = true;
			break;
		case 2:
			isMapDefence = true;
			break;
		case 3:
			isMapMiniBoss = true;
			mapController.IntializeMap(typeMap, dataCampaignServer.map);
			mapController.IntializeMapMiniBoss(mapController.listPositionCell, 11, 17);
			mapController.UpdateMapMiniboss();
			break;
		}
	}

	/// <summary>
	/// Reads the enemy group from the global enemy table: 0 monster, 1 dragon, 2 feature, 3 mini
	/// boss, 4 boss, as dispatched in CreateCampaign.
	/// </summary>
	public int GetGroupEnemy(int enemyID)
	{
		return GameManager.instance.data.listEnemy[enemyID].type;
	}

	/// <summary>
	/// Builds the level from GameManager.instance.campaignBase. It shows the requirement text,
	/// picks the map and music, applies the mode, sets up the towers, spawns the player, and then
	/// spawns each enemy entry by group.
	/// </summary>
	public virtual void CreateCampaign(int levelCampaign)
	{
		dataCampaignServer = GameManager.instance.campaignBase;
		DialogBehaviour.Instance.ShowDialog1(Localization.Get(dataCampaignServer.requirement), 0.5f, 3f);
		TypeMap typeMap;
		// Levels with index below 20 use the first map type and its music; from index 20 on, the
		// second.
		if (levelCampaign < 20)
		{
			SoundManager.instance.PlayMusic("BgMap1", true);
			typeMap = TypeMap.THUY;
			UnityEngine.Object.Instantiate(dataGame.LoadMap((int)typeMap)).transform.SetParent(transMap, false);
		}
		else
		{
			SoundManager.instance.PlayMusic("BgMap2", true);
			typeMap = TypeMap.THO;
			UnityEngine.Object.Instantiate(dataGame.LoadMap((int)typeMap)).transform.SetParent(transMap, false);
		}
		SwichMode(dataCampaignServer.type, typeMap);
		// Mode 3 has already initialised the map inside SwichMode, so it is skipped here to avoid
		// building it twice.
		if (!isMapMiniBoss)
		{
			mapController.IntializeMap(typeMap, dataCampaignServer.map);
		}
		// On defence maps the two tower properties are read here, so they must already be assigned
		// before CreateCampaign runs. Both current and base HP start at the server values.
		if (isMapDefence)
		{
			towerPlayer.hp = dataCampaignServer.hpTowerPlayer;
			towerPlayer.hpBase = dataCampaignServer.hpTowerPlayer;
			towerEnemy.hp = dataCampaignServer.hpTowerEnemy;
			towerEnemy.hpBase = dataCampaignServer.hpTowerEnemy;
		}
		InitPlayerCampaign(dataCampaignServer.position, GameManager.instance.typePlayer, GameManager.instance.idSkinHero);
		for (int i = 0; i < dataCampaignServer.enemy.Count; i++)
		{
			int groupEnemy = GetGroupEnemy(dataCampaignServer.enemy[i].id);
			if (groupEnemy == 0)
			{
				int[] area = new int[4]
				{
					dataCampaignServer.enemy[i].minX,
					dataCampaignServer.enemy[i].maxX,
					dataCampaignServer.enemy[i].minY,
					dataCampaignServer.enemy[i].maxY
				};
				// Group-0 entries with an id above 2 are spawned with id 0 and AI type 0 instead
				// of their own id and type. Ids 0–2 keep both.
				if (dataCampaignServer.enemy[i].id > 2)
				{
					InitMonster(dataCampaignServer.enemy[i].position, area, dataCampaignServer.enemy[i].level, 0, 0, dataCampaignServer.enemy[i].power);
				}
				else
				{
					InitMonster(dataCampaignServer.enemy[i].position, area, dataCampaignServer.enemy[i].level, dataCampaignServer.enemy[i].id, dataCampaignServer.enemy[i].type, dataCampaignServer.enemy[i].power);
				}
			}
			else if (groupEnemy == 2)
			{
				int[] areaFeature = new int[4]
				{
					dataCampaignServer.enemy[i].minX,
					dataCampaignServer.enemy[i].maxX,
					dataCampaignServer.enemy[i].minY,
					dataCampaignServer.enemy[i].maxY
				};
				InitEnemyFeature(dataCampaignServer.enemy[i].position, areaFeature, dataCampaignServer.enemy[i].level, dataCampaignServer.enemy[i].id, dataCampaignServer.enemy[i].type, dataCampaignServer.enemy[i].power);
			}
			else if (groupEnemy == 1)
			{
				int[] areaDragon = new int[4]
				{
					dataCampaignServer.enemy[i].minX,
					dataCampaignServer.enemy[i].maxX,
					dataCampaignServer.enemy[i].minY,
					dataCampaignServer.enemy[i].maxY
				};
				InitDragon(dataCampaignServer.enemy[i].position, areaDragon, dataCampaignServer.enemy[i].level, dataCampaignServer.enemy[i].id, dataCampaignServer.enemy[i].type, dataCampaignServer.enemy[i].power);
			}
			else if (groupEnemy == 3)
			{
				// The mini boss component follows the map. The first map type gets the stone mini
				// boss; any other gets the clay one.
				if (typeMap == TypeMap.THUY)
				{
					InitMiniBoss(dataCampaignServer.enemy[i].position, ConvertMiniboss(dataCampaignServer.enemy[i].id), dataCampaignServer.enemy[i].id, dataCampaignServer.enemy[i].power, dataCampaignServer.enemy[i].level);
				}
				else
				{
					InitMiniBossClay(dataCampaignServer.enemy[i].position, ConvertMiniboss(dataCampaignServer.enemy[i].id), dataCampaignServer.enemy[i].id, dataCampaignServer.enemy[i].power, dataCampaignServer.enemy[i].level);
				}
			}
			else if (groupEnemy == 4)
			{
				// Any boss entry turns on the boss HP bar. Only ids 20 and 21 actually spawn a
				// boss, into boss or saturn respectively.
				uiSceneCampain.barHpBoss.SetActive(value: true);
				if (dataCampaignServer.enemy[i].id == 20)
				{
					boss = UnityEngine.Object.Instantiate(dataGame.listPrefabBoss[0]).GetComponent<BossIce>();
					boss.characterInfo = new CharacterInfo(20, 0);
					boss.InitInfoSkill();
				}
				else if (dataCampaignServer.enemy[i].id == 21)
				{
					saturn = UnityEngine.Object.Instantiate(dataGame.listPrefabBoss[1]).GetComponent<Saturn>();
					saturn.characterInfo = new CharacterInfo(21, 0);
					saturn.InitInfoSkill();
				}
			}
		}
	}

	/// <summary>
	/// Maps enemy ids 0–4 to monster types; any other id yields TypeMonster.NULL. The Convert
	/// methods below split the id space into blocks: 5–9 feature, 10–14 dragon, 15–19 mini boss.
	/// </summary>
	private TypeMonster ConvertMonster(int enemyid)
	{
		switch (enemyid)
		{
		case 0:
			return TypeMonster.ENEMY_BOMB_NORMAL1_PIG;
		case 1:
			return TypeMonster.ENEMY_MOVE2_SPIDER;
		case 2:
			return TypeMonster.ENEMY_MOVE1_GHOST;
		case 3:
			return TypeMonster.ENEMY_MOVE3_ABORRIGIES;
		case 4:
			return TypeMonster.ENEMY_MOVE3_ABORRIGIES_EGG;
		default:
			return TypeMonster.NULL;
		}
	}

	private TypeEnemyFeature ConvertEnemyFeature(int enemyid)
	{
		switch (enemyid)
		{
		case 5:
			return TypeEnemyFeature.FEATURE_WATER;
		case 6:
			return TypeEnemyFeature.FEATURE_ISLAND;
		case 7:
			return TypeEnemyFeature.FEATURE_WOOD;
		case 8:
			return TypeEnemyFeature.FEATURE_FIRE;
		case 9:
			return TypeEnemyFeature.FEATURE_IRON;
		default:
			return TypeEnemyFeature.NULL;
		}
	}

	private TypeDragon ConvertDragon(int enemyid)
	{
		switch (enemyid)
		{
		case 10:
			return TypeDragon.DRAGON_IRON;
		case 11:
			return TypeDragon.DRAGON_WOOD;
		case 12:
			return TypeDragon.DRAGON_WATER;
		case 13:
			return TypeDragon.DRAGON_FIRE;
		case 14:
			return TypeDragon.DRAGON_LANE;
		default:
			return TypeDragon.NULL;
		}
	}

	private TypeMiniBoss ConvertMiniboss(int enemyid)
	{
		switch (enemyid)
		{
		case 15:
			return TypeMiniBoss.MINI_BOSS_WATER;
		case 16:
			return TypeMiniBoss.MINI_BOSS_LANE;
		case 17:
			return TypeMiniBoss.MINI_BOSS_WOOD;
		case 18:
			return TypeMiniBoss.MINI_BOSS_FIRE;
		case 19:
			return TypeMiniBoss.MINI_BOSS_IRON;
		default:
			return TypeMiniBoss.NULL;
		}
	}

	/// <summary>
	/// The isWin/isLose guard makes Win and Lose act only once per match. Whichever runs first sets
	/// its flag and sends the result, and later calls do nothing.
	/// </summary>
	public virtual void Win()
	{
		if (!mainManage.isWin && !mainManage.isLose)
		{
			mainManage.isWin = true;
			DataCampaignComplete();
			GameManager.instance.gameConnector.requestServer.CampaignComplete(campaignCompleteOutbound);
		}
	}

	/// <summary>
	/// Fills the result statistics and computes the star rating. The flags set by Win or Lose must
	/// be in place before this runs.
	/// </summary>
	private void DataCampaignComplete()
	{
		float valueLeft = 0f;
		float valueMax = 0f;
		// Kills are the level's enemy entries minus numMonster's current value, so with 10 entries
		// and numMonster at 3 this records 7.
		mainManage.statisticDataIngame.killedBotNum = dataCampaignServer.enemy.Count - numMonster;
		if (mainManage.isWin)
		{
			switch (dataCampaignServer.type)
			{
			case 0:
				valueLeft = player.characterInfo.hp;
				valueMax = player.characterInfo.GetHPMax();
				break;
			case 1:
				// Time trial wins score by remaining time in seconds, for example 1 minute 30
				// seconds gives 90, compared against timeMax.
				valueLeft = (float)uiSceneCampain.tmp_Minute_TimeTrial * 60f + (float)uiSceneCampain.tmp_Second_TimeTrial;
				valueMax = uiSceneCampain.timeMax;
				break;
			case 2:
				valueLeft = (float)towerPlayer.hp;
				valueMax = dataCampaignServer.hpTowerPlayer;
				mainManage.statisticDataIngame.destroyedFortressNum = 1;
				break;
			case 3:
				valueLeft = player.characterInfo.hp;
				valueMax = player.characterInfo.GetHPMax();
				mainManage.statisticDataIngame.killedBossNum = 1;
				break;
			case 4:
				valueLeft = player.characterInfo.hp;
				valueMax = player.characterInfo.GetHPMax();
				mainManage.statisticDataIngame.killedBossNum = 1;
				mainManage.statisticDataIngame.isMapClear = true;
				break;
			}
			// Thresholds are strict. With valueMax 100, a valueLeft of 85 gives 3 stars, 70 gives
			// 2, and exactly 80 gives only 2. A lose always scores 0 stars.
			if (valueLeft > valueMax * 0.8f)
			{
				mainManage.statisticDataIngame.star = 3;
			}
			else if (valueLeft > valueMax * 0.6f)
			{
				mainManage.statisticDataIngame.star = 2;
			}
			else
			{
				mainManage.statisticDataIngame.star = 1;
			}
		}
		else
		{
			mainManage.statisticDataIngame.star = 0;
		}
	}

	/// <summary>
	/// Counts finished battles and shows an end-game interstitial when the count reaches the
	/// current maximum. After showing, the count resets and the maximum grows by 3, so a maximum of
	/// 3 next fires after 6 more battles. If no ad is loaded, the count steps back so the next call
	/// tries again.
	/// </summary>
	private void ShowInterstitialAds()
	{
		GameManager.instance.countCampaignBattle++;
		if (GameManager.instance.countCampaignBattle == GameManager.instance.countCampaignBattleMax)
		{
			if (AdsController.instance.IsInterstitialEndGameLoaded())
			{
				AdsController.instance.typeRewardAds = TYPE_REWARD_ADS.NONE;
				AdsController.instance.ShowInterstitialEndGameAds();
				GameManager.instance.countCampaignBattle = 0;
				GameManager.instance.countCampaignBattleMax += 3;
			}
			else
			{
				GameManager.instance.countCampaignBattle--;
			}
		}
	}

	/// <summary>
	/// Pauses play and hides the joystick before offering the revive panel. The isStop check keeps
	/// repeated calls from reopening it.
	/// </summary>
	public void ShowSaveMe()
	{
		if (!mainManage.isStop)
		{
			mainManage.uiIngame.panelJoystick.SetActive(value: false);
			mainManage.isStop = true;
			uiSceneCampain.ShowSaveMe();
		}
	}

	public void Lose()
	{
		if (!mainManage.isWin && !mainManage.isLose)
		{
			mainManage.isLose = true;
			DataCampaignComplete();
			GameManager.instance.gameConnector.requestServer.CampaignComplete(campaignCompleteOutbound);
		}
	}

	/// <summary>
	/// Handles the server's reply to CampaignComplete. It hides the controls and collects the
	/// rewards. Repeated EXP, COIN or DIAMOND entries overwrite each other, so only the last one
	/// counts, while ITEM entries accumulate. It then applies coin and experience to the profile
	/// and shows the win or lose screen.
	/// </summary>
	public void CallBackCampaignComplete(DailyGiftInbound inbound)
	{
		mainManage.uiIngame.panelJoystick.SetActive(value: false);
		mainManage.uiIngame.panelListButton.SetActive(value: false);
		mainManage.isCallBackComplete = true;
		CampaignCompleteInbound campaignCompleteInbound = new CampaignCompleteInbound();
		campaignCompleteInbound.listGift = new List<RewardItem>();
		for (int i = 0; i < inbound.rewards.Count; i++)
		{
			switch (inbound.rewards[i].type)
			{
			case TypeReward.EXP:
				campaignCompleteInbound.experience = inbound.rewards[i].quantity;
				break;
			case TypeReward.COIN:
				campaignCompleteInbound.coin = inbound.rewards[i].quantity;
				break;
			case TypeReward.DIAMOND:
				campaignCompleteInbound.diamond = inbound.rewards[i].quantity;
				break;
			case TypeReward.ITEM:
				campaignCompleteInbound.listGift.Add(new RewardItem
				{
					id = inbound.rewards[i].id,
					quantity = inbound.rewards[i].quantity
				});
				break;
			}
		}
		// Runs before the coin is added, and it reads only the inbound values and the match
		// statistics.
		UpdateMissionCampaign(mainManage.statisticDataIngame, campaignCompleteInbound);
		GameManager.instance.data.profile.coin += campaignCompleteInbound.coin;
		GameManager.instance.data.profile.AddExp(campaignCompleteInbound.experience);
		// Each entry in the match's item list whose product is in group 3 takes one from the
		// hero's stock, so an item listed twice is reduced twice.
		for (int j = 0; j < mainManage.statisticDataIngame.listItem.Count; j++)
		{
			if (GameManager.instance.listProduct[mainManage.statisticDataIngame.listItem[j]].group == 3)
			{
				GameManager.instance.data.profile.UpdateItemHero(mainManage.statisticDataIngame.listItem[j], -1);
			}
		}
		if (mainManage.isWin)
		{
			FacebookManager.Instance.PostCurrentScore();
			uiSceneCampain.Win(campaignCompleteInbound);
			RateAppControl.instance.campaignPlayed++;
		}
		else
		{
			uiSceneCampain.Lose(campaignCompleteInbound);
		}
	}

	/// <summary>
	/// Records mission progress and lifetime statistics. Star and campaign updates happen only when
	/// the match earned at least one star, that is, a win.
	/// </summary>
	private void UpdateMissionCampaign(StatisticDataIngame outbound, CampaignCompleteInbound inbound)
	{
		GameManager.instance.data.profile.UpdateMission(14, outbound.usedSkillNum);
		GameManager.instance.data.profile.UpdateMission(15, outbound.usedItemNum);
		GameManager.instance.data.profile.UpdateMission(4, 1);
		if (outbound.star > 0)
		{
			if (dataCampaignServer.type == 1)
			{
				GameManager.instance.data.profile.UpdateStatistic(4, 1);
			}
			// A levelCamp at or beyond the stored campaign list means a level not cleared before.
			// It counts as a new clear, and as a three-star clear too if it got 3 stars.
			if (GameManager.instance.levelCamp >= GameManager.instance.data.profile.listCampaign.Count)
			{
				GameManager.instance.data.profile.UpdateStatistic(1, 1);
				if (outbound.star == 3)
				{
					GameManager.instance.data.profile.UpdateStatistic(2, 1);
				}
			}
			else if (outbound.star == 3 && GameManager.instance.data.profile.listCampaign[GameManager.instance.levelCamp].star < 3)
			{
				GameManager.instance.data.profile.UpdateStatistic(2, 1);
			}
			// Runs after the comparison above, which must read the old saved star before this
			// update overwrites it.
			GameManager.instance.data.profile.UpdateCampaign(outbound.star, outbound.campainId);
		}
		GameManager.instance.data.profile.UpdateStatistic(15, inbound.coin);
		GameManager.instance.data.profile.UpdateStatistic(17, outbound.collectedItemNum);
		GameManager.instance.data.profile.UpdateStatistic(7, outbound.usedSkillNum);
		GameManager.instance.data.profile.UpdateStatistic(9, outbound.killedBossNum);
		GameManager.instance.data.profile.UpdateStatistic(8, outbound.killedBotNum);
		GameManager.instance.data.profile.UpdateStatistic(10, outbound.destroyedFortressNum);
	}

	/// <summary>
	/// Starts the revive sequence and closes the save-me panel at the same moment. The coroutine's
	/// own waits run later.
	/// </summary>
	public void Revive()
	{
		StartCoroutine(IERevive());
		uiSceneCampain.saveMe.CloseSaveByRevive();
	}

	/// <summary>
	/// Restores the player to full HP and invulnerability, restarts the time trial and the player's
	/// tower, and waits 1 second before unpausing and letting the enemies move. Invulnerability
	/// lasts a further 3 seconds, so about 4 seconds in all.
	/// </summary>
	public System.Collections.IEnumerator IERevive()
	{
		uiSceneCampain.ActiveTimeTrial(dataCampaignServer.time);
		if (isMapDefence)
		{
			towerPlayer.Revive();
		}
		player.playerState.isDie = false;
		player.characterInfo.hp = player.characterInfo.GetHPMax();
		player.publicController.imgHp.fillAmount = 1f;
		player.aniController.Idle();
		player.publicController.animator.Rebind();
		player.characterInfo.isNeverDie = true;
		yield return new WaitForSeconds(1f);
		mainManage.isStop = false;
		// Only listMonster, boss and saturn are set moving again. Dragons and the mini boss are
		// not touched here.
		for (int i = 0; i < listMonster.Count; i++)
		{
			listMonster[i].enemyState.isVictory = false;
			listMonster[i].enemyState.isMove = true;
		}
		if (boss != null)
		{
			boss.enemyState.isMove = true;
		}
		if (saturn != null)
		{
			saturn.enemyState.isMove = true;
		}
		mainManage.uiIngame.panelJoystick.SetActive(value: true);
		mainManage.uiIngame.panelListButton.SetActive(value: true);
		yield return new WaitForSeconds(3f);
		player.characterInfo.isNeverDie = false;
	}

	/// <summary>
	/// Resends the same stored outbound message, same msgId included, after a reconnect.
	/// </summary>
	public void ReconnectComplete()
	{
		GameManager.instance.gameConnector.requestServer.CampaignComplete(campaignCompleteOutbound);
	}

	/// <summary>
	/// Shows the player tower tutorial for 3 seconds and then the enemy tower tutorial for 3
	/// seconds. Only after both does it set isStart, so a defence match begins about 6 seconds
	/// after this starts.
	/// </summary>
	public System.Collections.IEnumerator ShowTutDefend()
	{
		towerPlayer.txtTut.SetActive(value: true);
		towerPlayer.g_Tut.SetActive(value: true);
		yield return new WaitForSeconds(3f);
		towerPlayer.txtTut.SetActive(value: false);
		towerPlayer.g_Tut.SetActive(value: false);
		towerEnemy.txtTut.SetActive(value: true);
		towerEnemy.g_Tut.SetActive(value: true);
		yield return new WaitForSeconds(3f);
		towerEnemy.txtTut.SetActive(value: false);
		towerEnemy.g_Tut.SetActive(value: false);
		MainManage.instance.isStart = true;
	}

	/// <summary>
	/// Only a pause event opens the in-game pause menu; resuming the app leaves the game paused
	/// until the player acts.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			MainManage.instance.uiIngame.isPause = true;
			MainManage.instance.uiIngame.Pause();
		}
	}
}
