// The game's own Typeitem: ids of the item effects under Prefabs/FXUseItemIngame.

/// <summary>
/// Ids 0 to 5 are the pickups of the map (DataCampaign.LoadingPrefabItemInMap); the effects follow them.
/// </summary>
public class Typeitem
{
	public const int Stun02 = 6;
}
