/*
 * Serializable enum for how an end date is described: To or And.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum EndDateDescriptor
    {
        To,
        And
    }
}
