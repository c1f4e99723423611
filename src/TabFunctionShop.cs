/*
 * Declares an empty MonoBehaviour; attaching it adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabFunctionShop : MonoBehaviour {
}
