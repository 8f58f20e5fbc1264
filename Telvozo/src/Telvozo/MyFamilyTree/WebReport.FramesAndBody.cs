/*
 * Builds the body of the family web report as an XElement tree, using the family held in _options
 * cast to WebReportOptions. GetBody walks a fixed order of sections: husband and wife frames,
 * marriage table, natural children, non-biological children, grandchildren, great-grandchildren,
 * photos, story and facts. Each section is switched on by its own flag in Settings.Default. A
 * section is written only when its builder returns non-null; it then gets a heading div before it
 * and a line break after it. PrivacyHelper checks inside the builders either blank out single
 * values or, for the marriage table, drop the section entirely.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Settings = Telvozo.MyFamilyTree.Properties.Settings;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Web-HTML report of a family
    /// </summary>
    partial class WebReport
    {
        /// <summary>
        /// Spouse table
        /// </summary>
        /// <returns></returns>
        private XElement GetSpouseTable()
        {
            // If no spouse
            if (((WebReportOptions)_options).SelectedFamily.SpouseRelationship == null)
                return null;

            // Privacy
            if (!PrivacyHelper.IsRelationshipVisible(((WebReportOptions)_options).SelectedFamily.SpouseRelationship))
                return null;
            // The marriage fact's visibility is checked against the Husband record. Any failed
            // privacy check returns null, which makes GetBody leave out the marriage heading along
            // with the table.
            if (!PrivacyHelper.IsFactVisible(((WebReportOptions)_options).SelectedFamily.Husband, ((WebReportOptions)_options).SelectedFamily.SpouseRelationship.PrimaryMarriage))
                return null;

            // Create a table with the table class
            HTMLAttribute tableAttr = new HTMLAttribute("class", "table");
            // The rows below are two cells wide, label then value. There is no header row, so the
            // table is just four label/value pairs.
            XElement tableRow = HTMLOutput("table", null, false, tableAttr);

            // Columns
            bool[] columns = new bool[] { true, true };

            // Add info
            tableRow.Add(GetHTMLRow(new string[] { Resources.Reports_Date, ((WebReportOptions)_options).SelectedFamily.SpouseRelationship.PrimaryMarriage.FactDate.TextSummary ?? string.Empty }, columns, null, true));
            // A null place description is replaced by an empty string, so the row still appears
            // with a blank value.
            tableRow.Add(GetHTMLRow(new string[] { Resources.Reports_Place, ((WebReportOptions)_options).SelectedFamily.SpouseRelationship.PrimaryMarriage.PlaceDetails.Description ?? string.Empty }, columns, null, true));
            // NoteHelper turns the marriage's notes into one text value. A null result is shown as
            // an empty cell.
            tableRow.Add(GetHTMLRow(new string[] { Resources.Reports_Notes, NoteHelper.GetNotesText(((WebReportOptions)_options).SelectedFamily.SpouseRelationship.PrimaryMarriage.Notes) ?? string.Empty }, columns, null, true));
            // Unlike the rows above, this value has no null fallback. It always shows the
            // localized form of the relationship status.
            tableRow.Add(GetHTMLRow(new string[] { Resources.Reports_Status, ((WebReportOptions)_options).SelectedFamily.SpouseRelationship.SpouseRelationshipStatus.LocalizedValue() }, columns, null, true));

            // Return
            return tableRow;
        }

        /// <summary>
        /// Table of a group of people
        /// </summary>
        /// <returns></returns>
        private XElement GetChildFrame(IEnumerable<Person> people)
        {
            // Nobody
            people = people.ToList();
            // Materializing the list first lets Any and the later OrderBy read the same snapshot
            // without enumerating the source twice. An empty group returns null, so GetBody writes
            // no heading for it.
            if (!people.Any())
                return null;

            // Columns flag
            bool[] columns = new bool[] { true, true, true, true, true, true, true };

            // Columns
            string[] cols = new string[] { Resources.Reports_Image, Resources.Reports_Name, Resources.Reports_Age, Resources.Reports_BirthDate, Resources.Reports_BirthPlace, Resources.Reports_DeathDate, Resources.Reports_DeathPlace };

            // Sorted people
            var allPeople = people.OrderBy(p => (int)p.Gender);

            // Family table
            XElement tableItem = HTMLOutput("table", "", false);

            // Cols
            XElement tableHeader = GetHTMLHeaderRow(cols, columns);
            // The header row uses the same seven flags as the data rows, so the labels in cols
            // stay aligned with the seven values in each info array.
            tableItem.Add(tableHeader);

            // Go through all people
            foreach (var person in allPeople)
            {
                // Get info
                var info = new object[] { InsertImage(person), GetPersonText(person, false, false), PrivacyHelper.IsLifespanVisible(person) ? person.Age.ToString() : string.Empty,
                    PrivacyHelper.IsBirthInformationVisible(person, false) ? person.BirthDate?.TextSummary ?? string.Empty : string.Empty, 
                    PrivacyHelper.IsFactVisible(person, person.Birth) ? person.Birth.PlaceDetails.Description ?? string.Empty : string.Empty, 
                    PrivacyHelper.IsDeathInformationVisible(person, false) ? person.DeathDate?.TextSummary ?? string.Empty : string.Empty, 
                    PrivacyHelper.IsFactVisible(person, person.Death) ? person.Death.PlaceDetails.Description ?? string.Empty : string.Empty };

                // Add row
                tableItem.Add(GetHTMLRow(info, columns, null, false));
            }

            // Return
            return tableItem;
        }

        /// <summary>
        /// Person details with parents
        /// </summary>
        /// <returns></returns>
        private XElement GetPersonFrame(Person person)
        {
            // Nobody
            if (person == null)
                return null;

            // Texts
            XElement link = InsertImage(person);
            // The name element comes from GetPersonText, the same helper used for children and
            // parents, so names look the same throughout the report.
            XElement name = GetPersonText(person, false, false);
            // Age is blank when the lifespan is hidden. The age cell itself is still written
            // below.
            string age = PrivacyHelper.IsLifespanVisible(person) ? person.Age.ToString() : string.Empty;

            // birth date
            string born = string.Empty;
            // Birth date and place are shown together only when both the birth information and the
            // birth fact pass privacy. If either check fails, the cell is blank.
            if (PrivacyHelper.IsBirthInformationVisible(person, false) && PrivacyHelper.IsFactVisible(person, person.Birth))
                born = person.BirthDateAndPlace;

            // death date
            string died = string.Empty;
            // Same double check as birth. The result is used only when the person is not living.
            if (PrivacyHelper.IsDeathInformationVisible(person, false) && PrivacyHelper.IsFactVisible(person, person.Death))
                died = person.DeathDateAndPlace;

            // Content
            HTMLAttribute tableAttr = new HTMLAttribute("class", "person");
            // The cells below are laid out in order: name with image, age, born, died for deceased
            // people only, and parents. Each cell is a td holding a label paragraph followed by a
            // value paragraph.
            XElement body = HTMLOutput("table", null, false, tableAttr);

            // Person details
            XElement bodyName = HTMLOutput("td", "", false);
            bodyName.Add(HTMLOutput("p", Resources.Reports_Name, false));
            XElement bodyNameText = HTMLOutput("p", "", false);
            bodyNameText.Add(name);
            bodyName.Add(bodyNameText);

            // Person image
            string image = person.IsLiving ? "living" : "deceased";
            HTMLAttribute imageAttr = new HTMLAttribute("src", image);
            XElement bodyImage = HTMLOutput("p", null, false, imageAttr);
            bodyImage.Add(link);
            bodyName.Add(bodyImage);
            body.Add(bodyName);

            // Display age
            XElement bodyAge = HTMLOutput("td", "", false);
            bodyAge.Add(HTMLOutput("p", Resources.Reports_Age, false));
            bodyAge.Add(HTMLOutput("p", age, false));
            body.Add(bodyAge);

            // Dates
            XElement bodyBorn = HTMLOutput("td", "", false);
            bodyBorn.Add(HTMLOutput("p", Resources.Reports_Born, false));
            bodyBorn.Add(HTMLOutput("p", born, false));
            body.Add(bodyBorn);

            // Living people get no died cell at all, so their row has one fewer column than a
            // deceased person's row.
            if (!person.IsLiving)
            {
                XElement bodyDied = HTMLOutput("td", "", false);
                bodyDied.Add(HTMLOutput("p", Resources.Reports_Died, false));
                bodyDied.Add(HTMLOutput("p", died, false));
                body.Add(bodyDied);
            }

            // Parents
            XElement bodyParents = HTMLOutput("td", "", false);
            bodyParents.Add(HTMLOutput("p", Resources.Reports_Parents, false));
            XElement bodyParentsNames = HTMLOutput("p", "", false);
            // Each natural parent is followed by a line break, so parents appear one per line.
            // With no parents, the paragraph stays empty but the label is still written.
            foreach (var parent in person.NaturalParents)
            {
                bodyParentsNames.Add(GetPersonText(parent, false, false));
                bodyParentsNames.Add(HTMLLineBreak());
            }
            bodyParents.Add(bodyParentsNames);
            body.Add(bodyParents);

            // Return
            return body;
        }

        /// <summary>
        /// Content
        /// </summary>
        /// <returns></returns>
        private XElement GetBody()
        {
            // Create
            XElement body = HTMLOutput("div", "", false);

            // Husband and wife details
            if (Settings.Default.Reports_FamilyIncludeHusbandWifeDetails)
            {
                // Declared once and reused by both the husband and wife blocks below.
                Gender? gender;

                // Husband
                XElement husbandFrame = GetPersonFrame(((WebReportOptions)_options).SelectedFamily.Husband);
                // GetPersonFrame returns null only for a missing person, so an empty slot writes
                // neither a label nor a frame.
                if (husbandFrame != null)
                {
                    // The label depends on recorded gender, not on which slot the person fills.
                    // For example, a Female person in the Husband slot is labelled Wife. When
                    // there is no spouse relationship, or the gender is missing or neither Male
                    // nor Female, the label stays Reports_Person.
                    string husbandMessage = Resources.Reports_Person;
                    if (((WebReportOptions)_options).SelectedFamily.SpouseRelationship != null)
                    {
                        gender = ((WebReportOptions)_options).SelectedFamily.Husband?.Biology?.Gender;
                        if (gender.HasValue)
                        {
                            if (gender.Value == Gender.Male)
                                husbandMessage = Resources.Husband;
                            else if (gender.Value == Gender.Female)
                                husbandMessage = Resources.Wife;
                        }
                    }

                    body.Add(HTMLOutput("div", husbandMessage, false));
                    body.Add(husbandFrame);
                    body.Add(HTMLLineBreak());
                }

                // Wife
                XElement wifeFrame = GetPersonFrame(((WebReportOptions)_options).SelectedFamily.Wife);
                if (wifeFrame != null)
                {
                    // Uses the same gender-based labelling as the husband block, applied to the
                    // person in the Wife slot.
                    string wifeMessage = Resources.Reports_Person;
                    if (((WebReportOptions)_options).SelectedFamily.SpouseRelationship != null)
                    {
                        gender = ((WebReportOptions)_options).SelectedFamily.Wife?.Biology?.Gender;
                        if (gender.HasValue)
                        {
                            if (gender.Value == Gender.Male)
                                wifeMessage = Resources.Husband;
                            else if (gender.Value == Gender.Female)
                                wifeMessage = Resources.Wife;
                        }
                    }

                    body.Add(HTMLOutput("div", wifeMessage, false));
                    body.Add(wifeFrame);
                    body.Add(HTMLLineBreak());
                }
            }

            // Marriage
            if (Settings.Default.Reports_FamilyIncludeMarriage)
            {
                // Null covers both a missing spouse relationship and a privacy failure. In either
                // case the Marriage heading is also left out.
                XElement marriageInfo = GetSpouseTable();
                if (marriageInfo != null)
                {
                    body.Add(HTMLOutput("div", Resources.Reports_Marriage, false));
                    body.Add(marriageInfo);
                    body.Add(HTMLLineBreak());
                }
            }

            // This flag gates all four descendant groups. With it off,
            // Reports_FamilyIncludeNonBiologicalChildren has no effect on these tables.
            if (Settings.Default.Reports_FamilyIncludeChildren)
            {
                // Children
                XElement children = GetChildFrame(((WebReportOptions)_options).SelectedFamily.NaturalChildren);
                if (children != null)
                {
                    // Header
                    body.Add(HTMLOutput("div", Resources.Reports_Children, false));

                    // Frame
                    body.Add(children);
                    body.Add(HTMLLineBreak());
                }

                // Non-biological children
                if (Settings.Default.Reports_FamilyIncludeNonBiologicalChildren)
                {
                    XElement nonBiologicalChildren = GetChildFrame(((WebReportOptions)_options).SelectedFamily.NonBiologicalChildren);
                    if (nonBiologicalChildren != null)
                    {
                        // Header
                        body.Add(HTMLOutput("div", Resources.Reports_NonBiologicalChildren, false));

                        // Frame
                        body.Add(nonBiologicalChildren);
                        body.Add(HTMLLineBreak());
                    }
                }

                // Grandchildren
                XElement grandChildren = GetChildFrame(((WebReportOptions)_options).SelectedFamily.GrandChildren);
                if (grandChildren != null)
                {
                    // Header
                    body.Add(HTMLOutput("div", Resources.Reports_GrandChildren, false));

                    // Frame
                    body.Add(grandChildren);
                    body.Add(HTMLLineBreak());
                }

                // Great-grandchildren
                XElement greatGranchildren = GetChildFrame(((WebReportOptions)_options).SelectedFamily.GreatGrandChildren);
                if (greatGranchildren != null)
                {
                    // Header
                    body.Add(HTMLOutput("div", Resources.Reports_GreatGrandChildren, false));

                    // Frame
                    body.Add(greatGranchildren);
                    body.Add(HTMLLineBreak());
                }
            }

            // Photos
            if (Settings.Default.Reports_FamilyIncludePhotos)
            {
                // The non-biological flag also widens the photo set here, even when the children
                // tables are switched off.
                List<Person> people = Settings.Default.Reports_FamilyIncludeNonBiologicalChildren ? ((WebReportOptions)_options).SelectedFamily.AllPeopleAndNonBiological : ((WebReportOptions)_options).SelectedFamily.AllPeople;
                // A null result means no photo section, so no heading is written.
                XElement photosInfo = CreatePersonImageContent(people);
                if (photosInfo != null)
                {
                    body.Add(HTMLOutput("div", Resources.Reports_Photos, false));
                    body.Add(photosInfo);
                    body.Add(HTMLLineBreak());
                }
            }

            // Story
            if (Settings.Default.Reports_FamilyIncludeStory)
            {
                // Like the other optional sections, the Story heading appears only when
                // CreateFamilyStoryContent returns content.
                XElement story = CreateFamilyStoryContent();
                if (story != null)
                {
                    body.Add(HTMLOutput("div", Resources.Reports_Story, false));
                    body.Add(story);
                    body.Add(HTMLLineBreak());
                }
            }

            // Facts
            if (Settings.Default.Reports_FamilyIncludeFacts)
            {
                // Facts come last. A null result leaves the body ending with the previous
                // section's line break.
                XElement facts = GetBodyFacts();
                if (facts != null)
                {
                    body.Add(HTMLOutput("div", Resources.Reports_Facts, false));
                    body.Add(facts);
                    body.Add(HTMLLineBreak());
                }
            }

            // Return
            return body;
        }
    }
}
