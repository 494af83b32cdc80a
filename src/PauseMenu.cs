/*
 * Draws the pause overlay and a sliding menu with quit, restart and resume buttons, plus sliders
 * for volumes and look sensitivity. The pause key toggles it unless the level has concluded. The
 * paused flag is read from Overlord.ME. Pause and Resume broadcast a GMessenger event, and then
 * Enact reads that flag to set the cursor, the time scale and the slide tween, so it acts on
 * whatever state the event listeners leave. DrawGUI runs through GUIManager.OnDrawGUI from Awake
 * until OnDestroy.
 */
using UnityEngine;

[AddComponentMenu("Scripts/gui/PauseMenu")]
public class PauseMenu : MonoBehaviour
{
	
	public GUISkin skin;
	public Texture2D edgeTexture;
	public Texture2D overlayTexture;
	private float realdelta;
	/// <summary>
	/// Menu visibility from 0 to 1, set by TransitionUpdate. edge copies it and overlay is three
	/// quarters of it.
	/// </summary>
	public float transition;
	public float edge;
	public float overlay;
	public bool isPaused 
	{
		get 
		{
			return Overlord.ME.isPaused;
		}
	}

	public KeyCode pauseKey = KeyCode.Escape;
	
	private float masterVolume	    { get { return GameSession.ME.userprefs.volumeMaster;   }}
	private float musicVolume		{ get { return GameSession.ME.userprefs.volumeMusic;    }}
	private float lookSens			{ get { return GameSession.ME.userprefs.mouseSens;      }}
	
	void Awake()
	{
		GUIManager.OnDrawGUI += DrawGUI;
	}
	
	void Start()
	{
		// Time scale is global and survives scene loads, and Enact sets it to 0 while paused, so
		// it is restored here.
		Time.timeScale = 1.0f;
	}
	
	void Update ()
	{
		realdelta = Time.realtimeSinceStartup - realdelta;
		
		if (Input.GetKeyDown(pauseKey) && !Overlord.ME.levelConcluded)
            Toggle();
		
	}
	
	void DrawGUI()
	{
		GUI.skin = skin;
		GUI.depth = 5;
		
		// The full-screen box is tinted by overlay, which reaches at most 0.75 alpha.
		GUI.color = new Color(1, 1, 1, overlay);
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, skin.GetStyle("Flekk"));
		GUI.color = Color.white;
		
		// The menu is laid out only while it is at least partly visible.
		if (transition > 0)
		{
			GUILayout.BeginHorizontal();
			// Negative space slides the whole menu left. At transition 0.5 on a 1280 px screen the
			// shift is -640 px, and at 1 there is no shift.
			GUILayout.Space(-Screen.width * (1.0f - transition));
			
			GUILayout.BeginVertical();
			GUILayout.Space(Screen.height * 0.25f);
			
			// Quit buttons
			GUILayout.BeginHorizontal();
			GUILayout.Space(30);

            // The Desktop button appears only when quitting the application is enabled.
            if (GameSession.ME.quitAppEnabled)
            {
                if (GUILayout.Button("Desktop"))
                    GameSession.ME.QuitApp();
            }

            GUILayout.Box(" | ", skin.GetStyle("Separator"));

            if (GUILayout.Button("Main Menu"))
            {
                GameSession.ME.MainMenu();
            }

            GUILayout.Box(" | ", skin.GetStyle("Separator"));

            if (GUILayout.Button("Restart Level"))
            {
                GameSession.ME.RestartLevel();
            }
			GUILayout.Box(" | ", skin.GetStyle("Separator"));
			
			if (GUILayout.Button("Resume"))
            {
                Toggle();
            }
			GUILayout.EndHorizontal();
			GUILayout.Space(60);
			
			// Volume sliders
			GUILayout.BeginHorizontal();
			GUILayout.Space(60);
			
			GUILayout.BeginVertical();
			GUILayout.Space(40);
			
			// Shows at most the first four characters of the value, so 0.7531 becomes "0.75" and 1
			// stays "1".
			GUILayout.Label("master volume: " + masterVolume.ToString().Substring(0, Mathf.Min(4, masterVolume.ToString().Length)));
			// The chained assignment stores the slider value in the prefs and applies it at once
			// to AudioListener.volume. The music and sensitivity sliders only store their values.
			AudioListener.volume = GameSession.ME.userprefs.volumeMaster = GUILayout.HorizontalSlider(GameSession.ME.userprefs.volumeMaster, 0.0f, 1.0f);
			
			GUILayout.Label("music volume: " + musicVolume.ToString().Substring(0, Mathf.Min(4, musicVolume.ToString().Length)));
			GameSession.ME.userprefs.volumeMusic = GUILayout.HorizontalSlider(GameSession.ME.userprefs.volumeMusic, 0.0f, 1.0f);
			
			// look sensitivity
			GUILayout.Label("look sensitivity: " + lookSens.ToString().Substring(0, Mathf.Min(4, lookSens.ToString().Length)));
			// Sensitivity is kept between 0.1 and 3.
			GameSession.ME.userprefs.mouseSens = GUILayout.HorizontalSlider(GameSession.ME.userprefs.mouseSens, 0.1f, 3.0f);
			
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			GUILayout.Space(80);
			
			// Rule Editor Button
			if (GameSession.ME.cheatsEnabled)
			{
				GUILayout.BeginHorizontal();
				if (GUILayout.Button("Edit Rules", skin.GetStyle("DebugBtn")))
					RuleEditor.ME.Toggle();
				
				GUILayout.EndHorizontal();
			}
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			
			GUI.color = Color.white;
		}
		
	}
	
	void OnDestroy() 	{ GUIManager.OnDrawGUI -= DrawGUI; }
	
	public void Toggle()
	{
		if (isPaused)
			Resume();
		
		else
			Pause();
	}
	
	public void Pause()
	{
		GMessenger.Broadcast(GameEvent.Pause, gameObject);
		Enact();
	}
	
	public void Resume()
	{
		GMessenger.Broadcast(GameEvent.UnPause, gameObject);
		// Resuming copies the stored sensitivity to the camera control. This needs an object named
		// "Player" carrying PlayerCamControl.
		GameObject.Find("Player").GetComponent<PlayerCamControl>().sensOption = GameSession.ME.userprefs.mouseSens;
		Enact();
	}
	void TransitionUpdate(float value)
	{
		transition = value;
		edge = transition;
		// The overlay alpha is capped at 0.75 when transition reaches 1.
		overlay = transition * 0.75f;
	}
	void Enact()
	{
		
		if (isPaused)
		{
			Screen.lockCursor = false;
			Screen.showCursor = true;
			Time.timeScale = 0.0f;
			// With time scale at 0, the tween must ignore time scale or it would never advance.
			iTween.ValueTo(gameObject, iTween.Hash( "from", transition, "to", 1,
									                             "time", 0.5f,
									                         "onupdate", "TransitionUpdate", 
									                       "easetype", iTween.EaseType.easeInOutSine,
									                 "ignoretimescale", true ));
		}
		else
		{
			Screen.lockCursor = true;
			Screen.showCursor = false;
			// Normal time is restored before the slide-out tween starts.
			Time.timeScale = 1.0f;
			iTween.ValueTo(gameObject, iTween.Hash( "from", transition, "to", 0,
									                             "time", 0.5f,
									                         "onupdate", "TransitionUpdate", 
									                       "easetype", iTween.EaseType.easeInOutSine,
									                 "ignoretimescale", true ));
			
		}
		
	}
}
