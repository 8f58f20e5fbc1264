/*
 * Counts how people's biological attributes are spread across categories and exposes each count
 * set as a list of NameCount entries. UpdateStatistics fills six static fields in parallel from
 * Data.Instance.People. UpdateMe then raises a property-changed notification for each of the six
 * properties, so anything bound to them re-reads the values. Because the fields are static, every
 * GeneticStatistics object shares the same results. Callers must call UpdateStatistics before
 * UpdateMe for listeners to see fresh counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTreeLocalization.Properties;
using System.Threading.Tasks;

#nullable disable

namespace Telvozo.MyFamilyTree;

public class GeneticStatistics : PropertyChangedBase {

    #region Singleton implementation
    private static GeneticStatistics instance;

    /// <summary>
    /// Creates the shared object on first read. Creating it runs the constructor, which calls
    /// UpdateMe.
    /// </summary>
    public static GeneticStatistics Instance {
        get { return instance ?? (instance = new GeneticStatistics()); }
    }

    /// <summary>
    /// The constructor computes nothing itself. It only announces the current static values, which
    /// are null until UpdateStatistics has run.
    /// </summary>
    public GeneticStatistics() {
        UpdateMe();
    }
    #endregion

#region Distributions

    #region EyeColorDistribution
    /// <summary>
    /// This field and the five below stay null until UpdateStatistics assigns them. They are read
    /// through instance getters.
    /// </summary>
    private static IEnumerable<NameCount> eyeColorDistribution;

    public IEnumerable<NameCount> EyeColorDistribution {
        get { return eyeColorDistribution; }
    }
    #endregion

    #region HairColorDistribution
    private static IEnumerable<NameCount> hairColorDistribution;

    public IEnumerable<NameCount> HairColorDistribution {
        get { return hairColorDistribution; }
    }
    #endregion

    #region BloodGroupDistribution
    private static IEnumerable<NameCount> bloodGroupDistribution;

    public IEnumerable<NameCount> BloodGroupDistribution {
        get { return bloodGroupDistribution; }
    }
    #endregion

    #region GenderDistribution
    private static IEnumerable<NameCount> genderDistribution;

    public IEnumerable<NameCount> GenderDistribution {
        get { return genderDistribution; }
    }
    #endregion

    #region HaplogroupDistribution
    private static IEnumerable<NameCount> haplogroupYDistribution;

    public IEnumerable<NameCount> HaplogroupYDistribution {
        get { return haplogroupYDistribution; }
    }

    private static IEnumerable<NameCount> haplogroupMDistribution;

    public IEnumerable<NameCount> HaplogroupMDistribution {
        get { return haplogroupMDistribution; }
    }
    #endregion

    /// <summary>
    /// Raises notifications and nothing else. Call it after UpdateStatistics so listeners fetch the
    /// new sequences.
    /// </summary>
    internal void UpdateMe() {
        OnPropertyChanged("GenderDistribution");
        OnPropertyChanged("EyeColorDistribution");
        OnPropertyChanged("HairColorDistribution");
        OnPropertyChanged("HaplogroupYDistribution");
        OnPropertyChanged("HaplogroupMDistribution");
        OnPropertyChanged("BloodGroupDistribution");
    }

    /// <summary>
    /// Parallel.Invoke returns only after all six actions finish. The actions can run at once
    /// because each writes its own field.
    /// </summary>
    internal static void UpdateStatistics() {
        Parallel.Invoke(
            new Action[]{
                () => {
                    // calculate gender distribution
                    var list = (from p in Data.Instance.People select p).ToLookup(p => p.Biology.Gender);

                    // Every enum value gets an entry, in enum order. A lookup returns an empty
                    // group for a missing key, so unused values count 0. The lookup is built now,
                    // but Select is deferred, so localized names are produced on each enumeration.
                    genderDistribution = Enum.GetValues(typeof(Gender)).Cast<Gender>()
                        .OrderBy(m => m)
                        .Select(m => new NameCount {
                            Name = m.LocalizedValue(),
                            Count = list[m].Count()
                        });
                },

                () => {
                    // Only the left eye colour is counted.
                    var list = (from p in Data.Instance.People select p).ToLookup(p => p.Biology.LeftEyeColor);

                    eyeColorDistribution = Enum.GetValues(typeof(EyeColor)).Cast<EyeColor>()
                        .OrderBy(m => m)
                        .Select(m => new NameCount {
                            Name = m.LocalizedValue(),
                            Count = list[m].Count()
                        });
                },
                
                () => {
                    var list = (from p in Data.Instance.People select p).ToLookup(p => p.Biology.HairColor);

                    hairColorDistribution = Enum.GetValues(typeof(HairColor)).Cast<HairColor>()
                        .OrderBy(m => m)
                        .Select(m => new NameCount {
                            Name = m.LocalizedValue(),
                            Count = list[m].Count()
                        });
                },
                
                () => {
                    var list = (from p in Data.Instance.People select p).ToLookup(p => p.Biology.BloodGroup);

                    bloodGroupDistribution = Enum.GetValues(typeof(BloodGroup)).Cast<BloodGroup>()
                        .OrderBy(m => m)
                        .Select(m => new NameCount {
                            Name = m.LocalizedValue(),
                            Count = list[m].Count()
                        });
                },

                () => {
                    // This query is fully deferred, so People is re-read each time the property is
                    // enumerated. It counts YDNA entries, not people, and lists only haplogroups
                    // that occur. For example, entries "R1b", " " and "R1b" give R1b 2 and Unknown
                    // 1.
                    haplogroupYDistribution =
                        from p in Data.Instance.People
                        from y in p.Biology.YDNA
                        select new {p,y} into a
                        group a.y by string.IsNullOrWhiteSpace(a.y.Haplogroup) ? Resources.Unknown : a.y.Haplogroup into g
                        select new NameCount {
                            Name = g.Key,
                            Count = g.Count()
                        };
                },

                () => {
                    // Works the same way over MtDNA entries. Null, empty or whitespace haplogroups
                    // are grouped under Resources.Unknown.
                    haplogroupMDistribution =
                        from p in Data.Instance.People
                        from mt in p.Biology.MtDNA
                        select new {p,mt} into a
                        group a.mt by string.IsNullOrWhiteSpace(a.mt.Haplogroup) ? 
                            Resources.Unknown : a.mt.Haplogroup into g
                        select new NameCount {
                            Name = g.Key,
                            Count = g.Count()
                        };
                }
            }
        );
    }
#endregion
}
