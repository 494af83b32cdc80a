/*
 * Holds session-wide settings, the quit and cheat flags and user preferences, and loads or quits
 * levels on request. Awake sets ME to the newest instance and marks its object to survive level
 * loads.
 */
using UnityEngine;

public class GameSession : MonoBehaviour
{
	public static GameSession ME;
	public UserPrefs userprefs = new UserPrefs();
	public bool quitAppEnabled;
	public bool cheatsEnabled;
	
	public class UserPrefs
	{
		public float volumeMaster = 1.0f;
		public float volumeMusic = 1.0f;
		public float mouseSens = 1.0f;
	}
	
	void Awake()
	{
		ME = this;
		// Setting keep means Host.Frame skips this object when it clears a level, which the
		// main-menu test relies on.
		DontDestroyOnLoad(gameObject);
	}
	
	public void QuitApp()		{ Application.Quit(); }
	public void MainMenu()		{ Application.LoadLevel("MainMenu"); }
	public void RestartLevel()	{ Application.LoadLevel(Application.loadedLevelName); }
}
