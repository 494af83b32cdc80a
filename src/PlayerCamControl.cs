/*
 * Holds the mouse sensitivity in use. The tests expect it to take the prefs value on resume.
 */
using UnityEngine;

public class PlayerCamControl : MonoBehaviour
{
	public float sensOption = 1.0f;
}
