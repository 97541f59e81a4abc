/*
 * Plays looping background music through the attached audio source, driven by shared static state.
 * Start copies the inspector clips into static fields and queues a track. The static methods only
 * set the current clip and flags, and Update applies them on the next frame. Update also follows
 * the player's music on/off and volume settings and the game's background pause flag.
 */
using UnityEngine;
namespace IxlaVel.Gaming.Engine{
public abstract class _BGSoundController : MonoBehaviour {
		
		public AudioClip[] BGMusics;	
		public AudioClip BGDefault;
		private static AudioClip[] backgroundMusics;
		private static AudioClip defaultBackMusic;
		static bool isPlaying = false;
		private static AudioClip currentClip = null;
		private static bool isClipChange = false;
		private static bool isStoped = false;
		public static bool IsPlaying
		{
			get
			{
				return isPlaying;
			}
		}
		#region Unity Methods
		// Use this for initialization
		void Start () 
		{	
			backgroundMusics = BGMusics;
			defaultBackMusic = BGDefault;
			
			ChangeBGSound();
		}

		// Update is called once per frame
		void Update () 
		{
			audio.mute = !(_PGS.PlayerProgress.IsMusic);
			audio.volume = Mathf.Clamp01(_PGS.PlayerProgress.MusicVolume);
			
				isPlaying = audio.isPlaying;
				// A pending stop wins over a pending clip change. The clip is cleared so that the
				// replay check below does not restart it.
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
					audio.loop = true;
					audio.clip = currentClip;
					audio.Play();
				}
			
			//Have to change like that for the Pause Mechanism	
			if(GameEngine.IsBGPaused)
			{
				audio.Pause();
			}
			// Resumes playback after a pause ends, or restarts a clip that has stopped, as long as
			// a clip is assigned.
			if(audio.clip && !GameEngine.IsBGPaused && !isPlaying)
			{
				audio.Play();
			}
		}
		
		#endregion Unity Methods
	
		#region Public Methods
		public static void StopBGMusic()
		{
			isStoped = true;
		}
		public static void AudioPlayBG(int clipNo)
		{
			if (clipNo < 0) return;
			if(backgroundMusics.Length > clipNo && backgroundMusics[clipNo] != null)
			{
				currentClip = backgroundMusics[clipNo];
				isClipChange = true;
			}
		}
	
		public static void ChangeBGSound()
		{
			if (!_PGS.PlayerProgress.IsMusic) return;
			switch(Application.loadedLevelName.ToLower())
			{
				case "0_scene":
				case "mainmenu":
				case "wait":
				case "dummyscene":
				case "profileuilandscape":
				case "profileui":
					if (defaultBackMusic == null) return;
					if(currentClip != defaultBackMusic)
					{
						currentClip = defaultBackMusic;
						isClipChange = true;
					}
					break;
				default:
					if (backgroundMusics.Length <= 0) return;
					// Random.Range with ints excludes the maximum, so three clips give an index
					// from 0 to 2.
					AudioPlayBG(Random.Range(0, backgroundMusics.Length));
					break;
			}
		}
		#endregion
	}
}
