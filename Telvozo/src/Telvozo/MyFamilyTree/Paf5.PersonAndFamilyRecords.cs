/*
 * Holds the state for five record types nested in Paf5: individuals, marriages, notes, names and
 * child-to-family links. Each type is a plain field container. Its getter and setter method pairs
 * or properties store and return values with no checks, so any int, string or null is accepted as
 * given. Int fields such as Husband, Wife, Person and Child hold bare numbers, and no member here
 * turns them into objects. Every constructor first runs a static hook that calls apsb, then gives
 * its date fields non-null starting values, and finally passes itself to an empty static method.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    partial class Paf5
    {
        

        #region Classes
        partial class IndividualRecord
        {
            /// <summary>
            /// The getters and setters below are ordinary methods rather than properties. Each
            /// setter overwrites its field with no range check, so a 0 or negative value is stored
            /// unchanged.
            /// </summary>
            public int mfq()
            {
                return otherPlaceId;
            }
            public void mfr(int value)
            {
                otherPlaceId = value;
            }
            public int mfs()
            {
                return parentFamilyId;
            }
            public void mft(int value)
            {
                parentFamilyId = value;
            }
            public int mfu()
            {
                return spouseFamilyId;
            }
            public void mfv(int value)
            {
                spouseFamilyId = value;
            }
            /// <summary>
            /// notes is a string reference, so mfx stores null as readily as text, and mfw returns
            /// whatever was last stored.
            /// </summary>
            public string mfw()
            {
                return notes;
            }
            public void mfx(string value)
            {
                notes = value;
            }
            /// <summary>
            /// Note reads and writes the sex field, so a caller using Note and a caller using sex
            /// see the same value.
            /// </summary>
            public int Note
            {
                get
                {
                    return sex;
                }
                set
                {
                    sex = value;
                }
            }
            /// <summary>
            /// Citation is backed by recordNumber, so setting Citation changes the value that
            /// recordNumber holds.
            /// </summary>
            public int Citation
            {
                get
                {
                    return recordNumber;
                }
                set
                {
                    recordNumber = value;
                }
            }
            public int mgc()
            {
                return multimediaId;
            }
            public void mgd(int value)
            {
                multimediaId = value;
            }
            /// <summary>
            /// Multimedia is backed by sourceId, while the multimediaId field is read and written
            /// through mgc and mgd.
            /// </summary>
            public int Multimedia
            {
                get
                {
                    return sourceId;
                }
                set
                {
                    sourceId = value;
                }
            }
            /// <summary>
            /// lastChanged holds the fixed start value from the constructor until mgh replaces it.
            /// </summary>
            public DateTime mgg()
            {
                return lastChanged;
            }
            public void mgh(DateTime value)
            {
                lastChanged = value;
            }
            /// <summary>
            /// The order is fixed: mgk runs before any field is assigned. Then the six DateRecord
            /// properties get fresh instances, so reading them right after construction returns an
            /// object rather than null. Next lastChanged is seeded with a fixed starting DateTime,
            /// and last mgl receives the finished object.
            /// </summary>
            public IndividualRecord()
            {
                mgk();
                BirthDate = new DateRecord();
                ChristeningDate = new DateRecord();
                DeathDate = new DateRecord();
                BurialDate = new DateRecord();
                BaptismDate = new DateRecord();
                OtherDate = new DateRecord();
                lastChanged = new DateTime(1970, 1, 1);
                mgl(this);
            }

            /// <summary>
            /// The body is empty, so passing the new instance here has no effect on it. The
            /// constructor still calls it as its final step.
            /// </summary>
            internal static void mgl(object instance)
            {
            }
            /// <summary>
            /// Always returns true and reads no state.
            /// </summary>
            internal static bool mgi()
            {
                return true;
            }
            /// <summary>
            /// Always returns false and reads no state.
            /// </summary>
            internal static bool mgj()
            {
                return false;
            }
            /// <summary>
            /// Calls apsb on VGBw0HDkD6ecRxNgrT with no arguments. Because this method is called
            /// from the constructor, the call repeats for every IndividualRecord created rather
            /// than once per type.
            /// </summary>
            internal static void mgk()
            {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }
        partial class MarriageRecord
        {
            /// <summary>
            /// mgm is the DateTime read by mha and written by mhb. The constructor seeds it with
            /// the same fixed starting value used for lastChanged in IndividualRecord.
            /// </summary>
            DateTime mgm;
            int mgn;
            int mgo;
            int mgp;
            string mgq;
            /// <summary>
            /// mgr and mgv are the two DateRecord fields. The constructor replaces their null
            /// defaults with new instances, and mhl and mht can later swap in any instance,
            /// including null.
            /// </summary>
            DateRecord mgr;
            string mgs;
            int mgt;
            string mgu;
            DateRecord mgv;
            int mgw;
            int mgx;
            int mgy;
            string mgz;
            public DateTime mha()
            {
                return mgm;
            }
            public void mhb(DateTime value)
            {
                mgm = value;
            }
            /// <summary>
            /// Husband and Wife store plain ints with no check. A side that is never set stays at
            /// 0, the int default.
            /// </summary>
            public int Husband
            {
                get
                {
                    return mgn;
                }
                set
                {
                    mgn = value;
                }
            }
            public int Wife
            {
                get
                {
                    return mgo;
                }
                set
                {
                    mgo = value;
                }
            }
            public int mhg()
            {
                return mgp;
            }
            public void mhh(int value)
            {
                mgp = value;
            }
            public string mhi()
            {
                return mgq;
            }
            public void mhj(string value)
            {
                mgq = value;
            }
            public DateRecord mhk()
            {
                return mgr;
            }
            public void mhl(DateRecord value)
            {
                mgr = value;
            }
            public string mhm()
            {
                return mgs;
            }
            public void mhn(string value)
            {
                mgs = value;
            }
            public int mho()
            {
                return mgt;
            }
            public void mhp(int value)
            {
                mgt = value;
            }
            public string mhq()
            {
                return mgu;
            }
            public void mhr(string value)
            {
                mgu = value;
            }
            public DateRecord mhs()
            {
                return mgv;
            }
            public void mht(DateRecord value)
            {
                mgv = value;
            }
            public int mhu()
            {
                return mgw;
            }
            public void mhv(int value)
            {
                mgw = value;
            }
            /// <summary>
            /// Note and Citation are backed by the int fields mgx and mgy. They are separate from
            /// the string field mgz, which is reached through mia and mib.
            /// </summary>
            public int Note
            {
                get
                {
                    return mgx;
                }
                set
                {
                    mgx = value;
                }
            }
            public int Citation
            {
                get
                {
                    return mgy;
                }
                set
                {
                    mgy = value;
                }
            }
            public string mia()
            {
                return mgz;
            }
            public void mib(string value)
            {
                mgz = value;
            }
            /// <summary>
            /// This follows the same order as IndividualRecord: first the static hook mie, then mgm
            /// and both DateRecord fields get starting values, then mif. The string fields mgq,
            /// mgs, mgu and mgz stay null until set.
            /// </summary>
            public MarriageRecord()
            {
                mie();
                mgm = new DateTime(1970, 1, 1);
                mgr = new DateRecord();
                mgv = new DateRecord();
                mif(this);
            }

            internal static void mif(object instance)
            {
            }
            internal static bool mic()
            {
                return true;
            }
            internal static bool mid()
            {
                return false;
            }
            /// <summary>
            /// Runs the same static apsb call as the other record types, repeated on every
            /// construction.
            /// </summary>
            internal static void mie()
            {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }
        partial class NoteRecord
        {
            /// <summary>
            /// All five fields keep their defaults after construction: 0 for mig, mih and mii, and
            /// null for mij and mik.
            /// </summary>
            int mig;
            int mih;
            int mii;
            string mij;
            string mik;
            public int mil()
            {
                return mig;
            }
            public void mim(int value)
            {
                mig = value;
            }
            public int min()
            {
                return mih;
            }
            public void mio(int value)
            {
                mih = value;
            }
            /// <summary>
            /// Link and LinkType are independent fields, so setting one never changes the other.
            /// </summary>
            public int Link
            {
                get
                {
                    return mii;
                }
                set
                {
                    mii = value;
                }
            }
            public string mir()
            {
                return mij;
            }
            public void mis(string value)
            {
                mij = value;
            }
            public string LinkType
            {
                get
                {
                    return mik;
                }
                set
                {
                    mik = value;
                }
            }
            /// <summary>
            /// NoteRecord has no date field, so the constructor only runs the static hook and then
            /// miy.
            /// </summary>
            public NoteRecord()
            {
                mix();
                miy(this);
            }

            internal static void miy(object instance)
            {
            }
            internal static bool miv()
            {
                return true;
            }
            internal static bool miw()
            {
                return false;
            }
            /// <summary>
            /// Runs the shared apsb call before NoteRecord assigns anything.
            /// </summary>
            internal static void mix()
            {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }
        partial class NameRecord
        {
            /// <summary>
            /// Type, Person and Name map one to one onto miz, mja and mjb. Name stays null until it
            /// is assigned.
            /// </summary>
            int miz;
            int mja;
            string mjb;
            public int Type
            {
                get
                {
                    return miz;
                }
                set
                {
                    miz = value;
                }
            }
            public int Person
            {
                get
                {
                    return mja;
                }
                set
                {
                    mja = value;
                }
            }
            public string Name
            {
                get
                {
                    return mjb;
                }
                set
                {
                    mjb = value;
                }
            }
            /// <summary>
            /// Leaves all three fields at their defaults, 0, 0 and null, after the hook and mjl
            /// run.
            /// </summary>
            public NameRecord()
            {
                mjk();
                mjl(this);
            }

            internal static void mjl(object instance)
            {
            }
            internal static bool mji()
            {
                return true;
            }
            internal static bool mjj()
            {
                return false;
            }
            /// <summary>
            /// Runs the shared apsb call on every NameRecord construction.
            /// </summary>
            internal static void mjk()
            {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }
        partial class ChildFamilyLink
        {
            /// <summary>
            /// mjp is the only field the constructor fills. mjo and mjq start as null, mjm, mjn and
            /// mjr start at 0, and mjs starts false.
            /// </summary>
            int mjm;
            int mjn;
            string mjo;
            DateRecord mjp;
            string mjq;
            int mjr;
            bool mjs;
            public int mjt()
            {
                return mjm;
            }
            public void mju(int value)
            {
                mjm = value;
            }
            public int Child
            {
                get
                {
                    return mjn;
                }
                set
                {
                    mjn = value;
                }
            }
            public string Status
            {
                get
                {
                    return mjo;
                }
                set
                {
                    mjo = value;
                }
            }
            public DateRecord mjz()
            {
                return mjp;
            }
            public void mka(DateRecord value)
            {
                mjp = value;
            }
            public string mkb()
            {
                return mjq;
            }
            public void mkc(string value)
            {
                mjq = value;
            }
            public int mkd()
            {
                return mjr;
            }
            public void mke(int value)
            {
                mjr = value;
            }
            /// <summary>
            /// mkf and mkg read and write the bool mjs, which is false until mkg sets it.
            /// </summary>
            public bool mkf()
            {
                return mjs;
            }
            public void mkg(bool value)
            {
                mjs = value;
            }
            /// <summary>
            /// mjp gets a new DateRecord after mkj, so mjz returns an object on a fresh link. mka
            /// assigns without checks and can still replace it with null.
            /// </summary>
            public ChildFamilyLink()
            {
                mkj();
                mjp = new DateRecord();
                mkk(this);
            }

            internal static void mkk(object instance)
            {
            }
            internal static bool mkh()
            {
                return true;
            }
            internal static bool mki()
            {
                return false;
            }
            /// <summary>
            /// Runs the shared apsb call as the first step of every ChildFamilyLink construction.
            /// </summary>
            internal static void mkj()
            {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }
        #endregion
    }
}
