// Stand-in for iTween (the tweening library): MoveTo, ScaleTo and ValueTo as linear tweens over the
// frames, honouring delay and time; onupdate is sent with the value each frame and oncomplete at the
// end, as messages to the object or to oncompletetarget.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear }

	internal static List<iTween> tweens = new List<iTween>();

	GameObject _target;
	Hashtable _args;
	string _kind;
	float _elapsed;
	bool _begun;
	Vector3 _from, _to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, args, "move"); }

	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, args, "scale"); }

	public static void ValueTo(GameObject target, Hashtable args) { Add(target, args, "value"); }

	public static void Stop(GameObject target) { tweens.RemoveAll(t => t._target == target); }

	// As iTween's conflict check: a new tween replaces the one of its kind running on the object.
	static void Add(GameObject target, Hashtable args, string kind)
	{
		tweens.RemoveAll(t => t._target == target && t._kind == kind);
		tweens.Add(new iTween { _target = target, _args = args, _kind = kind });
	}

	float Float(string key, float defaultValue) { return _args.ContainsKey(key) ? System.Convert.ToSingle(_args[key]) : defaultValue; }

	bool IsLocal { get { return _args.ContainsKey("islocal") && (bool)_args["islocal"]; } }

	Vector3 Current
	{
		get
		{
			if(_kind == "scale")
				return _target.transform.localScale;
			return IsLocal ? _target.transform.localPosition : _target.transform.position;
		}
		set
		{
			if(_kind == "scale")
				_target.transform.localScale = value;
			else if(IsLocal)
				_target.transform.localPosition = value;
			else
				_target.transform.position = value;
		}
	}

	void Begin()
	{
		_begun = true;
		if(_kind == "value")
		{
			_from = new Vector3(Float("from", 0), 0, 0);
			_to = new Vector3(Float("to", 0), 0, 0);
			return;
		}
		_from = _to = Current;
		object end = _args[_kind == "scale" ? "scale" : "position"];
		if(end != null)
			_to = (Vector3)end;
		_to.x = Float("x", _to.x);
		_to.y = Float("y", _to.y);
		_to.z = Float("z", _to.z);
	}

	// One frame of every tween whose object is active; a finished one sends oncomplete.
	internal static void Tick()
	{
		foreach(iTween t in tweens.ToArray())
		{
			if(!tweens.Contains(t))
				continue;
			if(t._target == null)
			{
				tweens.Remove(t);
				continue;
			}
			if(!t._target.activeInHierarchy)
				continue;
			t._elapsed += Time.deltaTime;
			float delay = t.Float("delay", 0), time = t.Float("time", 1);
			if(t._elapsed < delay)
				continue;
			if(!t._begun)
				t.Begin();
			float f = time <= 0 ? 1 : System.Math.Min(1, (t._elapsed - delay) / time);
			Vector3 v = t._from + (t._to - t._from) * f;
			if(t._kind == "value")
			{
				if(t._args.ContainsKey("onupdate"))
					Engine.Send(t._target, (string)t._args["onupdate"], v.x, false);
			}
			else
				t.Current = v;
			if(f >= 1 && tweens.Remove(t) && t._args.ContainsKey("oncomplete"))
			{
				GameObject completeTarget = t._args["oncompletetarget"] as GameObject ?? t._target;
				Engine.Send(completeTarget, (string)t._args["oncomplete"], Engine.NoArgument, false);
			}
		}
	}
}
