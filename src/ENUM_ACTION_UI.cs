/// <summary>
/// Lists scene identifiers whose implicit integer values count up from zero in declaration order,
/// so inserting a member renumbers every later one.
/// </summary>
public enum ENUM_ACTION_UI {
    // scene
    ID_SCENE_LOBBY,
    ID_SCENE_PROFILE,
    ID_SCENE_CHOSEHERO,
    ID_SCENE_CHOOSEHERO_DETAIL,
    ID_SCENE_CHOOSEHERO_CAMPAIGN,
    ID_SCENE_SHOP,
    ID_SCENE_INVENTORY,
    ID_SCENE_CHOSE_MAP,
    ID_SCENE_CHOSE_LEVEL,
    ID_SCENE_SPIN,
    ID_SCENE_MISSION,
    ID_SCENE_SETTING,
    ID_SCENE_LEADERBOARD
}
