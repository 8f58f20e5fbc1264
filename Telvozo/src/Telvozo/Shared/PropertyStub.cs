/*
 * Derives and reconciles the FamilyId of DataCollection objects. A derived id starts as bytes:
 * ASCII for strings, or PolicyPublisherStub.ReadAttr for other values. These are combined through
 * PolicyPublisherStub.CheckAttr with the ASCII bytes of a string fetched by numeric id, hashed
 * with SHA-1, and the first 32 formatted characters are read as a Guid. SortTokenizer replaces a
 * FamilyId that matches a candidate either directly or through that derivation, and GetTokenizer
 * reports whether a FamilyId differs from both a fetched value and the derived id of a fetched
 * string. Every wrapper casts its object arguments, so wrong types throw InvalidCastException.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Threading;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using DataCollection=Telvozo.MyFamilyTree.DataCollection;

namespace Telvozo.Shared
{
    internal static class PropertyStub
    {

        /// <summary>
        /// Looks up the string by numeric id and passes it through TagErrorMessage.ExcludeAttr;
        /// SortTokenizer assigns this same value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Default() {
            return (string)QuerySupportedService(IncludeSupportedService(38964));
        }

        /// <summary>
        /// Runs two tests in order. The candidate is first checked against the current FamilyId
        /// through TagErrorMessage.SortAttr. Only if that fails is the FamilyId compared with the
        /// candidate's derived id, so the hashing is skipped when the first test already matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortTokenizer(object reference, object candidate) {
            bool matches=TestSupportedService(candidate, ConnectSupportedService(reference));
            if(!matches) {
                matches=CollectSupportedService(ConnectSupportedService(reference), DisableSupportedService(candidate));
            }
            if(matches) {
                FlushSupportedService(reference, QuerySupportedService(IncludeSupportedService(38964)));
            }
        }

        /// <summary>
        /// Overwrites the FamilyId unconditionally with TagErrorMessage.PublishAttr of ivk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageTokenizer(object instance, object ivk) {
            FlushSupportedService(instance, TagErrorMessage.PublishAttr(ivk));
        }

        /// <summary>
        /// Returns false when the FamilyId matches the raw looked-up value under
        /// TagErrorMessage.ManageAttr (not the ExcludeAttr form that Default returns), or when it
        /// equals the derived id of a second looked-up string. Returns true otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetTokenizer(object config) {
            if(VisitSupportedService(IncludeSupportedService(38964), ConnectSupportedService(config))) {
                return false;
            }
            if(CollectSupportedService(ConnectSupportedService(config), GetSupportedService(IncludeSupportedService(39094)))) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// item must be a string; its ASCII bytes are what FlushTokenizer combines and hashes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string CustomizeTokenizer(object item) {
            return (string)ComputeSupportedService(SetupSupportedService(SearchSupportedService(), item));
        }

        /// <summary>
        /// Converts ident through PolicyPublisherStub.ReadAttr instead of ASCII encoding before
        /// hashing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string VerifyTokenizer(object ident) {
            return (string)ComputeSupportedService(PolicyPublisherStub.ReadAttr(ident));
        }

        /// <summary>
        /// CheckAttr must return a byte[] for ComputeHash, and SHA-1 yields 20 bytes, each
        /// formatted with a looked-up format string. The Guid(string) constructor accepts 32 hex
        /// digits without separators, so the formatted text must be hex and at least 32 characters
        /// long; otherwise Substring or the Guid constructor throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FlushTokenizer(object task) {
            SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();
            try {
                FillSupportedService(sha, RunSupportedService(task, SetupSupportedService(SearchSupportedService(), IncludeSupportedService(39094))));
                byte[] hash=(byte[])PrintSupportedService(sha);
                global::System.Text.StringBuilder builder=new global::System.Text.StringBuilder();
                for(int index=0; index<hash.Length; index++) {
                    SelectSupportedService(builder, hash[index].ToString((string)IncludeSupportedService(39170)));
                }
                // The Guid is rebuilt from the text and returned through ToString, which gives the
                // hyphenated 36-character form.
                global::System.Guid id=new global::System.Guid((string)LogoutSupportedService(builder.ToString(), 0, 32));
                return id.ToString();
            }
            finally {
                // Disposes the hash provider in finally, so it is released even when Substring or
                // the Guid constructor throws.
                if(sha!=null) {
                    SetSupportedService(sha);
                }
            }
        }

        /// <summary>
        /// Resolves a numeric id to a value through CustomerCustomer.DeleteGenericInitializer;
        /// callers cast the result to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeSupportedService(int info_Y) {
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QuerySupportedService(object value) {
            return TagErrorMessage.ExcludeAttr(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReflectSupportedService() {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetSupportedService() {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectSupportedService(object collection) {
            return ((DataCollection)collection).FamilyId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestSupportedService(object left, object right) {
            return TagErrorMessage.SortAttr(left, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableSupportedService(object value) {
            return VerifyTokenizer(value);
        }

        /// <summary>
        /// Ordinal string equality after casting; two nulls are equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CollectSupportedService(object left, object right) {
            return (string)left==(string)right;
        }
        
        /// <summary>
        /// Assigns a new FamilyId; familyId must be a string or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushSupportedService(object collection, object familyId) {
            ((DataCollection)collection).FamilyId=(string)familyId;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortSupportedService(object value) {
            return TagErrorMessage.PublishAttr(value);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VisitSupportedService(object left, object right) {
            return TagErrorMessage.ManageAttr(left, right);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSupportedService(object value) {
            return CustomizeTokenizer(value);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchSupportedService() {
            // ASCII replaces any character outside 0–127 with '?', so different non-ASCII strings
            // can yield the same bytes and the same derived id.
            return global::System.Text.Encoding.ASCII;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupSupportedService(object encoding, object text) {
            return ((global::System.Text.Encoding)encoding).GetBytes((string)text);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeSupportedService(object value) {
            return FlushTokenizer(value);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushSupportedService(object value) {
            return PolicyPublisherStub.ReadAttr(value);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunSupportedService(object first, object second) {
            return PolicyPublisherStub.CheckAttr(first, second);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillSupportedService(object algorithm, object data) {
            return ((HashAlgorithm)algorithm).ComputeHash((byte[])data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintSupportedService(object algorithm) {
            return ((HashAlgorithm)algorithm).Hash;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectSupportedService(object builder, object text) {
            return ((global::System.Text.StringBuilder)builder).Append((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutSupportedService(object text, int start, int length) {
            return ((string)text).Substring(start, length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSupportedService(object disposable) {
            ((global::System.IDisposable)disposable).Dispose();
        }
        
    }
}
