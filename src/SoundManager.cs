/*
 * Plays background music and sound effects by clip name and keeps the player's on/off choices
 * between sessions. Start fills two name-to-clip dictionaries from the inspector arrays, reads the
 * saved flags from PlayerPrefs, applies them as volume 1 or 0 on the sources, then starts the
 * looping "BgLoading" track. Muting only changes volume and the saved flag, so clips keep playing
 * silently and playback calls need no on/off check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource bgMusic, fxSound, fxSoundShop;
    public AudioClip[] musicList, audioList;
    public Dictionary<string, AudioClip> efxClips = new Dictionary<string, AudioClip>();
    public Dictionary<string, AudioClip> bgMusicClips = new Dictionary<string, AudioClip>();
    private WaitForSeconds timeWait;
    void Start()
    {
        // Assigned in Start, so it holds whichever SoundManager ran Start last; DontDestroyOnLoad
        // keeps this object across scene loads.
        instance = this;
        DontDestroyOnLoad(gameObject);
        timeWait = new WaitForSeconds(0.5f);
        // Clips are keyed by their asset name; Dictionary.Add throws if two clips in the same
        // array share a name.
        foreach (AudioClip s in musicList)
        {
            bgMusicClips.Add(s.name, s);
        }
        foreach (AudioClip a in audioList)
        {
            efxClips.Add(a.name, a);
        }
        // Stored flags default to 1, so a first launch starts with effects and music on; any
        // stored value other than 0 counts as on.
        if (GetSound() == 0)
        {
            SettingFxSound(false);
        }
        else
        {
            SettingFxSound(true);
        }
        if (GetMusic() == 0)
        {
            SettingMusic(false);
        }
        else
        {
            SettingMusic(true);
        }
        PlayMusic("BgLoading", true);
    }

    #region save data music and fx sound
    public void SetSound(int index)
    {
        PlayerPrefs.SetInt("SoundOn", index);
    }
    public int GetSound()
    {
        int value = PlayerPrefs.GetInt("SoundOn", 1);
        return value;
    }
    public void SetMusic(int index)
    {
        PlayerPrefs.SetInt("MusicOn", index);
    }
    public int GetMusic()
    {
        int value = PlayerPrefs.GetInt("MusicOn", 1);
        return value;
    }
    #endregion

    #region play sound fx
    /// <summary>
    /// Lookups use the dictionary indexer, so an unknown name throws KeyNotFoundException rather
    /// than playing nothing.
    /// </summary>
    public void PlayFxSound(string nameFx, bool isLoop = false)
    {
        fxSound.PlayOneShot(efxClips[nameFx]);
    }

    public void PlayFxSoundShop(string nameFx, bool isLoop = false)
    {
        fxSoundShop.PlayOneShot(efxClips[nameFx]);
    }
    public void StopFxSoundShop()
    {
        fxSoundShop.Stop();
    }

    public void PlayFxSound(AudioSource audioSource, string nameFx)
    {
        audioSource.PlayOneShot(efxClips[nameFx]);
    }

    public void StopFxSound()
    {
        fxSound.Stop();
    }

    /// <summary>
    /// Both effect sources follow one flag, and the choice is written to PlayerPrefs at once.
    /// </summary>
    public void SettingFxSound(bool isOn)
    {
        if (isOn)
        {
            fxSound.volume = 1;
            fxSoundShop.volume = 1;
            SetSound(1);
        }
        else
        {
            fxSound.volume = 0;
            fxSoundShop.volume = 0;
            SetSound(0);
        }
    }
    #endregion

    #region play music

    /// <summary>
    /// Replaces the clip on the single music source, so any current track stops and the new one
    /// plays from its beginning.
    /// </summary>
    public void PlayMusic(string nameMusic, bool isLoop)
    {
        bgMusic.loop = isLoop;
        bgMusic.clip = bgMusicClips[nameMusic];
        bgMusic.Play();
    }

    public void StopMusic()
    {
        bgMusic.Stop();
    }

    public void SettingMusic(bool isOn)
    {
        if (isOn)
        {
            bgMusic.volume = 1;
            SetMusic(1);
        }
        else
        {
            bgMusic.volume = 0;
            SetMusic(0);
        }
    }
    #endregion
    public void PlaySoundBombStyle(int index)
    {
        StartCoroutine(WaitPlaySoundShop(index));
    }
    /// <summary>
    /// Waits the cached 0.5 seconds, then maps index 0 to 6 to a shop clip; any other index plays
    /// nothing.
    /// </summary>
    IEnumerator WaitPlaySoundShop(int index)
    {
        yield return timeWait;
        switch (index)
        {
            case 0:
                PlayFxSoundShop("monster", false);
                break;
            case 1:
                PlayFxSoundShop("batbomb", false);
                break;
            case 2:
                PlayFxSoundShop("skullbomb", false);
                break;
            case 3:
                PlayFxSoundShop("pumkind", false);
                break;
            case 4:
                PlayFxSoundShop("christmas bomb", false);
                break;
            case 5:
                PlayFxSoundShop("icedragon", false);
                break;
            case 6:
                PlayFxSoundShop("fire dragon", false);
                break;
        }
    }




}
