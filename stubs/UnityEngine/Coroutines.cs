/*
 * Stand-in for the game engine's (Unity's) coroutines: StartCoroutine runs a routine to its first
 * yield at once; it then resumes once a frame after the updates: after null or WaitForEndOfFrame on
 * the next frame, after WaitForSeconds once that much scaled time has passed, after a yielded
 * Coroutine as soon as it has ended; a yielded IEnumerator runs nested. A routine ends with its object.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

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
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        int resumeFrame;
        float resumeTime;
        Coroutine awaited;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get { return awaited != null ? awaited.done : Time.frameCount >= resumeFrame && Time.time >= resumeTime; }
        }

        internal void Step()
        {
            awaited = null;
            while (!done)
            {
                if (owner == null)
                {
                    done = true;
                    return;
                }
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    done |= stack.Count == 0;
                    continue;
                }
                resumeTime = 0f;
                switch (top.Current)
                {
                    case IEnumerator nested:
                        stack.Push(nested);
                        continue;
                    case Coroutine other:
                        awaited = other;
                        break;
                    case WaitForSeconds wait:
                        resumeTime = Time.time + wait.seconds;
                        break;
                }
                resumeFrame = Time.frameCount + 1;
                return;
            }
        }
    }
}
