/*
 * Plays one sound effect at a time through the attached audio source. Static calls pick a clip and
 * set flags that Update applies on the next frame, so a new request replaces the effect that is
 * playing. Update also follows the player's effect settings and the pause flag.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine {
	public class _SFXController : MonoBehaviour {
		public AudioClip[] SFXSounds;
		static bool isPlaying = false;
		private static AudioClip[] sfxs;
		private static AudioClip currentClip = null;
		private static bool isClipChange = false;
		private static bool isStoped = false;
		public static float Pitch = 1;
		
		public static bool IsPlaying {
			get {
				return isPlaying;
			}
		}
	
			// Use this for initialization
		void Start () 
		{  sfxs = SFXSounds;

		}
		
		// Update is called once per frame
		void Update () {
				audio.mute = !(_PGS.PlayerProgress.IsSFX);
				audio.volume = Mathf.Clamp01(_PGS.PlayerProgress.SFXVolume);
				isPlaying = audio.isPlaying;
				if(isPlaying && isStoped)
				{
					audio.Stop();
					isPlaying = false;
					audio.clip = null;
				}
				else if(isClipChange)
				{
					
					isClipChange = false;
					isStoped = false;
					isPlaying = true;
					audio.clip = currentClip;
					audio.Play();
					
				}
				else if(audio.pitch > 1 && !isPlaying)
				{
					audio.pitch = 1;
					Pitch = 1;
				}
			if(GameEngine.IsSFXPaused)
			{
				audio.Pause();
			}
		}
	
		public static void StopSFX()
		{
		isStoped = true;
		}
	
		public static void AudioPlaySFX(int clipNo)
		{
				// Requests are dropped, not queued, while effects are switched off.
				if(_PGS.PlayerProgress.IsSFX)
				{
					if(clipNo < 0) return;
					
					if(sfxs.Length >  clipNo && sfxs[clipNo] != null)
					{
						
						currentClip = sfxs[clipNo];
						isClipChange = true;
					}
				}
		
		}
	}
}
