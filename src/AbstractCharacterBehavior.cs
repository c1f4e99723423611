/*
 * Base for character behaviours. Move turns the character toward a direction and moves it by a
 * speed-scaled step, but only once the game has started. HP subtracts damage unless the game is
 * stopped. The remaining virtual methods are empty hooks that subclasses override.
 */
using UnityEngine;

public abstract class AbstractCharacterBehavior : CacheBehaviour {
    public Transform transCharacter;
    [HideInInspector]
    public bool isMiniBoss  ;
    [HideInInspector]
    public CharacterInfo characterInfo;
    public Quaternion quanternion;
    protected Vector3 vectorZero = Vector3.zero;
    public Transform point {
        get;
        set;
    }
    public virtual void Move(Vector3 direct)
    {
        if (MainManage.instance.isStart)
        {
            // A zero direction returns at once, because Quaternion.LookRotation cannot build a
            // rotation from a zero vector.
            if (direct == vectorZero)
            {
                return;
            }
            quanternion = Quaternion.LookRotation(direct);
            // A positive speedForSkill replaces the normal speed for both turn rate and distance.
            // A value of zero or less falls back to speed.
            if (characterInfo.speedForSkill>0)
            {
                transCharacter.rotation = Quaternion.Slerp(transCharacter.rotation, quanternion, Time.deltaTime * 20 * characterInfo.speedForSkill);
                direct *= characterInfo.speedForSkill;
            }
            else
            {
                transCharacter.rotation = Quaternion.Slerp(transCharacter.rotation, quanternion, Time.deltaTime * 20 * characterInfo.speed);
                direct *= characterInfo.speed;
            }
            // With a unit direction, speed 5 and fixedDeltaTime 0.02, the step is 0.1 units per
            // call. Turning instead uses Time.deltaTime.
            direct *= Time.fixedDeltaTime;
            characterController.Move(direct);
        }
    }

    public virtual void PlaceBomb()
    {

    }
    public virtual void Skill()
    {

    }
    public virtual void SkillSpecial()
    {

    }
    public virtual void HP(float hp)
    {
        // Damage is subtracted without any clamp, so hp can drop below zero.
        if (MainManage.instance.CheckStopGame()== false)
            characterInfo.hp -= hp;
    }
    public virtual void AddHp(float hp)
    {

    }
    public virtual void EmotionEnemy()
    {
    }
    public virtual void EffectedIce(float damage)
    {
    }
    public virtual void EffectedWater(float damage)
    {
    }
}
