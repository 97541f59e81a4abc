/*
 * Handles the Escape key. On the main menu's base layer it asks whether to quit and quits on a yes
 * answer; during unpaused gameplay it posts a Pause notification.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class GameQuit : MonoBehaviour
{
	void LateUpdate () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Application.loadedLevelName == "MainMenu" && GameEngine.CurrentLayer == "Base")
			{
				EtceteraAndroid.showAlert(_PGS.ApplicationName, "Do you want to quit the game?", "Yes", "No");
			}
			else if(Application.loadedLevelName == "GamePlay" && Time.timeScale == 1)
			{
				// A time scale of 1 means the game is running, so an already paused game does not
				// post Pause again.
				Debug.Log("Time.timeScale " + Time.timeScale);
				NotificationCentre.PostNotification(new Notification(this, "Pause", new ButtonEventArgs(this, string.Empty, gameObject)));
			}
      	}
	}
	
	void OnEnable()
    {
        // Subscribed only while enabled, so a disabled object gets no alert callbacks.
        EtceteraAndroidManager.alertButtonClickedEvent += GameEndClicked;
    }
	
	
	void OnDisable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= GameEndClicked;
    }
	
	private void GameEndClicked(string text)
    {
        if (text == "Yes" || text == "YES!"  || text == "Yes!" || text == "yes" || text == "YES")
        {
			Application.Quit();
		}
    }
}
