/*
 * Runs the tutorial level on top of the campaign scene logic, branching on GameManager's tutorial
 * flags. When the offline tutorial flag is set, CreateCampaign builds a fixed map with a
 * hard-coded player and two monsters. Win then hands control to the tutorial controller, which
 * calls ProcessWin to show a fixed reward; otherwise both methods defer to the base campaign.
 * Player creation requested through InitPlayerCampaign goes to InitPlayerTutorial, which chooses
 * the prefab from the offline flag and the profile's hero gender.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialSceneManager : CampaignSceneManager
{
    public UISceneTutorial uiSceneTutorial;

    public override void Init(MainManage mainManage)
    {
        base.Init(mainManage);

        // The tutorial UI is a component on the ingame UI object and is set up after the base
        // scene init.
        uiSceneTutorial = MainManage.instance.uiIngame.GetComponent<UISceneTutorial>();
        uiSceneTutorial.Init();
    }


    /// <summary>
    /// Spawns one tutorial monster at map cell pos with fixed hp, damage and speed. area is copied
    /// element by element into rangerArea, which must be at least as long as area.
    /// </summary>
    public void InitMonsterTutorials(int pos, int[] area, int levelAI, int enemyid, int typeAiEnemy, int power)
    {
        // enemyid sets both the monster type and idEnemy; for example, 2 gives the ghost type, and
        // IDs outside 0 to 4 give NULL.
        TypeMonster typeMonster = ConvertMonster(enemyid);
        Enemy enemy = Instantiate(dataGame.listPrefabMonster[(int)typeMonster], mapController.listPositionCell[pos], Quaternion.identity).GetComponent<Enemy>();
        enemy.levelAI = levelAI;
        enemy.typeMonster = typeMonster;
        enemy.idEnemy = enemyid;
        enemy.characterInfo = new CharacterInfo();
        enemy.characterInfo.power = power;
        enemy.characterInfo.hp = 50;
        enemy.characterInfo.damage = 50;
        enemy.characterInfo.speed = 0.4f;
        enemy.characterInfo.tempQuantityBomb = 0;
        for(int i = 0; i < area.Length; i++)
        {
            enemy.rangerArea[i] = area[i];
        }
        // Only typeAiEnemy 1 turns on tower attacking; any other value leaves it off.
        if(typeAiEnemy == 1)
        {
            enemy.isAttackTower = true;
        } else
        {
            enemy.isAttackTower = false;
        }
        enemy.Init();
        // Power 0 keeps the prefab's texture. A positive power applies listTexture[power] to every
        // mesh, so power must be below the texture count.
        if(power > 0)
        {
            for (int i = 0; i < enemy.listMesh.Length; i++)
            {
                enemy.listMesh[i].material.mainTexture = enemy.listTexture[power];
            }
        }

        // The monster is added to the scene's list and the monster count is raised by one.
        listMonster.Add(enemy);
        numMonster++;

    }


    /// <summary>
    /// typePlayer and idSkin are ignored; the tutorial picks its own hero.
    /// </summary>
    public override void InitPlayerCampaign(int pos, TYPE_PLAYER_HEROS typePlayer, int idSkin)
    {
        InitPlayerTutorial(pos);
    }

    public void InitPlayerTutorial(int pos)
    {
        PlayerOffline playerTutorial;
        // The offline tutorial uses tutorial prefab slot 1 with tutorial stats. Otherwise, hero
        // gender 0 picks slot 2 as the default girl, and any other value picks slot 0 as the
        // default boy.
        if (GameManager.instance.isSceneTutorialOffline == true)
        {
            var tutorialRock = Instantiate(dataGame.LoadPlayerTutorials(1), mapController.listPositionCell[pos], Quaternion.identity);
            playerTutorial = tutorialRock.GetComponent<IronManTutorial>();
            playerTutorial.publicController.typePlayer = TYPE_PLAYER_HEROS.IRON_MAN;
            playerTutorial.characterInfo = new CharacterInfo();
            playerTutorial.characterInfo.InitCharacterTutorial();
            // The skill icon is looked up by the hero type's numeric value.
            mainManage.uiIngame.imgIconSkill.sprite = GameManager.instance.data.listIconSkillCampaign[(int)playerTutorial.publicController.typePlayer];
        }
        else
        {
            GameObject tutorialDefault;
            if (GameManager.instance.data.profile.GetGenderHero(1) == 0)
            {
                tutorialDefault = Instantiate(dataGame.LoadPlayerTutorials(2), mapController.listPositionCell[pos], Quaternion.identity);
                playerTutorial = tutorialDefault.GetComponent<DefaultTutorial>();
                playerTutorial.publicController.typePlayer = TYPE_PLAYER_HEROS.DEFAULT_GIRL;
                playerTutorial.characterInfo = new CharacterInfo(TYPE_PLAYER_HEROS.DEFAULT_GIRL, TYPE_MODE.NONE);
            }
            else
            {
                tutorialDefault = Instantiate(dataGame.LoadPlayerTutorials(0), mapController.listPositionCell[pos], Quaternion.identity);
                playerTutorial = tutorialDefault.GetComponent<DefaultTutorial>();
                playerTutorial.publicController.typePlayer = TYPE_PLAYER_HEROS.DEFAULT_BOY;
                playerTutorial.characterInfo = new CharacterInfo(TYPE_PLAYER_HEROS.DEFAULT_BOY, TYPE_MODE.NONE);
            }
            mainManage.uiIngame.imgIconSkill.sprite = GameManager.instance.data.listIconSkillCampaign[(int)playerTutorial.publicController.typePlayer];
        }
        // The player is stored both on this manager and on MainManage.
        player = playerTutorial;
        MainManage.instance.player = playerTutorial;
    }

    public override void CreateCampaign(int levelCampaign)
    {
        // Offline layout: THUY map with the player on cell 38, plus a ghost (ID 2) on cell 128
        // with area {9,9,5,7} and a spider (ID 1) on cell 45 with area {12,12,2,3}. Both monsters
        // use level 0, non-tower AI and power 0.
        if (GameManager.instance.isSceneTutorialOffline == true)
        {
            TypeMap typeMapTutorial = TypeMap.THUY;
            SoundManager.instance.PlayMusic("BgMap1", true);
            GameObject objMap = Instantiate(dataGame.LoadMap((int)typeMapTutorial));
            objMap.transform.SetParent(MainManage.instance.transMap, false);
            // The map must be initialised before the spawns below, since they read its cell
            // positions.
            mapController.IntializeMap(typeMapTutorial, Config.MAP_TUTORIAL);
            InitPlayerTutorial(38);
            int[] areaP16 = { 9, 9, 5, 7 };
            InitMonsterTutorials(128, areaP16, 0, 2, 0, 0);
            int[] areaP42 = { 12, 12, 2, 3 };
            InitMonsterTutorials(45, areaP42, 0, 1, 0, 0);
        } else
        {
            base.CreateCampaign(levelCampaign);
        }
    }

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
    public override void Win()
    {
        // Once isWin is set, further calls do nothing.
        if(mainManage.isWin == false)
        {
            // This check is independent of the offline check below, so both steps run when both
            // flags are set.
            if (GameManager.instance.isSceneTutorial == true)
            {
                TutorialController.instance.SetTutEndMap02();
            }
            if (GameManager.instance.isSceneTutorialOffline == true)
            {
                // isWin is set before the tutorial step starts, so a second Win call during that
                // step is ignored; ProcessWin runs as the step's callback.
                mainManage.isWin = true;
                TutorialController.instance.SetTut11Map01(ProcessWin);
            }
            else
            {
                base.Win();
            }
        }
    }

    /// <summary>
    /// Builds a fixed result of 120 coins, no diamonds, 7 experience and one gift of item 18. It
    /// then hides the joystick and button panels before passing the result to the tutorial win
    /// screen.
    /// </summary>
    void ProcessWin()
    {
        CampaignCompleteInbound campaignCompleteInbound = new CampaignCompleteInbound();
        campaignCompleteInbound.coin = 120;
        campaignCompleteInbound.diamond = 0;
        campaignCompleteInbound.experience = 7;
        campaignCompleteInbound.listGift = new List<RewardItem>(1);
        RewardItem rItem = new RewardItem();
        rItem.id = 18;
        rItem.quantity = 1;
        campaignCompleteInbound.listGift.Add(rItem);
        mainManage.uiIngame.panelJoystick.SetActive(false);
        mainManage.uiIngame.panelListButton.SetActive(false);
        uiSceneTutorial.Win(campaignCompleteInbound);
    }


}
