/*
 * Pairs the items of an imported tree with the items of the current one, then folds one chosen
 * pair together field by field. MatchAllCollections runs FindMatches once per entity kind on two
 * DataCollection objects and joins the ranked match groups into one list. ApplyMatch later takes
 * one selected match and its MergeOption and dispatches to the merge method for that type, which
 * writes into the existing object. Scalar fields go through MergeString, MergeEnum, MergeNullable
 * and the Merge overloads, and child lists go through the collection mergers, which replace the
 * contents of the existing collection in place. Person and relationship merges read and write the
 * shared FamilyTreeContext.Instance and use an id map to redirect person ids.
 */
using AppEnvironment;
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using Comparers2;
using FamilyTree.Persistence;
using System.Collections.Generic;
using System.Linq;
using CollectionExtensions = CollectionUtilities.CollectionExtensions;
using GuidEncoder = AppEnvironment.GuidEncoder;

namespace Merging2
{
  /// <summary>
  /// Every member is static, and the abstract class is never instantiated itself.
  /// </summary>
  internal abstract class MergeEngine
  {
    #region Functions

    /// <summary>
    /// Both arguments are cast to DataCollection, so any other object throws InvalidCastException.
    /// The groups come out kind by kind in a fixed order: people, repositories, packaged files,
    /// authors, sources, then tasks. Each kind uses its own pair of ComparerRegistry comparers and
    /// its own similarity ranker, and the new collection is passed as the first argument every
    /// time.
    /// </summary>
    internal static List<IGrouping<ObjectBase, MergeMatch>> MatchAllCollections( object newCollection, object oldCollection )
    {
      IEnumerable<IGrouping<ObjectBase, MergeMatch>> tempPeopleGroup =
        FindMatches<Person>( ( (DataCollection)newCollection ).PeopleCollection, ( (DataCollection)oldCollection ).PeopleCollection, ComparerRegistry.GetPersonComparer(), ComparerRegistry.GetObjectBaseCollection(), SimilarityComparers.GetPersonSimilarity() );
      IEnumerable<IGrouping<ObjectBase, MergeMatch>> tempRepositoryGroup =
        FindMatches<Repository>( ( (DataCollection)newCollection ).RepositoryCollection, ( (DataCollection)oldCollection ).RepositoryCollection, ComparerRegistry.GetPlaceComparer(), ComparerRegistry.GetObjectBaseCollection(), SimilarityComparers.GetRepositorySimilarity() );
      IEnumerable<IGrouping<ObjectBase, MergeMatch>> tempPackagedFilesGroup =
        FindMatches<PackagedFile>( ( (DataCollection)newCollection ).PackagedFileCollection, ( (DataCollection)oldCollection ).PackagedFileCollection, ComparerRegistry.GetPackagedFileComparer(), ComparerRegistry.GetGroupComparer(), SimilarityComparers.GetPackagedFileSimilarity() );
      IEnumerable<IGrouping<ObjectBase, MergeMatch>> tempAuthorGroup =
        FindMatches<Author>( ( (DataCollection)newCollection ).AuthorCollection, ( (DataCollection)oldCollection ).AuthorCollection, ComparerRegistry.GetAuthorComparer(), ComparerRegistry.GetObjectBaseCollection(), SimilarityComparers.GetAuthorSimilarity() );
      IEnumerable<IGrouping<ObjectBase, MergeMatch>> tempSourceGroup =
        FindMatches<Source>( ( (DataCollection)newCollection ).SourceCollection, ( (DataCollection)oldCollection ).SourceCollection, ComparerRegistry.GetSourceComparer(), ComparerRegistry.GetObjectBaseCollection(), SimilarityComparers.GetSourceSimilarity() );
      IEnumerable<IGrouping<ObjectBase, MergeMatch>> tempTaskGroup =
        FindMatches<Task>( ( (DataCollection)newCollection ).TaskCollection, ( (DataCollection)oldCollection ).TaskCollection, ComparerRegistry.GetTaskComparer(), ComparerRegistry.GetObjectBaseCollection(), SimilarityComparers.GetTaskSimilarity() );

      List<IGrouping<ObjectBase, MergeMatch>> finalList = new List<IGrouping<ObjectBase, MergeMatch>>();
      finalList.AddRange(tempPeopleGroup);
      finalList.AddRange(tempRepositoryGroup);
      finalList.AddRange(tempPackagedFilesGroup);
      finalList.AddRange(tempAuthorGroup);
      finalList.AddRange(tempSourceGroup);
      finalList.AddRange(tempTaskGroup);

      return finalList;
    }

    /// <summary>
    /// Splits collectionOld with pseudoComparer into items that have a counterpart in collectionNew
    /// and items that have none. The first half is split again with comparer into fully identical
    /// items (Rank 0) and items that are equal only under pseudoComparer (Rank 1). The second half
    /// is ranked against each new item that has no pseudo-equal counterpart. Pairs below Rank 10
    /// become candidates, and old items whose candidates all rank 10 become NoMatch. Example: old
    /// {A,B,C} and new {A2,D}, where only A and A2 are pseudo-equal; A gets Rank 0 or 1, and B and
    /// C are ranked only against D.
    /// </summary>
    private static IEnumerable<IGrouping<ObjectBase, MergeMatch>> FindMatches<T>( ObservableCollectionBase<T> collectionNew, ObservableCollectionBase<T> collectionOld, IEqualityComparer<T> comparer,
                                                                                  IEqualityComparer<T> pseudoComparer, Matching2.GenericComparerBase<T> similarity ) where T : ObjectBase
    {
      // Intersect and Except return distinct elements, so old items that pseudoComparer treats as
      // equal collapse into a single entry here.
      List<T> identicalCombined = collectionOld.Intersect(collectionNew, pseudoComparer).ToList();
      List<T> remainingUnmatchedOld = collectionOld.Except(collectionNew, pseudoComparer).ToList();

      List<T> identicalFull = identicalCombined.Intersect(collectionNew, comparer).ToList();
      List<T> sameIdDifferentData = identicalCombined.Except(collectionNew, comparer).ToList();
      // New items that are pseudo-equal to an old item already paired are held back, so they are
      // not offered again as similarity candidates.
      List<T> availableForMatching = collectionNew.Except(identicalCombined, pseudoComparer).ToList();

      // AsParallel calls IsSimilar from several threads at once and does not keep input order, so
      // the ranker must tolerate concurrent calls and the order of these groups is not fixed. Rank
      // 10 means no match. Anything below 10 is kept and grouped by the NewItem that the ranker
      // sets in each MergeMatch.
      List<IGrouping<ObjectBase, MergeMatch>> results = remainingUnmatchedOld
                                                        .AsParallel()
                                                        .SelectMany(p => availableForMatching.Select(o => similarity.IsSimilar(p, o)).Where(x => x.Rank < 10))
                                                        .GroupBy(r => r.NewItem)
                                                        .ToList();

      // Calls IsSimilar a second time for every pair. All returns true on an empty sequence, so
      // when availableForMatching is empty, every remaining old item ends up here as NoMatch.
      List<T> noMatches = remainingUnmatchedOld.AsParallel().Where(p => availableForMatching.All(o => similarity.IsSimilar(p, o).Rank == 10)).ToList();

      List<IGrouping<ObjectBase, MergeMatch>> finalResults = new List<IGrouping<ObjectBase, MergeMatch>>();
      // Groups are appended in this order: NoMatch, similarity candidates, Rank 1, Rank 0. A
      // NoMatch entry carries the old item as NewItem and has a null ExistingItem.
      finalResults.AddRange(noMatches.Select(p => new MergeMatch { NewItem = p, ExistingItem = null, Rank = 10, Category = MatchCategory.NoMatch }).GroupBy(r => r.NewItem).ToList());
      finalResults.AddRange(results);
      // ExistingItem is the first item of collectionNew that pseudoComparer pairs with the old
      // item p. Such an item exists because p came from the intersection.
      finalResults.AddRange(sameIdDifferentData.Select(p => new MergeMatch { NewItem = p, ExistingItem = collectionNew.First(i => pseudoComparer.Equals(p, i)), Rank = 1, Category = MatchCategory.SameIdDifferentData }).GroupBy(r => r.NewItem).ToList());
      finalResults.AddRange(identicalFull.Select(p => new MergeMatch { NewItem = p, ExistingItem = collectionNew.First(i => pseudoComparer.Equals(p, i)), Rank = 0, Category = MatchCategory.Identical }).GroupBy(r => r.NewItem).ToList());

      return finalResults;
    }

