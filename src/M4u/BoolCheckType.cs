/*
 * Lists check kinds: plain bool, equality and ordering comparisons, emptiness, string and enum.
 */
using System;

namespace M4u
{
    public enum BoolCheckType
    {
        Bool,
        Equal,
        Greater,
        GreaterEqual,
        Less,
        LessEqual,
        Empty,
        String,
        Enum
    }
}
