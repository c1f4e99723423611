/*
 * Callback told whether the Unity view is shown.
 */
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void HideUnityDelegate(bool isUnityShown);
}
