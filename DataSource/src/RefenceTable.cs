/*
 * Serialized list of object references with a loadBySelection flag; Start does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class RefenceTable : MonoBehaviour
{
    public bool loadBySelection;
    public List<Object> table = new List<Object>();

    private void Start()
    {
    }
}
