/*
 * Shows a message box with an arrow, pinned to a point in the world, and can add an icon row with
 * a label. The box can follow a host transform, and it fades in and out through an iTween alpha
 * tween. The static Make overloads create instances. Awake hooks DrawGUI into GUIManager.OnDrawGUI
 * and OnDestroy unhooks it, so the box is drawn only while its object exists. Start attaches the
 * object to its host and begins the fade-in. Kill fades it out after a delay and destroys the
 * object one second later.
 */
using UnityEngine;

public class LocalMessage : MonoBehaviour {
	
	public Transform host;
	public HintIcon icontype;
	public Vector3 offset = Vector3.zero;
	public string message = string.Empty;
	public string iconlabel = string.Empty;
	
	private Vector3 screenpos;
	private Rect rectH;
	private Rect rectIco;
	/// <summary>
	/// Arrow rectangle in local GUI space. Its origin is moved to the screen point by
	/// SubPixelBegin, so every rect here is relative to that point.
	/// </summary>
	private Rect rectA = new Rect(0, 0, 128, 128);
	private Rect rectL = new Rect(0, 0, 256, 128);
	private Matrix4x4 startMatrix;
	private Matrix4x4 targetMatrix;
	/// <summary>
	/// Alpha from 0 to 1, written only by TransitionUpdate; starting at 0 makes each message fade
	/// in.
	/// </summary>
	private float transition = 0.0f;
	
	public GUISkin skin
	{
		get { return GameGUI.ME.skin; }
	}
	
	void Awake()
	{
		GUIManager.OnDrawGUI += DrawGUI;
	}
	
	void Start()
	{
		if (host)
		{
			transform.parent = host;
			// Start runs after Make returns, so host and offset set by the Make overloads take
			// effect here rather than at creation.
			transform.position = host.position + offset;
		}
		Appear();
	}
	void DrawGUI()
	{
		useGUILayout = false;
		
		GUI.skin = skin;
		GUI.color = new Color(1, 1, 1, transition);
		
		screenpos = Camera.main.WorldToScreenPoint(transform.position);
		
		if (screenpos.z < 0)
			return;
		
		// Screen y grows upward but GUI y grows downward, so y is flipped, and the arrow height is
		// subtracted so the arrow's bottom edge sits on the point. With a 720 px screen and y 300:
		// 720 - 300 - 128 = 292.
		screenpos.y = Screen.height - screenpos.y - rectA.height;
		SubPixelBegin(screenpos.x, screenpos.y);
		
		GUI.DrawTexture(rectA, GameGUI.ME.localMessageArrow, ScaleMode.StretchToFill);
		
		GUIStyle msgBox = skin.GetStyle("LocalMsgBox");
		GUIContent msgContent = new GUIContent(message);
		
		// The height never drops below the top plus bottom border, so the box borders still fit
		// around very short text.
		rectL.height = Mathf.Max(msgBox.border.top + msgBox.border.bottom, msgBox.CalcHeight(msgContent, rectL.width));
		// Centres the box vertically about local y 6, near the top of the arrow texture.
		rectL.y = -rectL.height/2 + 6;
		
		// The box starts at the arrow's right edge, overlapping it by half the box's left border.
		rectL.x = rectA.width - msgBox.border.left/2;
		Texture2D icon = null;
		switch (icontype)
		{
		case HintIcon.None:
			break;
		case HintIcon.LMB:
			icon = GameGUI.ME.iconLMB;
			goto default;
		case HintIcon.RMB:
			icon = GameGUI.ME.iconRMB;
			goto default;
		case HintIcon.MMB:
			icon = GameGUI.ME.iconMMB;
			goto default;
		case HintIcon.Task:
			icon = GameGUI.ME.iconTask;
			goto default;
		// Each icon case jumps here with goto. The box grows 32 px for an icon row and moves up 16
		// px to stay centred. rectH is a 32 px strip inside the side borders whose bottom edge
		// sits 16 px above the box bottom, and rectIco is a 32 px square at that strip's right
		// end.
		default:
			rectL.height += 32;
			rectL.y -= 16;
			rectH = new Rect(rectL.x + msgBox.border.left, rectL.yMax - 32 - 16, rectL.width - msgBox.border.right - msgBox.border.left, 32);
			rectIco = new Rect(rectH.xMax - 32, rectH.yMin, 32, 32);
			
			break;
		}
		
		
		GUI.Label(rectL, message, msgBox);
		
		// The icon label is drawn only when an icon texture was chosen.
		if (icon)
		{
			GUI.DrawTexture(rectIco, icon);
			if (iconlabel != string.Empty)
				GUI.Label(rectH, iconlabel, skin.GetStyle("IconLabel"));
		}
		SubPixelEnd();
		
		// Resets the tint so GUI drawn later is not faded.
		GUI.color = Color.white;
		
		
	}
	
	void OnDestroy()
	{
		GUIManager.OnDrawGUI -= DrawGUI;
	}
	
	/// <summary>
	/// Make the specified pos and message.
	/// </summary>
	/// <param name='pos'>
	/// Position.
	/// </param>
	/// <param name='message'>
	/// Message.
	/// </param>
	public static LocalMessage Make(Vector3 pos, string message = "Local Message", HintIcon ico = HintIcon.None, string icomsg = "")
	{
		GameObject insGO = new GameObject("LocMsg");
		LocalMessage insMessage = insGO.AddComponent<LocalMessage>();
		insMessage.message = message;
		insMessage.transform.position = pos;
		
		insMessage.icontype = ico;
		insMessage.iconlabel = icomsg;
		
		return insMessage;
	}
	
	public static LocalMessage Make(Transform hostTrns, Vector3 offset, string message = "Local Message")
	{
		LocalMessage ins = Make(hostTrns.position, message);
		ins.offset = offset;
		ins.host = hostTrns;
		return ins;
	}
	
	public static LocalMessage Make(Transform hostTrns, string message = "Local Message", HintIcon ico = HintIcon.None, string icomsg = "")
	{
		LocalMessage ins = Make(hostTrns.position, message, ico, icomsg);
		ins.host = hostTrns;
		return ins;
	}

	
	public void Kill(float delay = 0)
	{
		Invoke("Disappear", delay);
		// Destruction comes one second after the fade-out starts, which leaves room for the 0.5 s
		// tween.
		Destroy(gameObject, delay + 1.0f);
	}
	
	void Appear()
	{
		EnactTransition(true);
	}
	void Disappear()
	{
		EnactTransition(false);
	}
	
	void EnactTransition(bool appear)
	{
		float val = (appear)? 1: 0;
		
		// The tween starts from the current alpha, so reversing a fade midway continues without a
		// jump. iTween reports each value by calling TransitionUpdate by name.
		iTween.ValueTo(gameObject, iTween.Hash( "from", transition, "to", val,
									                             "time", 0.5f,
									                         "onupdate", "TransitionUpdate", 
									                       "easetype", iTween.EaseType.easeInOutSine ));
	}
	
	void TransitionUpdate(float value)
	{
		transition = value;
	}
	
	void SubPixelBegin(float x, float y)
	{
		startMatrix = GUI.matrix;
		

		// A translation-only matrix places the GUI at the float screen position. SubPixelEnd
		// restores the saved matrix, so each Begin must be paired with an End.
		targetMatrix = Matrix4x4.TRS(new Vector3(x, y, 0), Quaternion.identity, Vector3.one);
		GUI.matrix = targetMatrix;
		
	}
	
	void SubPixelEnd()
	{
		
		GUI.matrix = startMatrix;
	}
}
