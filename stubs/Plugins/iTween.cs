// Stands in for iTween, the outside tweening library: each tween is an iTween component added to its
// target that moves or rotates the target over `time` after `delay` (or plays a clip, Stab), calls
// `oncomplete` on `oncompletetarget` by SendMessage and then removes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInOutSine, easeInBack, easeOutBack, easeOutBounce, easeInOutBounce }
	public enum LoopType { none, pingPong }

	public string _name, type;
	public float time = 1f, delay;
	public EaseType easeType = EaseType.easeOutQuad;
	public LoopType loopType;
	public bool isLocal, isPaused, isRunning;
	Hashtable args;
	Vector3 desde, hasta;
	float transcurrido;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd count drops the last key without a word in this stub, while iTween's Hash logs an
		// error for an odd count and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Lanzar(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Lanzar(target, "rotate", args); }
	public static void Stab(GameObject target, Hashtable args) { Lanzar(target, "stab", args); }
	// Jumps to the given values at once and tweens back to where the target was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween t = Lanzar(target, "move", args);
		t.hasta = t.Actual();
		t.desde = t.Destino(t.hasta);
		t.Poner(t.desde);
		t.isRunning = true;
	}

	public static void Stop(GameObject target) { foreach (iTween t in De(target)) Destroy(t); }
	public static void Pause(GameObject target) { foreach (iTween t in De(target)) t.isPaused = true; }
	public static void Resume(GameObject target) { foreach (iTween t in De(target)) t.isPaused = false; }

	static List<iTween> De(GameObject target)
	{
		List<iTween> l = new List<iTween>();
		foreach (Component c in target.transform.GetComponentsInChildren(typeof(iTween)))
			if (c.gameObject == target) l.Add((iTween)c);
		return l;
	}

	static iTween Lanzar(GameObject target, string tipo, Hashtable args)
	{
		// A newer tween of the same kind replaces the one running on the target.
		foreach (iTween viejo in De(target)) if (viejo.type == tipo && tipo != "stab") Destroy(viejo);
		iTween t = (iTween)target.AddComponent(typeof(iTween));
		t.type = tipo;
		t.args = args;
		if (args.Contains("name")) t._name = (string)args["name"];
		// A "speed" key is ignored in this stub, so the tween keeps the default of one second,
		// while iTween works the time out from the speed.
		if (args.Contains("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.delay = Convert.ToSingle(args["delay"]);
		// Only an EaseType value is taken here, and an ease name given as a string throws on the
		// cast, while iTween also accepts the string.
		if (args.Contains("easetype")) t.easeType = (EaseType)args["easetype"];
		if (args.Contains("looptype")) t.loopType = (LoopType)args["looptype"];
		if (args.Contains("islocal")) t.isLocal = (bool)args["islocal"];
		return t;
	}

	Vector3 Actual()
	{
		if (type == "rotate") return transform.eulerAngles;
		return isLocal ? transform.localPosition : transform.position;
	}

	Vector3 Destino(Vector3 v)
	{
		if (args.Contains("position")) v = (Vector3)args["position"];
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	void Poner(Vector3 v)
	{
		if (type == "rotate") transform.eulerAngles = v;
		else if (isLocal) transform.localPosition = v;
		else transform.position = v;
	}

	void Update()
	{
		if (isPaused) return;
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
		}
		if (type == "stab")
		{
			AudioSource.PlayClipAtPoint((AudioClip)args["audioclip"], transform.position, args.Contains("volume") ? Convert.ToSingle(args["volume"]) : 1f);
			Terminar();
			return;
		}
		if (!isRunning)
		{
			isRunning = true;
			desde = Actual();
			hasta = Destino(desde);
			// Angles turn the short way round: from 0 to -10 (or 350) is ten degrees.
			if (type == "rotate") hasta = desde + new Vector3(Giro(desde.x, hasta.x), Giro(desde.y, hasta.y), Giro(desde.z, hasta.z));
		}
		transcurrido += Time.deltaTime;
		float k = time > 0 && transcurrido < time ? transcurrido / time : 1f;
		Poner(desde + (hasta - desde) * Ease(easeType, k));
		if (k < 1f) return;
		if (loopType == LoopType.pingPong)
		{
			Vector3 v = desde; desde = hasta; hasta = v;
			transcurrido = 0;
			return;
		}
		Terminar();
	}

	void Terminar()
	{
		Destroy(this);
		if (args.Contains("oncomplete"))
		{
			GameObject a = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			// The message always goes with null in this stub, while iTween passes the
			// "oncompleteparams" value when one is given.
			a.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
		}
	}

	static float Giro(float a, float b) { return ((b - a) % 360f + 540f) % 360f - 180f; }

	// Share of the way at t (0..1); the Back ones overshoot.
	static float Ease(EaseType e, float t)
	{
		const float s = 1.70158f;
		switch (e)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return -t * (t - 2);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -2 * t * t + 4 * t - 1;
			case EaseType.easeInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
			case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
			case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
			case EaseType.easeOutBounce: return Rebote(t);
			default: return t < 0.5f ? (1 - Rebote(1 - 2 * t)) * 0.5f : Rebote(2 * t - 1) * 0.5f + 0.5f;
		}
	}

	static float Rebote(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
