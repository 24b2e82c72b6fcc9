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

        public bool isDone { get { return done; } }

        public float progress { get { return done ? 1f : progressValue; } }

        public bool allowSceneActivation { get; set; } = true;
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;

        public Object asset { get { return loaded; } }
    }
}
