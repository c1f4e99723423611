/*
 * Keeps a three-slot pickup counter in the HUD in step with player 0's stats: bomb count, speed
 * (shoe) count and explosion range. Start spawns the slots in index order 0 bomb, 1 shoe, 2 range.
 * It then polls every 0.2 s until the scene's player exists and seeds the counters from that
 * player's stats. The (bool, player) overloads copy or bump values only when idPlayer is 0. The
 * player-only overloads increment local counters and set shared max flags on the in-game UI, and
 * they stop once those flags are set. Slot indices are hard-coded throughout, so the order of
 * listIconItemCollect matters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollectController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until this component's Start has run.
    /// </summary>
    public static CollectController instance;
    /// <summary>
    /// Needs at least three sprites, because slot i takes sprite i.
    /// </summary>
    public Sprite[] listIconItemCollect;
    public GameObject prefabsElemt;
    public Transform parent;
    public List<ElementCollect> listElementCollect = new List<ElementCollect>();

    private GameObject tempObj;
    private int countBomb;
    /// <summary>
    /// Unlike the other two counters, this is never read from player stats; it starts at 0 and
    /// changes only by increments.
    /// </summary>
    private int countShose;
    private int countRanger;
    /// <summary>
    /// Set once Init receives a non-null player; InitIE keeps retrying until then.
    /// </summary>
    private bool isInit;

    private void Start()
    {
        instance = this;
        SpawnItemCollect();
        StartCoroutine(InitIE());
    }

    public void SpawnItemCollect()
    {
        // Indexing the list by i assumes it was empty when this loop began.
        for(int i = 0; i < 3; i++)
        {
            tempObj = Instantiate(prefabsElemt);
            tempObj.transform.SetParent(parent, false);
            listElementCollect.Add(tempObj.GetComponent<ElementCollect>());
            listElementCollect[i].SetLayout(listIconItemCollect[i], 0);
        }
    }

    #region SET COLLECT INGAME
    public void SetQuantityBomb(bool isMax, PlayerBehavior player)
    {
        // Only player 0's pickups are reflected in the HUD.
        if(player.publicController.idPlayer == 0)
        {
            countBomb = player.characterInfo.quantityBomb;
            listElementCollect[0].SetQuantity("x" + countBomb.ToString());
            if (isMax)
            {
                listElementCollect[0].objMax.SetActive(true);
            }
        }
    }

    public void SetQuantityShose(bool isMax, PlayerBehavior player)
    {
        if (player.publicController.idPlayer == 0)
        {
            // At max the label shows one more than the stored counter without storing it; for
            // example countShose 3 shows "x4" while the field stays 3.
            if (isMax)
            {
                listElementCollect[1].objMax.SetActive(true);
                listElementCollect[1].SetQuantity("x" + (countShose + 1).ToString());
            }
            else
            {
                countShose++;
                listElementCollect[1].SetQuantity("x" + countShose.ToString());
            }
        }
    }

    public void SetQuantityRanger(bool isMax, PlayerBehavior player)
    {
        if(player.publicController.idPlayer == 0)
        {
            countRanger = player.characterInfo.rangeBombExplosion;
            listElementCollect[2].SetQuantity("x" + countRanger.ToString());
            if (isMax)
            {
                listElementCollect[2].objMax.SetActive(true);
            }
        }
    }

    public void SetQuantityBomb(PlayerBehavior player)
    {
        // Once the shared flag is set, later pickups leave the label unchanged.
        if (MainManage.instance.uiIngame.isMaxBombQuantity)
        {
            return;
        }
        // Adds one per call rather than re-reading quantityBomb, so the label assumes each pickup
        // adds exactly one bomb.
        countBomb++;
        listElementCollect[0].SetQuantity("x" + countBomb.ToString());
        // For example quantityBomb 5 with a max of 5 sets the flag and shows the max marker next
        // to the already incremented count.
        if (player.characterInfo.quantityBomb >= player.characterInfo.GetQuantityBombMax())
        {
            MainManage.instance.uiIngame.isMaxBombQuantity = true;
            listElementCollect[0].objMax.SetActive(true);
        }
    }

    public void SetQuantityShose(PlayerBehavior player)
    {
        if (MainManage.instance.uiIngame.isMaxSpeed)
        {
            return;
        }
        countShose++;
        listElementCollect[1].SetQuantity("x" + countShose.ToString());
        if (player.characterInfo.speed >= player.characterInfo.GetSpeedMax())
        {
            MainManage.instance.uiIngame.isMaxSpeed = true;
            // For speed the label text itself becomes "Max", instead of the objMax marker being
            // shown as for the other two slots.
            listElementCollect[1].SetQuantity("Max");
        }
    }

    public void SetQuantityRanger(PlayerBehavior player)
    {
        if (MainManage.instance.uiIngame.isMaxBombLength)
        {
            return;
        }
        countRanger++;        
        listElementCollect[2].SetQuantity("x" + countRanger.ToString());
        if (player.characterInfo.rangeBombExplosion >= player.characterInfo.GetRangeBombMax())
        {
            MainManage.instance.uiIngame.isMaxBombLength = true;
            listElementCollect[2].objMax.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// Each retry starts a fresh coroutine after 0.2 s, so the chain runs for as long as
    /// MainManage.instance.player stays null.
    /// </summary>
    IEnumerator InitIE()
    {
        yield return new WaitForSeconds(0.2f);
        if(!isInit)
        {
            Init(MainManage.instance.player);
        }

        if(!isInit)
        {
            StartCoroutine(InitIE());
        }
    }

    public void Init(PlayerBehavior player)
    {
        if(player == null)
        {
            // Returning here leaves isInit false, which makes InitIE schedule another attempt.
            return;
        }
        isInit = true;
        countRanger = player.characterInfo.rangeBombExplosion;

        countBomb = player.characterInfo.quantityBomb;        

        listElementCollect[2].SetQuantity("x" + countRanger.ToString());
        listElementCollect[0].SetQuantity("x" + countBomb.ToString());
        // countShose is shown as it stands, which is 0 unless shoe updates arrived before Init.
        listElementCollect[1].SetQuantity("x" + countShose.ToString());

        // Init both sets and clears each max marker, whereas the update methods only ever set
        // them. The shared flags are set true here but never cleared.
        if (player.characterInfo.rangeBombExplosion >= player.characterInfo.GetRangeBombMax())
        {
            MainManage.instance.uiIngame.isMaxBombLength = true;
            listElementCollect[2].objMax.SetActive(true);
        }else
        {
            listElementCollect[2].objMax.SetActive(false);
        }

        if (player.characterInfo.speed >= player.characterInfo.GetSpeedMax())
        {
            MainManage.instance.uiIngame.isMaxSpeed = true;
            listElementCollect[1].objMax.SetActive(true);
        }
        else
        {
            listElementCollect[1].objMax.SetActive(false);
        }

        if (player.characterInfo.quantityBomb >= player.characterInfo.GetQuantityBombMax())
        {
            MainManage.instance.uiIngame.isMaxBombQuantity = true;
            listElementCollect[0].objMax.SetActive(true);
        }
        else
        {
            listElementCollect[0].objMax.SetActive(false);
        }
    }


}
