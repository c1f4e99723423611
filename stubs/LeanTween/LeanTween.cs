// Stand-in for LeanTween: real timed move, moveLocal(X/Y), scale and rotate, advanced each frame by a hidden runner; ease is linear. Not the real library.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	notUsed,
	linear,
	easeInOutBack
}

public class LTDescr
{
	internal GameObject target;
	internal float delay;
	internal float time;
	internal float passed;
	internal bool started;
	internal Func<Vector3> read;
	internal Action<Vector3> write;
	internal Vector3 from;
	internal Vector3 to;
	internal Action onComplete;
	internal Action<object> onCompleteObject;

	public int id { get; internal set; }

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnComplete(Action<object> onComplete)
	{
		onCompleteObject = onComplete;
		return this;
	}

	/// <summary>
	/// The ease type is ignored, so every tween in this stub runs linearly, unlike LeanTween, which
	/// shapes the motion by the chosen curve.
	/// </summary>
	public LTDescr setEase(LeanTweenType easeType)
	{
		return this;
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}
}

public static class LeanTween
{
	private static readonly List<LTDescr> tweens = new List<LTDescr>();
	private static int lastId;
	private static LeanTweenRunner runner;

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, to, time, () => t.position, v => t.position = v);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, to, time, () => t.localPosition, v => t.localPosition = v);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, new Vector3(to, 0f, 0f), time, () => new Vector3(t.localPosition.x, 0f, 0f), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, new Vector3(0f, to, 0f), time, () => new Vector3(0f, t.localPosition.y, 0f), v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, to, time, () => t.localScale, v => t.localScale = v);
	}

	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, to, time, () => t.eulerAngles, v => t.eulerAngles = v);
	}

	public static bool isTweening(int uniqueId)
	{
		return tweens.Exists(d => d.id == uniqueId);
	}

	public static void cancel(int uniqueId)
	{
		tweens.RemoveAll(d => d.id == uniqueId);
	}

	/// <summary>
	/// Does nothing in this stub, unlike LeanTween, which resumes every paused tween.
	/// </summary>
	public static void resumeAll()
	{
	}

	private static LTDescr Add(GameObject gameObject, Vector3 to, float time, Func<Vector3> read, Action<Vector3> write)
	{
		if (runner == null)
		{
			GameObject host = new GameObject("~LeanTween");
			UnityEngine.Object.DontDestroyOnLoad(host);
			runner = host.AddComponent<LeanTweenRunner>();
		}
		LTDescr d = new LTDescr { id = ++lastId, target = gameObject, to = to, time = time, read = read, write = write };
		tweens.Add(d);
		return d;
	}

	internal static void Update(float deltaTime)
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (!tweens.Contains(d))
			{
				continue;
			}
			if (d.target == null)
			{
				tweens.Remove(d);
				continue;
			}
			if (d.delay > 0f)
			{
				d.delay -= deltaTime;
				continue;
			}
			if (!d.started)
			{
				d.started = true;
				d.from = d.read();
			}
			d.passed += deltaTime;
			if (d.passed < d.time)
			{
				d.write(Vector3.Lerp(d.from, d.to, d.passed / d.time));
				continue;
			}
			d.write(d.to);
			tweens.Remove(d);
			if (d.onComplete != null)
			{
				d.onComplete();
			}
			if (d.onCompleteObject != null)
			{
				d.onCompleteObject(null);
			}
		}
	}
}

internal class LeanTweenRunner : MonoBehaviour
{
	void Update()
	{
		LeanTween.Update(Time.deltaTime);
	}
}
