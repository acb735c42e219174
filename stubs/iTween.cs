// Replacement for the iTween library's Hash and MoveTo: the object moves in a straight line to the
// given "x" (and "y", "z" when given) over "time" seconds, in local space when "islocal" is true.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;
	bool local;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween> ();
		if (tween == null)
			tween = target.AddComponent<iTween> ();
		tween.local = args.ContainsKey ("islocal") && (bool)args ["islocal"];
		tween.from = tween.local ? target.transform.localPosition : target.transform.position;
		tween.to = new Vector3 (Value (args, "x", tween.from.x), Value (args, "y", tween.from.y), Value (args, "z", tween.from.z));
		tween.duration = Value (args, "time", 1);
		tween.elapsed = 0;
	}

	static float Value (Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		Vector3 p = Vector3.Lerp (from, to, duration > 0 ? elapsed / duration : 1);
		if (local)
			transform.localPosition = p;
		else
			transform.position = p;
	}
}
