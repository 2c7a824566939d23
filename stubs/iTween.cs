// A small working replacement for iTween, the tweening plug-in: RotateTo and ScaleTo, run as a
// component on the engine stand-in's frames that goes when the tween is done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack }

	Vector3 from, to;
	bool scale;
	float time, elapsed;
	EaseType ease;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Vector3 e = target.transform.localEulerAngles;
		Tween (target, args, e, new Vector3 (e.x, e.y, Get (args, "z")), false);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Vector3 s = target.transform.localScale;
		Tween (target, args, s, new Vector3 (Get (args, "x"), Get (args, "y"), s.z), true);
	}

	static float Get (Hashtable args, string key)
	{
		return Convert.ToSingle (args [key]);
	}

	static void Tween (GameObject target, Hashtable args, Vector3 from, Vector3 to, bool scale)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.from = from;
		tween.to = to;
		tween.scale = scale;
		tween.time = Get (args, "time");
		tween.ease = (EaseType)args ["easetype"];
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float p = Math.Min (elapsed / time, 1);
		if (ease == EaseType.easeOutBack) {
			// Overshoots a little, then settles.
			p -= 1;
			p = p * p * (2.70158f * p + 1.70158f) + 1;
		}
		Vector3 v = elapsed >= time ? to : from + (to - from) * p;
		if (scale) transform.localScale = v;
		else transform.localEulerAngles = v;
		if (elapsed >= time) Destroy (this);
	}
}