    #endregion

    #region Nested Handlers

    /// <summary>
    /// The argument must be a MatchViewModel, or the cast throws. Only person merges receive
    /// idMerges, the map from person ids to the ids they now have, so other kinds do not rewrite
    /// references. A MatchType without a case here is ignored. The as casts give null when the
    /// selected items are of another type.
    /// </summary>
    internal static void ApplyMatch( object match, Dictionary<string, string> idMerges )
    {
      MatchViewModel data = (MatchViewModel)match;

      switch ( data.Type )
      {
        case MatchType.Person:
          MergePerson( data.SelectedObject.ExistingItem as Person, data.SelectedObject.NewItem as Person, idMerges, data.Option );
          break;

        case MatchType.Task:
          MergeTask( data.SelectedObject.ExistingItem as Task, data.SelectedObject.NewItem as Task, data.Option );
          break;

        case MatchType.Multimedia:
          MergePackagedFile( data.SelectedObject.ExistingItem as PackagedFile, data.SelectedObject.NewItem as PackagedFile, data.Option );
          break;

        case MatchType.Repository:
          MergeRepository( data.SelectedObject.ExistingItem as Repository, data.SelectedObject.NewItem as Repository, data.Option );
          break;

        case MatchType.Author:
          MergeAuthors( data.SelectedObject.ExistingItem as Author, data.SelectedObject.NewItem as Author, data.Option );
          break;

        case MatchType.Source:
          MergeSource( data.SelectedObject.ExistingItem as Source, data.SelectedObject.NewItem as Source, data.Option );
          break;
      }
    }

    #endregion

    #region Merge Helpers

    /// <summary>
    /// Each argument is round-tripped through ToString and Enum.Parse so the values can be compared
    /// as System.Enum with Equals. T must be an enum, or Parse throws ArgumentException. The blank
    /// value counts as unset. Example under MergeWithDuplicate: current X with selected blank
    /// returns X, and current X with selected Y returns Y. Keep falls to the default and returns
    /// current.
    /// </summary>
    private static T MergeEnum<T>( T blank, T current, T selected, MergeOption option )
    {
      System.Enum blankEnum = (System.Enum)System.Enum.Parse( typeof( T ), blank.ToString() );
      System.Enum currentEnum = (System.Enum)System.Enum.Parse( typeof( T ), current.ToString() );
      System.Enum selectedEnum = (System.Enum)System.Enum.Parse( typeof( T ), selected.ToString() );

      switch ( option )
      {
        case MergeOption.MergeWithDuplicate:

          if ( Equals( selectedEnum, blankEnum ) )
          {
            return current;
          }
          else
          {
            return selected;
          }

        case MergeOption.MergeWithExisting:

          if ( Equals( currentEnum, blankEnum ) )
          {
            return selected;
          }
          else
          {
            return current;
          }

        case MergeOption.Replace:

          return selected;

        default:

          return current;
      }
    }

    /// <summary>
    /// A value of -1 or below counts as unset. Example: current 3 and importing -1 return 3 under
    /// both MergeWithDuplicate and MergeWithExisting, and -1 under Replace. Current -1 and
    /// importing 2 under MergeWithExisting return 2. By C# overload resolution, int-typed fields
    /// use this overload rather than Merge&lt;T&gt;.
    /// </summary>
    private static int Merge( int current, int importing, MergeOption option )
    {
      switch ( option )
      {
        case MergeOption.MergeWithDuplicate:

          if ( importing > -1 )
          {
            return importing;
          }
          else
          {
            return current;
          }

        case MergeOption.MergeWithExisting:

          if ( current > -1 )
          {
            return current;
          }

          return importing;

        case MergeOption.Replace:

          return importing;

        case MergeOption.Keep:

          return current;

        default:

          return current;
      }
    }

    /// <summary>
    /// Null counts as missing, so the two merge options fall back to the other side only in that
    /// case. For a non-nullable value type the null tests are always false, and the method then
    /// behaves like Merge&lt;T&gt;. Replace copies selected even when it is null, which erases the
    /// current value.
    /// </summary>
    private static T MergeNullable<T>( T current, T selected, MergeOption option )
    {
      switch ( option )
      {
        case MergeOption.MergeWithDuplicate:
          return selected == null ? current : selected;

        case MergeOption.MergeWithExisting:
          return current == null ? selected : current;

        case MergeOption.Replace:
          return selected;

        default:
          return current;
      }
    }

    /// <summary>
    /// No value counts as empty here. MergeWithDuplicate takes the imported value just as Replace
    /// does, and MergeWithExisting keeps the current value just as Keep does. Example: IsLiving is
    /// true on current and false on the import; MergeWithDuplicate gives false.
    /// </summary>
    private static T Merge<T>( T current, T selected, MergeOption option )
    {
      switch ( option )
      {
        case MergeOption.Replace:
        case MergeOption.MergeWithDuplicate:

          return selected;

        case MergeOption.Keep:
        case MergeOption.MergeWithExisting:
        default:

          return current;
      }
    }

    #endregion

    #region Merge

    /// <summary>
    /// Text, Format and Language always move together, so a Format or Language is never paired with
    /// text from the other side. Text that is only white space counts as empty. MergeWithDuplicate
    /// skips a blank imported text, and MergeWithExisting copies only when a's text is blank. Only
    /// a is changed; b is only read.
    /// </summary>
    private static void MergeFormattedText( IFormattedText a, IFormattedText b, MergeOption option )
    {
      switch ( option )
      {
        case MergeOption.Replace:

          a.Text = b.Text;
          a.Format = b.Format;
          a.Language = b.Language;

          break;

        case MergeOption.MergeWithDuplicate:

          if ( string.IsNullOrWhiteSpace( b.Text ) )
          {
            return;
          }

          a.Text = b.Text;
          a.Format = b.Format;
          a.Language = b.Language;

          break;

        case MergeOption.MergeWithExisting:

          if ( !string.IsNullOrWhiteSpace( a.Text ) )
          {
            return;
          }

          a.Text = b.Text;
          a.Format = b.Format;
          a.Language = b.Language;

          break;

        case MergeOption.Keep:
        default:

          break;
      }
    }

