// Replacement for the iTween library: ValueTo eases a float from one value to another and hands it each
// frame to the target's onupdate method, on real time with ignoretimescale, else on scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutSine }

	float from, to, time, elapsed;
	string onupdate;
	bool ignoretimescale;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// A target has one tween: a new one replaces it and starts from the values given.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.onupdate = (string)args["onupdate"];
		tween.ignoretimescale = args["ignoretimescale"] as bool? ?? false;
		tween.elapsed = 0;
	}

	void Update()
	{
		if (elapsed >= time)
			return;
		elapsed = Math.Min(time, elapsed + (ignoretimescale ? Time.unscaledDeltaTime : Time.deltaTime));
		gameObject.SendMessage(onupdate, from + (to - from) * (float)(1 - Math.Cos(Math.PI * elapsed / time)) / 2);
	}
}
