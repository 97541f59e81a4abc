/*
 * Serializable data holder that groups a blast object texture and name, keyboard renderers,
 * alphabet sprite sets, hand path points, text lines and two state flags, with no behavior of its
 * own.
 */
using UnityEngine;

[System.Serializable]
public class TutorialInfo
{
	public Texture2D texBlastObject ;
	public GameObject obj;
	public string blastObjectName;
	public SpriteRenderer[]keyBoard;
	public Sprite[]alphabet;
	public Sprite[]hvrAlphabet;
	public Vector3[]handPath;
	public string[]text;
	public bool isFinish;
	public bool isClicked;
}
