/*
 * Copies the field values of one citation onto another in place, including its nested date, its
 * notes collection and its multimedia list. Map is the entry point: it pairs small getters, each
 * casting updated and reading one property, with setters that cast existing and write that
 * property. It hands the nested parts to CopyNotes, CopyDate and ReadProxy. Each copy routine sets
 * the SuspendPropertyChangedEvent flag to true on the object it writes before its first
 * assignment, and sets it back to false at the end. Arguments are typed object and cast inside, so
 * a wrong type throws InvalidCastException and a null throws NullReferenceException.
 */
namespace MyFamilyTree.Licensing
{
    internal partial class CitationValueMapper
    {
        /// <summary>
        /// Both arguments must be Citation instances whose Notes and Date are non-null. Scalar
        /// properties are copied first, then notes, date and multimedia.
        /// </summary>
        internal static void Map(object existing, object updated)
        {
            EnableSupportedInstance(existing, true);
            // Each line reads one property from updated and writes it to existing, so a Page of
            // "p. 12" on updated ends up as existing.Page.
            AwakeSupportedInstance(existing, RestartSupportedInstance(updated));
            ListSupportedInstance(existing, MoveSupportedInstance(updated));
            PopSupportedInstance(existing, DestroySupportedInstance(updated));
            CustomizeSupportedInstance(existing, ExcludeSupportedInstance(updated));
            InitSupportedInstance(existing, ViewSupportedInstance(updated));
            UpdateSupportedInstance(existing, FindSupportedInstance(updated));
            ReflectSupportedInstance(existing, ValidateSupportedInstance(updated));
            // The two Notes objects are passed here, not the citations, so CopyNotes sets and
            // clears the flag on existing's own NoteCollection rather than on the citation.
            IncludeSupportedInstance(ResetSupportedInstance(existing), ResetSupportedInstance(updated));
            // The existing Date object is changed field by field rather than replaced, so any
            // other holder of that reference sees the new values.
            ConnectSupportedInstance(QuerySupportedInstance(existing), QuerySupportedInstance(updated));
            // ReadProxy sets the flag on existing back to false when it finishes, so any step
            // inserted after this call would already run with the flag false.
            TestSupportedInstance(existing, updated);
            EnableSupportedInstance(existing, false);
        }

        /// <summary>
        /// Copies fourteen CustomDate fields from updated to existing, with Text written last. Both
        /// arguments must be CustomDate, and existing must also be a PropertyChangedBase for the
        /// flag calls.
        /// </summary>
        internal static void CopyDate(object existing, object updated)
        {
            EnableSupportedInstance(existing, true);
            ((Telvozo.MyFamilyTree.CustomDate)existing).StartDay = ((Telvozo.MyFamilyTree.CustomDate)updated).StartDay;
            CollectSupportedInstance(existing, DisableSupportedInstance(updated));
            ((Telvozo.MyFamilyTree.CustomDate)existing).StartYear = ((Telvozo.MyFamilyTree.CustomDate)updated).StartYear;
            SortSupportedInstance(existing, FlushSupportedInstance(updated));
            ((Telvozo.MyFamilyTree.CustomDate)existing).StartTime = ((Telvozo.MyFamilyTree.CustomDate)updated).StartTime;
            ((Telvozo.MyFamilyTree.CustomDate)existing).EndDay = ((Telvozo.MyFamilyTree.CustomDate)updated).EndDay;
            GetSupportedInstance(existing, VisitSupportedInstance(updated));
            ((Telvozo.MyFamilyTree.CustomDate)existing).EndYear = ((Telvozo.MyFamilyTree.CustomDate)updated).EndYear;
            SetupSupportedInstance(existing, SearchSupportedInstance(updated));
            ((Telvozo.MyFamilyTree.CustomDate)existing).EndTime = ((Telvozo.MyFamilyTree.CustomDate)updated).EndTime;
            PushSupportedInstance(existing, ComputeSupportedInstance(updated));
            FillSupportedInstance(existing, RunSupportedInstance(updated));
            SelectSupportedInstance(existing, PrintSupportedInstance(updated));
            SetSupportedInstance(existing, LogoutSupportedInstance(updated));
            EnableSupportedInstance(existing, false);
        }

        internal static void CopyNotes(object existing, object updated)
        {
            EnableSupportedInstance(existing, true);
            // The arguments are the NoteCollection objects themselves. The existing collection
            // object stays in place, and ReplaceContents receives existing's Notes first and
            // updated's Notes second.
            Telvozo.Mocks.CollectionHelpers.ReplaceContents<Telvozo.MyFamilyTree.Note>(((Telvozo.MyFamilyTree.NoteCollection)existing).Notes, ((Telvozo.MyFamilyTree.NoteCollection)updated).Notes);
            EnableSupportedInstance(existing, false);
        }

        /// <summary>
        /// ident is the object written and col the one read. Both are cast to
        /// ObjectWithMultimediaItemBase, and their string Multimedia lists go to ReplaceContents.
        /// </summary>
        private static void ReadProxy(object ident, object col)
        {
            EnableSupportedInstance(ident, true);
            Telvozo.Mocks.CollectionHelpers.ReplaceContents<string>(((Telvozo.MyFamilyTree.ObjectWithMultimediaItemBase)ident).Multimedia, ((Telvozo.MyFamilyTree.ObjectWithMultimediaItemBase)col).Multimedia);
            EnableSupportedInstance(ident, false);
        }

