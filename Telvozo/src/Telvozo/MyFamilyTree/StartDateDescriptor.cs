/*
 * Serializable enum for how a start date is described: From or Between.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum StartDateDescriptor
    {
        From,
        Between
    }
}
