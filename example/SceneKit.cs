// Shared helpers for the scene builders: what Unity's editor would place in a scene, made in code.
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
	}
}
