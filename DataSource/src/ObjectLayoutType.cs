/*
 * Object layout categories with implicit values: Block 0, Buildings 1, Money 2.
 */
using UnityEngine;

    public enum ObjectLayoutType
    {
        Block,
        Buildings,
        Money,
    }
