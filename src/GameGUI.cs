/*
 * Holds the skin and hint textures that Program.Build assigns, and sets ME to the newest instance
 * in Awake.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour
{
	public static GameGUI ME;
	public GUISkin skin;
	public Texture2D localMessageArrow;
	public Texture2D iconLMB;
	public Texture2D iconRMB;
	public Texture2D iconMMB;
	public Texture2D iconTask;
	
	void Awake()
	{
		ME = this;
	}
}