        /// <summary>
        /// Construction runs StartSupportedInstance first and then ResolveSupportedInstance on the
        /// new object.
        /// </summary>
        public CitationValueMapper()
        {
            StartSupportedInstance();
            ResolveSupportedInstance(this);
        }

        /// <summary>
        /// Has an empty body, so the constructor's call passes this to a method that does nothing.
        /// </summary>
        internal static void ResolveSupportedInstance(object instance)
        {
        }

        /// <summary>
        /// Only sets the flag, so target must derive from PropertyChangedBase. Each caller pairs a
        /// true at its start with a false at its end.
        /// </summary>
        internal static void EnableSupportedInstance(object target, bool suspend)
        {
            ((Telvozo.MyFamilyTree.PropertyChangedBase)target).SuspendPropertyChangedEvent = suspend;
        }

        /// <summary>
        /// The boxed value is always a string or null, so the (string) cast in
        /// AwakeSupportedInstance succeeds, and a null Page copies as null.
        /// </summary>
        internal static object RestartSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.Citation)source).Page;
        }

        internal static void AwakeSupportedInstance(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Citation)target).Page = (string)value;
        }

        internal static object MoveSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.Citation)source).Source;
        }

        internal static void ListSupportedInstance(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Citation)target).Source = (string)value;
        }

        internal static object DestroySupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.Citation)source).Text;
        }

        internal static void PopSupportedInstance(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Citation)target).Text = (string)value;
        }

        /// <summary>
        /// Typed pairs like this one copy the value directly, with no cast of the value itself.
        /// </summary>
        internal static Telvozo.MyFamilyTree.EventType ExcludeSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.Citation)source).Event;
        }

        internal static void CustomizeSupportedInstance(object target, Telvozo.MyFamilyTree.EventType value)
        {
            ((Telvozo.MyFamilyTree.Citation)target).Event = value;
        }

        internal static Telvozo.MyFamilyTree.CitationRole ViewSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.Citation)source).RoleInEvent;
        }

        internal static void InitSupportedInstance(object target, Telvozo.MyFamilyTree.CitationRole value)
        {
            ((Telvozo.MyFamilyTree.Citation)target).RoleInEvent = value;
        }

        internal static Telvozo.MyFamilyTree.Quality FindSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.Citation)source).Quality;
        }

        internal static void UpdateSupportedInstance(object target, Telvozo.MyFamilyTree.Quality value)
        {
            ((Telvozo.MyFamilyTree.Citation)target).Quality = value;
        }

        internal static object ValidateSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.Citation)source).CustomRole;
        }

        internal static void ReflectSupportedInstance(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Citation)target).CustomRole = (string)value;
        }

        /// <summary>
        /// Map calls this on both citations to obtain the Notes objects that CopyNotes copies
        /// between.
        /// </summary>
        internal static object ResetSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.ObjectBaseWithNote)source).Notes;
        }

        internal static void IncludeSupportedInstance(object target, object value)
        {
            CopyNotes(target, value);
        }

        /// <summary>
        /// Returns the Date as object so that ConnectSupportedInstance can pass it straight to
        /// CopyDate.
        /// </summary>
        internal static object QuerySupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.Citation)source).Date;
        }

        internal static void ConnectSupportedInstance(object target, object value)
        {
            CopyDate(target, value);
        }

        internal static void TestSupportedInstance(object target, object value)
        {
            ReadProxy(target, value);
        }

        /// <summary>
        /// The int pairs below each copy one CustomDate number (a month, an era or NewYear) for
        /// CopyDate. Values are copied as they are, with no range check, so a month of 0 or 13
        /// passes through unchanged.
        /// </summary>
        internal static int DisableSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)source).StartMonth;
        }

        internal static void CollectSupportedInstance(object target, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)target).StartMonth = value;
        }

        internal static int FlushSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)source).StartEra;
        }

        internal static void SortSupportedInstance(object target, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)target).StartEra = value;
        }

        internal static int VisitSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)source).EndMonth;
        }

        internal static void GetSupportedInstance(object target, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)target).EndMonth = value;
        }

        internal static int SearchSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)source).EndEra;
        }

        internal static void SetupSupportedInstance(object target, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)target).EndEra = value;
        }

        internal static int ComputeSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)source).NewYear;
        }

        internal static void PushSupportedInstance(object target, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)target).NewYear = value;
        }

        internal static Telvozo.MyFamilyTree.DateDescriptor RunSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)source).DateDescriptor;
        }

        internal static void FillSupportedInstance(object target, Telvozo.MyFamilyTree.DateDescriptor value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)target).DateDescriptor = value;
        }

        internal static Telvozo.MyFamilyTree.CalendarDescriptor PrintSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)source).CalendarType;
        }

        internal static void SelectSupportedInstance(object target, Telvozo.MyFamilyTree.CalendarDescriptor value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)target).CalendarType = value;
        }

        /// <summary>
        /// SetSupportedInstance casts this value back to string; CopyDate calls that pair last.
        /// </summary>
        internal static object LogoutSupportedInstance(object source)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)source).Text;
        }

        internal static void SetSupportedInstance(object target, object value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)target).Text = (string)value;
        }

        /// <summary>
        /// The constructor runs this before ResolveSupportedInstance, and it only forwards to
        /// ContextPublisherStub.VerifyFailureUtils.
        /// </summary>
        internal static void StartSupportedInstance()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
