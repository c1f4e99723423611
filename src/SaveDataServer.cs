/*
 * Stores binary game-data packets in the user profile as Base64 strings and rebuilds them into
 * inbound packet objects. Each Save method encodes a byte array and passes it to the Set of one
 * ProfileManager.userProfile field. The matching Load method decodes that same field, copies the
 * bytes into a new ByteBuf, discards two leading bytes and hands the rest to that packet type's
 * _Deserialize. A Load therefore relies on the field already holding bytes laid out for its packet
 * type, two extra bytes first. All shared state lives in the static profile.
 */
using System;
using UnityEngine;
using UnifiedNetwork;

public class SaveDataServer {

    private string path_DataHero = "Database/DataHero";

    private string path_DataEnemy = "Database/DataEnemy.txt";

    private string path_DataShop = "Database/DataShop.txt";

    private string path_DataLevel = "Database/DataLevel.txt";

    private string DataEnergyCampaign ="Database/DataEnergyCampaign.txt";

    private string DataItemShop = "Database/DataItemShop.txt";

    private string DataSpin = "Database/DataSpin.txt";

    private string DataAchievement = "Database/DataAchievement.txt";

    private string DataDailyGift = "Database/DataDailyGift.txt";

    /// <summary>
    /// Every Save method follows this pattern. Convert.ToBase64String throws ArgumentNullException
    /// on a null array, so nothing is stored in that case. An empty array is stored as an empty
    /// string.
    /// </summary>
    public void SaveHero(byte[] data) {
        ProfileManager.userProfile.dataHero.Set(Convert.ToBase64String(data));
    }

    public void SaveEnemy(byte[] data) {
        ProfileManager.userProfile.dataEnemy.Set(Convert.ToBase64String(data));
    }

    public void SaveShop(byte[] data) {
        ProfileManager.userProfile.dataShop.Set(Convert.ToBase64String(data));
    }

	public void SaveDataDailyGift(byte[] data) {
		ProfileManager.userProfile.dataDailyGift.Set(Convert.ToBase64String(data));
    }

    public void SaveDataItemShop(byte[] data) {
        ProfileManager.userProfile.dataItemData.Set(Convert.ToBase64String(data));
    }

    public void SaveDataLevel(byte[] data) {
        ProfileManager.userProfile.dataLevelData.Set(Convert.ToBase64String(data));
    }

    public void SaveDataSpin(byte[] data)
    {
        ProfileManager.userProfile.dataSpinData.Set(Convert.ToBase64String(data));
    }

    /// <summary>
    /// Despite the name's likeness to SaveDataCampaign, this writes dataEnergy, not
    /// dataCampaignData.
    /// </summary>
    public void SaveDataCamapign(byte[] data) {
        ProfileManager.userProfile.dataEnergy.Set(Convert.ToBase64String(data));
    }

    public void SaveDataAchievement(byte[] data) {
        ProfileManager.userProfile.dataAchievement.Set(Convert.ToBase64String(data));
    }

    public void SaveDataFreeChest(byte[] data) {
        ProfileManager.userProfile.dataFreeChestData.Set(Convert.ToBase64String(data));
    }

    public void SaveDataWinChest(byte[] data) {
        ProfileManager.userProfile.dataWinChestData.Set(Convert.ToBase64String(data));
    }

    /// <summary>
    /// After storing, the Base64 text now in dataCampaignData is passed to Helper.ShowDebugColor
    /// for debug output.
    /// </summary>
    public void SaveDataCampaign(byte[] data)
    {
        ProfileManager.userProfile.dataCampaignData.Set(Convert.ToBase64String(data));
        Helper.ShowDebugColor(ProfileManager.userProfile.dataCampaignData.data);
    }

    /// <summary>
    /// Each Load method reverses its Save: it decodes the same profile field and parses it as one
    /// packet type. Convert.FromBase64String throws FormatException if the stored text is not valid
    /// Base64, and ArgumentNullException if it is null.
    /// </summary>
    public void LoadHero() {

        ByteBuf byteBuf = new ByteBuf();

        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataHero.data);

        byteBuf.PutByteArray(buffer);

        HeroDataInbound enemyPackage = new HeroDataInbound();

