/*
 * Decides whether two Author records match field by field, and produces a hash that agrees with
 * that test. Equals checks the id, Name, LanguagePreference, RecordFileNumber, IsPrimary,
 * Multimedia, the notes and FullAddress. GetHashCode folds all of these except Name into one value
 * seeded from FnvHashFolding.Offset. Field reads go through static accessors that cast their
 * object argument. Three comparer fields built in the constructor handle the notes, the multimedia
 * list and the address, and two of them are typed object and cast back at each use.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using MyFamilyTree.Properties;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

namespace MyFamilyTree.Properties
{
    /// <summary>
    /// Used for comparing records.
    /// </summary>
    internal partial class AuthorEqualityComparer : ObjectBaseComparer<Author>
    {
        /// <summary>
        /// Returns false if either side is null, including when both are. Multimedia is compared
        /// with MultisetEquals, and FullAddress is checked last through the ThreadInvocation
        /// comparer seen as ObjectBaseComparer&lt;Address&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Author init, Author token)
        {
            if (init == null) return false;
            if (token == null) return false;
            if (!IsIdEqual(init, token)) return false;
            if (!TextExtensions.AreEqual(AuthorEqualityComparer.LoginSupportedPrototype(init), AuthorEqualityComparer.LoginSupportedPrototype(token), false)) return false;
            if (!TextExtensions.AreEqual(AuthorEqualityComparer.WriteSupportedPrototype(init), AuthorEqualityComparer.WriteSupportedPrototype(token), false)) return false;
            if (!TextExtensions.AreEqual(AuthorEqualityComparer.CheckSupportedPrototype(init), AuthorEqualityComparer.CheckSupportedPrototype(token), false)) return false;
            if (AuthorEqualityComparer.RateSupportedPrototype(init) != AuthorEqualityComparer.RateSupportedPrototype(token)) return false;
            if (!EnumerableExtensions.MultisetEquals<string>(init.Multimedia, token.Multimedia)) return false;
            if (!this._ExpressionInvocation.Equals(((NoteCollection)AuthorEqualityComparer.InstantiateSupportedPrototype(init)).Notes, ((NoteCollection)AuthorEqualityComparer.InstantiateSupportedPrototype(token)).Notes)) return false;
            // _DispatcherInvocation holds a ThreadInvocation, and this cast throws
            // InvalidCastException unless that type derives from ObjectBaseComparer<Address>.
            if (!((ObjectBaseComparer<Address>)this._DispatcherInvocation).Equals((Address)AuthorEqualityComparer.ForgotSupportedPrototype(init), (Address)AuthorEqualityComparer.ForgotSupportedPrototype(token))) return false;
            return true;
        }

        /// <summary>
        /// Name is left out of the hash. Equal authors still hash alike, since Equals requires a
        /// matching Name on top of every hashed field. Text fields become 0 when null or empty, so
        /// a null LanguagePreference and "" hash the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Author key)
        {
            int a, b, c, d;

            if (AuthorEqualityComparer.CalculateSupportedPrototype(AuthorEqualityComparer.WriteSupportedPrototype(key))) { a = 0; } else { a = AuthorEqualityComparer.WriteSupportedPrototype(key).GetHashCode(); }
            b = AuthorEqualityComparer.CalculateSupportedPrototype(AuthorEqualityComparer.CheckSupportedPrototype(key)) ? 0 : AuthorEqualityComparer.CheckSupportedPrototype(key).GetHashCode();
            // Unlike the text parts, the address goes straight to the address comparer with no
            // null check, so a null address is handled however that comparer handles it.
            c = ((ObjectBaseComparer<Address>)this._DispatcherInvocation).GetHashCode((Address)AuthorEqualityComparer.ForgotSupportedPrototype(key));
            // The seed comes from FnvHashFolding.Offset. Both hash methods start from it,
            // so changing it changes every stored author and name hash.
            d = AuthorEqualityComparer.InvokeSupportedPrototype();
            // The id is folded in before any field, as in the name comparer.
            GetIdHashCode(key, ref d);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, a);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, b);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, c);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, AuthorEqualityComparer.RateSupportedPrototype(key).GetHashCode());
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, this._ExpressionInvocation.GetHashCode(((NoteCollection)AuthorEqualityComparer.InstantiateSupportedPrototype(key)).Notes));
            // Multimedia is hashed by StringCollectionComparer, while Equals uses MultisetEquals.
            // Two authors that Equals accepts must get the same value from this call, so both must
            // treat order and duplicates alike.
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref d, ((StringCollectionComparer)this._IteratorInvocation).GetHashCode(key.Multimedia));
            return d;
        }

        /// <summary>
        /// Sets all three comparer fields, which Equals and GetHashCode dereference without null
        /// checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthorEqualityComparer()
        {
            AuthorEqualityComparer.CountSupportedPrototype();
            _DispatcherInvocation = new Telvozo.States.ThreadInvocation();
            _IteratorInvocation = new StringCollectionComparer();
            _ExpressionInvocation = new ObjectCollectionComparer<Note> { Comparer = new Telvozo.Listeners.ServicePrototype() };
            RegisterSupportedPrototype(this);
        }

        internal static void RegisterSupportedPrototype(object instance)
        {
        }

        #region Supporting structures

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateSupportedPrototype(object a)
        {
            return ((ObjectBaseWithNote)a).Notes;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ForgotSupportedPrototype(object a)
        {
            return ((Author)a).FullAddress;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RemoveSupportedPrototype()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifySupportedPrototype()
        {
            return false;
        }
        /// <summary>
        /// Returns true only for null or "". The argument must be a string or null, or the cast
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalculateSupportedPrototype(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int InvokeSupportedPrototype()
        {
            return Telvozo.Mocks.FnvHashFolding.Offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountSupportedPrototype()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginSupportedPrototype(object a)
        {
            return ((Author)a).Name;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteSupportedPrototype(object a)
        {
            return ((Author)a).LanguagePreference;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckSupportedPrototype(object a)
        {
            return ((Author)a).RecordFileNumber;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RateSupportedPrototype(object a)
        {
            return ((Author)a).IsPrimary;
        }

        #endregion

        #region
        /// <summary>
        /// Note-list comparer with ServicePrototype as its per-item comparer, shared by Equals and
        /// GetHashCode.
        /// </summary>
        private Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.Note> _ExpressionInvocation;
        /// <summary>
        /// Holds a StringCollectionComparer typed as object. GetHashCode casts it back before
        /// hashing Multimedia, and Equals does not use it.
        /// </summary>
        private object _IteratorInvocation;
        /// <summary>
        /// Holds a ThreadInvocation that is used as ObjectBaseComparer&lt;Address&gt; for
        /// FullAddress in both Equals and GetHashCode.
        /// </summary>
        private object _DispatcherInvocation;
        #endregion        
    }

}
