// Engine stand-in: Animator and its controllers; they keep the state, speed and clips they are given and animate nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    // Clips by the name of the clip they replace.
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get { return _clips.TryGetValue(name, out AnimationClip c) ? c : null; }
            set { _clips[name] = value; }
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        AnimatorStateInfo _state;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return _state;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            _state = new AnimatorStateInfo { normalizedTime = normalizedTime };
        }

        /// <summary>
        /// Empty here, so nothing advances and normalizedTime stays at the value given to Play;
        /// Unity's Animator.Update steps the animator by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    public partial class AudioClip
    {
        public delegate void PCMReaderCallback(float[] data);

        public delegate void PCMSetPositionCallback(int position);
    }
}
