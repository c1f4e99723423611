using System;
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Shop bundle (op 40): version; if new, the product groups in the order chest, skin, item, bomb
/// style, bomb effect, coin, free coin, diamond, hero card, power-up card, combo, each a count u8
/// and its products. Every product goes into listProduct under its id with its group; the diamond
/// packs' skus go to the store list.
/// </summary>
public class ShopDataInbound : Inbound
{
	public byte[] data;
	public int versionNew;
	public int versionOld;

	public void Deserialize(ByteBuf buffer)
	{
		versionOld = (int)ProfileManager.userProfile.bundleVersionShop;
		versionNew = buffer.GetByte();
		if (versionNew == versionOld)
		{
			return;
		}
		// Kept from the opcode on, so SaveDataServer's loader skips opcode and version.
		data = new byte[buffer.writePos - 2];
		Buffer.BlockCopy(buffer.Data, 2, data, 0, buffer.writePos - 2);
		_Deserialize(buffer);
	}

	public void _Deserialize(ByteBuf buffer)
	{
		GameManager.instance.data.listShopChest = Read<ShopChest>(buffer, ShopConfig.ID_GROUP_SHOP_CHEST);
		GameManager.instance.data.listShopSkinHero = Read<ShopSkinHero>(buffer, ShopConfig.ID_GROUP_SHOP_SKIN);
		GameManager.instance.data.listShopItem = Read<ShopItem>(buffer, ShopConfig.ID_GROUP_SHOP_ITEM);
		GameManager.instance.data.listShopBombStyle = Read<ShopBombStyle>(buffer, ShopConfig.ID_GROUP_SHOP_BOMB_STYLE);
		GameManager.instance.data.listShopBombEffect = Read<ShopBombEffect>(buffer, ShopConfig.ID_GROUP_SHOP_BOMBFX);
		GameManager.instance.data.listShopCoin = Read<ShopCoin>(buffer, ShopConfig.ID_GROUP_SHOP_COIN);
		Read<ShopFreeCoin>(buffer, ShopConfig.ID_GROUP_SHOP_FREE_COIN);
		GameManager.instance.data.listShopDaimond = Read<ShopDaimond>(buffer, ShopConfig.ID_GROUP_SHOP_DIAMOND);
		GameManager.instance.data.listShopHeroCard = Read<ShopHeroCard>(buffer, ShopConfig.ID_GROUP_HERO_CARD);
		GameManager.instance.data.listlistShopPowerUpCard = Read<ShopPowerUpCard>(buffer, ShopConfig.ID_GROUP_POWER_CARD);
		Read<ShopCombo>(buffer, ShopConfig.ID_GROUP_COMBO);
		InAppPurchaseController.instance.listSku.Clear();
		foreach (ShopDaimond pack in GameManager.instance.data.listShopDaimond)
		{
			InAppPurchaseController.instance.listSku.Add(pack.packageid);
		}
	}

	static List<T> Read<T>(ByteBuf buffer, int group) where T : BaseShop, Inbound, new()
	{
		int length = buffer.GetByte();
		List<T> list = new List<T>(length);
		for (int i = 0; i < length; i++)
		{
			T product = new T();
			product.group = group;
			product.Deserialize(buffer);
			GameManager.instance.listProduct[product._id] = product;
			list.Add(product);
		}
		return list;
	}
}
