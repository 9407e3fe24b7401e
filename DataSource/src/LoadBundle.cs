/*
 * Declares an empty component with no fields or behavior.
 */
using DataSource;
using UnityEngine;


public class LoadBundle : MonoBehaviour {

}
