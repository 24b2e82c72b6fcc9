// Engine stand-in: what a coroutine may yield (Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation; WWW too).
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
        internal volatile bool done;
        internal float progressValue;

        // An operation held by allowSceneActivation = false stops at 0.9 and is not done.
        public bool isDone { get { return done && allowSceneActivation; } }

        public float progress { get { return isDone ? 1f : done ? 0.9f : progressValue; } }

        public bool allowSceneActivation { get; set; } = true;
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;

        public Object asset { get { return loaded; } }
    }
}
