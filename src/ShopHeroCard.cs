/*
 * A shop entry for a hero card, filled from the buffer in a fixed field order. Two lookups map
 * heroId to that hero's info record in GameManager.instance.data. One returns the card counts
 * needed per upgrade, the other the gold needed per star. Supported ids are 1 and 11 to 19. Any
 * other id falls to default and returns null, so callers must handle null. When adding a hero,
 * keep both switches in step.
 */
using System.Collections.Generic;
using UnifiedNetwork;
using UnityEngine;

public class ShopHeroCard : BaseShop, Inbound
{
    public int description;
    public int sale;
    public int heroId;

    /// <summary>
    /// Returns the list stored in the data object, not a copy, so changes made by a caller alter
    /// the shared data.
    /// </summary>
    public List<int> GetCardRequireUpgrade()
    {
        // For example, heroId 13 selects infoCaptainAmerica and heroId 11 selects infoIronMan.
        switch (heroId)
        {
            case 1:
                return GameManager.instance.data.infoDefault.card_require_upgrade;
            case 13:
                return GameManager.instance.data.infoCaptainAmerica.card_require_upgrade;
            case 12:
                return GameManager.instance.data.infoHulk.card_require_upgrade;
            case 14:
                return GameManager.instance.data.infoHumanTorch.card_require_upgrade;
            case 11:
                return GameManager.instance.data.infoIronMan.card_require_upgrade;
            case 15:
                return GameManager.instance.data.infoWolverine.card_require_upgrade;
            case 16:
                return GameManager.instance.data.infoWonderWoman.card_require_upgrade;
            case 17:
                return GameManager.instance.data.infoSpiderMan.card_require_upgrade;
            case 18:
                return GameManager.instance.data.infoLoki.card_require_upgrade;
            case 19:
                return GameManager.instance.data.infoHawkeyes.card_require_upgrade;
            default:

                break;
        }
        return null;
    }

    /// <summary>
    /// Uses the same id mapping as GetCardRequireUpgrade, but returns the gold list.
    /// </summary>
    public List<int> GetGoldRequireUpgrade()
    {
        switch (heroId)
        {
            case 1:
                return GameManager.instance.data.infoDefault.gold_require_upgrade_star;
            case 13:
                return GameManager.instance.data.infoCaptainAmerica.gold_require_upgrade_star;
            case 12:
                return GameManager.instance.data.infoHulk.gold_require_upgrade_star;
            case 14:
                return GameManager.instance.data.infoHumanTorch.gold_require_upgrade_star;
            case 11:
                return GameManager.instance.data.infoIronMan.gold_require_upgrade_star;
            case 15:
                return GameManager.instance.data.infoWolverine.gold_require_upgrade_star;
            case 16:
                return GameManager.instance.data.infoWonderWoman.gold_require_upgrade_star;
            case 17:
                return GameManager.instance.data.infoSpiderMan.gold_require_upgrade_star;
            case 18:
                return GameManager.instance.data.infoLoki.gold_require_upgrade_star;
            case 19:
                return GameManager.instance.data.infoHawkeyes.gold_require_upgrade_star;
            default:

                break;
        }
        return null;
    }



    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        isActive = buffer.GetBool();
        sale = buffer.GetShort();
        // heroId is read last and drives both lookups. Its value is not checked here.
        heroId = buffer.GetByte();
    }

}