    /// <summary>
    /// Both values are cast to string, so a non-string argument throws InvalidCastException while
    /// null passes through. White space counts as empty. Example: current "Smith" and other "  "
    /// give "Smith" under MergeWithDuplicate but "  " under Replace. Current "" and other "Smith"
    /// give "Smith" under MergeWithExisting.
    /// </summary>
    private static string MergeString( object current, object other, MergeOption option )
    {
      switch ( option )
      {
        case MergeOption.Replace:

          return (string)other;

        case MergeOption.MergeWithDuplicate:

          return string.IsNullOrWhiteSpace( (string)other ) ? (string)current : (string)other;

        case MergeOption.MergeWithExisting:

          return string.IsNullOrWhiteSpace( (string)current ) ? (string)other : (string)current;

        case MergeOption.Keep:
        default:

          return (string)current;
      }
    }

    /// <summary>
    /// Under the two merge options the result is the union of a and b under comparer. Clashing ids
    /// are renumbered, primary flags are settled between the two sides, and empty facts or names
    /// are pruned. Replace copies b's items, and Keep leaves a's items. When both sides are empty
    /// the method returns before touching a.
    /// </summary>
    private static void MergeUniqueCollection<T>( ICollection<T> a, ICollection<T> b, IEqualityComparer<T> comparer, MergeOption option ) where T : ObjectBase
    {
      if ( !a.Any() && !b.Any() )
      {
        return;
      }

      IEnumerable<T> result;

      switch ( option )
      {
        case MergeOption.MergeWithExisting:
        case MergeOption.MergeWithDuplicate:

          // Union yields a's items first, then each of b's items that comparer finds different
          // from all earlier ones, so a current item wins over an equal imported one.
          List<T> interim = a.Union(b, comparer).ToList();

          // items that share an id get a fresh one
          foreach ( T obj in interim.GroupBy( s => s.Id ).SelectMany( grp => grp.Skip(1) ) )
          {
            // Grouping keeps the first item of each id, which is a's item when a and b collide,
            // and renumbers the rest. The renumbered objects are the same instances that b still
            // holds.
            obj.Id = AppEnvironment.GuidEncoder.NewGuidString();
          }

          // Dispatches on the simple type name, so only types named exactly Fact or Name get this
          // step. It runs on the original a and b before a is replaced, and the flags it sets stay
          // on the shared instances that go into the result.
          switch ( typeof( T ).Name )
          {
            case "Fact":

              PurgeDuplicatePrimaryFacts( a.Cast<Fact>(), b.Cast<Fact>(), comparer as IEqualityComparer<Fact>, option );
              break;

            case "Name":

              PurgeDuplicatePrimaryNames( a.Cast<Name>(), b.Cast<Name>(), comparer as IEqualityComparer<Name>, option );
              break;
          }

          result = interim;
          break;

        case MergeOption.Replace:

          result = b;
          break;

        case MergeOption.Keep:
        default:

          result = a;
          break;
      }

      // ToList snapshots the result, which may be a itself or a lazy union over a, before a's
      // contents are replaced.
      CollectionExtensions.ReplaceAll( a, result.ToList() );

      // only merges tidy up facts and names afterwards
      if ( option != MergeOption.MergeWithExisting && option != MergeOption.MergeWithDuplicate )
      {
        return;
      }

      switch ( typeof( T ).Name )
      {
        case "Fact":

          foreach ( var duplicateGroup in a.Cast<Fact>().GroupBy( f => f.Tag ) )
          {
            // drop empty facts of a tag, but keep one if all facts of that tag are empty
            int count = duplicateGroup.Count();

            if ( count > 1 )
            {
              // A fact counts as empty when the comparer finds it equal to its CloneFact skeleton.
              // Example: a tag with three facts, two of them empty, gives interim a count of 2,
              // which is less than 3, so both empty facts are removed. If all three are empty, the
              // first is kept and two are removed. A tag with a single fact is never pruned.
              List<T> interim = duplicateGroup.Where( dl => ComparerRegistry.GetNameComparer().Equals( dl, CloneFact<T>( dl ) ) ).Cast<T>().ToList();
              if ( interim.Count < count )
              {
                CollectionExtensions.RemoveRange( a, interim );
              }
              else
              {
                CollectionExtensions.RemoveRange( a, interim.Skip( 1 ) );
              }
            }
          }

          // The snapshot is taken after pruning, so the primary reset and the notifications cover
          // only the facts that survived.
          List<Fact> afReset = a.Cast<Fact>().ToList();

          // reset is primary property if all are false
          foreach ( var dupes in afReset.GroupBy( f => f.Tag ) )
          {
            if ( dupes.All( d => d.IsPrimary == false ) )
            {
              Fact tFact = dupes.First();

              // The flag is set with events suspended, and the single notification per fact is
              // raised afterwards in the loop below.
              tFact.SuspendPropertyChangedEvent = true;
              tFact.IsPrimary = true;
              tFact.SuspendPropertyChangedEvent = false;
            }
          }

          // raise one change notification per fact
          foreach ( Fact f in afReset )
          {
            // The string comes from Localization3.StringTable. Each surviving fact raises it once,
            // including facts whose flag did not change.
            f.OnPropertyChanged( Localization3.StringTable.GetString( 49390 ) );
          }

          break;

        case "Name":

          // Unlike facts, names are not grouped: a name counts as empty when it equals its
          // CloneName skeleton under the family comparer, and the test spans the whole list. If
          // some names are not empty, every empty name is removed. If all names are empty, the
          // first one stays.
          List<T> namesResult = a.Cast<Name>().Where( nn => ComparerRegistry.GetFamilyComparer().Equals( nn, CloneName<T>( nn ) ) ).Cast<T>().ToList();

          if ( namesResult.Count < a.Count )
          {
            CollectionExtensions.RemoveRange( a, namesResult );
          }
          else
          {
            CollectionExtensions.RemoveRange( a, namesResult.Skip( 1 ) );
          }

          // reset is primary property if all are false
          List<Name> namesResetResult = a.Cast<Name>().ToList();

          // IsPrimary is set here without suspending events, unlike in the fact branch.
          // FirstOrDefault and the null check cover an empty list.
          if ( namesResetResult.All( s => !s.IsPrimary ) )
          {
            Name tName = namesResetResult.FirstOrDefault();

            if ( tName != null )
            {
              tName.IsPrimary = true;
            }
          }

          break;
      }
    }

    /// <summary>
    /// Handles options the same way as the unique merge but does no id renumbering and no fact or
    /// name tidying. It is used for custom ids and custom tags.
    /// </summary>
    private static void MergeSimpleCollection<T>( ICollection<T> a, ICollection<T> b, IEqualityComparer<T> comparer, MergeOption option )
    {
      if ( !a.Any() && !b.Any() )
      {
        return;
      }

      IEnumerable<T> result;

      switch ( option )
      {
        case MergeOption.MergeWithExisting:
        case MergeOption.MergeWithDuplicate:

          // Union is lazy here, and the ToList below materializes it before a changes.
          result = a.Union( b, comparer );
          break;

        case MergeOption.Replace:

          result = b;
          break;

        case MergeOption.Keep:
        default:

          result = a;
          break;
      }

      CollectionExtensions.ReplaceAll( a, result.ToList() );
    }

