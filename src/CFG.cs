/*
 * Asset holding on/off flags for three analytics backends, created from the Tracking/Create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TrackingSettings", menuName = "Tracking/Create", order = 1)]
public class CFG : ScriptableObject
{
    public bool GoogleAnalytics;
    public bool FirebaseAnalytics;
    public bool UnityAnalytics; 
}
