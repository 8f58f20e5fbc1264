/*
 * Compares Address records by value for the base comparer: two addresses are equal when their ids
 * match (checked only if CheckId is set) and all twelve text fields agree. Equals and GetHashCode
 * read the fields through the same static accessors, each returning one field as object, and visit
 * them in the same order. GetHashCode starts from FnvHashFolding.Offset, folds in the id through
 * the base class, then folds in one hash per field, with null and empty text both counted as 0.
 * The constructor calls ContextPublisherStub.VerifyFailureUtils and then passes the new instance
 * to CustomizeSupportedPrototype.
 */
using LiteDB;
using Telvozo.States;
using System.Windows;
using System.Windows.Controls;
using Telvozo.Mocks;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
namespace Telvozo.States
{
    // Address
    partial class ThreadInvocation : Telvozo.MyFamilyTree.ObjectBaseComparer<Telvozo.MyFamilyTree.Address>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Equals(Telvozo.MyFamilyTree.Address config, Telvozo.MyFamilyTree.Address b)
        {
            // If either argument is null the result is false. This check comes before any accessor
            // runs, because each accessor casts and dereferences the record.
            if (config == null)
                return false;
            if (b == null)
                return false;
            // An id mismatch fails here only when CheckId is set; otherwise IsIdEqual returns true
            // and only the fields decide.
            if (!(IsIdEqual(config, b)))
                return false;