    /// <summary>
    /// Repeats the first half of MergeUniqueCollection&lt;T&gt; for an IList: union, id renumbering
    /// and primary settling. It does none of the empty-item pruning or primary reset that follows
    /// there.
    /// </summary>
    private static void MergeUniqueList<T>( IList<T> a, IList<T> b, IEqualityComparer<T> comparer, MergeOption option ) where T : ObjectBase
    {
      if ( !a.Any() && !b.Any() )
      {
        return;
      }

      IEnumerable<T> result;

      switch ( option )
      {
        case MergeOption.MergeWithExisting:
        case MergeOption.MergeWithDuplicate:

          List<T> interim = a.Union(b, comparer).ToList();

          // items that share an id get a fresh one
          foreach ( T obj in interim.GroupBy( s => s.Id ).SelectMany( grp => grp.Skip(1) ) )
          {
            obj.Id = AppEnvironment.GuidEncoder.NewGuidString();
          }

          switch ( typeof( T ).Name )
          {
            case "Fact":

              PurgeDuplicatePrimaryFacts( a.Cast<Fact>(), b.Cast<Fact>(), comparer as IEqualityComparer<Fact>, option );
              break;

            case "Name":

              PurgeDuplicatePrimaryNames( a.Cast<Name>(), b.Cast<Name>(), comparer as IEqualityComparer<Name>, option );
              break;
          }

          result = interim;
          break;

        case MergeOption.Replace:

          result = b;
          break;

        case MergeOption.Keep:
        default:

          result = a;
          break;
      }

      CollectionExtensions.ReplaceAll( a, result.ToList() );
    }

    /// <summary>
    /// Uses default string equality, which is ordinal and case-sensitive, so "Smith" and "smith"
    /// both survive. Distinct runs on every result, so Replace and Keep also drop repeated strings.
    /// Example: a {"x","x"} under Keep becomes {"x"}.
    /// </summary>
    private static void MergeUniqueCollection( ICollection<string> a, ICollection<string> b, MergeOption option )
    {
      if ( !a.Any() && !b.Any() )
      {
        return;
      }

      IEnumerable<string> result;

      switch ( option )
      {
        case MergeOption.MergeWithExisting:
        case MergeOption.MergeWithDuplicate:

          result = a.Union(b);
          break;

        case MergeOption.Replace:

          result = b;
          break;

        case MergeOption.Keep:
        default:

          result = a;
          break;
      }

      CollectionExtensions.ReplaceAll( a, result.Distinct().ToList() );
    }

    /// <summary>
    /// Writes other's data into current according to option; imported child items and links can end
    /// up shared with current's lists and the context. Fields are merged first, then child objects
    /// and lists, then relationships, then the story. Fact associations are remapped only after the
    /// facts merge, so imported facts are covered, and custom properties come last.
    /// </summary>
    private static void MergePerson( object current, object other, Dictionary<string, string> mergeIds, MergeOption option )
    {
      // merge all base properties
      ( (Person)current ).Face = Merge( ( (Person)current ).Face, ( (Person)other ).Face, option );
      ( (Person)current ).IsLiving = Merge( ( (Person)current ).IsLiving, ( (Person)other ).IsLiving, option );
      ( (Person)current ).IsEndOfTree = Merge( ( (Person)current ).IsEndOfTree, ( (Person)other ).IsEndOfTree, option );

      // Merge primary properties

      ( (Person)current ).PrimaryImageId = MergeString( ( (Person)current ).PrimaryImageId, ( (Person)other ).PrimaryImageId, option );
      ( (Person)current ).FamilyCrestId = MergeString( ( (Person)current ).FamilyCrestId, ( (Person)other ).FamilyCrestId, option );
      ( (Person)current ).BirthOrder = Merge( ( (Person)current ).BirthOrder, ( (Person)other ).BirthOrder, option );

      // Merge flags

      ( (Person)current ).Flag1 = Merge( ( (Person)current ).Flag1, ( (Person)other ).Flag1, option );
      ( (Person)current ).Flag2 = Merge( ( (Person)current ).Flag2, ( (Person)other ).Flag2, option );
      ( (Person)current ).Flag3 = Merge( ( (Person)current ).Flag3, ( (Person)other ).Flag3, option );
      ( (Person)current ).Flag4 = Merge( ( (Person)current ).Flag4, ( (Person)other ).Flag4, option );
      ( (Person)current ).Flag5 = Merge( ( (Person)current ).Flag5, ( (Person)other ).Flag5, option );
      ( (Person)current ).Flag6 = Merge( ( (Person)current ).Flag6, ( (Person)other ).Flag6, option );
      ( (Person)current ).Flag7 = Merge( ( (Person)current ).Flag7, ( (Person)other ).Flag7, option );
      ( (Person)current ).Flag8 = Merge( ( (Person)current ).Flag8, ( (Person)other ).Flag8, option );
      ( (Person)current ).Flag9 = Merge( ( (Person)current ).Flag9, ( (Person)other ).Flag9, option );

      // Merge child objects

      MergeBiology( ( (Person)current ).Biology, ( (Person)other ).Biology, option );
      MergePrivacy( ( (Person)current ).Privacy, ( (Person)other ).Privacy, option );
      // Names and Facts go through the tidying branch of MergeUniqueCollection. Associations use
      // MergeUniqueList, which does no pruning.
      MergeUniqueCollection( ( (Person)current ).Names.Names, ( (Person)other ).Names.Names, ComparerRegistry.GetFamilyComparer(), option );
      MergeUniqueCollection( ( (Person)current ).Citations.Citations, ( (Person)other ).Citations.Citations, ComparerRegistry.GetEventComparer(), option );
      MergeUniqueCollection( ( (Person)current ).Notes.Notes, ( (Person)other ).Notes.Notes, ComparerRegistry.GetAddressComparer(), option );
      MergeUniqueCollection( ( (Person)current ).Facts, ( (Person)other ).Facts, ComparerRegistry.GetNameComparer(), option );
      MergeUniqueList( ( (Person)current ).Associations, ( (Person)other ).Associations, ComparerRegistry.GetParentRefComparer(), option );
      // These are string collections, so they merge by plain value with no id renumbering.
      MergeUniqueCollection( ( (Person)current ).Multimedia, ( (Person)other ).Multimedia, option );
      MergeUniqueCollection( ( (Person)current ).Authors, ( (Person)other ).Authors, option );
      MergeUniqueCollection( ( (Person)current ).Aliases, ( (Person)other ).Aliases, option );
      MergeUniqueCollection( ( (Person)current ).AncestralInterests, ( (Person)other ).AncestralInterests, option );
      MergeUniqueCollection( ( (Person)current ).DescendantInterests, ( (Person)other ).DescendantInterests, option );

      // Changes FamilyTreeContext.Instance.Relationships as well as current, and uses mergeIds to
      // find the surviving people.
      MergeRelationships( current, other, mergeIds, option );

      // Story

      MergeStory( ( (Person)current ).Story, ( (Person)other ).Story, option );

      // Fix up ids

      foreach ( Association a in (( (Person)current ).Facts).SelectMany( f => f.Associations) )
      {
        // The blank check also keeps a null id away from TryGetValue, which throws
        // ArgumentNullException on a null key. Ids that are not in mergeIds stay as they are.
        if ( string.IsNullOrWhiteSpace( a.PersonId ) )
        {
          continue;
        }

        if ( mergeIds.TryGetValue( a.PersonId, out string newId ) )
        {
          a.PersonId = newId;
        }
      }

      MergeCustomProperties( current, other, option );
    }

