/*
 * Serializable status of a parent–child link; Blank is 0, so it is the default.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum ParentChildStatus
    {
        Blank,
        Challenged,
        Disproven,
        Proven
    }
}
