/*
 * Serializable enum of lettered haplogroups, with an Unknown entry last.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum HaplogroupM
    {
        /// <summary>
        /// A, not Unknown, is 0 and so the default; Unknown is 32, and inserting a group before it
        /// shifts its value.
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
        L0,
        L1,
        L2,
        L3,
        L4,
        L5,
        L6,
        L7,
        M,
        N,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
        Unknown
    }
}
