/*
 * Serializable group of boolean flags for movement, idle, victory, skill and death animation
 * states.
 */
using UnityEngine;
using System;


[System.Serializable]
public class AniPlayerState
{

    public bool isMove;
    public bool isIdle;
    public bool isVitoryTrigger;
    public bool isSkillStrigger;
    public bool isDie;




}
