/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using DragonSoul;
using Firebase.Analytics;

public class UIMenuLobbyLeft : MonoBehaviour {

}
