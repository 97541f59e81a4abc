/*
 * Gives the rest of the game static access to its audio sources and clips. Awake copies each
 * inspector reference into a static field, so a SoundController must have awoken before any static
 * method runs, and a later instance replaces the earlier references. The player's IsSFX flag gates
 * playback in most methods, while Mute and UnMute set the mute flags together with IsSFX and
 * IsMusic. Most one-shot effects pick a clip from the sfxs array by fixed index and play it on a
 * dedicated source or on the shared src.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class SoundController : MonoBehaviour
{
    public AudioSource pitchTimeRemaining;
    public static AudioSource AudioPitchTimeRemaining;

    public AudioSource pitchWaterLevel;
    public static AudioSource AudioPitchWaterLevel;

    public AudioSource pitchSwipeLetter;
    public static AudioSource AudioPitchSwipeLetter;

    public AudioSource Water;
    public static AudioSource AudioWater;

    public AudioClip[] SFXSoundsSecond;
    public static AudioClip[] sfxs;
    public static AudioSource src;

    public AudioSource dog;
    public static AudioSource sDog;
    public AudioClip[] acDog;
    public static AudioClip[] sacDog;

    //BG
    public AudioClip[] BGSound;
    public static AudioClip[] AudioBGSound; 
    public AudioSource BackgroundSound;
    public static AudioSource AudioBackgroundSound;

    //CorrectAnsSound

    public AudioSource CorrectAns;
    public static AudioSource sCorrectAns;

    //FallOnIce

    public AudioSource FallOn;
    public static AudioSource sFallOn;

    //GameOver

    public AudioSource GameOver;
    public static AudioSource sGameOver;

    //FishEating

    public AudioSource FishEating;
    public static AudioSource sFishEating;

    //Powers
    public AudioSource Powers;
    public static AudioSource sPowers;
    
    void Awake()
    {
        AudioPitchTimeRemaining = pitchTimeRemaining;
        AudioPitchWaterLevel = pitchWaterLevel;
        AudioPitchSwipeLetter = pitchSwipeLetter;
        AudioBackgroundSound = BackgroundSound;
        sCorrectAns = CorrectAns;
        AudioBGSound = BGSound;

        sFallOn = FallOn;
        sGameOver = GameOver;

        sFishEating = FishEating;

        sPowers = Powers;

        sDog = dog;
        sacDog = acDog;
        sfxs = SFXSoundsSecond;
        // src is the AudioSource on this GameObject and plays every effect that names no source.
        src = GetComponent<AudioSource>();
        
    }

    public static void Mute()
    {  
        // Each source's mute takes the value IsSFX had on entry, before the flags are cleared
        // below: called while effects are on, this mutes everything.
        AudioPitchTimeRemaining.audio.mute = _PGS.PlayerProgress.IsSFX;
        AudioPitchWaterLevel.audio.mute = _PGS.PlayerProgress.IsSFX;
        AudioPitchSwipeLetter.audio.mute = _PGS.PlayerProgress.IsSFX;
       

        src.audio.mute = _PGS.PlayerProgress.IsSFX;
        sDog.audio.mute = _PGS.PlayerProgress.IsSFX;
        AudioBackgroundSound.audio.mute = _PGS.PlayerProgress.IsSFX;
        sCorrectAns.audio.mute = _PGS.PlayerProgress.IsSFX;
        sFallOn.audio.mute = _PGS.PlayerProgress.IsSFX;
        sGameOver.audio.mute = _PGS.PlayerProgress.IsSFX;
        sFishEating.audio.mute = _PGS.PlayerProgress.IsSFX;
        sPowers.audio.mute = _PGS.PlayerProgress.IsSFX;
		_PGS.PlayerProgress.IsSFX = false;
		_PGS.PlayerProgress.IsMusic = false;
       
    }

    public static void UnMute()
    {
        // Mirror of Mute: called while IsSFX is false, this clears every mute flag, then turns
        // effects and music on.
        AudioPitchTimeRemaining.audio.mute = _PGS.PlayerProgress.IsSFX;
        AudioPitchWaterLevel.audio.mute = _PGS.PlayerProgress.IsSFX;
        AudioPitchSwipeLetter.audio.mute = _PGS.PlayerProgress.IsSFX;


        src.audio.mute = _PGS.PlayerProgress.IsSFX;
        sDog.audio.mute = _PGS.PlayerProgress.IsSFX;
        AudioBackgroundSound.audio.mute = _PGS.PlayerProgress.IsSFX;
        sCorrectAns.audio.mute = _PGS.PlayerProgress.IsSFX;
        sFallOn.audio.mute = _PGS.PlayerProgress.IsSFX;
        sGameOver.audio.mute = _PGS.PlayerProgress.IsSFX;
        sFishEating.audio.mute = _PGS.PlayerProgress.IsSFX;
        sPowers.audio.mute = _PGS.PlayerProgress.IsSFX;
       
		_PGS.PlayerProgress.IsSFX = true;
		_PGS.PlayerProgress.IsMusic = true;
    }

    public static void PlayBg()
    {
        if (_PGS.PlayerProgress.IsSFX)
        {
            MyDebug.Log("playBG");
            // Muting instead of skipping Play keeps the looping track running, so the mute toggles
            // alone decide whether it is heard.
            AudioBackgroundSound.mute = false;
        }
        else
            AudioBackgroundSound.mute = true;

        AudioBackgroundSound.clip = AudioBGSound[0];
        AudioBackgroundSound.audio.loop = true;
        AudioBackgroundSound.audio.Play();
    }

    public static void VolumeBg(float volume)
    {
        AudioBackgroundSound.volume = volume;
    }

    public static void PlayOnCorrectAns()
    {
        // Random.Range with int bounds excludes the maximum, so this picks clip 0 or 1, and the
        // 3-to-6 call below picks 3, 4 or 5. Together these methods use indexes 0 to 15, so sfxs
        // needs at least 16 clips in that order.
        SetAudioClip(UnityEngine.Random.Range(0, 2), sCorrectAns);
    }
    public static void PlayFallOnIce()
    {
        SetAudioClip(2, sFallOn);
    }
    public static void PlayFishEating()
    {
        SetAudioClip(10, sFishEating);

    }

    public static void PlayGameOver()
    {
        SetAudioClip(6, sGameOver);

    }

    public static void PlayIceEffect()
    {
        SetAudioClip(13);
	}

    public static void PlayObjectFallInWater()
    {
        SetAudioClip(UnityEngine.Random.Range(3, 6), sFallOn);
	}

    public static void TutorialDetailPopUpOut() 
    {
        SetAudioClip(15, sGameOver);
    }

    public static void PlayStar()
    {
        SetAudioClip(8);
    }
    public static void PlayStar2()
    {
        SetAudioClip(9);
    }
    public static void PowerUpActiveSound()
    {
        SetAudioClip(11, sPowers);
		
    }
    public static void PowerUpDeactiveSound()
    {
        SetAudioClip(12, sPowers);

		
    }
    public static void GlowGuideSound()
    {
        SetAudioClip(14, sPowers);

		
    }
    public static void PopUpAnimSound()
    {
        SetAudioClip(7, sGameOver);
    }

   

    public static void SetAudioClip(int clipNumber, AudioSource audioSource)
    {
      
        // The clip is swapped even with effects off. Play restarts the source and cuts off
        // whatever it was playing, so effects that share sGameOver, sFallOn or sPowers interrupt
        // each other.
        audioSource.clip = sfxs[clipNumber];
        if (_PGS.PlayerProgress.IsSFX)
        {
            audioSource.Play();
        }

    }


    public static void SetAudioClip(AudioSource audioSource)
    {
        if (_PGS.PlayerProgress.IsSFX)
        {
            audioSource.Play();
        }
    }

    public static void SetAudioClip(int clipNumber)
    {
        src.clip = sfxs[clipNumber];
        if (_PGS.PlayerProgress.IsSFX)
        {
            src.Play();
        }
    }

    public static void SetAudioClipStop()
    {
        // Stops only the shared src, not the dedicated sources.
        src.Stop();
    }

    public static void PlayTimerRemaining(float time)
    {

        AudioPitchTimeRemaining.audio.pitch = 0.5f;
        if (_PGS.PlayerProgress.IsSFX)
        {
            AudioPitchTimeRemaining.audio.Play();
        }
        // Ramps pitch from 0.5 up to 3 over the given seconds; the tween runs whether or not the
        // sound started.
        iTween.AudioTo(AudioPitchTimeRemaining.gameObject, iTween.Hash("pitch", 3, "time", time));


    }

    public static void StopPlayTimerRemaining()
    {
        
        AudioPitchTimeRemaining.audio.pitch = 0f;
        AudioPitchTimeRemaining.Stop();
        // Stopping the tweens on the object keeps a running pitch ramp from raising the pitch
        // again after this stop.
        iTween.Stop(AudioPitchTimeRemaining.gameObject);
        
    }

    public static void stopAllSound()
    {
        // Only the timer and water-level sources are stopped.
        AudioPitchTimeRemaining.Stop();
        AudioPitchWaterLevel.Stop();
    }

    public static void stopDogSound()
    {
        sDog.Stop();
    }

    public static void MuteWaterSound()
    {
        // Mutes while sound effects are on; with IsSFX false the source is muted already.
        if (_PGS.PlayerProgress.IsSFX)
        AudioPitchWaterLevel.mute = true;
    }

    public static void UnMuteWaterSound()
    {
        if (_PGS.PlayerProgress.IsSFX)
        AudioPitchWaterLevel.mute = false;
    }

    public static void MuteTimer()
    {
        // Muting is unconditional, but UnMuteTimer restores these three only while IsSFX is true.
        AudioPitchTimeRemaining.mute = true;
        AudioBackgroundSound.mute = true;
        AudioPitchWaterLevel.mute = true;
    }

    public static void UnMuteTimer()
    {
        if (_PGS.PlayerProgress.IsSFX)
        {
            AudioPitchTimeRemaining.mute = false;
            AudioBackgroundSound.mute = false;
            AudioPitchWaterLevel.mute = false;
        }
    }

    public static void PlaySwipingLetter(float pitch) 
    {
        // No IsSFX check here; whether it is heard rests on the mute flag left by Mute or UnMute.
        AudioPitchSwipeLetter.audio.Play();
        AudioPitchSwipeLetter.audio.pitch = pitch;
    }

    public static void StopSwipingLetter()
    {
        // Pitch is set to 0 instead of calling Stop, so the source stays in its playing state.
        AudioPitchSwipeLetter.audio.pitch = 0f;
    }

    public static void PlayWaterEffect()
    {
        // Volume is reset to full before each start.
        AudioPitchWaterLevel.audio.volume = 1f;
        if (_PGS.PlayerProgress.IsSFX)
        {
            AudioPitchWaterLevel.audio.Play(); 
        }
    }

    public static void ResetIncreaseWaterPitch() 
    { 
    }

    public static void StopTimerRemaining()
    {
        AudioPitchTimeRemaining.audio.Stop();
    }

    public static void PlayDogSFX(string clipName)
    {
        if (_PGS.PlayerProgress.IsSFX)
        {
            switch (clipName)
            {
                case "ideal":
                    // A null clip leaves the Play at the end nothing to play, and loop keeps its
                    // previous setting.
                    sDog.audio.clip = null;
                    break;
                case "no":
                    sDog.audio.loop = false;
                    sDog.audio.clip = sacDog[1];
                    break;
                case "yes":
                    sDog.audio.loop = false;
                    sDog.audio.clip = sacDog[2];
                    break;
                case "swimmingA":
                    if (PowerUps.isGameEnd)
                    {
                        // Once the game has ended, the swimming loops give way to silence; return
                        // prevents a second Play after the recursive call has already played.
                        PlayDogSFX("ideal");
                        return;
                    }
                    sDog.audio.loop = true;
                    sDog.audio.clip = sacDog[3];
                    break;
                case "swimmingB":
                    if (PowerUps.isGameEnd)
                    {
                        PlayDogSFX("ideal");
                        return;
                    }
                    sDog.audio.loop = true;
                    sDog.audio.clip = sacDog[4];
                    break;
                case "removeWater":
                    sDog.audio.loop = true;
                    sDog.audio.clip = sacDog[5];
                    break;
            }

            // An unrecognised name changes nothing and replays the current clip; index 0 of sacDog
            // is never selected here.
            sDog.audio.Play();
        }

    }

}
