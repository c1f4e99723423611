using UnityEngine;

/// <summary>
/// Skin card data. typeHero picks the hero model group and indexInTypeSkin picks the skin within
/// that hero.
/// </summary>
public class DataElementSkinInventory : ItemInventory
{
    public Sprite iconLock;
    public int typeHero;         //ID trong type(unit, ironman)
    public int indexInTypeSkin; //id trong skin(skin1, skin2, skin3)
    public int dame;
    public int hp;
    public int speed;
}

public class InfoDataSkinInventory : ItemInventory
{

}
