/*
 * Serializable enum of lettered haplogroups, with an Unknown entry last.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum HaplogroupY
    {
        /// <summary>
        /// A, not Unknown, is the zero default; Unknown is 20.
        /// </summary>
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        Unknown
    }
}
