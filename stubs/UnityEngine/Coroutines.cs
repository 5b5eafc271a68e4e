// Stand-in for the Unity engine (UnityEngine.Coroutine, WaitForSeconds): the state of a running coroutine
// and the yield instructions; the engine steps them once per frame after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingOn;
		float resumeAt;
		internal bool finished;
		internal int lastStepFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Stop()
		{
			finished = true;
			stack.Clear();
			waitingOn = null;
		}

		internal bool Ready
		{
			get
			{
				object w = waitingOn;
				if (w == null)
				{
					return true;
				}
				if (w is WaitForSeconds)
				{
					return Time.time >= resumeAt;
				}
				Coroutine c = w as Coroutine;
				if (c != null)
				{
					return c.finished;
				}
				AsyncOperation op = w as AsyncOperation;
				if (op != null)
				{
					return op.isDone;
				}
				WWW www = w as WWW;
				if (www != null)
				{
					return www.isDone;
				}
				// Any type not listed here is ready at once and resumes at the next frame's step.
				// Unity resumes a WaitForEndOfFrame at the end of the same frame.
				return true;
			}
		}

		/// <summary>Runs until the next yield (nested enumerators run as sub-coroutines inline).</summary>
		internal void Step()
		{
			lastStepFrame = Time.frameCount;
			waitingOn = null;
			while (!finished && stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogExceptionInternal(e);
					Stop();
					return;
				}
				if (finished)
				{
					return;
				}
				if (!moved)
				{
					stack.Pop();
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					stack.Push(nested);
					continue;
				}
				waitingOn = y;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null)
				{
					resumeAt = Time.time + wait.seconds;
				}
				return;
			}
			finished = true;
		}
	}
}
