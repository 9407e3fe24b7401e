/*
 * Spawns count randomly chosen prefabs from objects, spread evenly over totalLengthSecond of game
 * time, at most one per Update. Counter decides when a spawn is due, Generator instantiates a
 * random entry, and Transposal parents the copy under this object and jitters its rotation, scale
 * and position. The counter is built on the first Update, so timing starts then and count and
 * totalLengthSecond are read only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class MM_PrefabGenerator : MonoBehaviour
{
    public static class Generator
    {
        public static GameObject RandomCreateInstance(MM_PrefabGenerator self)
        {
            return RandomCreateInstancePure(self);
        }
        static GameObject RandomCreateInstancePure(MM_PrefabGenerator self)
        {
            if( 0 < self.objects.Count )
            {
                // The int overload of Range excludes the upper bound, so rnd is a valid index; a
                // null entry skips the spawn but still uses up one count.
                int rnd = UnityEngine.Random.Range(0, self.objects.Count);
                if ( 0 <= rnd && rnd < self.objects.Count )
                {
                    GameObject model = self.objects[rnd];
                    if ( null != model )
                    {
                        return Instantiate(model) as GameObject;
                    }
                }
            }
            return null;
        }
    }

    public static class Transposal
    {
        public static void Transpose(MM_PrefabGenerator self, GameObject newInstance)
        {
            if (null != newInstance)
            {
                // Parenting comes first so the local values set next are relative to this object.
                BindParent(self, newInstance);
                SetTransform(self, newInstance.transform);
            }
        }
        static void SetTransform(MM_PrefabGenerator self, Transform target)
        {
            Vector3 rot = RandomVectorSymmetrical(self.randomRot);
            float scale = RandomFloatSymmetrical(self.randomScale);
            Vector3 offset = RandomVectorSymmetrical(self.randomOffset);

            // Scale and rotation jitter are added to the prefab's own values, but position is
            // replaced, so the copy lands within the offset range around this object's origin.
            target.localScale = target.localScale + new Vector3(scale, scale, scale);
            target.localEulerAngles = target.localEulerAngles + rot;
            target.localPosition = offset;
        }
        static void BindParent(MM_PrefabGenerator self, GameObject target)
        {
            if (null != target)
            {
                target.transform.parent = self.transform;
            }
        }
        /// <summary>
        /// Positive input draws from [0, value], negative from [value, 0], and zero returns zero.
        /// </summary>
        static float RandomFloat( float value )
        {
            if( 0 < value )
            {
                value = UnityEngine.Random.Range(0, value);
            }
            else if( 0 > value )
            {
                value = UnityEngine.Random.Range(value, 0);
            }
            return value;
        }
        static Vector3 RandomVector(Vector3 range)
        {
            return new Vector3(
                RandomFloat(range.x),
                RandomFloat(range.y),
                RandomFloat(range.z)
                );
        }
        static Vector3 RandomVectorSymmetrical(Vector3 range)
        {
            return new Vector3(
                RandomFloatSymmetrical(range.x),
                RandomFloatSymmetrical(range.y),
                RandomFloatSymmetrical(range.z)
                );
        }
        static float RandomFloatSymmetrical(float value)
        {
            // Doubling then shifting gives a range centred on zero: 0.5 draws from [0, 1] and
            // subtracts 0.5, giving [-0.5, 0.5].
            return RandomFloat(value * 2) - value;
        }
    }

    public class Counter
    {
        private float m_nextTime;
        private int m_count;
        private float m_interval = 1.0f;
        public Counter(float startInterval, float interval, int count)
        {
            m_nextTime = Time.time + startInterval;
            m_count = count;
            m_interval = interval;
        }
        public int Count { get { return m_count; } }

        /// <summary>
        /// Fires at most once per call. Adding the interval to m_nextTime rather than to now keeps
        /// the schedule, so after a stall several calls in a row can fire.
        /// </summary>
        public bool Check()
        {
            if (0 < m_count && m_nextTime < Time.time)
            {
                m_count--;
                m_nextTime += m_interval;
                return true;
            }
            return false;
        }
    }

    public List<GameObject> objects = new List<GameObject>();
    public int count = 1;
    public float totalLengthSecond = 1;
    public Vector3 randomRot = new Vector3(0, 0, 0);
    public Vector3 randomOffset = new Vector3(0, 0, 0);
    public float randomScale = 0;
    Counter m_counter;
    Counter counter
    {
        get
        {
            if (null == m_counter)
            {
                // count 5 and totalLengthSecond 2 give a 0.4 s interval, with the first spawn on
                // the first later frame.
                m_counter = new Counter(0,totalLengthSecond / count, count);
            }
            return m_counter;
        }
    }

    public void Update()
    {
        if( counter.Check() )
        {
            Transposal.Transpose(this, Generator.RandomCreateInstance(this));
        }
    }
}
