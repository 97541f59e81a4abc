// Shared helpers for the scene builders: what Unity's editor would place in a scene, made in code.
using System.Linq;
using UnityEngine;

namespace Example
{
	public static class SceneKit
	{
		#region Objects
		public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent.transform;
			go.transform.position = new Vector3(x, y, z);
			return go;
		}

		public static GameObject Box(string name, GameObject parent, float x, float y, float width, float height, int layer = 0, string tag = "Untagged")
		{
			GameObject go = Make(name, parent, x, y);
			go.layer = layer;
			go.tag = tag;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(width, height, 1);
			return go;
		}

		public static TextMesh Text(string name, GameObject parent, float x, float y, string text)
		{
			TextMesh mesh = Make(name, parent, x, y).AddComponent<TextMesh>();
			mesh.text = text;
			return mesh;
		}

		public static exSpriteFont Font(string name, GameObject parent, float x, float y, string text)
		{
			exSpriteFont font = Make(name, parent, x, y).AddComponent<exSpriteFont>();
			font.text = text;
			return font;
		}

		public static Camera MakeCamera(string name, string tag, float orthographicSize)
		{
			GameObject go = Make(name, null, 0, 0, -100);
			go.tag = tag;
			Camera cam = go.AddComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = orthographicSize;
			return cam;
		}
		#endregion

		#region Sound
		/// <summary>
		/// Sound clips as the editor would assign them (the stand-in's clips are named placeholders).
		/// </summary>
		public static AudioClip[] Clips(string name, int count)
		{
			return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();
		}

		/// <summary>
		/// SoundController with a source of its own for each sound and the clips it plays by number, as a scene using it holds it.
		/// </summary>
		public static void Sounds()
		{
			GameObject go = Make("SoundController");
			go.AddComponent<AudioSource>();
			SoundController sound = go.AddComponent<SoundController>();
			sound.pitchTimeRemaining = Source("TimeRemaining", go);
			sound.pitchWaterLevel = Source("WaterLevelSound", go);
			sound.pitchSwipeLetter = Source("SwipeLetter", go);
			sound.Water = Source("WaterSound", go);
			sound.dog = Source("DogSound", go);
			sound.BackgroundSound = Source("BackgroundSound", go);
			sound.CorrectAns = Source("CorrectAns", go);
			sound.FallOn = Source("FallOn", go);
			sound.GameOver = Source("GameOverSound", go);
			sound.FishEating = Source("FishEating", go);
			sound.Powers = Source("Powers", go);
			sound.SFXSoundsSecond = Clips("Effect", 16);
			sound.acDog = Clips("Dog", 6);
			sound.BGSound = Clips("Background", 1);
		}

		static AudioSource Source(string name, GameObject parent)
		{
			return Make(name, parent).AddComponent<AudioSource>();
		}
		#endregion
	}
}
