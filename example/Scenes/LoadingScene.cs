// The Loading scene: a bar (exSpriteBorder) that Loading grows while the next scene loads.
using UnityEngine;
using static Example.SceneKit;

namespace Example
{
	public static class LoadingScene
	{
		#region Build
		public static void Build()
		{
			MakeCamera("Main Camera", "MainCamera", 10);
			Font("LoadingText", null, 0, 1, "Loading...");
			exSpriteBorder bar = Make("LoadingBar", null, 0, 0).AddComponent<exSpriteBorder>();
			bar.width = 0;
			Make("Loading").AddComponent<Loading>().loadingProgress = bar;
		}
		#endregion
	}
}
