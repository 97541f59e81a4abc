/*
 * On start, plays the promo movie full screen, skippable by input, then loads StoryBoard.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class VideoPlay:MonoBehaviour
{
	void Start()
	{
		Handheld.PlayFullScreenMovie(_PGS.PromoVideoName, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
		Application.LoadLevel("StoryBoard");
	}	
}
