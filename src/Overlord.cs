/*
 * Records whether the game is paused, which it follows through GMessenger's Pause and UnPause
 * events, and whether the level has ended. ME is the newest instance.
 */
using UnityEngine;

public class Overlord : MonoBehaviour
{
	public static Overlord ME;
	public bool isPaused;
	public bool levelConcluded;
	
	void Awake()
	{
		ME = this;
		GMessenger.AddListener<GameObject>(GameEvent.Pause, OnPause);
		GMessenger.AddListener<GameObject>(GameEvent.UnPause, OnUnPause);
	}
	
	/// <summary>
	/// Unsubscribing here stops an Overlord destroyed by a level load from still receiving pause
	/// events.
	/// </summary>
	void OnDestroy()
	{
		GMessenger.RemoveListener<GameObject>(GameEvent.Pause, OnPause);
		GMessenger.RemoveListener<GameObject>(GameEvent.UnPause, OnUnPause);
	}
	
	void OnPause(GameObject sender)		{ isPaused = true; }
	void OnUnPause(GameObject sender)	{ isPaused = false; }
}