    /// <summary>
    /// The merged FileId decides everything. When it equals current's id nothing else changes;
    /// otherwise the hashes and save times are copied from other so they belong to the adopted
    /// file. Example: Keep returns current's id and exits, while MergeWithExisting with a blank
    /// current id adopts the imported file and its metadata.
    /// </summary>
    private static void MergeStory( object current, object other, MergeOption option )
    {
      string fileId = MergeString( ( (Story)current ).FileId, ( (Story)other ).FileId, option );

      if ( ( (Story)current ).FileId == fileId )
      {
        return;
      }

      ( (Story)current ).FileId = fileId;
      ( (Story)current ).AnnotationsHash = ( (Story)other ).AnnotationsHash;
      ( (Story)current ).StoryHash = ( (Story)other ).StoryHash;
      ( (Story)current ).AnnotationFileLastSaved = ( (Story)other ).AnnotationFileLastSaved;
      ( (Story)current ).StoryFileLastSaved = ( (Story)other ).StoryFileLastSaved;
    }

    /// <summary>
    /// Uses Merge&lt;T&gt;, so MergeWithDuplicate takes the imported flags even when they are
    /// false.
    /// </summary>
    private static void MergePrivacy( object current, object other, MergeOption option )
    {
      ( (Privacy)current ).IsReadOnly = Merge( ( (Privacy)current ).IsReadOnly, ( (Privacy)other ).IsReadOnly, option );
      ( (Privacy)current ).IsPrivate = Merge( ( (Privacy)current ).IsPrivate, ( (Privacy)other ).IsPrivate, option );
    }

    /// <summary>
    /// Sex.NotYetKnown is the unset value, so under MergeWithDuplicate an imported NotYetKnown
    /// keeps the current sex. The explicit comparer casts throw InvalidCastException if the
    /// registry returns an object that lacks that interface.
    /// </summary>
    private static void MergeBiology( object current, object other, MergeOption option )
    {
      ( (Biology)current ).Sex = MergeEnum( Sex.NotYetKnown, ( (Biology)current ).Sex, ( (Biology)other ).Sex, option );

      MergeUniqueCollection( ( (Biology)current ).YDNA, ( (Biology)other ).YDNA, (IEqualityComparer<YDNA>)ComparerRegistry.GetReligionComparer(), option );
      MergeUniqueCollection( ( (Biology)current ).MtDNA, ( (Biology)other ).MtDNA, (IEqualityComparer<MtDNA>)ComparerRegistry.GetOccupationComparer(), option );
      MergeUniqueCollection( ( (Biology)current ).AtDNA, ( (Biology)other ).AtDNA, ComparerRegistry.GetLocationComparer(), option );
      MergeUniqueCollection( ( (Biology)current ).Notes.Notes, ( (Biology)other ).Notes.Notes, ComparerRegistry.GetAddressComparer(), option );
    }

    /// <summary>
    /// MergeWithDuplicate and MergeWithExisting both merge the imported links into current, and the
    /// option decides which side's details win. Keep leaves links untouched.
    /// </summary>
    private static void MergeRelationships( object current, object other, Dictionary<string, string> mergeIds, MergeOption option )
    {
      // Replace removes all of current's links from the shared context and re-adds other's links
      // through AddRelationship. Both merge options go through MergeRelationshipLinks, which uses
      // option only for the details of existing links.
      switch (option)
      {
        case MergeOption.Replace:

          ReplaceRelationships( current, other, mergeIds );
          break;

        case MergeOption.MergeWithDuplicate:

          MergeRelationshipLinks( current, other, option, mergeIds );
          break;

        case MergeOption.MergeWithExisting:

          MergeRelationshipLinks( current, other, option, mergeIds );
          break;

        case MergeOption.Keep:
        default:
          break;
      }
    }

    /// <summary>
    /// Runs before the merged list replaces current, so it sees the two original sides. Under
    /// MergeWithDuplicate the imported facts keep their primary flag and current's facts give it
    /// up; under MergeWithExisting it is the reverse. Replace and Keep change nothing here.
    /// </summary>
    private static void PurgeDuplicatePrimaryFacts( IEnumerable<Fact> currentFacts, IEnumerable<Fact> mergeFacts, IEqualityComparer<Fact> equalityComparer, MergeOption option )
    {
      switch ( option )
      {
        case MergeOption.MergeWithDuplicate:

          ClearPrimaryFacts( currentFacts, mergeFacts, equalityComparer );
          break;

        case MergeOption.MergeWithExisting:

          ClearPrimaryFacts( mergeFacts, currentFacts, equalityComparer );
          break;
      }
    }

    /// <summary>
    /// A primary fact loses its flag only when it has no comparer-equal twin on the kept side and
    /// the kept side has a fact with the same Tag. Example: current has a primary fact F1 with tag
    /// X and the import has a different fact F2 with tag X; MergeWithDuplicate clears F1's flag.
    /// With no tag-X fact on the import, F1 stays primary. The candidates are copied to a list
    /// before any flag changes.
    /// </summary>
    private static void ClearPrimaryFacts( IEnumerable<Fact> facts, IEnumerable<Fact> keptFacts, IEqualityComparer<Fact> equalityComparer )
    {
      List<Fact> keptFactsList = keptFacts.ToList();

      foreach ( Fact f in facts.Except( keptFactsList, equalityComparer ).Where( i => i.IsPrimary ).ToList() )
      {
        if ( keptFactsList.Any( dd => dd.Tag == f.Tag ) )
        {
          f.SuspendPropertyChangedEvent = true;
          f.IsPrimary = false;
          f.SuspendPropertyChangedEvent = false;
        }
      }
    }

    private static void PurgeDuplicatePrimaryNames( IEnumerable<Name> currentNames, IEnumerable<Name> mergeNames, IEqualityComparer<Name> equalityComparer, MergeOption option )
    {
      switch ( option )
      {
        case MergeOption.MergeWithDuplicate:

          ClearPrimaryNames( currentNames, mergeNames, equalityComparer );
          break;

        case MergeOption.MergeWithExisting:

          ClearPrimaryNames( mergeNames, currentNames, equalityComparer );
          break;
      }
    }

    /// <summary>
    /// There is no tag test here: every primary name with no match on the kept side is demoted,
    /// even when the kept side has no primary name. The reset in MergeUniqueCollection then makes
    /// the first name primary.
    /// </summary>
    private static void ClearPrimaryNames( IEnumerable<Name> names, IEnumerable<Name> keptNames, IEqualityComparer<Name> equalityComparer )
    {
      List<Name> keptNamesList = keptNames.ToList();

      foreach ( Name nn in names.Except( keptNamesList, equalityComparer ).Where( i => i.IsPrimary ).ToList() )
      {
        nn.SuspendPropertyChangedEvent = true;
        nn.IsPrimary = false;
        nn.SuspendPropertyChangedEvent = false;
      }
    }

    #endregion

    #region Merge Custom Properties

