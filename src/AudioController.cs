/*
 * Plays and stops a fixed set of AudioSources indexed by the integer value of AudioType. Each slot
 * is classed as music or sound by isMusicList, where slots 0 and 9 are music. play checks the
 * matching GameData switch before starting a slot. The static instance is set in Awake and cleared
 * in OnDestroy.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
#region normalSetting
    public const int AudioCount = 10;
    public AudioSource[] audioSources = new AudioSource[AudioCount];

    public static AudioController instance;
    
    public bool isPlayingHuanhu = false;
    public bool isPlayingShatu = false;
    public static bool[] isMusicList=new bool[AudioCount]{true,false,false,false,false,false,false,false,false,true};
#endregion

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void play(AudioType audioType)
    {
        int index = (int)audioType;

        // Out-of-range enum values and empty slots are ignored instead of throwing.
        if (index >= 0 && index < audioSources.Length)
        {
            bool isInModeOrNotIngameAudio = true;

            AudioSource audioSource = audioSources[index];
            bool isMusic = isMusicList[index];

            if (isInModeOrNotIngameAudio && audioSource != null)
            {
                // music
                if (isMusic)
                {
                    // Music starts only when the music switch is on; calling Play on a source that
                    // is already playing restarts it.
                    if (GameData.isMusicOn)
                        audioSource.Play();
                }
                // sound
                else
                {
                    // Sound effects use the separate sound switch.
                    if (GameData.isSoundOn)
                        audioSource.Play();
                }
            }
        }
        GameFuncShow.Instance.FuncShowLogic();
    }

    /// <summary>
    /// Reset is identical to stopAll, including clearing both playing flags.
    /// </summary>
    public void reset()
    {
        stopAll();
    }

    public void stop(AudioType audioType)
    {
        int index = (int)audioType;

        if (index >= 0 && index < audioSources.Length)
        {
            AudioSource audioSource = audioSources[index];

            if (audioSource != null)
            {
                audioSource.Stop();
            }
        }
        GameFuncShow.Instance.FuncShowLogic();
    }

    public void stopAll()
    {
        // The flags are cleared before the sources are stopped, even for slots that are null.
        isPlayingHuanhu = false;
        isPlayingShatu = false;

        for (int i = 0; i < audioSources.Length; i++)
        {
            if (audioSources[i] != null)
            {
                audioSources[i].Stop();
            }
        }
        GameFuncShow.Instance.GameShowUpdate();
    }
}
