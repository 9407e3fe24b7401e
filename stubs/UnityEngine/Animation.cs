// Stand-in for the Unity 4 animation API: Animation keeps the clip that plays and an
// AnimationState per clip name (made on first use); Animator keeps the parameters and layer
// weights it is given; AnimationCurve evaluates linear keys. Nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        private string m_Playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!m_States.TryGetValue(name, out state))
                {
                    state = new AnimationState(name);
                    m_States[name] = state;
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get { return m_Playing != null; }
        }

        // Plays the last clip played (the default clip is not known here).
        public bool Play()
        {
            return m_Playing != null;
        }

        public bool Play(string animation)
        {
            m_Playing = animation;
            this[animation].time = 0f;
            return true;
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            Play(animation);
            return this[animation];
        }
    }

    public sealed class AnimationState
    {
        internal AnimationState(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }

        public float weight { get; set; } = 1f;

        public int layer { get; set; }

        public float speed { get; set; } = 1f;

        public float time { get; set; }

        public float length { get; set; } = 1f;

        public void AddMixingTransform(Transform mix, bool recursive)
        {
        }

        public void RemoveMixingTransform(Transform mix)
        {
        }
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    // Keys joined by straight lines; before the first key / after the last one the end value holds.
    public sealed class AnimationCurve
    {
        private readonly List<Vector2> m_Keys = new List<Vector2>();

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            AnimationCurve curve = new AnimationCurve();
            curve.m_Keys.Add(new Vector2(timeStart, valueStart));
            curve.m_Keys.Add(new Vector2(timeEnd, valueEnd));
            return curve;
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0)
            {
                return 0f;
            }
            if (time <= m_Keys[0].x)
            {
                return m_Keys[0].y;
            }
            for (int i = 1; i < m_Keys.Count; i++)
            {
                Vector2 a = m_Keys[i - 1];
                Vector2 b = m_Keys[i];
                if (time <= b.x)
                {
                    return b.x == a.x ? b.y : a.y + (b.y - a.y) * (time - a.x) / (b.x - a.x);
                }
            }
            return m_Keys[m_Keys.Count - 1].y;
        }
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        private readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();

        public float speed { get; set; } = 1f;

        public int layerCount { get; set; } = 1;

        public void SetFloat(string name, float value)
        {
            m_Parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            m_Parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            m_Parameters[name] = true;
        }

        public float GetFloat(string name)
        {
            object value;
            return m_Parameters.TryGetValue(name, out value) && value is float ? (float)value : 0f;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            m_LayerWeights[layerIndex] = weight;
        }

        // There is no skeleton: the animator's own transform stands for every bone, so what is
        // mounted on a bone follows (and is destroyed with) the animated object.
        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
        {
            return transform;
        }
    }

    public enum HumanBodyBones
    {
        Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head,
        LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand,
        LeftToes, RightToes, LeftEye, RightEye, Jaw, LastBone
    }
}