    /// <summary>
    /// Builds a bare fact that keeps only the tag, the family flag, the primary flag and the notes
    /// with blank text. The start or end time is copied for a side with no day, no year and month
    /// 0, and ages are copied for family facts. MergeUniqueCollection compares a fact with this
    /// skeleton to decide whether it is empty, so a fact that differs from it only in these parts
    /// is pruned.
    /// </summary>
    internal static Fact CloneFact<T>( object a ) where T : ObjectBase
    {
      Fact f = (Fact)a;
      Fact sbm = new Fact { IsFamily = f.IsFamily, Tag = f.Tag, IsPrimary = f.IsPrimary };

      List<Note> n = f.Notes.Notes.Where( note => string.IsNullOrWhiteSpace( note.Text ) ).ToList();
      sbm.Notes.AddRange( n );

      if (!f.FactDate.StartDay.HasValue && f.FactDate.StartMonth == 0 && !f.FactDate.StartYear.HasValue)
      {
        sbm.FactDate.StartTime = f.FactDate.StartTime;
      }

      if (!f.FactDate.EndDay.HasValue && f.FactDate.EndMonth == 0 && !f.FactDate.EndYear.HasValue)
      {
        sbm.FactDate.EndTime = f.FactDate.EndTime;
      }

      if ( f.IsFamily )
      {
        CollectionExtensions.ReplaceAll( sbm.Ages, f.Ages );
      }

      return sbm;
    }

    /// <summary>
    /// Builds a name from two empty strings, the original's primary flag and its notes with blank
    /// text, for the emptiness test in MergeUniqueCollection.
    /// </summary>
    internal static Name CloneName<T>( object a ) where T : ObjectBase
    {
      Name n = (Name)a;
      Name sbm = new Name( string.Empty, string.Empty, n.IsPrimary );

      List<Note> interim = n.Notes.Notes.Where( note => string.IsNullOrWhiteSpace( note.Text ) ).ToList();
      sbm.Notes.AddRange( interim );

      return sbm;
    }

    /// <summary>
    /// Resolves both ends through mergeIds, looks them up in FamilyTreeContext.Instance.People and
    /// writes the people found onto the imported link itself. The link is added only when both
    /// people exist and no relationship of the same runtime type already involves both of them, so
    /// two calls for one pair add one link. Example: a link whose Person2Id maps to an id missing
    /// from People is dropped.
    /// </summary>
    private static void AddRelationship( RelationshipLink link, Dictionary<string, string> mergeIds )
    {
      FamilyTreeContext context = FamilyTreeContext.Instance;

      link.Person1 = context.People.Find( mergeIds.TryGetValue( link.Person1Id, out string person1Id ) ? person1Id : link.Person1Id, null );
      link.Person2 = context.People.Find( mergeIds.TryGetValue( link.Person2Id, out string person2Id ) ? person2Id : link.Person2Id, null );

      if ( link.Person1 == null || link.Person2 == null )
      {
        return;
      }

      if ( context.Relationships.Any( rel => rel.GetType() == link.GetType() && rel.InvolvesPerson( (Person)link.Person1 ) && rel.InvolvesPerson( (Person)link.Person2 ) ) )
      {
        return;
      }

      context.Relationships.Add( link );
    }

    private static void ReplaceRelationships( object current, object other, Dictionary<string, string> mergeIds )
    {
      // Current's links are removed from the shared list before other's links are offered, so a
      // re-added link between the same two people no longer meets a duplicate.
      CollectionExtensions.RemoveRange( FamilyTreeContext.Instance.Relationships, ( (Person)current ).RelationshipLinks );

      foreach ( RelationshipLink link in ( (Person)other ).RelationshipLinks )
      {
        AddRelationship( link, mergeIds );
      }
    }

    /// <summary>
    /// For each imported link, finds the surviving people for current, for other and for the link's
    /// partner through mergeIds and People. A link to a partner that current is already linked with
    /// is merged into that link; otherwise the imported link is added through AddRelationship.
    /// Links whose partner or person cannot be found are skipped, and so are links that are neither
    /// parent-child nor spouse links.
    /// </summary>
    private static void MergeRelationshipLinks( object current, object other, MergeOption option, Dictionary<string, string> mergeIds )
    {
      foreach ( RelationshipLink link in ( (Person)other ).RelationshipLinks )
      {
        ObservableCollectionBase<Person> people = FamilyTreeContext.Instance.People;

        string currentId = ( (ObjectBase)current ).Id;
        Person person = people.Find( mergeIds.TryGetValue( currentId, out string newCurrentId ) ? newCurrentId : currentId, null );

        string otherId = ( (ObjectBase)other ).Id;
        Person otherPerson = people.Find( mergeIds.TryGetValue( otherId, out string newOtherId ) ? newOtherId : otherId, null );

        string partnerId = ( (ObjectBase)link.GetOtherPerson( otherPerson ) ).Id;
        Person partner = people.Find( mergeIds.TryGetValue( partnerId, out string newPartnerId ) ? newPartnerId : partnerId, null );

        if ( partner == null || person == null )
        {
          continue;
        }

        ParentChildLink parentChildLink = link as ParentChildLink;

        if ( parentChildLink != null )
        {
          // Any existing parent-child link of person that involves partner counts as the match.
          ParentChildLink childLink = person.ParentChildRelationships.FirstOrDefault( rel => rel.InvolvesPerson( partner ) );

          if ( childLink == null )
          {
            AddRelationship( link, mergeIds );
            continue;
          }

          childLink.ParentChildModifier = Merge( childLink.ParentChildModifier, parentChildLink.ParentChildModifier, option );
          // The custom modifier follows MergeString, so a blank imported text keeps the current
          // one under MergeWithDuplicate.
          childLink.CustomParentChildModifier = MergeString( childLink.CustomParentChildModifier, parentChildLink.CustomParentChildModifier, option );
          continue;
        }

        SpouseLink current2 = link as SpouseLink;

        if ( current2 == null )
        {
          continue;
        }

        SpouseLink spouseLink = person.SpouseLinks.FirstOrDefault( rel => rel.InvolvesPerson( partner ) );

        if ( spouseLink == null )
        {
          AddRelationship( link, mergeIds );
          continue;
        }

        // Spouse details merge the same way as a person's. Facts here go through the unique merge,
        // so they are also pruned and their primary flags reset.
        MergeUniqueList( spouseLink.Associations, current2.Associations, ComparerRegistry.GetParentRefComparer(), option );
        MergeUniqueCollection( spouseLink.Citations.Citations, current2.Citations.Citations, ComparerRegistry.GetEventComparer(), option );
        MergeUniqueCollection( spouseLink.Notes.Notes, current2.Notes.Notes, ComparerRegistry.GetAddressComparer(), option );
        MergeUniqueCollection( spouseLink.Facts, current2.Facts, ComparerRegistry.GetNameComparer(), option );

        MergeUniqueCollection( spouseLink.Multimedia, current2.Multimedia, option );
        MergeUniqueCollection( spouseLink.Authors, current2.Authors, option );

        MergePrivacy( spouseLink.Privacy, current2.Privacy, option );

        spouseLink.SpouseOrder = Merge( spouseLink.SpouseOrder, current2.SpouseOrder, option );
        spouseLink.PersonOrder = Merge( spouseLink.PersonOrder, current2.PersonOrder, option );
        spouseLink.SpouseRelationshipStatus = Merge( spouseLink.SpouseRelationshipStatus, current2.SpouseRelationshipStatus, option );

        // Fix up ids

        foreach ( Association a in spouseLink.Associations )
        {
          if ( string.IsNullOrWhiteSpace( a.PersonId ) )
          {
            continue;
          }

          if ( mergeIds.TryGetValue( a.PersonId, out string newId ) )
          {
            a.PersonId = newId;
          }
        }

        // Associations inside the link's facts are remapped as well, with the same blank check.
        // Ids that are not in mergeIds are kept.
        foreach ( Association a in spouseLink.Facts.SelectMany( f => f.Associations ) )
        {
          if ( string.IsNullOrWhiteSpace( a.PersonId ) )
          {
            continue;
          }

          if ( mergeIds.TryGetValue( a.PersonId, out string newId ) )
          {
            a.PersonId = newId;
          }
        }
      }
    }

