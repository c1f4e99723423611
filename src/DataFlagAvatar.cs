/*
 * Plain record of an item id, its required level, unlock flag and index.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataFlagAvatar
{
    public int id;
    public int requireLevel;
    public int isUnlock;
    public int index;
}
