/*
 * Forwards every OnGUI call to the handlers subscribed to the static OnDrawGUI event.
 */
using System;
using UnityEngine;

public class GUIManager : MonoBehaviour
{
	public static event Action OnDrawGUI;
	
	void OnGUI()
	{
		if (OnDrawGUI != null)
			OnDrawGUI();
	}
}