        // These two reads consume and discard the first two bytes. _Deserialize therefore starts
        // at the third byte, so stored data must carry two bytes ahead of the packet body.
        byteBuf.GetByte();

        byteBuf.GetByte();

        enemyPackage._Deserialize(byteBuf);


    }

    public void LoadEnemy() {

        ByteBuf byteBuf = new ByteBuf();

        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataEnemy.data);

        byteBuf.PutByteArray(buffer);

        EnemyDataInbound enemyPackage = new EnemyDataInbound();

        byteBuf.GetByte();

        byteBuf.GetByte();

        enemyPackage._Deserialize(byteBuf);

    }

    public void LoadShop() {

        ByteBuf byteBuf = new ByteBuf();

        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataShop.data);

        byteBuf.PutByteArray(buffer);

        ShopDataInbound shopPackage = new ShopDataInbound();

        byteBuf.GetByte();

        byteBuf.GetByte();

        shopPackage._Deserialize(byteBuf);
    }

    public void LoadDailyGift() {

        ByteBuf byteBuf = new ByteBuf();

        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataDailyGift.data);

        byteBuf.PutByteArray(buffer);

        ListDailyGiftInbound dailyGiftPackage = new ListDailyGiftInbound();

        byteBuf.GetByte();

        byteBuf.GetByte();

        dailyGiftPackage._Deserialize(byteBuf);
    }

    public void LoadItemShop() {

        ByteBuf byteBuf = new ByteBuf();

        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataItemData.data);

        byteBuf.PutByteArray(buffer);

        InfoItemInbound shopPackage = new InfoItemInbound();

        byteBuf.GetByte();

        byteBuf.GetByte();

        shopPackage._Deserialize(byteBuf);
    }

    public void LoadAchievement() {

        ByteBuf byteBuf = new ByteBuf();

        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataAchievement.data);

        byteBuf.PutByteArray(buffer);

        AchievementInbound achievementPackage = new AchievementInbound();

        byteBuf.GetByte();

        byteBuf.GetByte();

        achievementPackage._Deserialize(byteBuf);
    }

    public void LoadSpin() {

        ByteBuf byteBuf = new ByteBuf();

        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataSpinData.data);

        byteBuf.PutByteArray(buffer);

        MiniGameDataGiftInbound spinPackage = new MiniGameDataGiftInbound();

        byteBuf.GetByte();

        byteBuf.GetByte();

        spinPackage._Deserialize(byteBuf);
    }

    public void LoadDataLevel() {

        ByteBuf byteBuf = new ByteBuf();

        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataLevelData.data);

        byteBuf.PutByteArray(buffer);

        ExpRequimentLevelupInbound levelPackage = new ExpRequimentLevelupInbound();

        byteBuf.GetByte();

        byteBuf.GetByte();

        levelPackage._Deserialize(byteBuf);
    } 

    public void LoadFreeChest() {

        ByteBuf byteBuf = new ByteBuf();

        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataFreeChestData.data);

        byteBuf.PutByteArray(buffer);

        InfoFreeChestInbound freeChest = new InfoFreeChestInbound();

        byteBuf.GetByte();

        byteBuf.GetByte();

        freeChest._Deserialize(byteBuf);
    }

    public void LoadWinChest() {

        ByteBuf byteBuf = new ByteBuf();

        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataWinChestData.data);

        byteBuf.PutByteArray(buffer);

        InfoWinChestInbound winChest = new InfoWinChestInbound();

        byteBuf.GetByte();

        byteBuf.GetByte();

        winChest._Deserialize(byteBuf);
    }

    public void LoadCampaignData()
    {
        byte[] buffer = Convert.FromBase64String(ProfileManager.userProfile.dataCampaignData.data);

        // Unlike the other Load methods, the ByteBuf is created with an explicit capacity of the
        // decoded length plus one. For example, 10 decoded bytes give a capacity of 11.
        ByteBuf byteBuf = new ByteBuf(buffer.Length + 1);

        byteBuf.PutByteArray(buffer);

        ListCampaignInbound campaignPackage = new ListCampaignInbound();

        byteBuf.GetByte();

        byteBuf.GetByte();

        campaignPackage._Deserialize(byteBuf);

    }
}
