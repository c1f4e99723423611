/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameConfig;
using Newtonsoft.Json;


public class MultiPlayerManager : MonoBehaviour
{
    void Start()
    {
    }
	
	void Update ()
    {
		
	}
}
