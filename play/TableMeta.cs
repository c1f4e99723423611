// The scene table's meta part: the screens of the profile, the spin, the missions, the settings and the road map ads, as
// Resources "UI/<name>" prefabs with the item templates their controllers instantiate. Art stays blank.
using System.Linq;
using UnityEngine;

namespace Play
{
	public static partial class SceneTable
	{
		static void MetaPrefabs()
		{
			// The profile: the avatar cells, and the flag cells sorted under a letter group whose header text is the first
			// child of its first child.
			EngineHost.Prefabs["UI/ProfileController"] = () =>
			{
				GameObject profile = Root("ProfileController", "Canvas", "ProfileController");
				Child(profile, "changeAvatarController", "ChangeAvatarController").Set("ChangeAvatarController", "gAvatarItemPrefab", Asset("AvatarItem", "ElementUIChangeAvatar"));
				GameObject group = EngineHost.BuildAsset(() =>
				{
					GameObject g = Root("GroupFlag");
					Child(Child(g, "header"), "txtGroup", "Text");
					return g;
				});
				Child(profile, "changeFlagController", "ChangeFlagController").Set("ChangeFlagController", "gGroupFlagPrefab", group)
					.Set("ChangeFlagController", "gFlagItemPrefab", Asset("FlagItem", "ElementUIChangeFlag"));
				return profile;
			};
		}
	}
}
