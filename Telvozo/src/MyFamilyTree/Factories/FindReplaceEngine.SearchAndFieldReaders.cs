/*
 * Runs a find-and-replace pass over a family tree and supplies the small per-field readers it
 * relies on. FindAll stores the regex options, state object and find options in static fields. It
 * then walks people, media files, sources, repositories, tasks, authors and the family properties
 * in turn, handing each to a Search method together with the shared result list. ReplaceAll
 * likewise stores its argument in a static field before replacing in each item, so both entry
 * points depend on static state set at the start of each call. Most remaining methods cast an
 * object to a model type and return one member, usually followed by a method returning that
 * field's localized label.
 */
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace MyFamilyTree.Factories
{
    internal static partial class FindReplaceEngine
    {
        /// <summary>
        /// Stores reg in a static field first, so ReplaceInItem sees it for every item. With an empty
        /// sequence only the field changes. A later call replaces the value for all following work.
        /// </summary>
        internal static void ReplaceAll(IEnumerable<FindReplaceItem> value, object reg)
        {
            _AlgoFilter = reg;
            foreach (FindReplaceItem fri in value)
            {
                // If ReplaceInItem throws partway through, the loop stops at that item and the
                // static field still holds reg for any later call.
                ReplaceInItem(fri);
            }
        }

        /// <summary>
        /// Searches the whole tree with the given settings. results is passed by ref to every
        /// Search call, so any of them may replace the collection; the caller receives whichever
        /// instance is left at the end.
        /// </summary>
        internal static void FindAll(object context, ref ObservableCollectionBase<FindReplaceItem> results, object state, System.Text.RegularExpressions.RegexOptions regexOptions, FindReplaceOptions options)
        {
            // The three settings are written to static fields before the first Search call runs.
            // They stay set after this method returns, until the next FindAll overwrites them.
            _GetterFilter = regexOptions;
            _FactoryFilter = state;
            m_DispatcherFilter = options;
            // Receives the result list before any kind of object has been searched.
            FindDistributedException(results);
            // Only people whose privacy is not read-only are searched; the others
            // never reach the result list.
            foreach (Person remote in ((FamilyTreeData)CalculateDistributedStrategy()).People.Where(p => !p.IsReadOnly))
            {
                SearchPerson(remote, ref results);
            }
            // Only media files for which the listener predicate returns true are searched. The
            // tree is fetched again for each loop, so each collection comes from whatever
            // CalculateDistributedStrategy returns at that moment.
            foreach (PackagedFile pf in ((FamilyTreeData)CalculateDistributedStrategy()).Multimedia.Where(ConnectionPredicateProperty.baseListener.CollectGenericSystem))
            {
                SearchMediaFile(pf, ref results);
            }
            // Sources, repositories and tasks are searched without any filter, in that fixed order
            // after people and media.
            foreach (Source src in ((FamilyTreeData)CalculateDistributedStrategy()).Sources)
            {
                SearchSource(src, ref results);
            }
            foreach (Repository rep in ((FamilyTreeData)CalculateDistributedStrategy()).Repositories)
            {
                SearchRepository(rep, ref results);
            }
            foreach (Telvozo.MyFamilyTree.Task tsk in ((FamilyTreeData)CalculateDistributedStrategy()).Tasks)
            {
                SearchTask(tsk, ref results);
            }
            // Authors come through two helper calls rather than a FamilyTreeData property. The
            // value must be a Collection<Author>, or the cast throws InvalidCastException before
            // any author is searched.
            foreach (Author auth in (Collection<Author>)ValidateDistributedException(UpdateDistributedException(CalculateDistributedStrategy())))
            {
                SearchAuthor(auth, ref results);
            }
            // The family properties are searched last, as a single object rather than as a
            // collection.
            SearchFamilyProperties(ReflectDistributedException(UpdateDistributedException(CalculateDistributedStrategy())), ref results);
        }

        /// <summary>
        /// Reader for a person's names. Like the other readers in this file, it throws
        /// InvalidCastException when item is not of the type it casts to.
        /// </summary>
        internal static object RevertDistributedFactory(object item)
        {
            return ((Person)item).Names;
        }

        internal static object AssetDistributedRules(object item)
        {
            return ((Person)item).Story;
        }

        /// <summary>
        /// Casts to ObjectBaseWithNote, so it reads notes from any object of that base type, not
        /// only from a Person.
        /// </summary>
        internal static object PrepareDistributedRules(object item)
        {
            return ((ObjectBaseWithNote)item).Notes;
        }

        internal static object ChangeDistributedRules(object item)
        {
            return ((Person)item).Biology;
        }

        internal static object DefineDistributedRules(object item)
        {
            return ((Person)item).Citations;
        }

        internal static object DeleteDistributedRules(object item)
        {
            return ((Person)item).ContactAddress;
        }

        /// <summary>
        /// The DNA test name and description readers are each followed by the parameterless method
        /// that returns the label resource for that field.
        /// </summary>
        internal static object PatchDistributedRules(object item)
        {
            return ((DNATest)item).Name;
        }

        /// <summary>
        /// Takes an id instead of an item, passes it on unchanged and returns whatever the
        /// CustomerCustomer call gives for it.
        /// </summary>
        internal static object StopDistributedRules(int id)
        {
            return CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// Label for the test-name reader above. Other parameterless methods placed right after a
        /// reader fill the same role for their field.
        /// </summary>
        internal static object ConcatDistributedRules()
        {
            return Resources.PersonDetails_TestName;
        }

        internal static object PostDistributedRules(object item)
        {
            return ((DNATest)item).Description;
        }

        internal static object CompareDistributedRules()
        {
            return Resources.PersonDetails_TestDescription;
        }

        /// <summary>
        /// The Y-DNA readers cover haplogroup, STR marker and repeats, and SNP RSID, position and
        /// genotype, each followed by its own label method.
        /// </summary>
        internal static object CallDistributedRules(object item)
        {
            return ((YDNA)item).Haplogroup;
        }

        internal static object CreateDistributedRules()
        {
            return Resources.PersonDetails_Haplogroup;
        }

        internal static object InterruptDistributedRules(object item)
        {
            return ((YDNASTR)item).Marker;
        }

        internal static object PublishDistributedRules()
        {
            return Resources.PersonDetails_Marker;
        }

        internal static object AddDistributedRules(object item)
        {
            return ((YDNASTR)item).Repeats;
        }

        internal static object InsertDistributedRules()
        {
            return Resources.PersonDetails_Repeats;
        }

        internal static object CalcDistributedRules(object item)
        {
            return ((YDNASNP)item).RSID;
        }

        internal static object OrderDistributedRules()
        {
            return Resources.PersonDetails_RSID;
        }

        internal static object CancelDistributedRules(object item)
        {
            return ((YDNASNP)item).Position;
        }

        internal static object CloneDistributedRules()
        {
            return Resources.PersonDetails_Position;
        }

        internal static object EnableDistributedRules(object item)
        {
            return ((YDNASNP)item).Genotype;
        }

        internal static object RestartDistributedRules()
        {
            return Resources.PersonDetails_Genotype;
        }

        /// <summary>
        /// No label method follows the mtDNA haplogroup reader. The mtDNA difference reader below
        /// is followed by the generic value label instead of one named for its field.
        /// </summary>
        internal static object AwakeDistributedRules(object item)
        {
            return ((MtDNA)item).Haplogroup;
        }

        internal static object MoveDistributedRules(object item)
        {
            return ((MtDNASNP)item).Difference;
        }

        internal static object ListDistributedRules()
        {
            return Resources.PersonDetails_Value;
        }

        /// <summary>
        /// Autosomal STR readers for marker and repeats. No label method directly follows either
        /// one.
        /// </summary>
        internal static object DestroyDistributedRules(object item)
        {
            return ((AtDNASTR)item).Marker;
        }

        internal static object PopDistributedRules(object item)
        {
            return ((AtDNASTR)item).Repeats;
        }

        /// <summary>
        /// Of the autosomal SNP readers, only the chromosome reader is followed by a label method.
        /// </summary>
        internal static object ExcludeDistributedRules(object item)
        {
            return ((AtDNASNP)item).RSID;
        }

        internal static object CustomizeDistributedRules(object item)
        {
            return ((AtDNASNP)item).Chromosome;
        }

        internal static object ViewDistributedRules()
        {
            return Resources.PersonDetails_Chromosome;
        }

        internal static object InitDistributedRules(object item)
        {
            return ((AtDNASNP)item).Position;
        }

        internal static object FindDistributedRules(object item)
        {
            return ((AtDNASNP)item).Genotype;
        }

        /// <summary>
        /// Author name and language preference each have a label method; the full-address reader
        /// that follows does not.
        /// </summary>
        internal static object UpdateDistributedRules(object item)
        {
            return ((Author)item).Name;
        }

        internal static object ValidateDistributedRules()
        {
            return Resources.Authors_Name;
        }

        internal static object ReflectDistributedRules(object item)
        {
            return ((Author)item).LanguagePreference;
        }

        internal static object ResetDistributedRules()
        {
            return Resources.Authors_LanguagePreference;
        }

        internal static object IncludeDistributedRules(object item)
        {
            return ((Author)item).FullAddress;
        }

        /// <summary>
        /// Association type has a label method, while the association citations reader does not.
        /// </summary>
        internal static object QueryDistributedRules(object item)
        {
            return ((Association)item).Type;
        }

        internal static object ConnectDistributedRules()
        {
            return Resources.PersonDetails_Type;
        }

        internal static object TestDistributedRules(object item)
        {
            return ((Association)item).Citations;
        }

        /// <summary>
        /// The spouse and parent relationship readers return link notes and citations, and none is
        /// followed by a label method.
        /// </summary>
        internal static object DisableDistributedRules(object item)
        {
            return ((SpouseRelationship)item).LinkNotes;
        }

        internal static object CollectDistributedRules(object item)
        {
            return ((SpouseRelationship)item).Citations;
        }

        internal static object FlushDistributedRules(object item)
        {
            return ((ParentRelationship)item).LinkNotes;
        }

        internal static object SortDistributedRules(object item)
        {
            return ((FamilyProperties)item).Title;
        }

        internal static object VisitDistributedRules()
        {
            return Resources.Properties_Title;
        }

        internal static object GetDistributedRules(object item)
        {
            return ((FamilyProperties)item).Description;
        }

        internal static object SearchDistributedRules()
        {
            return Resources.Properties_Description;
        }

        internal static object SetupDistributedRules(object item)
        {
            return ((FamilyProperties)item).Copyright;
        }

        internal static object ComputeDistributedRules()
        {
            return Resources.Properties_Copyright;
        }

        internal static object PushDistributedRules(object item)
        {
            return ((FamilyProperties)item).LanguageOfText;
        }

        internal static object RunDistributedRules()
        {
            return Resources.Properties_LanguageOfText;
        }

        /// <summary>
        /// Place description, longitude and latitude each return the raw member, paired with a
        /// label method.
        /// </summary>
        internal static object FillDistributedRules(object item)
        {
            return ((Place)item).Description;
        }

        internal static object PrintDistributedRules()
        {
            return Resources.Places_Description;
        }

        internal static object SelectDistributedRules(object item)
        {
            return ((Place)item).Longitude;
        }

        internal static object LogoutDistributedRules()
        {
            return Resources.Places_Longitude;
        }

        internal static object SetDistributedRules(object item)
        {
            return ((Place)item).Latitude;
        }

        internal static object StartDistributedRules()
        {
            return Resources.Places_Latitude;
        }

        /// <summary>
        /// Address readers, each paired with a label method from the Addresses resources.
        /// </summary>
        internal static object ResolveDistributedRules(object item)
        {
            return ((Address)item).ContactName;
        }

        internal static object NewDistributedRules()
        {
            return Resources.Addresses_ContactName;
        }

        internal static object ReadDistributedRules(object item)
        {
            return ((Address)item).Line1;
        }

        internal static object MapDistributedRules()
        {
            return Resources.Addresses_Line1;
        }

        internal static object ManageDistributedRules(object item)
        {
            return ((Address)item).Line2;
        }

        internal static object RemoveDistributedRules()
        {
            return Resources.Addresses_Line2;
        }

        internal static object VerifyDistributedRules(object item)
        {
            return ((Address)item).Line3;
        }

        internal static object LoginDistributedRules()
        {
            return Resources.Addresses_Line3;
        }

        internal static object WriteDistributedRules(object item)
        {
            return ((Address)item).City;
        }

        internal static object CheckDistributedRules()
        {
            return Resources.Addresses_City;
        }

        internal static object RateDistributedRules(object item)
        {
            return ((Address)item).State;
        }

        internal static object InstantiateDistributedRules()
        {
            return Resources.Addresses_State;
        }

        internal static object ForgotDistributedRules(object item)
        {
            return ((Address)item).Country;
        }

        internal static object CalculateDistributedRules()
        {
            return Resources.Addresses_Country;
        }

        /// <summary>
        /// The WWW member is paired with the Addresses_Website label, so the reader name and the
        /// label name differ.
        /// </summary>
        internal static object InvokeDistributedRules(object item)
        {
            return ((Address)item).WWW;
        }

        internal static object CountDistributedRules()
        {
            return Resources.Addresses_Website;
        }

        internal static object RegisterDistributedRules(object item)
        {
            return ((Address)item).Phone;
        }

        internal static object RevertDistributedRules()
        {
            return Resources.Addresses_Phone;
        }

        internal static object AssetDistributedStrategy(object item)
        {
            return ((Address)item).Fax;
        }

        internal static object PrepareDistributedStrategy()
        {
            return Resources.Addresses_Fax;
        }

        internal static object ChangeDistributedStrategy(object item)
        {
            return ((Address)item).Email;
        }

        internal static object DefineDistributedStrategy()
        {
            return Resources.Addresses_Email;
        }

        internal static object DeleteDistributedStrategy(object item)
        {
            return ((Address)item).PostalCode;
        }

        internal static object PatchDistributedStrategy()
        {
            return Resources.Addresses_PostalCode;
        }

        /// <summary>
        /// Note text reader; it casts to Note, not to ObjectBaseWithNote as the notes-collection
        /// reader above does.
        /// </summary>
        internal static object StopDistributedStrategy(object item)
        {
            return ((Note)item).Text;
        }

        internal static object ConcatDistributedStrategy()
        {
            return Resources.Notes_Text;
        }

        /// <summary>
        /// Task readers cast to Telvozo.MyFamilyTree.Task by full name, which keeps them apart from
        /// System.Threading.Tasks.Task.
        /// </summary>
        internal static object PostDistributedStrategy(object item)
        {
            return ((Telvozo.MyFamilyTree.Task)item).TaskDescription;
        }

        internal static object CompareDistributedStrategy()
        {
            return Resources.Tasks_Description;
        }

        internal static object CallDistributedStrategy(object item)
        {
            return ((Telvozo.MyFamilyTree.Task)item).TaskSummary;
        }

        internal static object CreateDistributedStrategy()
        {
            return Resources.Tasks_Summary;
        }

        /// <summary>
        /// Repository titles are paired with the Sources_Title label resource, so they share the
        /// label used for source titles.
        /// </summary>
        internal static object InterruptDistributedStrategy(object item)
        {
            return ((Repository)item).Title;
        }

        internal static object PublishDistributedStrategy()
        {
            return Resources.Sources_Title;
        }

        /// <summary>
        /// The repository full-address reader has no label method after it.
        /// </summary>
        internal static object AddDistributedStrategy(object item)
        {
            return ((Repository)item).FullAddress;
        }

        /// <summary>
        /// Runs once, before the first use of any static member of the class.
        /// ResetDistributedException runs first, then a RichTextBox is created and kept in
        /// m_IteratorFilter. If either step throws, every later use of the class fails with
        /// TypeInitializationException.
        /// </summary>
        static FindReplaceEngine()
        {
            ResetDistributedException();
            m_IteratorFilter = new RichTextBox();
        }

        /// <summary>
        /// Advances a non-generic enumerator and returns false once it has moved past the last
        /// element. The cast throws InvalidCastException if item is not an IEnumerator.
        /// </summary>
        internal static bool CountDistributedFactory(object item)
        {
            return ((System.Collections.IEnumerator)item).MoveNext();
        }

        /// <summary>
        /// Disposes item. A non-null item that does not implement IDisposable throws
        /// InvalidCastException, and a null item throws NullReferenceException.
        /// </summary>
        internal static void RegisterDistributedFactory(object item)
        {
            ((IDisposable)item).Dispose();
        }

        /// <summary>
        /// Returns true for every call and takes no input.
        /// </summary>
        internal static bool CalculateDistributedFactory()
        {
            return true;
        }

        /// <summary>
        /// Returns false for every call and takes no input.
        /// </summary>
        internal static bool InvokeDistributedFactory()
        {
            return false;
        }
    }
}
