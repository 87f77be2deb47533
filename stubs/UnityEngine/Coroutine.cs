// Stand-in for the Unity engine: coroutines and what they wait for (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool finished;
		object waitingFor;
		float resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Ready(bool endOfFrame)
		{
			if (waitingFor is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			switch (waitingFor)
			{
				case WaitForSeconds w: return Time.time >= resumeAt;
				case Coroutine c: return c.finished;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		internal void Advance()
		{
			waitingFor = null;
			while (!finished)
			{
				if (owner.destroyed || !owner.gameObject || !owner.gameObject.activeInHierarchy) { finished = true; return; }
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); finished = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) finished = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) { stack.Push(nested); continue; }
				waitingFor = current;
				if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// In this stub, progress is only ever 0 or 1. In Unity it rises as the operation proceeds.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		internal virtual void Complete() { isDone = true; }
	}
}
