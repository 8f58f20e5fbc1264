/*
 * Overloads of Process walk a family-tree model's relationship links, family properties, places,
 * addresses, notes, citations, tasks and repositories. They hand each searchable text field to
 * Match with a type key, a localized display label, the owning object and often a parent context,
 * and Match adds FindReplaceItem results to items. Most overloads first return early unless the
 * matching include flag on the shared Options is set. Note text reaches the IFormattedText
 * overload, which uses the shared search text CachedStateOne and regexOptions. Because every
 * overload appends in call order, the order of the calls fixes the order of the results.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Telvozo.MyFamilyTree;
using StoryText;
using Properties = Telvozo.MyFamilyTreeLocalization.Properties;

namespace FindReplace
{
    internal abstract partial class FindReplaceScanner
    {
        #region > Process <

        /// <summary>
        /// Spouse relationships are searched for notes, citations, last-saved notes, the facts
        /// neither hidden for the couple's status nor locked (WalkState) and associations, in that
        /// order. That order decides the order of the added items.
        /// </summary>
        private static void Process(SpouseLink relationship, ref CustomObservableCollection<FindReplaceItem> items)
        {
            //Check for relationships
            if (!((FindReplaceOptions)Options).IncludeRelationships) return;

            //Process the notes
            Process(relationship as INote, ref items, relationship);

            //Process the citations
            Process(relationship as ICitation, ref items, relationship);

            //Process the last saved notes
            Process(relationship as ILastSaved, ref items, relationship);

            //Process the facts
            foreach (Fact fact in relationship.Facts.Where(new WalkState { Spouse = relationship }.IsNotSpouseFact)) Process(fact, ref items, relationship);

            //Process the associations
            foreach (Association association in relationship.Associations) Process(association, ref items, relationship);
        }

        /// <summary>
        /// A child link is searched for its custom status text and then its notes, with the link as
        /// context.
        /// </summary>
        private static void Process(FamilyChildLink r, ref CustomObservableCollection<FindReplaceItem> items)
        {
            //Check for RelationshipStatus
            if (!((FindReplaceOptions)Options).IncludeRelationships) return;
            // The custom status text is matched only when Status is Custom, so links with a
            // built-in status add no status item.
            if (r.Status == FamilyChildStatus.Custom) Match(r.CustomStatus, ref items, "FamilyChildLink_CustomStatus", Properties.Resources.PersonDetails_RelationshipStatus, r);

            //Process the notes
            Process(r as INote, ref items, r);
        }

        /// <summary>
        /// A spouse link within a family adds only note matches, and only when relationships are
        /// included.
        /// </summary>
        private static void Process(FamilySpouseLink r, ref CustomObservableCollection<FindReplaceItem> items)
        {
            //Process the notes
            if (((FindReplaceOptions)Options).IncludeRelationships) Process(r as INote, ref items, r);
        }

        /// <summary>
        /// Only a Custom pedigree type carries free text, so other pedigree types produce nothing
        /// here.
        /// </summary>
        private static void Process(ParentChildLink r, ref CustomObservableCollection<FindReplaceItem> items)
        {
            //Check for the custom modifier
            if (((FindReplaceOptions)Options).IncludeRelationships && r.PedigreeType == ParentChildModifier.Custom) Match(GetParentChildCustomModifier(r), ref items, "ParentChildLink_RelationshipType", GetRelationshipStatusResource(), r);
        }

        private static void Process(FamilyProperties p, ref CustomObservableCollection<FindReplaceItem> items)
        {
            //Check for family properties
            if (!GetIncludeFamilyProperties(Options)) return;

            //Check for Title
            Match(GetFamilyPropertiesTitle(p), ref items, "FamilyProperties_Title", GetPropertiesTitleResource(), p);

            //Comments
            Process(p.Comment, p.Comment, ref items, p, (string)GetPropertiesDescriptionResource());

            //Check for Copyright
            Match(p.Copyright, ref items, "FamilyProperties_Copyright", GetPropertiesCopyrightResource(), p);

            //Check for Language
            Match(GetFamilyPropertiesLanguage(p), ref items, "FamilyProperties_Culture", GetPropertiesLanguageResource(), p);
        }

        /// <summary>
        /// No include flag is checked here, so callers decide whether places are searched; o
        /// becomes the parent context of each field item.
        /// </summary>
        private static void Process(Place p, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase o)
        {
            //Description
            Match(p.Description, ref items, "Place_Description", Properties.Resources.Places_Description, p, o);

            //Longitude and Latitude
            Match(p.Longitude, ref items, "Place_Longitude", Properties.Resources.Places_Longitude, p, o);
            // Longitude and latitude are matched as text.
            Match(p.Latitude, ref items, "Place_Latitude", Properties.Resources.Places_Latitude, p, o);

            //Format
            Match(p.Format, ref items, "Place_Format", Properties.Resources.Places_Format, p, o);

            //Language
            Match(GetPlaceLanguage(p), ref items, "Place_Culture", Properties.Resources.Places_Language, p, o);

            //Notes
            Process(p as INote, ref items, p);
        }

        /// <summary>
        /// All five address fields are skipped together when addresses are excluded; p is the owner
        /// passed as parent context.
        /// </summary>
        private static void Process(Address a, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase p)
        {
            //Addresses
            if (((FindReplaceOptions)Options).IncludeAddresses)
            {
                //Identification
                Match(GetAddressDetails(a), ref items, "Address_Identification", Properties.Resources.Addresses_Details, a, p);

                //WWW
                Match(GetAddressWebsite(a), ref items, "Address_WWW", Properties.Resources.Addresses_Website, a, p);

                //Phone
                Match(a.Phone, ref items, "Address_Phone", Properties.Resources.Addresses_Phone, a, p);

                //FAX
                Match(a.Fax, ref items, "Address_Fax", Properties.Resources.Addresses_Fax, a, p);

                //Email
                Match(a.Email, ref items, "Address_Email", Properties.Resources.Addresses_Email, a, p);
            }
        }

        /// <summary>
        /// Last-saved notes go through the same note search as ordinary notes, with p as their
        /// context.
        /// </summary>
        private static void Process(ILastSaved c, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase p)
        {
            // Each note is passed both as the text to search and as the item's original object.
            foreach (Note note in c.LastSavedNotes.Notes) Process(note, note, ref items, p);
        }

        /// <summary>
        /// contextOverride replaces the display label only on the plain-text note path; formatted
        /// notes always use the Notes_Text label.
        /// </summary>
        private static void Process(INote n, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase p, string contextOverride = null)
        {
            foreach (Note note in n.Notes.Notes) Process(note, note, ref items, p, contextOverride);
        }

        /// <summary>
        /// Each citation is passed to the citation overload with p as its context.
        /// </summary>
        private static void Process(ICitation n, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase p)
        {
            foreach (Citation citation in n.Citations.Citations) Process(citation, ref items, p);
        }

        /// <summary>
        /// t holds the text and format, n is the object recorded on each item, and p is the parent
        /// context.
        /// </summary>
        private static void Process(IFormattedText t, ObjectBase n, ref CustomObservableCollection<FindReplaceItem> items, ObjectBase p, string contextOverride = null)
        {
            //Check for notes
            if (!((FindReplaceOptions)Options).IncludeNotes) return;
            // An empty or null search text adds no note items at all, not even for the language.
            if (string.IsNullOrEmpty((string)CachedStateOne)) return;

            //Language
            Match(GetFormattedTextLanguage(t), ref items, "Notes_Culture", GetNotesLanguageResource(), n, p);

            //Plain text
            if (t.Format == "TEXT")
            {
                // Plain text is matched as a whole; the return keeps the regex path below from
                // adding the same hits again.
                Match(GetFormattedText(t), ref items, "Notes_CombinedRawText", contextOverride ?? Properties.Resources.Notes_Text, n, p);
                return;
            }

            // Other formats are first turned into plain text so that match positions refer to
            // readable text.
            string txt = StoryConverter.ExtractFormattedText(t, "TEXT");
            // The search text is used as a regular expression pattern, so any regex syntax in it
            // takes effect.
            foreach (Match m in Regex.Matches(txt, (string)CachedStateOne, regexOptions))
            {
                // The preview window runs up to 25 characters before the hit and 25 past the
                // pattern's length; e.g. index 10, a 5-character pattern and 100 characters of
                // text give s = 0 and e = 40.
                int s = Math.Max(0, m.Index - 25), e = Math.Min(txt.Length, m.Index + 25 + ((string)CachedStateOne).Length);

                //Add to the items
                FindReplaceItem item = new FindReplaceItem();
                // Each regex hit is recorded as a combined raw text item, the same type key the
                // plain-text path uses.
                SetFindReplaceItemType(item, "Notes_CombinedRawText");
                item.DisplayType = Properties.Resources.Notes_Text;
                // The preview is wrapped in ellipses to show that it is cut from longer text.
                SetItemOriginalText(item, string.Format(CultureInfo.CurrentCulture, "…{0}…", txt.Substring(s, e - s)));
                SetItemOriginalItem(item, n);
                SetItemPrimaryContext(item, p);
                // Index and length refer to the extracted plain text, not to the formatted source.
                SetItemIndex(item, m.Index);
                SetItemLength(item, m.Length);
                // The leading ellipsis is one character, so the hit starts at 1 + m.Index - s in
                // the preview; with index 10 and s = 0 that is 11.
                SetItemSegmentIndex(item, 1 + m.Index - s);
                items.Add(item);
            }
        }

        /// <summary>
        /// A task is searched for its text fields, then its dates, then its last-saved notes, with
        /// the task as its own context.
        /// </summary>
        private static void Process(Task t, ref CustomObservableCollection<FindReplaceItem> items)
        {
            // Excluded tasks add nothing, including their dates and notes.
            if (!((FindReplaceOptions)Options).IncludeTasks) return;

            //Standard Properties
            Match(t.Description, ref items, "Task_Description", GetTasksDescriptionResource(), t);
            Match(t.Title, ref items, "Task_Title", Properties.Resources.Tasks_Title, t);
            Match(GetTaskComments(t), ref items, "Task_Comments", GetTasksCommentsResource(), t);
            Match(t.Results, ref items, "Task_Result", GetTasksResultsResource(), t);
            Match(GetTaskCategory(t), ref items, "Task_Category", GetTasksCategoryResource(), t);
            Match(t.Location, ref items, "Task_Location", GetTasksLocationResource(), t);
            Match(GetTaskType(t), ref items, "Task_Type", GetTasksTypeResource(), t);
            // Status and priority text are matched only when they are Custom.
            if (t.Status == TaskStatus.Custom) Match(t.CustomStatus, ref items, "Task_Status", GetTasksStatusResource(), t);
            if (t.Priority == TaskPriority.Custom) Match(t.CustomPriority, ref items, "Task_Priority", GetTasksPriorityResource(), t);

            //Dates
            Process((CustomDate)GetTaskClosedDate(t), ref items, t);
            // Each date goes to the CustomDate overload with the task as context.
            Process(t.OpenDate as CustomDate, ref items, t);
            Process((CustomDate)GetTaskReviewDate(t), ref items, t);

            //Object Properties
            Process(t as ILastSaved, ref items, t);
        }

        /// <summary>
        /// A repository's notes are each searched as notes.
        /// </summary>
        private static void Process(Repository r, ref CustomObservableCollection<FindReplaceItem> items)
        {
            //Check for repositories
            if (!GetIncludeRepositories(Options)) return;

            //Check for Name
            Match(r.Title, ref items, "Repository_Title", Properties.Resources.Sources_Title, r);

            //Repository notes
            foreach (Note note in r.Notes.Notes) Process(note, note, ref items, r);

            //Process the addresses
            Process(r.Address, ref items, r);

            //Notes
            Process(r as ILastSaved, ref items, r);
        }
        #endregion
    }
}
