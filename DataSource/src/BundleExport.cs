/*
 * A component whose Start only constructs a WWW from an empty string.
 */
using UnityEngine;

public class BundleExport : MonoBehaviour
{
    void Start()
    {
        WWW www = new WWW(string.Empty);
    }
}
