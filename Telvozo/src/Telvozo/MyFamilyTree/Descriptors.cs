/*
 * Supplies the source-event codes and the gender codes as lists of EnumPair, each pairing a raw
 * code with its localized text from LocalizationManager.GetStringWithFallBack. The constructor
 * fills two private collections once, and each property read maps them again, so every read builds
 * a new list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public sealed class Descriptors
    {
        private readonly Collection<String> sourceEventDescriptors;
        private readonly Collection<String> gender;

        public IList<EnumPair> SourceEventDescriptors => MapDescriptors(sourceEventDescriptors);

        public IList<EnumPair> Gender => MapDescriptors(gender);

        /// <summary>
        /// Each code becomes one EnumPair whose Description keeps the raw code. A caller that edits
        /// the returned list leaves the stored codes unchanged.
        /// </summary>
        private static IList<EnumPair> MapDescriptors(IEnumerable<String> values) => values.Select(
            delegate (String x)
            {
                EnumPair y = default;
                y.Description = x;
                y.LocalizedDescription = LocalizationManager.GetStringWithFallBack(x);
                return y;
            }).ToList();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Descriptors()
        {
            // The order here is the order SourceEventDescriptors returns.
            sourceEventDescriptors = new(new[] { "BIRTH", "ALTBIRTH", "BAPTISM", "ALTBAPTISM", "ENGAGE", "EVENT", "CHRISTEN", "DEATH", "ALTDEATH", "DEATHEVENT", "BURIAL", "ALTBURIAL", "CREMATION", "CENSUS", "COMBURIAL", "GATHERING", "HOMECOMING", "MEMORIAL", "HEARSE", "REUNION", "VISITATION", "WAKE", "SERVICE", "ADOPT", "AKA", "APPOINTMENT", "ARREST", "ARRIVAL", "EMIGRATION", "ENTRY", "HANDFASTING", "SIGNIFICANT", "IMMIGRATION", "CONF", "DEPARTURE", "MARRIAGE", "ANULMENT", "DIVORCE", "AUCTION", "FAIR", "GRADUATION", "EXHIBITION", "DEDICATION", "DISPUTE", "MEDICAL", "MILITARY", "MISSION", "MOVING", "NATURALIZATION", "WILL" });
            // Only "M" and "F", narrower than the Gender enum.
            gender = new(new[] { "M", "F" });
        }
    }
}
