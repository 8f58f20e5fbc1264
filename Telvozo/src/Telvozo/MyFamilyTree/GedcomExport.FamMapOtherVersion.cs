/*
 * Builds one Fam per person in GedcomImport.gPeopleById, keyed by Id, placing each person in Fam's
 * second or third argument by gender and aemb.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree {
    internal partial class GedcomExport : IDisposable {
        private partial class FamMap : Dictionary<string, Fam> {
            public FamMap() {
                Clear();
                // For non-female people, an aemb value of 2 uses the third argument and any other
                // value uses the second.
                foreach (var bioparents in GedcomImport.gPeopleById.Values.Where(p => !(p.Biology.Gender == Gender.Female)))
                    try {
                        Add(bioparents.Id, new Fam(bioparents.Id, aemb[bioparents.Biology.Gender] == 2 ? null : bioparents, aemb[bioparents.Biology.Gender] == 2 ? bioparents : null));
                    }
                    catch (ArgumentException) { }
                // Women come second, so a duplicate Id keeps the earlier entry, since Add's
                // ArgumentException is swallowed.
                foreach (var woman in GedcomImport.gPeopleById.Values.Where(p  => p.Biology.Gender == Gender.Female))
                    try {
                        Add(woman.Id, new Fam(woman.Id, null, woman));
                    }
                    catch (ArgumentException) { }
            }

            /// <summary>
            /// Same aemb lookup the constructor uses.
            /// </summary>
            private int keysize(Person p) {
                return aemb[p.Biology.Gender];
            }

            private int partnerKeysize(Person p) {
                return aemb[p.Biology.Gender];
            }
        }
    }
}
