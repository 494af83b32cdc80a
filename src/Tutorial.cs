using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public static Tutorial ME;
	public List<TStacio> waitingForTutorKey = new List<TStacio>();
	
	void Awake()
	{
		ME = this;
	}
	
	// The tutor key is the right mouse button.
	void Update()
	{
		if (Input.GetMouseButtonDown(1) && waitingForTutorKey.Count > 0)
			GMessenger.Broadcast(GameEvent.TutorKeyDown, gameObject);
	}
}