            return TextExtensions.AreEqual(PublishSupportedPrototype(config), PublishSupportedPrototype(b), false)
                && TextExtensions.AreEqual(AddSupportedPrototype(config), AddSupportedPrototype(b), false)
                && TextExtensions.AreEqual(InsertSupportedPrototype(config), InsertSupportedPrototype(b), false)
                && TextExtensions.AreEqual(CalcSupportedPrototype(config), CalcSupportedPrototype(b), false)
                && TextExtensions.AreEqual(OrderSupportedPrototype(config), OrderSupportedPrototype(b), false)
                && TextExtensions.AreEqual(CancelSupportedPrototype(config), CancelSupportedPrototype(b), false)
                && TextExtensions.AreEqual(CloneSupportedPrototype(config), CloneSupportedPrototype(b), false)
                && TextExtensions.AreEqual(EnableSupportedPrototype(config), EnableSupportedPrototype(b), false)
                && TextExtensions.AreEqual(RestartSupportedPrototype(config), RestartSupportedPrototype(b), false)
                && TextExtensions.AreEqual(AwakeSupportedPrototype(config), AwakeSupportedPrototype(b), false)
                && TextExtensions.AreEqual(MoveSupportedPrototype(config), MoveSupportedPrototype(b), false)
                && TextExtensions.AreEqual(ListSupportedPrototype(config), ListSupportedPrototype(b), false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetHashCode(Telvozo.MyFamilyTree.Address key)
        {
            // Each field's hash is 0 when its text is null or empty, otherwise the string's own
            // GetHashCode; for example, ContactName null and ContactName "" both give 0. A null
            // key throws NullReferenceException here, because the accessor dereferences it.
            int contactNameHash = DestroySupportedPrototype(PublishSupportedPrototype(key)) ? 0 : PublishSupportedPrototype(key).GetHashCode();
            int line1Hash = DestroySupportedPrototype(AddSupportedPrototype(key)) ? 0 : AddSupportedPrototype(key).GetHashCode();
            int line2Hash = DestroySupportedPrototype(InsertSupportedPrototype(key)) ? 0 : InsertSupportedPrototype(key).GetHashCode();
            int line3Hash = DestroySupportedPrototype(CalcSupportedPrototype(key)) ? 0 : CalcSupportedPrototype(key).GetHashCode();
            int cityHash = DestroySupportedPrototype(OrderSupportedPrototype(key)) ? 0 : OrderSupportedPrototype(key).GetHashCode();
            int countryHash = DestroySupportedPrototype(CancelSupportedPrototype(key)) ? 0 : CancelSupportedPrototype(key).GetHashCode();
            int emailHash = DestroySupportedPrototype(CloneSupportedPrototype(key)) ? 0 : CloneSupportedPrototype(key).GetHashCode();
            int faxHash = DestroySupportedPrototype(EnableSupportedPrototype(key)) ? 0 : EnableSupportedPrototype(key).GetHashCode();
            int phoneHash = DestroySupportedPrototype(RestartSupportedPrototype(key)) ? 0 : RestartSupportedPrototype(key).GetHashCode();
            int postalCodeHash = DestroySupportedPrototype(AwakeSupportedPrototype(key)) ? 0 : AwakeSupportedPrototype(key).GetHashCode();
            int stateHash = DestroySupportedPrototype(MoveSupportedPrototype(key)) ? 0 : MoveSupportedPrototype(key).GetHashCode();
            int wwwHash = DestroySupportedPrototype(ListSupportedPrototype(key)) ? 0 : ListSupportedPrototype(key).GetHashCode();

            // The seed is FnvHashFolding.Offset. The id is folded in next only when CheckId is
            // set, which matches the id check in Equals.
            int hash = PopSupportedPrototype();
            GetIdHashCode(key, ref hash);
            // Field hashes are folded in the same order that Equals compares the fields. Keep the
            // two lists in step, so that a field added to or dropped from one is added to or
            // dropped from the other.
            FnvHashFolding.FoldIn(ref hash, contactNameHash);
            FnvHashFolding.FoldIn(ref hash, line1Hash);
            FnvHashFolding.FoldIn(ref hash, line2Hash);
            FnvHashFolding.FoldIn(ref hash, line3Hash);
            FnvHashFolding.FoldIn(ref hash, cityHash);
            FnvHashFolding.FoldIn(ref hash, countryHash);
            FnvHashFolding.FoldIn(ref hash, emailHash);
            FnvHashFolding.FoldIn(ref hash, faxHash);
            FnvHashFolding.FoldIn(ref hash, phoneHash);
            FnvHashFolding.FoldIn(ref hash, postalCodeHash);
            FnvHashFolding.FoldIn(ref hash, stateHash);
            FnvHashFolding.FoldIn(ref hash, wwwHash);
            return hash;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ThreadInvocation()
        {
            // Runs ContextPublisherStub.VerifyFailureUtils before the instance reaches
            // CustomizeSupportedPrototype, so an exception thrown there stops construction.
            ExcludeSupportedPrototype();
            CustomizeSupportedPrototype(this);
        }

        /// <summary>
        /// Receives each new comparer, typed as object, right after ExcludeSupportedPrototype has
        /// run.
        /// </summary>
        internal static void CustomizeSupportedPrototype(object instance)
        {
        }

        /// <summary>
        /// Each accessor below casts its argument to Address and returns one field as object. A
        /// non-Address argument throws InvalidCastException, and null throws
        /// NullReferenceException. This one returns ContactName, the first field compared and
        /// hashed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PublishSupportedPrototype(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).ContactName;
        }

        /// <summary>
        /// Returns Line1, the second field in both Equals and GetHashCode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddSupportedPrototype(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).Line1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InsertSupportedPrototype(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).Line2;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CalcSupportedPrototype(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).Line3;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object OrderSupportedPrototype(object a)
        {
            // Returns City, the fifth field compared, after the three address lines.
            return ((Telvozo.MyFamilyTree.Address)a).City;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CancelSupportedPrototype(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).Country;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CloneSupportedPrototype(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).Email;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object EnableSupportedPrototype(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).Fax;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RestartSupportedPrototype(object a)
        {
            // Returns Phone, the ninth field, which comes after Fax.
            return ((Telvozo.MyFamilyTree.Address)a).Phone;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AwakeSupportedPrototype(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).PostalCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MoveSupportedPrototype(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).State;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ListSupportedPrototype(object a)
        {
            // Returns WWW, the last field in both Equals and GetHashCode.
            return ((Telvozo.MyFamilyTree.Address)a).WWW;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DestroySupportedPrototype(object a)
        {
            // Casting null to string is allowed, but a non-string value throws
            // InvalidCastException. Null and "" both return true, so GetHashCode gives either one
            // the hash 0.
            return string.IsNullOrEmpty((string)a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int PopSupportedPrototype()
        {
            // Supplies the seed that GetHashCode uses before folding in the id and the field
            // hashes.
            return FnvHashFolding.Offset;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedPrototype()
        {
            // Called first by the constructor; it calls ContextPublisherStub.VerifyFailureUtils
            // and returns no value.
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
