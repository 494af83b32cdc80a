/*
 * Toggled panel that draws through GUIManager's OnDrawGUI while it is open, subscribing in Awake
 * and unsubscribing in OnDestroy.
 */
using UnityEngine;

public class RuleEditor : MonoBehaviour
{
	public static RuleEditor ME;
	public bool isOpen;
	
	void Awake()
	{
		ME = this;
		GUIManager.OnDrawGUI += DrawGUI;
	}
	
	void OnDestroy() 	{ GUIManager.OnDrawGUI -= DrawGUI; }
	
	public void Toggle()
	{
		isOpen = !isOpen;
	}
	
	void DrawGUI()
	{
		if (isOpen)
			GUI.Box(new Rect(Screen.width / 4, Screen.height / 4, Screen.width / 2, Screen.height / 2), "Rule Editor");
	}
}
