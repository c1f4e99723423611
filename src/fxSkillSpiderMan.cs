/*
 * Holds the effect objects of one projectile; SpiderManOffline toggles fxFly and fxExplosion.
 */
using UnityEngine;

public class FXSkillSpiderMan : MonoBehaviour
{
    public GameObject fxFly;
    public GameObject fxIdle;
    public GameObject fxAlert;
    public GameObject fxExplosion;
}
