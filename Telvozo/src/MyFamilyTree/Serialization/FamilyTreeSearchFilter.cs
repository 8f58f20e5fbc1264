/*
 * Decides whether a search result row stays visible. FilterCallback unwraps a MatchViewModel and
 * accepts everything when the base filter is empty. Otherwise it tries the record's Id and
 * RecordIdentifier, then dispatches on the record's runtime type and compares that type's text
 * fields through the base class's Matches. People get the widest test in MatchesPerson: a
 * base-class mode can narrow it to one field, and otherwise identifiers, every name with nickname
 * variants via ComputePredicate, places, dates, age and localized biology values are tried in turn
 * until one hits. The internal static one-line helpers each cast an Object argument and read,
 * write or call one member, so an argument of the wrong type throws InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Serialization
{
    /// <summary>
    /// Filter state such as FilterText, IsEmpty, Matches and the mode checks comes from the
    /// FlagFilter base. This class only supplies the per-item test.
    /// </summary>
    internal sealed class FamilyTreeSearchFilter : Telvozo.MyFamilyTree.FlagFilter
    {
        /// <summary>
        /// Returns true to keep an item. Anything that is not a MatchViewModel, including null, is
        /// rejected before the empty-filter check, so even an empty filter hides foreign objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean FilterCallback(Object last)
        {
            Telvozo.MyFamilyTree.MatchViewModel match = last as Telvozo.MyFamilyTree.MatchViewModel;
            if (match == null)
            {
                return false;
            }

            if (IsEmpty)
            {
                return true;
            }

            // An Id or RecordIdentifier hit accepts a record of any type before the type-specific
            // fields are consulted. A null key skips this test and is rejected just below.
            if (match.Match.Key != null && (MatchesId(match.Match.Key.Id) || Matches(match.Match.Key.RecordIdentifier)))
            {
                return true;
            }

            Telvozo.MyFamilyTree.ObjectBase @object = match.Match.Key;
            if (@object == null)
            {
                return false;
            }

            // The type tests run in this order and the first successful cast decides the result. A
            // record of a type not listed here, and not a Task, is rejected at the end.
            Telvozo.MyFamilyTree.Person person = @object as Telvozo.MyFamilyTree.Person;
            if (person != null)
            {
                return MatchesPerson(person);
            }

            Telvozo.MyFamilyTree.Repository repository = @object as Telvozo.MyFamilyTree.Repository;
            if (repository != null)
            {
                return Matches(repository.Title);
            }

            Telvozo.MyFamilyTree.PackagedFile file = @object as Telvozo.MyFamilyTree.PackagedFile;
            if (file != null)
            {
                return Matches(file.FileName);
            }

            Telvozo.MyFamilyTree.Author author = @object as Telvozo.MyFamilyTree.Author;
            if (author != null)
            {
                return Matches(author.Name);
            }

            Telvozo.MyFamilyTree.Source source = @object as Telvozo.MyFamilyTree.Source;
            if (source != null)
            {
                // A source matches on its stored title or on the display title
                // SourceTitleFormatter builds from it, so the text shown in a list also finds the
                // record.
                return Matches(source.Title) || Matches((String)Telvozo.Shared.SourceTitleFormatter.DisplayTitle(source));
            }

            Telvozo.MyFamilyTree.Task task = @object as Telvozo.MyFamilyTree.Task;
            if (task == null)
            {
                return false;
            }

            // Status and priority are compared through their localized text, so the filter matches
            // the words shown in the current UI language rather than enum member names.
            return Matches(task.TaskSummary)
                || Matches((String)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(task.TaskStatus))
                || Matches((String)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(task.TaskPriority));
        }

        /// <summary>
        /// The five mode checks at the top are tested in order and are exclusive. The first one
        /// that reports true decides on a single field, and the general text search below is
        /// skipped. For example, if CustomizeProcess() and SortProcess() both report true, only
        /// gender is tested.
        /// </summary>
        private Boolean MatchesPerson(Telvozo.MyFamilyTree.Person person)
        {
            if (CustomizeProcess())
            {
                return MatchesGender(person.Biology.Gender);
            }

            if (SortProcess())
            {
                return MatchesAge(person.Age);
            }

            if (PrintProcess())
            {
                // A missing BirthDate still calls MatchesBirthday, with null, so that method
                // decides how undated people are treated.
                return MatchesBirthday(person.BirthDate == null ? null : person.BirthDate.DisplayDate);
            }

            if (PublishProcess())
            {
                return MatchesSurname(person.PrimaryName.Surname);
            }

            if (FillProcess())
            {
                return MatchesStatus(person.IsLiving);
            }

            // From here on every test is a general search against FilterText, and the first hit
            // returns true.
            if (Matches(person.AncestralFileNumber) || Matches(person.RecordFileNumber))
            {
                return true;
            }

            // Custom ids are compared as whole strings with the ordinal, case-sensitive ==, so an
            // id "ab12" matches neither "AB12" nor "12". The loop is skipped when the filter text
            // is blank.
            if (!String.IsNullOrWhiteSpace(FilterText))
            {
                foreach (Telvozo.MyFamilyTree.CustomUniqueId identifier in person.CustomIds)
                {
                    if (!String.IsNullOrWhiteSpace(identifier.Id) && identifier.Id == FilterText)
                    {
                        return true;
                    }
                }
            }

            // Every name the person has is tried, not only the primary name.
            foreach (Telvozo.MyFamilyTree.Name name in person.Names.Names)
            {
                if (ComputePredicate(name))
                {
                    return true;
                }
            }

            if (Matches(person.Birth.PlaceDetails.Description) || Matches(person.Death.PlaceDetails.Description))
            {
                return true;
            }

            // The numeric FirstDate is compared only when PrepareProcess() reports true, and a
            // person without a BirthDate passes null. The text summary check that follows runs
            // either way.
            if (PrepareProcess() && MatchesDate(person.BirthDate == null ? default(Double?) : person.BirthDate.DisplayDate.FirstDate))
            {
                return true;
            }

            if (Matches(person.BirthDate == null ? null : person.BirthDate.DisplayDate.TextSummary))
            {
                return true;
            }

            if (PrepareProcess() && MatchesDate(person.DeathDate == null ? default(Double?) : person.DeathDate.DisplayDate.FirstDate))
            {
                return true;
            }

            if (Matches(person.DeathDate == null ? null : person.DeathDate.DisplayDate.TextSummary))
            {
                return true;
            }

            // Age is matched as whole text: with an age of 42, filter text "42" matches but "4"
            // does not. A null age skips this test.
            Int32? age = person.Age;
            if (age.HasValue && String.Equals(FilterText, age.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            Telvozo.MyFamilyTree.Biology biology = person.Biology;
            // Each biology value is turned into its localized display text and compared with the
            // whole filter text, ignoring case in the current culture. A partial word does not
            // match here.
            return String.Equals(FilterText, (String)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(biology.Gender), StringComparison.CurrentCultureIgnoreCase)
                || String.Equals(FilterText, (String)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(biology.BloodGroup), StringComparison.CurrentCultureIgnoreCase)
                || String.Equals(FilterText, (String)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(biology.LeftEyeColor), StringComparison.CurrentCultureIgnoreCase)
                || String.Equals(FilterText, (String)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(biology.RightEyeColor), StringComparison.CurrentCultureIgnoreCase)
                || String.Equals(FilterText, (String)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(biology.HairColor), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Tries each composite and single part of a name through Matches. If none match, it
        /// retries with the nickname standing in for the given names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean ComputePredicate(Telvozo.MyFamilyTree.Name first)
        {
            if (Matches(first.FullNamesFullSurname)
                || Matches(first.FirstNameSurname)
                || Matches(first.NamesSurname)
                || Matches(first.Names)
                || Matches(first.Surname)
                || Matches(first.Suffix)
                || Matches(first.Prefix))
            {
                return true;
            }

            // A blank nickname ends the search here, and this is also the stop condition for the
            // recursive call below.
            if (String.IsNullOrWhiteSpace(first.Nickname))
            {
                return false;
            }

            // The copy keeps prefix, surname, surname prefix and suffix, puts the nickname where
            // the given names go, and leaves Nickname unassigned. The composite forms tested above
            // are then re-tested with the nickname: given names "William" with nickname "Bill"
            // makes the Names test compare "Bill".
            Telvozo.MyFamilyTree.Name name = new Telvozo.MyFamilyTree.Name();
            name.Prefix = first.Prefix;
            name.Names = first.Nickname;
            name.Surname = first.Surname;
            name.SurnamePrefix = first.SurnamePrefix;
            name.Suffix = first.Suffix;
            return ComputePredicate(name);
        }

        /// <summary>
        /// Construction calls ContextPublisherStub.VerifyFailureUtils, the same call
        /// AddSupportedSpecification makes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FamilyTreeSearchFilter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Each helper from here down casts its Object argument to the named model type and returns
        /// or sets one member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object DisableSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.ObjectBase)a).Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CollectSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.ObjectBase)a).RecordIdentifier;
        }

        /// <summary>
        /// Returns the Biology object itself, which SortSupportedWorker, LoginSupportedWorker and
        /// the eye and hair color helpers then read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object FlushSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Biology;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.Gender SortSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Biology)a).Gender;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object VisitSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).BirthDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).PrimaryName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object SearchSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Surname;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean SetupSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).IsLiving;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ComputeSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).AncestralFileNumber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object PushSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).RecordFileNumber;
        }

        /// <summary>
        /// True for null, empty or whitespace-only text, the same blank test used in MatchesPerson
        /// and ComputePredicate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean RunSupportedWorker(Object a)
        {
            return String.IsNullOrWhiteSpace((String)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object FillSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.CustomUniqueId)a).Id;
        }

        /// <summary>
        /// The casts make this the string ==, an ordinal, case-sensitive comparison where two nulls
        /// are equal. It is the same test used for custom ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean PrintSupportedWorker(Object a, Object b)
        {
            return (String)a == (String)b;
        }

        /// <summary>
        /// MoveNext advances the enumerator, as foreach does before each element, and returns false
        /// once the sequence is exhausted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean SelectSupportedWorker(Object a)
        {
            return ((IEnumerator)a).MoveNext();
        }

        /// <summary>
        /// Dispose releases the enumerator, as foreach does after its loop; the argument must
        /// implement IDisposable or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutSupportedWorker(Object a)
        {
            ((IDisposable)a).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object SetSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Names;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object StartSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Birth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ResolveSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).PlaceDetails;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object NewSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Place)a).Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ReadSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Death;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object MapSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).TextSummary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ManageSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).DeathDate;
        }

        /// <summary>
        /// The static String.Equals accepts null on either side, and null equals only null, under
        /// the given comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean RemoveSupportedWorker(Object a, Object b, StringComparison c)
        {
            return String.Equals((String)a, (String)b, c);
        }

        /// <summary>
        /// Accepts any Enum, so one helper serves gender, blood group, eye and hair color, and task
        /// status and priority.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object VerifySupportedWorker(Enum source)
        {
            return MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(source);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.BloodGroup LoginSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Biology)a).BloodGroup;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.EyeColor WriteSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Biology)a).LeftEyeColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.EyeColor CheckSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Biology)a).RightEyeColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.HairColor RateSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Biology)a).HairColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object InstantiateSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Repository)a).Title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ForgotSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.PackagedFile)a).FileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CalculateSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Author)a).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object InvokeSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Source)a).Title;
        }

        /// <summary>
        /// Passes the source object itself, not a title, to DisplayTitle. FilterCallback casts the
        /// equivalent result to String.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CountSupportedWorker(Object a)
        {
            return Telvozo.Shared.SourceTitleFormatter.DisplayTitle(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object RegisterSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).TaskSummary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.TaskStatus RevertSupportedWorker(Object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).TaskStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.TaskPriority AssetSupportedSpecification(Object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).TaskPriority;
        }

        /// <summary>
        /// Returns a constant; no input or state affects it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean ConnectSupportedWorker()
        {
            return true;
        }

        /// <summary>
        /// Returns a constant false; no input or state affects it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean TestSupportedWorker()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object PrepareSupportedSpecification(Object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).FullNamesFullSurname;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ChangeSupportedSpecification(Object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).FirstNameSurname;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object DefineSupportedSpecification(Object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).NamesSurname;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object DeleteSupportedSpecification(Object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Names;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object PatchSupportedSpecification(Object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Suffix;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object StopSupportedSpecification(Object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Prefix;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ConcatSupportedSpecification(Object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Nickname;
        }

        /// <summary>
        /// The setters here mirror the assignments that build the nickname copy in
        /// ComputePredicate. Each b must be a string or null, or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostSupportedSpecification(Object a, Object b)
        {
            ((Telvozo.MyFamilyTree.Name)a).Prefix = (String)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareSupportedSpecification(Object a, Object b)
        {
            ((Telvozo.MyFamilyTree.Name)a).Names = (String)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSupportedSpecification(Object a, Object b)
        {
            ((Telvozo.MyFamilyTree.Name)a).Surname = (String)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CreateSupportedSpecification(Object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).SurnamePrefix;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedSpecification(Object a, Object b)
        {
            ((Telvozo.MyFamilyTree.Name)a).SurnamePrefix = (String)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishSupportedSpecification(Object a, Object b)
        {
            ((Telvozo.MyFamilyTree.Name)a).Suffix = (String)b;
        }

        /// <summary>
        /// Makes the same call as the constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSupportedSpecification()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
