using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// MainMenu's Profile button: opens the profile screen to change the profile.
/// </summary>
public class ProfileMainMenu : MonoBehaviour
{
	#region Class Methods
	public void OnProfile()
	{
		// A profile change keeps the profile screen from entering the game by itself.
		_PGS.IsProfileChangeCall = true;
		MyDebug.Log("Profile change: loading " + _PGS.SceneName);
		Application.LoadLevel(_PGS.SceneName);
	}
	#endregion
}
