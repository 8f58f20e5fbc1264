/*
 * Decides when two CustomDate values count as the same date and gives them matching hash codes, so
 * the comparer can key hash-based collections. Both Equals and GetHashCode first get the
 * CalendarConverterBase for the date's CalendarType and then branch on DateDescriptor to choose
 * the fields that take part. Single-point descriptors use the start fields, Interpreted adds the
 * interpretation text, TextOnly uses only Text, and Span and Range use the start and end fields.
 * The converter's two flags decide whether the day and month leap markers count, and both methods
 * apply the same gating so that equal dates hash alike. The static helpers below each cast their
 * object argument to CustomDate or CalendarConverterBase and read one member.
 */
using System;
using MyFamilyTree.Messages;

namespace MyFamilyTree.Licensing
{
    partial class CustomDateEqualityComparer : Telvozo.MyFamilyTree.ObjectBaseComparer<Telvozo.MyFamilyTree.CustomDate>
    {
        /// <summary>
        /// Returns false at the first field that differs, so the order of checks changes only how
        /// soon a mismatch ends the scan, not the result; every field checked here is also folded
        /// into GetHashCode in the same branch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Equals(Telvozo.MyFamilyTree.CustomDate param, Telvozo.MyFamilyTree.CustomDate pred)
        {
            // Either argument being null gives false, including when both are null, so no null
            // date is ever equal to anything.
            if (param == null || pred == null)
            {
                return false;
            }
            // IsIdEqual and an identical DateDescriptor must both hold before any date field is
            // read, so a Span and a Range with identical fields still compare unequal.
            bool sameDescriptor = IsIdEqual(param, pred) && VerifySupportedPublisher(param) == VerifySupportedPublisher(pred);
            // The converter comes from param's calendar only; because each numeric branch compares
            // CalendarType last, dates on different calendars still end up unequal, so pred's
            // converter is never needed; the cast throws if the converter is not a
            // CalendarConverterBase.
            CalendarConverterBase res = (CalendarConverterBase)WriteSupportedPublisher(LoginSupportedPublisher(param));
            if (!sameDescriptor)
                return false;
            Telvozo.MyFamilyTree.DateDescriptor dvt = VerifySupportedPublisher(param);
            // Reading the descriptor from param alone is enough because the check above already
            // required pred to have the same one.
            switch (dvt)
            {
                // Point-like descriptors, including the open-ended ToOnly and FromOnly, compare
                // only the start fields plus NewYear and CalendarType.
                case Telvozo.MyFamilyTree.DateDescriptor.Exact:
                case Telvozo.MyFamilyTree.DateDescriptor.About:
                case Telvozo.MyFamilyTree.DateDescriptor.Before:
                case Telvozo.MyFamilyTree.DateDescriptor.After:
                case Telvozo.MyFamilyTree.DateDescriptor.Estimated:
                case Telvozo.MyFamilyTree.DateDescriptor.Calculated:
                case Telvozo.MyFamilyTree.DateDescriptor.ToOnly:
                case Telvozo.MyFamilyTree.DateDescriptor.FromOnly:
                    if (CheckSupportedPublisher(param) != CheckSupportedPublisher(pred)) return false;
                    if (!param.StartDay.Equals(pred.StartDay)) return false;
                    // Leap markers count only when the converter's flag allows it, for example
                    // with RateSupportedPublisher false two dates differing only in IsStartDayLeap
                    // are equal, and GetHashCode folds 0 into that slot for both.
                    if (RateSupportedPublisher(res) && InstantiateSupportedPublisher(param) != InstantiateSupportedPublisher(pred)) return false;
                    if (ForgotSupportedPublisher(param) != ForgotSupportedPublisher(pred)) return false;
                    if (CalculateSupportedPublisher(res) && InvokeSupportedPublisher(param) != InvokeSupportedPublisher(pred)) return false;
                    if (!param.StartYear.Equals(pred.StartYear)) return false;
                    // StartTime is a nullable value, so two dates with no start time compare equal
                    // here, while one with a time and one without do not.
                    if (!param.StartTime.Equals(pred.StartTime)) return false;
                    if (CountSupportedPublisher(param) != CountSupportedPublisher(pred)) return false;
                    // CalendarType is compared last, which also makes the converter taken from
                    // param valid for pred.
                    return LoginSupportedPublisher(param) == LoginSupportedPublisher(pred);
                // Same start-field checks as the point-like branch, with an extra text match
                // instead of returning at the calendar check.
                case Telvozo.MyFamilyTree.DateDescriptor.Interpreted:
                    if (CheckSupportedPublisher(param) != CheckSupportedPublisher(pred)) return false;
                    if (!param.StartDay.Equals(pred.StartDay)) return false;
                    if (RateSupportedPublisher(res) && InstantiateSupportedPublisher(param) != InstantiateSupportedPublisher(pred)) return false;
                    if (ForgotSupportedPublisher(param) != ForgotSupportedPublisher(pred)) return false;
                    if (CalculateSupportedPublisher(res) && InvokeSupportedPublisher(param) != InvokeSupportedPublisher(pred)) return false;
                    if (!param.StartYear.Equals(pred.StartYear)) return false;
                    if (!param.StartTime.Equals(pred.StartTime)) return false;
                    if (CountSupportedPublisher(param) != CountSupportedPublisher(pred)) return false;
                    if (LoginSupportedPublisher(param) != LoginSupportedPublisher(pred)) return false;
                    // Interpreted dates need every start field to match and also equal
                    // interpretation text; AreEqual with false is the same comparison used for
                    // TextOnly.
                    return TextExtensions.AreEqual(RegisterSupportedPublisher(param), RegisterSupportedPublisher(pred), false);
                // Only the free text counts for TextOnly, so era, day, month, year and
                // CalendarType are ignored and two TextOnly dates on different calendars with
                // equal text are equal.
                case Telvozo.MyFamilyTree.DateDescriptor.TextOnly:
                    return TextExtensions.AreEqual(RevertSupportedPublisher(param), RevertSupportedPublisher(pred), false);
                // Span and Range check the full start part, then the end part in the same order,
                // and the end leap markers are gated by the same two converter flags as the start
                // ones.
                case Telvozo.MyFamilyTree.DateDescriptor.Span:
                case Telvozo.MyFamilyTree.DateDescriptor.Range:
                    if (CheckSupportedPublisher(param) != CheckSupportedPublisher(pred)) return false;
                    if (!param.StartDay.Equals(pred.StartDay)) return false;
                    if (RateSupportedPublisher(res) && InstantiateSupportedPublisher(param) != InstantiateSupportedPublisher(pred)) return false;
                    if (ForgotSupportedPublisher(param) != ForgotSupportedPublisher(pred)) return false;
                    if (CalculateSupportedPublisher(res) && InvokeSupportedPublisher(param) != InvokeSupportedPublisher(pred)) return false;
                    if (!param.StartYear.Equals(pred.StartYear)) return false;
                    if (!param.StartTime.Equals(pred.StartTime)) return false;
                    if (AssetSupportedTag(param) != AssetSupportedTag(pred)) return false;
                    if (!param.EndDay.Equals(pred.EndDay)) return false;
                    if (RateSupportedPublisher(res) && PrepareSupportedTag(param) != PrepareSupportedTag(pred)) return false;
                    if (ChangeSupportedTag(param) != ChangeSupportedTag(pred)) return false;
                    if (CalculateSupportedPublisher(res) && DefineSupportedTag(param) != DefineSupportedTag(pred)) return false;
                    if (!param.EndYear.Equals(pred.EndYear)) return false;
                    if (!param.EndTime.Equals(pred.EndTime)) return false;
                    // NewYear and CalendarType are checked once for the whole span, after both
                    // ends.
                    if (CountSupportedPublisher(param) != CountSupportedPublisher(pred)) return false;
                    return LoginSupportedPublisher(param) == LoginSupportedPublisher(pred);
                // A descriptor not listed above makes the dates unequal whatever their fields
                // hold.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds the hash by starting from a fixed seed and folding in the id, the descriptor and
        /// then exactly the fields that Equals compares for that descriptor, so any two dates that
        /// Equals accepts produce the same value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetHashCode(Telvozo.MyFamilyTree.CustomDate res)
        {
            // The same converter lookup as Equals, so the leap markers are hashed under exactly
            // the conditions in which Equals compares them.
            CalendarConverterBase vals = (CalendarConverterBase)WriteSupportedPublisher(LoginSupportedPublisher(res));
            // The seed is FnvHashFolding.Offset and every later FoldIn updates hc in place through
            // ref.
            int hc = DeleteSupportedTag();
            GetIdHashCode(res, ref hc);
            Telvozo.MyFamilyTree.DateDescriptor dvt = VerifySupportedPublisher(res);
            // Folding the descriptor keeps, for example, an Exact and an About date with the same
            // fields apart, matching Equals.
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, dvt.GetHashCode());
            int hashCode;
            switch (dvt)
            {
                case Telvozo.MyFamilyTree.DateDescriptor.Exact:
                case Telvozo.MyFamilyTree.DateDescriptor.About:
                case Telvozo.MyFamilyTree.DateDescriptor.Before:
                case Telvozo.MyFamilyTree.DateDescriptor.After:
                case Telvozo.MyFamilyTree.DateDescriptor.Estimated:
                case Telvozo.MyFamilyTree.DateDescriptor.Calculated:
                case Telvozo.MyFamilyTree.DateDescriptor.ToOnly:
                case Telvozo.MyFamilyTree.DateDescriptor.FromOnly:
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, CheckSupportedPublisher(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, res.StartDay.GetHashCode());
                    // A disabled leap marker contributes a constant 0, so dates that Equals treats
                    // as equal despite different markers still collide here.
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, RateSupportedPublisher(vals) ? InstantiateSupportedPublisher(res).GetHashCode() : 0);
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, ForgotSupportedPublisher(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, CalculateSupportedPublisher(vals) ? InvokeSupportedPublisher(res).GetHashCode() : 0);
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, res.StartYear.GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, res.StartTime.GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, CountSupportedPublisher(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, LoginSupportedPublisher(res).GetHashCode());
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.Interpreted:
                    // The text hash is computed first but folded last, and null and empty text
                    // both give 0.
                    hashCode = PatchSupportedTag(RegisterSupportedPublisher(res)) ? 0 : RegisterSupportedPublisher(res).GetHashCode();
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, CheckSupportedPublisher(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, res.StartDay.GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, RateSupportedPublisher(vals) ? InstantiateSupportedPublisher(res).GetHashCode() : 0);
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, ForgotSupportedPublisher(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, CalculateSupportedPublisher(vals) ? InvokeSupportedPublisher(res).GetHashCode() : 0);
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, res.StartYear.GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, res.StartTime.GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, CountSupportedPublisher(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, LoginSupportedPublisher(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, hashCode);
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.TextOnly:
                    // Only id, descriptor and text reach the hash for TextOnly, mirroring the
                    // Equals branch that ignores every numeric field.
                    hashCode = PatchSupportedTag(RevertSupportedPublisher(res)) ? 0 : RevertSupportedPublisher(res).GetHashCode();
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, hashCode);
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.Span:
                case Telvozo.MyFamilyTree.DateDescriptor.Range:
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, CheckSupportedPublisher(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, res.StartDay.GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, RateSupportedPublisher(vals) ? InstantiateSupportedPublisher(res).GetHashCode() : 0);
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, ForgotSupportedPublisher(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, CalculateSupportedPublisher(vals) ? InvokeSupportedPublisher(res).GetHashCode() : 0);
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, res.StartYear.GetHashCode());
                    var stTest = res.StartTime;
                    // A StartTime without a value contributes 0, the same value Nullable's own
                    // hash would give.
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, stTest.HasValue ? stTest.GetValueOrDefault().GetHashCode() : 0);
                    stTest = res.StartTime;
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, stTest.HasValue ? stTest.GetValueOrDefault().GetHashCode() : 0);
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, AssetSupportedTag(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, res.EndDay.GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, RateSupportedPublisher(vals) ? PrepareSupportedTag(res).GetHashCode() : 0);
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, ChangeSupportedTag(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, CalculateSupportedPublisher(vals) ? DefineSupportedTag(res).GetHashCode() : 0);
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, res.EndYear.GetHashCode());
                    var enTest = res.EndTime;
                    // An EndTime without a value likewise contributes 0.
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, enTest.HasValue ? enTest.GetValueOrDefault().GetHashCode() : 0);
                    // NewYear and CalendarType close the hash as they close the Equals comparison.
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, CountSupportedPublisher(res).GetHashCode());
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref hc, LoginSupportedPublisher(res).GetHashCode());
                    break;
            }
            // For a descriptor not handled by the switch only the id and descriptor have been
            // folded, so such dates still hash without throwing.
            return hc;
        }

        /// <summary>
        /// The constructor sets no comparer fields: it runs StopSupportedTag and then passes the
        /// new instance to ConcatSupportedTag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomDateEqualityComparer()
        {
            StopSupportedTag();
            ConcatSupportedTag(this);
        }

        internal static void ConcatSupportedTag(object instance)
        {
        }

        #region implementation helpers

        /// <summary>
        /// Like the other readers below, this throws InvalidCastException if given anything other
        /// than a CustomDate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.DateDescriptor VerifySupportedPublisher(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).DateDescriptor;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.CalendarDescriptor LoginSupportedPublisher(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).CalendarType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object WriteSupportedPublisher(Telvozo.MyFamilyTree.CalendarDescriptor task)
        {
            // Turns a CalendarType into the CalendarConverterBase settings whose flags decide if leap
            // flags count in Equals and GetHashCode.
            return CalendarConverters.GetConverter(task);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int CheckSupportedPublisher(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).StartEra;
        }

        /// <summary>
        /// Gates the day leap markers, IsStartDayLeap and IsEndDayLeap, in both Equals and
        /// GetHashCode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RateSupportedPublisher(object a)
        {
            return ((CalendarConverterBase)a).InsertGenericPublisher();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InstantiateSupportedPublisher(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).IsStartDayLeap;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ForgotSupportedPublisher(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).StartMonth;
        }

        /// <summary>
        /// Gates the month leap markers, IsStartMonthLeap and IsEndMonthLeap, in both Equals and
        /// GetHashCode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CalculateSupportedPublisher(object a)
        {
            return ((CalendarConverterBase)a).PushGenericPublisher();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InvokeSupportedPublisher(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).IsStartMonthLeap;
        }

        /// <summary>
        /// NewYear is compared in every numeric branch but not for TextOnly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int CountSupportedPublisher(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).NewYear;
        }

        /// <summary>
        /// Read only for Interpreted dates, and compared through TextExtensions.AreEqual while
        /// hashed through PatchSupportedTag and string hashing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RegisterSupportedPublisher(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).InterpretedText;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RevertSupportedPublisher(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).Text;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int AssetSupportedTag(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).EndEra;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PrepareSupportedTag(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).IsEndDayLeap;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ChangeSupportedTag(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).EndMonth;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DefineSupportedTag(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).IsEndMonthLeap;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ManageSupportedPublisher()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RemoveSupportedPublisher()
        {
            return false;
        }

        /// <summary>
        /// Supplies the starting value that every hash code builds on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int DeleteSupportedTag()
        {
            return Telvozo.Mocks.FnvHashFolding.Offset;
        }

        /// <summary>
        /// Treats null and empty as the same blank text, so both hash to 0; the argument must be a
        /// string or null, otherwise the cast throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PatchSupportedTag(object a)
        {
            return String.IsNullOrEmpty((string)a);
        }

        /// <summary>
        /// Called only from the constructor, before ConcatSupportedTag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StopSupportedTag()
        {
            Telvozo.Stubs.ContextPublisherStub
            .VerifyFailureUtils();
        }
        
        #endregion
    }
}