    /// <summary>
    /// Merges the title, notes, address and custom properties. The Address object is updated in
    /// place, not replaced.
    /// </summary>
    private static void MergeRepository( object current, object other, MergeOption option )
    {
      ( (Repository)current ).Title = MergeString( ( (Repository)current ).Title, ( (Repository)other ).Title, option );

      MergeUniqueCollection( ( (Repository)current ).Notes.Notes, ( (Repository)other ).Notes.Notes, ComparerRegistry.GetAddressComparer(), option );

      MergeAddress( ( (Repository)current ).Address, ( (Repository)other ).Address, option );

      MergeCustomProperties( current, other, option );
    }

    /// <summary>
    /// String fields follow the MergeString blank rules, and ActualText moves as one unit of text,
    /// format and language. DataEvents and Repositories go through the unique merge, and Multimedia
    /// through the string overload.
    /// </summary>
    private static void MergeSource( object current, object other, MergeOption option )
    {
      ( (Source)current ).Abbreviation = MergeString( ( (Source)current ).Abbreviation, ( (Source)other ).Abbreviation, option );
      ( (Source)current ).Author = MergeString( ( (Source)current ).Author, ( (Source)other ).Author, option );
      ( (Source)current ).Publisher = MergeString( ( (Source)current ).Publisher, ( (Source)other ).Publisher, option );
      ( (Source)current ).ResponsibleAgency = MergeString( ( (Source)current ).ResponsibleAgency, ( (Source)other ).ResponsibleAgency, option );
      ( (Source)current ).Title = MergeString( ( (Source)current ).Title, ( (Source)other ).Title, option );

      MergeFormattedText( ( (Source)current ).ActualText, ( (Source)other ).ActualText, option );

      MergeUniqueCollection( ( (Source)current ).DataNotes.Notes, ( (Source)other ).DataNotes.Notes, ComparerRegistry.GetAddressComparer(), option );
      MergeUniqueCollection( ( (Source)current ).Notes.Notes, ( (Source)other ).Notes.Notes, ComparerRegistry.GetAddressComparer(), option );

      MergeUniqueCollection( ( (Source)current ).DataEvents, ( (Source)other ).DataEvents, (IEqualityComparer<SourceDataEvent>)ComparerRegistry.GetFactComparer(), option );
      MergeUniqueCollection( ( (Source)current ).Repositories, ( (Source)other ).Repositories, ComparerRegistry.GetTagComparer(), option );

      MergeUniqueCollection( ( (Source)current ).Multimedia, ( (Source)other ).Multimedia, option );

      MergeCustomProperties( current, other, option );
    }

    /// <summary>
    /// Each field decides on its own, so under MergeWithDuplicate a blank imported Phone keeps
    /// current's phone while a non-blank imported Website is taken.
    /// </summary>
    private static void MergeAddress( object current, object other, MergeOption option )
    {
      ( (Address)current ).Details = MergeString( ( (Address)current ).Details, ( (Address)other ).Details, option );
      ( (Address)current ).Phone = MergeString( ( (Address)current ).Phone, ( (Address)other ).Phone, option );
      ( (Address)current ).Website = MergeString( ( (Address)current ).Website, ( (Address)other ).Website, option );
      ( (Address)current ).Email = MergeString( ( (Address)current ).Email, ( (Address)other ).Email, option );
      ( (Address)current ).Fax = MergeString( ( (Address)current ).Fax, ( (Address)other ).Fax, option );
    }

    /// <summary>
    /// IsPrimary uses Merge&lt;T&gt;, so MergeWithDuplicate takes the imported flag even when it is
    /// false.
    /// </summary>
    private static void MergeAuthors( object current, object other, MergeOption option )
    {
      ( (Author)current ).Name = MergeString( ( (Author)current ).Name, ( (Author)other ).Name, option );
      ( (Author)current ).IsPrimary = Merge( ( (Author)current ).IsPrimary, ( (Author)other ).IsPrimary, option );

      MergeAddress( ( (Author)current ).Address, ( (Author)other ).Address, option );

      MergeUniqueCollection( ( (Author)current ).Notes.Notes, ( (Author)other ).Notes.Notes, ComparerRegistry.GetAddressComparer(), option );
      MergeUniqueCollection( ( (Author)current ).Multimedia, ( (Author)other ).Multimedia, option );

      MergeCustomProperties( current, other, option );
    }

    private static void MergeTask( object current, object other, MergeOption option )
    {
      // Dates
      MergeDate( ( (Task)current ).ClosedDate, ( (Task)other ).ClosedDate, option );
      // The CustomDate objects are updated in place, field by field, so references to them stay
      // valid.
      MergeDate( ( (Task)current ).OpenDate, ( (Task)other ).OpenDate, option );
      MergeDate( ( (Task)current ).ReviewDate, ( (Task)other ).ReviewDate, option );

      // base merge
      ( (Task)current ).Description = MergeString( ( (Task)current ).Description, ( (Task)other ).Description, option );
      ( (Task)current ).Title = MergeString( ( (Task)current ).Title, ( (Task)other ).Title, option );
      ( (Task)current ).Location = MergeString( ( (Task)current ).Location, ( (Task)other ).Location, option );
      ( (Task)current ).Type = MergeString( ( (Task)current ).Type, ( (Task)other ).Type, option );
      ( (Task)current ).Category = MergeString( ( (Task)current ).Category, ( (Task)other ).Category, option );
      ( (Task)current ).Comments = MergeString( ( (Task)current ).Comments, ( (Task)other ).Comments, option );
      ( (Task)current ).Results = MergeString( ( (Task)current ).Results, ( (Task)other ).Results, option );
      ( (Task)current ).RepositoryId = MergeString( ( (Task)current ).RepositoryId, ( (Task)other ).RepositoryId, option );
      ( (Task)current ).SourceId = MergeString( ( (Task)current ).SourceId, ( (Task)other ).SourceId, option );

      ( (Task)current ).Priority = Merge( ( (Task)current ).Priority, ( (Task)other ).Priority, option );
      ( (Task)current ).CustomPriority = MergeString( ( (Task)current ).CustomPriority, ( (Task)other ).CustomPriority, option );

      ( (Task)current ).Status = Merge( ( (Task)current ).Status, ( (Task)other ).Status, option );
      ( (Task)current ).CustomStatus = MergeString( ( (Task)current ).CustomStatus, ( (Task)other ).CustomStatus, option );

      // Unique Collections
      MergeUniqueCollection( ( (Task)current ).People, ( (Task)other ).People, option );

      // CustomProperties
      MergeCustomProperties( current, other, option );
    }

