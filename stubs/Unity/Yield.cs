// Stand-in for the Unity engine (UnityEngine): yield instructions and coroutines; EngineHost resumes them on the frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Kind
		{
			Frame,
			Fixed,
			EndOfFrame,
			Seconds,
			Realtime,
			Custom,
			Other,
			Operation
		}

		internal MonoBehaviour Owner;

		internal IEnumerator Routine;

		internal string MethodName;

		internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();

		internal object Waiting;

		internal Kind WaitKind;

		internal float Until;

		internal int YieldFrame;

		internal bool Done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current => null;

		public bool MoveNext() => keepWaiting;

		public virtual void Reset()
		{
		}
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		public float waitTime;

		float until = -1f;

		public WaitForSecondsRealtime(float time)
		{
			waitTime = time;
		}

		public override bool keepWaiting
		{
			get
			{
				if (until < 0f)
				{
					until = Time.realtimeSinceStartup + waitTime;
				}
				return Time.realtimeSinceStartup < until;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly System.Func<bool> predicate;

		public WaitUntil(System.Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting => !predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly System.Func<bool> predicate;

		public WaitWhile(System.Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting => predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }

		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;

		/// <summary>
		/// A handler added after Complete is never called in this stub; Unity calls one added to a
		/// finished operation straight away.
		/// </summary>
		public event System.Action<AsyncOperation> completed;

		internal void Complete()
		{
			progress = 1f;
			isDone = true;
			completed?.Invoke(this);
		}
	}
}
