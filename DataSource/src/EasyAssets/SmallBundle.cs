/*
 * Declares an empty Unity component with no fields or behavior.
 */
using UnityEngine;

namespace EasyAssets
{
    public class SmallBundle : MonoBehaviour
    {
        public SmallBundle()
        { }

    }
}
