// Stand-in for the iTween animation library: Hash and MoveTo, a linear move over simulated frames.
// Plain working code written for this project, not iTween's.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	bool local;
	float time, elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	/// <summary>Moves to "position" (local when "islocal") over "time" seconds.</summary>
	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.local = args.ContainsKey ("islocal") && (bool)args ["islocal"];
		tween.to = (Vector3)args ["position"];
		tween.time = args.ContainsKey ("time") ? Convert.ToSingle (args ["time"]) : 1;
		tween.from = tween.local ? target.transform.localPosition : target.transform.position;
	}

	void Update ()
	{
		if (elapsed >= time)
			return;
		elapsed = Math.Min (elapsed + Time.deltaTime, time);
		Vector3 p = elapsed >= time ? to : from + (to - from) * (elapsed / time);
		if (local)
			transform.localPosition = p;
		else
			transform.position = p;
	}
}
