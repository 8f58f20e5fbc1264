using System;
using System.IO;
using Telvozo.MyFamilyTree;

namespace App.Genealogy2
{
    /// <summary>
    /// Helpers over the model objects the import builds. Each takes its target as object and casts
    /// it to the one model type it serves.
    /// </summary>
    internal partial class FamilyTreeImporter
    {
        internal static long SeekStream(object stream, long offset, SeekOrigin origin)
        {
            return ((Stream)stream).Seek(offset, origin);
        }

        /// <summary>
        /// Fills the buffer from the stream: the block read lands in the buffer.
        /// </summary>
        internal static int WriteStream(object stream, object buffer, int offset, int count)
        {
            return ((Stream)stream).Read((byte[])buffer, offset, count);
        }

        /// <summary>
        /// Releases the lock when this thread holds it; otherwise there is nothing to release.
        /// </summary>
        internal static void ReleaseSyncLock(object syncRoot)
        {
            if (System.Threading.Monitor.IsEntered(syncRoot))
            {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }

        internal static double FloorValue(double value)
        {
            return Math.Floor(value);
        }

        internal static bool IsBitSet(byte value, int bit)
        {
            return ByteTools.ByteHelpers.TestBit(value, bit);
        }

        internal static bool IsBlank(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        internal static bool StringEquals(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static object JoinStrings(object separator, object values)
        {
            return string.Join((string)separator, (string[])values);
        }

        internal static object GetObjectBaseId(object target)
        {
            return ((ObjectBase)target).Id;
        }

        internal static void SetObjectBaseLastSaved(object target, DateTime value)
        {
            ((ObjectBase)target).LastSaved = value;
        }

        internal static void SetUniqueIdValue(object target, object value)
        {
            ((CustomUniqueId)target).Id = (string)value;
        }

        internal static void SetUniqueIdType(object target, object value)
        {
            ((CustomUniqueId)target).Type = (string)value;
        }

        internal static void SetUniqueIdKind(object target, IdKind value)
        {
            ((CustomUniqueId)target).Kind = value;
        }

        internal static object GetPersonBiology(object person)
        {
            return ((Person)person).Biology;
        }

        internal static void SetBiologySex(object biology, Sex value)
        {
            ((Biology)biology).Sex = value;
        }

        internal static object GetPersonNames(object person)
        {
            return ((Person)person).Names;
        }

        internal static object GetPersonFacts(object person)
        {
            return ((Person)person).Facts;
        }

        internal static object GetPersonBirth(object person)
        {
            return ((Person)person).Birth;
        }

        internal static object GetPersonDeath(object person)
        {
            return ((Person)person).Death;
        }

        internal static object GetPersonStory(object person)
        {
            return ((Person)person).Story;
        }

        internal static void SetPersonIsLiving(object person, bool value)
        {
            ((Person)person).IsLiving = value;
        }

        internal static object GetStoryImport(object story)
        {
            return ((Story)story).Import;
        }

        internal static object GetFlatNoteText(object note)
        {
            return ((FlatNote)note).Text;
        }

        internal static void SetFlatNoteFormat(object note, object value)
        {
            ((FlatNote)note).Format = (string)value;
        }

        /// <summary>
        /// Marks the name as set up; the import clears it while it fills the name's parts.
        /// </summary>
        internal static void SetNameIsInitialized(object name, bool value)
        {
            ((Name)name).IsInitialized = value;
        }

        internal static void SetNameIsPrimary(object name, bool value)
        {
            ((Name)name).IsPrimary = value;
        }

        internal static void SetNameNames(object name, object value)
        {
            ((Name)name).Names = (string)value;
        }

        internal static void SetNameSurname(object name, object value)
        {
            ((Name)name).Surname = (string)value;
        }

        internal static void SetNameSuffix(object name, object value)
        {
            ((Name)name).Suffix = (string)value;
        }

        internal static void SetNameNickname(object name, object value)
        {
            ((Name)name).Nickname = (string)value;
        }

        internal static void SetFactTag(object fact, object value)
        {
            ((Fact)fact).Tag = (string)value;
        }

        internal static void SetFactIsPrimary(object fact, bool value)
        {
            ((Fact)fact).IsPrimary = value;
        }

        internal static void SetFactDate(object fact, object value)
        {
            ((Fact)fact).FactDate = (CustomDate)value;
        }

        internal static void SetFactDetails(object fact, object value)
        {
            ((Fact)fact).Details = (string)value;
        }

        internal static void SetFactCause(object fact, object value)
        {
            ((Fact)fact).Cause = (string)value;
        }

        internal static void SetFactTemple(object fact, object value)
        {
            ((Fact)fact).Temple = (string)value;
        }

        internal static void SetFactReligiousAffiliation(object fact, object value)
        {
            ((Fact)fact).ReligiousAffiliation = (string)value;
        }

        internal static object GetFactCitations(object fact)
        {
            return ((Fact)fact).Citations;
        }

        internal static object GetFactPlaceDetails(object fact)
        {
            return ((Fact)fact).PlaceDetails;
        }

        internal static void SetPlaceDescription(object place, object value)
        {
            ((Place)place).Description = (string)value;
        }

        internal static void SetAuthorIsPrimary(object author, bool value)
        {
            ((Author)author).IsPrimary = value;
        }

        internal static object GetAuthorAddress(object author)
        {
            return ((Author)author).Address;
        }

        internal static object GetRepositoryAddress(object repository)
        {
            return ((Repository)repository).Address;
        }

        internal static void SetAddressDetails(object address, object value)
        {
            ((Address)address).Details = (string)value;
        }

        internal static void SetAddressPhone(object address, object value)
        {
            ((Address)address).Phone = (string)value;
        }

        internal static void SetAddressEmail(object address, object value)
        {
            ((Address)address).Email = (string)value;
        }

        internal static void SetSourceAuthor(object source, object value)
        {
            ((Source)source).Author = (string)value;
        }

        internal static void SetSourceTitle(object source, object value)
        {
            ((Source)source).Title = (string)value;
        }

        internal static void SetSourcePublisher(object source, object value)
        {
            ((Source)source).Publisher = (string)value;
        }

        internal static void SetSourceActualText(object source, object value)
        {
            ((Source)source).ActualText = (FlatNote)value;
        }

        internal static void SetCitationRepository(object citation, object value)
        {
            ((SourceRepositoryCitation)citation).Repository = (string)value;
        }

        internal static object GetPackagedFileProperties(object file)
        {
            return ((PackagedFile)file).Properties;
        }

        internal static void SetPackagedFileTitle(object properties, object value)
        {
            ((PackagedFileProperties)properties).Title = (string)value;
        }

        internal static void SetTaskTitle(object task, object value)
        {
            ((Task)task).Title = (string)value;
        }

        internal static void SetTaskDescription(object task, object value)
        {
            ((Task)task).Description = (string)value;
        }

        internal static void SetTaskResults(object task, object value)
        {
            ((Task)task).Results = (string)value;
        }

        internal static void SetTaskLocation(object task, object value)
        {
            ((Task)task).Location = (string)value;
        }

        internal static void SetTaskCategory(object task, object value)
        {
            ((Task)task).Category = (string)value;
        }

        internal static void SetTaskOpenDate(object task, object value)
        {
            ((Task)task).OpenDate = (CustomDate)value;
        }

        internal static void SetTaskClosedDate(object task, object value)
        {
            ((Task)task).ClosedDate = (CustomDate)value;
        }

        internal static void SetTaskStatus(object task, TaskStatus value)
        {
            ((Task)task).Status = value;
        }

        internal static void SetTaskPriority(object task, TaskPriority value)
        {
            ((Task)task).Priority = value;
        }

        internal static void SetTaskCustomPriority(object task, object value)
        {
            ((Task)task).CustomPriority = (string)value;
        }

        internal static void SetTaskRepositoryId(object task, string value)
        {
            ((Task)task).RepositoryId = value;
        }

        internal static void SetTaskSourceId(object task, string value)
        {
            ((Task)task).SourceId = value;
        }
    }
}
