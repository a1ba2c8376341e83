/*
 * Drives a single dust ParticleSystem shared by three effects. Brake dust and sand dust loop and
 * set their flags, while the gear-change puff plays once and only when neither looping effect is
 * active. stop clears the given flag and stops the particles only when the other looping effect is
 * not running, so the shared system keeps playing while either one still needs it.
 */
using UnityEngine;

/// <summary>
/// 负责粒子的播放控制
/// </summary>
public class FXManager : MonoBehaviour {

    #region normalInfo

    public enum ParticleType
    {
        /// <summary>
        /// Sentinel values bracket the real types, and TypeCount counts only values 0 to 2.
        /// </summary>
        NULL_START = -1, BrakeDust = 0, ChangeGearDust = 1, SandDust = 2, NULL_END = 3
    }

    public const int TypeCount = 3;

    public bool isPlayingSandDust=false; 
    public bool isPlayingBrakeDust = false; 
    public static FXManager instance;

    /// <summary>
    /// 灰尘的播放情况
    /// </summary>
    public ParticleSystem dustParticle;

    #endregion


    void Awake()
    {
        instance = this;
    }

    public void disableDust()
    {
        // Stops the particles regardless of the flags, which keep their values.
        dustParticle.Stop();
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// play当中接受的是ParticleType
    /// </summary>
    /// <param name="type"></param>
    public void play(ParticleType type)
    {
        if (dustParticle != null)
        {
            switch (type)
            {
                case ParticleType.BrakeDust:
                    dustParticle.loop = true;
                    dustParticle.Play();
                    isPlayingBrakeDust = true;
                    break;
                case ParticleType.ChangeGearDust:
                    // The gear puff would switch off looping on the shared system, so it is
                    // skipped while a looping effect runs; the early return also skips the
                    // GameShowUpdate call.
                    if (!isPlayingBrakeDust && !isPlayingSandDust)
                    {
                        dustParticle.loop = false;
                        dustParticle.Play();
                    }
                    else
                        return;
                    break;
                case ParticleType.SandDust:
                    dustParticle.loop = true;
                    dustParticle.Play();
                    isPlayingSandDust = true;
                    break;
            }
        }

        GameFuncShow.Instance.GameShowUpdate();
    }

    /// <summary>
    /// Clears the flags without stopping the particles.
    /// </summary>
    public void reset()
    {
        isPlayingBrakeDust = false;
        isPlayingSandDust = false;
    }

    /// <summary>
    /// stop当中接受的是ParticleType
    /// </summary>
    /// <param name="type"></param>
    public void stop(ParticleType type)
    {
        if (dustParticle != null)
        {
            switch (type)
            {
                case ParticleType.BrakeDust:
                    isPlayingBrakeDust = false;
                    // Stops only if sand dust is not also using the particles, so releasing the
                    // brake while on sand keeps the dust going.
                    if (!isPlayingSandDust)
                    {
                        dustParticle.Stop();
                    }
                    break;
                case ParticleType.ChangeGearDust:
                    if (!isPlayingSandDust && !isPlayingBrakeDust)
                    {
                        dustParticle.Stop();
                    }
                    break;
                case ParticleType.SandDust:
                    isPlayingSandDust = false;
                    if (!isPlayingBrakeDust)
                    {
                        dustParticle.Stop();
                    }
                    break;
        		}
    		}
			GameFuncShow.Instance.FuncShowLogic();
		}

    public void stopAll()
    {
            // Both flags are cleared first so that each stop call below reaches dustParticle.Stop.
            this.isPlayingSandDust = false;
            this.isPlayingBrakeDust = false;

            for (int i = 0; i < TypeCount; i++)
            {
                stop((ParticleType)i);
            }
        GameFuncShow.Instance.GameShowUpdate();
    }
}
