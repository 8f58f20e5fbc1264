/*
 * Serializable enum that lists how an age at an event is given.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum AgeAtEventType
    {
        /// <summary>
        /// Calculated is 0, so it is the default of an unset field.
        /// </summary>
        Calculated,
        Custom,
        Stillborn,
        Child,
        Infant
    }
}