    /// <summary>
    /// Calendars, descriptor and flags go through Merge, and nullable parts go through
    /// MergeNullable, so under the merge options one date can combine parts from both sides.
    /// Example under MergeWithDuplicate: current StartYear 1900 with StartDay null, and other
    /// StartYear null with StartDay 5, give StartYear 1900 and StartDay 5. Text and InterpretedText
    /// follow MergeString.
    /// </summary>
    private static void MergeDate( object current, object other, MergeOption option )
    {
      ( (CustomDate)current ).StartCalendar = Merge( ( (CustomDate)current ).StartCalendar, ( (CustomDate)other ).StartCalendar, option );
      ( (CustomDate)current ).EndCalendar = Merge( ( (CustomDate)current ).EndCalendar, ( (CustomDate)other ).EndCalendar, option );

      ( (CustomDate)current ).DateDescriptor = Merge( ( (CustomDate)current ).DateDescriptor, ( (CustomDate)other ).DateDescriptor, option );

      ( (CustomDate)current ).StartTime = MergeNullable( ( (CustomDate)current ).StartTime, ( (CustomDate)other ).StartTime, option );
      ( (CustomDate)current ).StartEra = MergeNullable( ( (CustomDate)current ).StartEra, ( (CustomDate)other ).StartEra, option );
      ( (CustomDate)current ).StartDay = MergeNullable( ( (CustomDate)current ).StartDay, ( (CustomDate)other ).StartDay, option );
      ( (CustomDate)current ).StartMonth = MergeNullable( ( (CustomDate)current ).StartMonth, ( (CustomDate)other ).StartMonth, option );
      ( (CustomDate)current ).StartYear = MergeNullable( ( (CustomDate)current ).StartYear, ( (CustomDate)other ).StartYear, option );

      ( (CustomDate)current ).IsStartDayLeap = Merge( ( (CustomDate)current ).IsStartDayLeap, ( (CustomDate)other ).IsStartDayLeap, option );
      ( (CustomDate)current ).IsStartMonthLeap = Merge( ( (CustomDate)current ).IsStartMonthLeap, ( (CustomDate)other ).IsStartMonthLeap, option );
      ( (CustomDate)current ).IsStartYearDual = Merge( ( (CustomDate)current ).IsStartYearDual, ( (CustomDate)other ).IsStartYearDual, option );

      ( (CustomDate)current ).EndTime = MergeNullable( ( (CustomDate)current ).EndTime, ( (CustomDate)other ).EndTime, option );
      ( (CustomDate)current ).EndEra = MergeNullable( ( (CustomDate)current ).EndEra, ( (CustomDate)other ).EndEra, option );
      ( (CustomDate)current ).EndDay = MergeNullable( ( (CustomDate)current ).EndDay, ( (CustomDate)other ).EndDay, option );
      ( (CustomDate)current ).EndMonth = MergeNullable( ( (CustomDate)current ).EndMonth, ( (CustomDate)other ).EndMonth, option );
      ( (CustomDate)current ).EndYear = MergeNullable( ( (CustomDate)current ).EndYear, ( (CustomDate)other ).EndYear, option );

      ( (CustomDate)current ).IsEndDayLeap = Merge( ( (CustomDate)current ).IsEndDayLeap, ( (CustomDate)other ).IsEndDayLeap, option );
      ( (CustomDate)current ).IsEndMonthLeap = Merge( ( (CustomDate)current ).IsEndMonthLeap, ( (CustomDate)other ).IsEndMonthLeap, option );
      ( (CustomDate)current ).IsEndYearDual = Merge( ( (CustomDate)current ).IsEndYearDual, ( (CustomDate)other ).IsEndYearDual, option );

      ( (CustomDate)current ).InterpretedText = MergeString( ( (CustomDate)current ).InterpretedText, ( (CustomDate)other ).InterpretedText, option );
      ( (CustomDate)current ).Text = MergeString( ( (CustomDate)current ).Text, ( (CustomDate)other ).Text, option );
    }

    /// <summary>
    /// Metadata is merged under every option. MultimediaType.Blank is the unset value, so under
    /// MergeWithDuplicate an imported Blank keeps the current type.
    /// </summary>
    private static void MergePackagedFile( object current, object other, MergeOption option )
    {
      MergeDate( ( (PackagedFile)current ).Properties.Date, ( (PackagedFile)other ).Properties.Date, option );
      ( (PackagedFile)current ).Properties.Description = MergeString( ( (PackagedFile)current ).Properties.Description, ( (PackagedFile)other ).Properties.Description, option );
      ( (PackagedFile)current ).Properties.CustomMultimediaType = MergeString( ( (PackagedFile)current ).Properties.CustomMultimediaType, ( (PackagedFile)other ).Properties.CustomMultimediaType, option );
      ( (PackagedFile)current ).Properties.MultimediaType = MergeEnum( MultimediaType.Blank, ( (PackagedFile)current ).Properties.MultimediaType, ( (PackagedFile)other ).Properties.MultimediaType, option );
      ( (PackagedFile)current ).Properties.PlaceDetails.Description = MergeString( ( (PackagedFile)current ).Properties.PlaceDetails.Description, ( (PackagedFile)other ).Properties.PlaceDetails.Description, option );
      ( (PackagedFile)current ).Properties.Rating = MergeNullable( ( (PackagedFile)current ).Properties.Rating, ( (PackagedFile)other ).Properties.Rating, option );
      ( (PackagedFile)current ).Properties.Title = MergeString( ( (PackagedFile)current ).Properties.Title, ( (PackagedFile)other ).Properties.Title, option );

      MergePrivacy( ( (PackagedFile)current ).Privacy, ( (PackagedFile)other ).Privacy, option );
      MergeUniqueCollection( ( (PackagedFile)current ).Citations.Citations, ( (PackagedFile)other ).Citations.Citations, ComparerRegistry.GetEventComparer(), option );
      MergeUniqueCollection( ( (PackagedFile)current ).Notes.Notes, ( (PackagedFile)other ).Notes.Notes, ComparerRegistry.GetAddressComparer(), option );

      // The file name, path and resolve state are copied only under Replace, all four together, so
      // under the merge options current keeps pointing at its own file.
      if ( option == MergeOption.Replace )
      {
        ( (PackagedFile)current ).OriginalFileName = ( (PackagedFile)other ).OriginalFileName;
        ( (PackagedFile)current ).RelativePath = ( (PackagedFile)other ).RelativePath;
        ( (PackagedFile)current ).IsResolved = ( (PackagedFile)other ).IsResolved;
        ( (PackagedFile)current ).ResolveInfo = ( (PackagedFile)other ).ResolveInfo;
      }

      MergeCustomProperties( current, other, option );
    }

    /// <summary>
    /// Runs last in every entity merge. Ids and tags use MergeSimpleCollection, so items equal
    /// under the registry comparer collapse and no ids are renumbered.
    /// </summary>
    private static void MergeCustomProperties( object current, object other, MergeOption option )
    {
      MergeSimpleCollection( ( (ObjectBase)current ).CustomIds, ( (ObjectBase)other ).CustomIds, (IEqualityComparer<CustomUniqueId>)ComparerRegistry.GetDocumentComparer(), option );
      MergeSimpleCollection( ( (ObjectBase)current ).CustomTags, ( (ObjectBase)other ).CustomTags, ComparerRegistry.GetPhotoComparer(), option );
    }

    #endregion
  }
}
