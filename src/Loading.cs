/*
 * Loads the scene named in the static sceneName in the background, growing a progress bar and
 * letting the scene activate once load progress reaches 0.8.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	public exSpriteBorder loadingProgress;
	private float progress;
	private AsyncOperation async;	
	
	public static string sceneName;

	void Start()
	{
		// The coroutine runs up to its first yield right away, so async is set before the next
		// line uses it.
		StartCoroutine("SceneName");
		
		async.allowSceneActivation = false;
	}
	
	void Update () {
		if(async.progress >progress && loadingProgress.width <= 418f)
		{
			if(async.progress >= 0.8f)
			{
				loadingProgress.width = 418f;
				async.allowSceneActivation = true;
			}
			else
			{
				async.allowSceneActivation = false;
				progress = async.progress;
				// Below 0.8 the bar width is progress times 330, so a progress of 0.5 gives a
				// width of 165.
				loadingProgress.width = progress*330;
			}
		}
	}
	
	System.Collections.IEnumerator SceneName()
	{
		async = Application.LoadLevelAsync(sceneName);
		yield return async;
	}
}
