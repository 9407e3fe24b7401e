/*
 * Adds a configurable comparison operator to checks; subclasses call Compute with a live value as
 * value1 and a configured threshold as value2.
 */
using UnityEngine;

public abstract class CheckComputeBase : CheckBase
{
    public Operate op = Operate.Equal;

    public enum Operate
    {
        /// <summary>
        /// Not means not-equal, not logical negation.
        /// </summary>
        Not,
        Equal,
        Less,
        Greater,
        LessEqual,
        GreaterEqual,
    }

    protected static bool Compute(Operate op, float value1, float value2)
    {
        switch(op)
        {
            case Operate.Not: return value1 != value2;
            // Float values are compared exactly, with no tolerance.
            case Operate.Equal: return value1 == value2;
            case Operate.Less: return value1 < value2;
            case Operate.LessEqual: return value1 <= value2;
            case Operate.Greater: return value1 > value2;
            case Operate.GreaterEqual: return value1 >= value2;
        }
        // Reached only for an Operate value outside the declared members, which yields false.
        return false;
    }

    /// <summary>
    /// Integer overload with the same operator meanings, picked when both arguments are int.
    /// </summary>
    protected static bool Compute(Operate op, int value1, int value2)
    {
        switch (op)
        {
            case Operate.Not: return value1 != value2;
            case Operate.Equal: return value1 == value2;
            case Operate.Less: return value1 < value2;
            case Operate.LessEqual: return value1 <= value2;
            case Operate.Greater: return value1 > value2;
            case Operate.GreaterEqual: return value1 >= value2;
        }
        return false;
    }
}
