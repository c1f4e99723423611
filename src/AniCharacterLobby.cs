/*
 * Holds a name string and an Animator reference for a lobby character.
 */
using UnityEngine;

public class AniCharacterLobby : MonoBehaviour
{
    public string strName;
    public Animator aniController;

    void SetAniSpecial()
    {
    }
}
