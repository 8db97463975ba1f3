/*
 * [Flags] axis mask: distinct bits combine, so X | Z is 10.
 */
using System;

namespace Holoville.HOTween
{
    [Flags]
    public enum Axis
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8,
        W = 16
    }
}
