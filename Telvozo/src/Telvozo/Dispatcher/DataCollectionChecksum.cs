/*
 * Computes one int hash over a DataCollection from its six item collections, its FamilyId and its
 * FamilyProperties, folding the parts together with FnvHashFolding. Each collection is hashed by
 * ComputeCollectionHash with a per-type comparer held in a static field. The static constructor
 * builds those comparers once and switches CheckId on for four of them. The small internal static
 * helpers read one member of the collection or set up a comparer, taking and returning object, so
 * GetHashCode casts their results back to the expected types.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.Listeners;
using Telvozo.States;
using Telvozo.Stubs;
using MyFamilyTree.Configurations;
using MyFamilyTree.Identifiers;
using MyFamilyTree.Properties;
namespace Telvozo.Dispatcher
{
	internal partial class DataCollectionChecksum
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetHashCode(DataCollection param)
		{
			// Each comparer field is typed object and cast to its IEqualityComparer<T> here, so a
			// comparer that does not implement it throws InvalidCastException; the author list is
			// fetched through InstantiateSupportedServer and cast back the same way.
			int sourceHash = ComputeCollectionHash<Source>(param.SourceCollection, (IEqualityComparer<Source>)m_SourceComparer);
			int personHash = ComputeCollectionHash<Person>(param.PeopleCollection, (IEqualityComparer<Person>)m_PersonComparer);
			int authorHash = ComputeCollectionHash<Author>((IEnumerable<Author>)InstantiateSupportedServer(param), (IEqualityComparer<Author>)m_AuthorComparer);
			int taskHash = ComputeCollectionHash<Task>(param.TaskCollection, (IEqualityComparer<Task>)m_TaskComparer);
			int packagedFileHash = ComputeCollectionHash<PackagedFile>(param.PackagedFileCollection, (IEqualityComparer<PackagedFile>)m_PackagedFileComparer);
			int repositoryHash = ComputeCollectionHash<Repository>(param.RepositoryCollection, (IEqualityComparer<Repository>)m_RepositoryComparer);
			int familyIdHash;
			// A null FamilyId and an empty FamilyId both contribute 0, so those two cases hash
			// alike; any other value uses string's own GetHashCode.
			if (CalculateSupportedServer(ForgotSupportedServer(param)))
			{
				familyIdHash = 0;
			}
			else
			{
				familyIdHash = ForgotSupportedServer(param).GetHashCode();
			}
			// The fold starts from FnvHashFolding.Offset, the same seed ComputeCollectionHash
			// uses, and then takes the six collection hashes, the FamilyId hash and the
			// FamilyProperties hash in this fixed sequence.
			int result = InvokeSupportedServer();
			FnvHashFolding.FoldIn(ref result, sourceHash);
			FnvHashFolding.FoldIn(ref result, personHash);
			FnvHashFolding.FoldIn(ref result, authorHash);
			FnvHashFolding.FoldIn(ref result, taskHash);
			FnvHashFolding.FoldIn(ref result, packagedFileHash);
			FnvHashFolding.FoldIn(ref result, repositoryHash);
			FnvHashFolding.FoldIn(ref result, familyIdHash);
			// FamilyProperties is hashed by the shared FamilyPropertiesEqualityComparer through
			// RegisterSupportedServer.
			FnvHashFolding.FoldIn(ref result, RegisterSupportedServer(m_FamilyPropertiesComparer, CountSupportedServer(param)));
			return result;
		}

		/// <summary>
		/// Hashes one collection as a multiset. PLINQ computes the item hashes in parallel in no
		/// set order, and OrderBy sorts them so the fold sees the same sequence whatever the input
		/// order. Example: items hashing to 7, 3, 7 are folded as 3, 7, 7, exactly as for 7, 7, 3.
		/// Duplicates are kept, so a repeated item changes the result. An empty collection returns
		/// Offset unchanged, and a null collection makes AsParallel throw ArgumentNullException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int ComputeCollectionHash<T>(IEnumerable<T> instance, IEqualityComparer<T> pol) where T : ObjectBase
		{
			int num = FnvHashFolding.Offset;
			foreach (int itemHash in instance.AsParallel<T>()
				.Select(item => pol.GetHashCode(item))
				.OrderBy(hash => hash))
			{
				FnvHashFolding.FoldIn(ref num, itemHash);
			}
			return num;
		}

		/// <summary>
		/// Runs RevertSupportedServer and then the empty AssetSupportedInterceptor; every comparer
		/// GetHashCode uses is static and is built by the static constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataCollectionChecksum()
		{
			RevertSupportedServer();
			AssetSupportedInterceptor(this);
		}

		internal static void AssetSupportedInterceptor(object instance)
		{
		}

		/// <summary>
		/// Runs once before the type is first used and builds every comparer GetHashCode reads. The
		/// Person and Source comparers receive true through their constructors. The other four get
		/// CheckId set to true through the helper methods after construction and before being
		/// stored in their readonly fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static DataCollectionChecksum()
		{
			RevertSupportedServer();
			DataCollectionChecksum.m_PersonComparer = new OrderSystemListener(true);
			DataCollectionChecksum.m_SourceComparer = new SourceEqualityComparer(true);
			RepositoryEqualityComparer taskSchemaConfig = new RepositoryEqualityComparer();
			PrepareSupportedInterceptor(taskSchemaConfig, true);
			DataCollectionChecksum.m_RepositoryComparer = taskSchemaConfig;
			TaskEqualityComparer observerInvocation = new TaskEqualityComparer();
			ChangeSupportedInterceptor(observerInvocation, true);
			DataCollectionChecksum.m_TaskComparer = observerInvocation;
			AuthorEqualityComparer systemPredicateProperty = new AuthorEqualityComparer();
			DefineSupportedInterceptor(systemPredicateProperty, true);
			DataCollectionChecksum.m_AuthorComparer = systemPredicateProperty;
			PackagedFileEqualityComparer publisherSystemListener = new PackagedFileEqualityComparer();
			DeleteSupportedInterceptor(publisherSystemListener, true);
			DataCollectionChecksum.m_PackagedFileComparer = publisherSystemListener;
			DataCollectionChecksum.m_FamilyPropertiesComparer = new FamilyPropertiesEqualityComparer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InstantiateSupportedServer(object a)
		{
			return ((DataCollection)a).AuthorCollection;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ForgotSupportedServer(object a)
		{
			return ((DataCollection)a).FamilyId;
		}

		/// <summary>
		/// Casts to string, so a FamilyId of any other type throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CalculateSupportedServer(object a)
		{
			return string.IsNullOrEmpty((string)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int InvokeSupportedServer()
		{
			return FnvHashFolding.Offset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CountSupportedServer(object a)
		{
			return ((DataCollection)a).FamilyProperties;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int RegisterSupportedServer(object a, object b)
		{
			// The first argument must be the FamilyPropertiesEqualityComparer and the second
			// FamilyProperties, otherwise the casts throw.
			return ((FamilyPropertiesEqualityComparer)a).GetHashCode((FamilyProperties)b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RevertSupportedServer()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}

		/// <summary>
		/// Each of the four CheckId helpers casts to ObjectBaseComparer&lt;T&gt; of its own item
		/// type; passing a comparer of another type throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PrepareSupportedInterceptor(object a, bool b)
		{
			((ObjectBaseComparer<Repository>)a).CheckId = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ChangeSupportedInterceptor(object a, bool b)
		{
			((ObjectBaseComparer<Task>)a).CheckId = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefineSupportedInterceptor(object a, bool b)
		{
			((ObjectBaseComparer<Author>)a).CheckId = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DeleteSupportedInterceptor(object a, bool b)
		{
			((ObjectBaseComparer<PackagedFile>)a).CheckId = b;
		}

		/// <summary>
		/// These fields are typed object and cast at each use; all but m_FamilyPropertiesComparer
		/// are readonly, and all are assigned only in the static constructor.
		/// </summary>
		private static readonly object m_PersonComparer;

		private static readonly object m_SourceComparer;

		private static readonly object m_RepositoryComparer;

		private static readonly object m_TaskComparer;

		private static readonly object m_AuthorComparer;

		private static readonly object m_PackagedFileComparer;

		private static object m_FamilyPropertiesComparer;
	}
}
