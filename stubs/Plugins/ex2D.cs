// Stand-in for ex2D's sprite renderers (exSpriteFont, exSpriteBorder): hold their state only so the scripts run and
// the host can print what the screen shows.
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	public string text = string.Empty;
	public float lineSpacing;
	public Camera renderCamera;
}

public class exSpriteBorder : MonoBehaviour
{
	public float width;
}
