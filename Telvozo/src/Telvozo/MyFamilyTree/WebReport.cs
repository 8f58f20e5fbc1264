/*
 * Writes a family tree report as one HTML page and, unless the report is text only, a folder of
 * PNG icons beside it. WriteHtmlFile is the entry point. It stores the options in _options, which
 * every other instance method reads, copies the icons into a new folder, and then builds the head
 * and the body. The head holds the style sheet and, when enabled, a generated script whose pixel
 * sizes follow the zoom settings. The report type chooses the body's content, which becomes a
 * no-data paragraph when the selected person may not be shown. Static helpers supply relation
 * labels, privacy-aware names, family groups and colour-filtered icons; the finished element tree
 * is saved with a doctype and four-space indentation, and a failure removes the folder and the
 * file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
    internal partial class WebReport
    {
        /// <summary>
        /// Assigned at the start of each WriteHtmlFile call. Every instance method below reads it,
        /// so none of them can run before that assignment.
        /// </summary>
        WebReportOptions _options;
        /// <summary>
        /// _b150 through _b58 are set together by GetJavaScript. Each is its base pixel size times
        /// SizeZoom when the page has script and is not being printed, and 0 otherwise. For
        /// example, a zoom of 1.5 gives _b150 = 225 and _b16 = 24.
        /// </summary>
        double _b150;
        double _b40;
        double _b60;
        /// <summary>
        /// Always gets the same value as _b40, since both are 40 times the zoom.
        /// </summary>
        double _b40B;
        double _b16;
        double _b58;

        /// <summary>
        /// Builds the page script from seven formatted raw-string pieces joined end to end. Each
        /// numeric placeholder is a base pixel size times SizeZoom, except showSubMenu's left
        /// padding, which takes FontSizeZoom itself. The method also refreshes the _b size fields
        /// as a side effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetJavaScript()
        {
            // Zoom applies only to the interactive on-screen page. With no script, or when
            // printing, both factors fall back to 1.
            double sizeZoom = _options.HasJavaScript && !_options.IsPrinting ? _options.SizeZoom : 1;
            double fontSizeZoom = _options.HasJavaScript && !_options.IsPrinting ? _options.FontSizeZoom : 1;

            // Refreshed on every call, so the fields match the zoom used by the script built
            // below. Unlike the script's numbers, they become 0 rather than the base size when
            // zoom does not apply.
            _b150 = _options.HasJavaScript && !_options.IsPrinting ? 150 * sizeZoom : 0;
            _b40 = _options.HasJavaScript && !_options.IsPrinting ? 40 * sizeZoom : 0;
            _b60 = _options.HasJavaScript && !_options.IsPrinting ? 60 * sizeZoom : 0;
            _b40B = _options.HasJavaScript && !_options.IsPrinting ? 40 * sizeZoom : 0;
            _b16 = _options.HasJavaScript && !_options.IsPrinting ? 16 * sizeZoom : 0;
            _b58 = _options.HasJavaScript && !_options.IsPrinting ? 58 * sizeZoom : 0;

            // Each piece's content starts with an empty line, so it begins with a line break that
            // moves the next statement onto a new line after the previous piece's last statement.
            // Doubled braces are format escapes that come out as single JavaScript braces. The
            // invariant culture keeps a decimal point in the numbers: SizeZoom 1.5 makes
            // showSubMenu's width 225px, and FontSizeZoom 1.25 gives a left padding of 1.25px, not
            // 1,25px.
            return string.Concat(new string[]
            {
                string.Format(CultureInfo.InvariantCulture, """
function showMenu()
    {{
    document.getElementById("menu_images").style.visibility = "visible";
    }}

function showSubMenu(menu, menuWidth)
    {{
    menu.style.paddingLeft = "{0}px";
""", fontSizeZoom),
                string.Format(CultureInfo.InvariantCulture, """

    menu.style.width = "{0}px";
    menu.style.borderTopColor = "#ffffff";
    }}

function hideSubMenu(menu, menuWidth)
    {{
    menu.style.paddingLeft = "0px";
    menu.style.width = "0px";
    menu.style.borderTopWidth = "0px";
    menu.style.borderTopColor = "#ffffff";
    }}

function showIconSubMenu1(menu, menuWidth)
    {{
""", 150 * sizeZoom),
                string.Format(CultureInfo.InvariantCulture, """

    menu.style.paddingLeft = "{0}px";
""", 40 * sizeZoom),
                string.Format(CultureInfo.InvariantCulture, """

    menu.style.width = "{0}px";
    menu.style.borderTopColor = "#ffffff";
    }}

function showIconSubMenu2(menu, menuWidth)
    {{
""", 60 * sizeZoom),
                string.Format(CultureInfo.InvariantCulture, """

    menu.style.paddingLeft = "{0}px";
""", 40 * sizeZoom),
                string.Format(CultureInfo.InvariantCulture, """

    menu.style.borderTopWidth = "{0}px";
""", 16 * sizeZoom),
                string.Format(CultureInfo.InvariantCulture, """

    menu.style.width = "{0}px";
    menu.style.borderTopColor = "#ffffff";
    }}
""", 58 * sizeZoom)
            });
        }

        /// <summary>
        /// This sends the data to an HTML file
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool WriteHtmlFile(WebReportOptions options, string fileName)
        {
            // Any exception thrown from here on is caught below, so callers get false instead of
            // an exception.
            try
            {
                // Stored before anything else because GetHeadHtmlTag, GetMainHtmlTag and
                // GetStaticMenu all read _options. The calendar descriptor from the settings is
                // written onto these options on every call.
                _options = options;
                _options.CalendarDescriptor = Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_CalendarDescriptor;

                // Text-only reports get no icon folder, and SafeFolder is not assigned on that
                // path.
                if (!_options.IsTextOnly)
                {
                    // Picks a fresh folder inside the current tree's folder, named from the report
                    // type. Every icon below is saved there, and GetStaticMenu later uses the
                    // folder's last path part in the images' relative src.
                    _options.SafeFolder = IOHelper.GetRandomUnusedFolderPath(FoldersManager.GetCurrentTreeFolder(),
                        ReportFolder.ToString(), false);

                    // Copy the male-female icons
                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.male_icon,
                        Path.Combine(_options.SafeFolder.ToString(), "male_icon.png"));
                    // Unlike the male icon above, this icon and every one after it pass through
                    // ApplyColourFilter, so they follow the user's colour filter.
                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.female_icon,
                        Path.Combine(_options.SafeFolder.ToString(), "female_icon.png"), ApplyColourFilter);
                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.other_icon,
                        Path.Combine(_options.SafeFolder.ToString(), "other_icon.png"), ApplyColourFilter);

                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.male_circle_icon,
                        Path.Combine(_options.SafeFolder.ToString(), "male_circle_icon.png"), ApplyColourFilter);
                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.unknown_circle_icon,
                        Path.Combine(_options.SafeFolder.ToString(), "unknown_circle_icon.png"), ApplyColourFilter);
                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.female_circle_icon,
                        Path.Combine(_options.SafeFolder.ToString(), "female_circle_icon.png"), ApplyColourFilter);
                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.other_circle_icon,
                        Path.Combine(_options.SafeFolder.ToString(), "other_circle_icon.png"), ApplyColourFilter);

                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.male_circle_icon_deceased,
                        Path.Combine(options.SafeFolder.ToString(), "male_circle_icon_deceased.png"), ApplyColourFilter);
                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.other_circle_icon_deceased,
                        Path.Combine(options.SafeFolder.ToString(), "other_circle_icon_deceased.png"), ApplyColourFilter);
                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.female_circle_icon_deceased,
                        Path.Combine(options.SafeFolder.ToString(), "female_circle_icon_deceased.png"), ApplyColourFilter);
                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.other_circle_icon_deceased,
                        Path.Combine(options.SafeFolder.ToString(), "other_circle_icon_deceased.png"), ApplyColourFilter);

                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.anniversary_icon,
                        Path.Combine(_options.SafeFolder.ToString(), "anniversary_icon.png"), ApplyColourFilter);

                    CopyResxIcon(Telvozo.MyFamilyTreeLocalization.Properties.Resources.star_icon,
                        Path.Combine(_options.SafeFolder.ToString(), "star_icon.png"), ApplyColourFilter);
                }

                // The onload call to showMenu is attached only when the page carries the script
                // that defines it. Otherwise the attribute array passed below holds a single null
                // entry.
                HTMLAttribute head = _options.HasJavaScript ? new HTMLAttribute("onload", "showMenu()") : null;

                XElement html = HTMLOutput("html", null, false, new HTMLAttribute[] { head });

                // The head is built before the body, so GetJavaScript has set the _b fields before
                // any body-building code runs.
                XElement headTag = GetHeadHtmlTag();

                XElement body = GetMainHtmlTag();

                html.Add(headTag, body);

                // OmitXmlDeclaration keeps an XML declaration line out of the HTML file.
                // CloseOutput makes closing the XmlWriter also close the text writer under it.
                XmlWriterSettings writerSettings = new XmlWriterSettings();
                writerSettings.IndentChars = GetIndentSpaces();
                writerSettings.Indent = true;
                writerSettings.OmitXmlDeclaration = true;
                writerSettings.CloseOutput = true;
                XmlWriterSettings settings = writerSettings;

                OneDriveFilesOnDemandHelper.MakeDirectory(fileName);

                // UTF-8 encoding without a byte order mark
                using (TextWriter textWriter = new StreamWriter(fileName, false, new UTF8Encoding(false)))
                {
                    XmlWriter writer = XmlWriter.Create(textWriter, settings);

                    // A document type named html with no public, system or internal subset is
                    // written as the bare HTML5 doctype ahead of the root element.
                    new XDocument(
                            new XDocumentType("html", null, null, null), // add DOCTYPE:HTML declaration 
                            html) // html root
                        .Save(writer);

                    // Flush to force the write rather than buffering
                    // it in memory.
                    writer.Flush();
                }

                return true;
            }
            catch (Exception exception)
            {
                // The exception is logged with true as the second argument. Then the icon folder
                // and the possibly partial HTML file are removed before false is returned.
                Logger.Log(exception, true);

                // Remove the destination folder
                IOHelper.DeleteFolder(_options.SafeFolder, true);

                // Remove the file
                IOHelper.DeleteFile(fileName);

                return false;
            }
        }

        /// <summary>
        /// Returns a person's name for the report: the given name when shortName is set, otherwise
        /// the given name with the birth surname. The checks run in order. Diagnostic output, and
        /// people PrivacyHelper lets through, get the plain name. A private person, with the
        /// hide-private setting on, gets the PrivateRecord text instead of any name. A living
        /// person, with the hide-living setting on, gets the name formatted with true as the third
        /// argument. Anyone else gets the plain name. The object argument is cast to Person, so any
        /// other type throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetName(object person, bool shortName = false, bool isPossessive = false, bool isDiagnostic = false)
        {
            NameTypeOption nameTypeOption = shortName ? NameTypeOption.GivenName :
                NameTypeOption.GivenNameAndSurnameAtBirth;

            // Diagnostic names skip every privacy check below.
            if (isDiagnostic)
            {
                return NameFormatter.FormattedName(((Person)person).PrimaryName, nameTypeOption, false,
                    isPossessive, "");
            }

            if (PrivacyHelper.IsPersonVisible(person))
            {
                return NameFormatter.FormattedName(((Person)person).PrimaryName, nameTypeOption, false,
                    isPossessive, "");
            }

            // Private is tested before living, so a private living person gets the PrivateRecord
            // text when both settings are on.
            if (Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_HidePrivateInformation &&
                ((Person)person).IsPrivate)
            {
                return Telvozo.MyFamilyTreeLocalization.Properties.Resources.PrivateRecord;
            }
            else if (Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_HideLivingPeople &&
                ((Person)person).IsLiving)
            {
                return NameFormatter.FormattedName(((Person)person).PrimaryName, nameTypeOption, true,
                    isPossessive, "");
            }

            return NameFormatter.FormattedName(((Person)person).PrimaryName, nameTypeOption, false,
                isPossessive, "");
        }

        #region Parent, Child etc.

        /// <summary>
        /// Lists every relative of a person with a label, in a fixed order: parents, full siblings,
        /// half-siblings, partners, then children. Each label starts as the neutral word and is
        /// replaced by the male or female word; any other gender keeps the neutral one.
        /// Non-biological parent and child links gain a comma and the lower-cased modifier. For
        /// example, an adopted female parent reads as the Mother text, then ", ", then the
        /// lower-cased ParentAdopted text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<Tuple<Person, string>> GetSourcePersonRelations(object person)
        {
            List<Tuple<Person, string>> items = new List<Tuple<Person, string>>();

            // Parents
            string childRelationText;
            foreach (ParentRelationship parentRelationship in ((Person)person).ParentRelationships)
            {
                childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Parent;
                // Gender is read from the parent, not from the person passed in, so the label
                // describes the relative.
                switch (parentRelationship.RelationTo.Biology.Gender)
                {
                    case Gender.Male:
                        childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Father;
                        break;
                    case Gender.Female:
                        childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Mother;
                        break;
                }
                // Adoption uses its own resource text. Every other non-biological modifier uses
                // its localized value.
                if (parentRelationship.ParentChildModifier != ParentChildModifier.Biological)
                {
                    switch (parentRelationship.ParentChildModifier)
                    {
                        case ParentChildModifier.Adopted:
                            childRelationText = $"{childRelationText}, {Telvozo.MyFamilyTreeLocalization.Properties.Resources.ParentAdopted.ToLower()}";
                            break;
                        default:
                            childRelationText = $"{childRelationText}, {parentRelationship.ParentChildModifier.LocalizedValue().ToLower()}";
                            break;
                    }
                }
                items.Add(new Tuple<Person, string>(parentRelationship.RelationTo, childRelationText));
            }

            // Siblings
            foreach (Person sibling in ((Person)person).NaturalSiblings)
            {
                childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Sibling;
                switch (sibling.Biology.Gender)
                {
                    case Gender.Male:
                        childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Brother;
                        break;
                    case Gender.Female:
                        childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Sister;
                        break;
                }
                items.Add(new Tuple<Person, string>(sibling, childRelationText));
            }

            // Half-siblings
            foreach (Person halfSibling in ((Person)person).HalfSiblings)
            {
                childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_HalfSibling;
                switch (halfSibling.Biology.Gender)
                {
                    case Gender.Male:
                        childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_HalfBrother;
                        break;
                    case Gender.Female:
                        childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_HalfSister;
                        break;
                }
                items.Add(new Tuple<Person, string>(halfSibling, childRelationText));
            }

            // Partners
            foreach (SpouseRelationship spouseRelationship in ((Person)person).SpouseRelationships)
            {
                // Only partners listed in NonPrivateSpouses get a row. Other spouse relationships
                // are skipped entirely.
                if (((Person)person).NonPrivateSpouses.Contains(spouseRelationship.RelationTo))
                {
                    childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.SpousePartner;
                    switch (spouseRelationship.RelationTo.Biology.Gender)
                    {
                        case Gender.Male:
                            childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Husband;
                            break;
                        case Gender.Female:
                            childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Wife;
                            break;
                    }
                    // A relationship that is not current gets its modifier appended. For example,
                    // Husband followed by ", " and the lower-cased localized modifier.
                    if (!spouseRelationship.IsCurrent)
                    {
                        childRelationText = $"{childRelationText}, {spouseRelationship.SpouseModifier.LocalizedValue().ToLower()}";
                    }
                    items.Add(new Tuple<Person, string>(spouseRelationship.RelationTo, childRelationText));
                }
            }

            // Children
            foreach (ChildRelationship childRelationship in ((Person)person).ChildRelationships)
            {
                childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Child;
                switch (childRelationship.RelationTo.Biology.Gender)
                {
                    case Gender.Male:
                        childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Son;
                        break;
                    case Gender.Female:
                        childRelationText = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Daughter;
                        break;
                }
                // Unlike the parents' loop, adoption here uses the modifier's localized value,
                // like every other non-biological kind.
                if (childRelationship.ParentChildModifier != ParentChildModifier.Biological)
                {
                    childRelationText = $"{childRelationText}, {childRelationship.ParentChildModifier.LocalizedValue().ToLower()}";
                }
                items.Add(new Tuple<Person, string>(childRelationship.RelationTo, childRelationText));
            }

            return items;
        }

        #endregion Parent, Child etc.

        /// <summary>
        /// Enumerates all family groups.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static IEnumerable<IEnumerable<Person>> GetFamilyGroups()
        {
            // A HashSet of lists compares them by reference, so every new list is added even when
            // its members repeat an earlier list's. Duplicates are removed only by the Distinct
            // call at the end.
            HashSet<List<Person>> hashSet = new HashSet<List<Person>>();

            // Each person in the tree starts its own preorder walk down NaturalChildren, and every
            // sequence the walk yields is copied into a new list.
            foreach (Person person in Data.Instance.People)
            {
                foreach (IEnumerable<Person> spousePersons in TreeHelper.EnumerateHierarchyPreorderDepthFirst<Person>(person, p => p.NaturalChildren))
                {
                    var newPersonGroup = spousePersons.ToList();
                    hashSet.Add(newPersonGroup);
                }
            }

            // Distinct is deferred, so ListEqualityComparer is applied only when the caller
            // enumerates the result, over the lists gathered above.
            return hashSet.Distinct(new ListEqualityComparer());
        }

        /// <summary>
        /// Builds the body of the report for the selected report type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XElement GetMainHtmlTag()
        {
            XElement body = HTMLOutput("body", "", false, new HTMLAttribute[0]);

            HTMLAttribute classAttribute = new HTMLAttribute("class", "");

            XElement lists = HTMLOutput("div", null, false, new HTMLAttribute[] { classAttribute });

            // The title is built for every report type; the calendar case drops it again by
            // setting header to null.
            XElement header = CreateTitle();

            XElement htmlTag = null;

            // A report type with no case here leaves htmlTag null, and the no-data paragraph below
            // takes its place.
            switch (_options.ReportType)
            {
                case WebReportType.Anniversaries:
                    htmlTag = GetAnniversaries();
                    break;
                case WebReportType.AnniversariesCalendar:
                    htmlTag = CreateBirthdaysAndAnniversariesElement();
                    // The calendar report has no title. Null content is ignored when added to an
                    // XElement, so nothing is written in its place.
                    header = null;
                    break;
                case WebReportType.Person:
                    htmlTag = CreatePersonSection();
                    break;
                case WebReportType.Family:
                    htmlTag = GetBody();
                    break;
                case WebReportType.ParentChildRelationships:
                    htmlTag = GetParentChildRelationships();
                    break;
                case WebReportType.Witnesses:
                    htmlTag = CreateWitnessesElement();
                    break;
                case WebReportType.TreeTimeline:
                    htmlTag = CreateAllPeopleTimeLine();
                    break;
                case WebReportType.FamilyTimeline:
                    htmlTag = CreateFamilyTimeLine();
                    break;
                case WebReportType.PersonTimeline:
                    htmlTag = CreatePersonTimeLine();
                    break;
                case WebReportType.MultimediaList:
                    htmlTag = GetMultimediaList();
                    break;
                case WebReportType.Relatives:
                    htmlTag = GetRelativesList();
                    break;
                case WebReportType.Ahnentafel:
                    htmlTag = CreateAhnentafelReport();
                    break;
                case WebReportType.DatesAges:
                    htmlTag = GetDatesAges();
                    break;
                case WebReportType.People:
                    htmlTag = CreatePeopleList();
                    break;
                case WebReportType.Story:
                    htmlTag = CreateMainElement();
                    break;
                case WebReportType.DistinctivePeople:
                    htmlTag = CreateDistinctivePeopleContent();
                    break;
                case WebReportType.SurnameList:
                    htmlTag = GetSurnameList();
                    break;
                case WebReportType.ParentageList:
                    htmlTag = GetParentageList();
                    break;
                case WebReportType.DNA:
                    htmlTag = GetDNA();
                    break;
                case WebReportType.Kinship:
                    htmlTag = GetKinship();
                    break;
                case WebReportType.SpouseRelationships:
                    htmlTag = GetSpouseRelationships();
                    break;
                case WebReportType.MarriageList:
                    htmlTag = GetMarriagesList();
                    break;
                case WebReportType.AllNotes:
                    htmlTag = GetAllNotes();
                    break;
                case WebReportType.ToDoList:
                    htmlTag = GetToDoList();
                    break;
                case WebReportType.PhoneticSurnameList:
                    htmlTag = GetPhoneticSurnameList();
                    break;
                case WebReportType.Sources:
                    htmlTag = GetSources();
                    break;
                case WebReportType.Places:
                    htmlTag = CreatePlacesReport();
                    break;

                default:
                    break;
            }

            // Reports about the selected person are not shown if that person may not be shown
            switch (_options.ReportType)
            {
                // These report types are about the selected person. Their content, already built
                // above, is replaced by the no-data paragraph when PrivacyHelper hides that
                // person. Other report types keep what they built.
                case WebReportType.Person:
                case WebReportType.Family:
                case WebReportType.PersonTimeline:
                case WebReportType.FamilyTimeline:
                case WebReportType.Relatives:
                case WebReportType.Ahnentafel:
                case WebReportType.Kinship:
                case WebReportType.DNA:
                    if (!PrivacyHelper.IsPersonVisible(_options.SelectedPerson))
                    {
                        htmlTag = HTMLOutput("p",
                            Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NoData, false,
                            new HTMLAttribute[0]);
                    }
                    break;
            }

            // Covers both the default case and any builder that returned null.
            if (htmlTag == null)
            {
                htmlTag = HTMLOutput("p",
                    Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NoData, false,
                    new HTMLAttribute[0]);
            }

            // The static icon menu is always built, but it is kept only when there is no script or
            // the page is being printed. As with the header, a null menu adds nothing to the div.
            XElement menu = GetStaticMenu();

            if (_options.HasJavaScript && !_options.IsPrinting)
            {
                menu = null;
            }

            // Fixed order inside the wrapping div: title, a line break, the report content, then
            // the menu.
            lists.Add(header, HTMLBreak(), htmlTag, menu);

            body.Add(lists);

            return body;
        }

        /// <summary>
        /// The icon folder's name starts with the report type, e.g. People_1a2b3c4d.
        /// </summary>
        private WebReportType ReportFolder => _options.ReportType;

        /// <summary>
        /// Saves a bitmap from the resources as a PNG file, after passing it through the filter
        /// when one is given; the file's folder is created when missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CopyResxIcon(System.Drawing.Bitmap icon, string path, Func<System.Drawing.Bitmap, System.Drawing.Bitmap> filter = null)
        {
            // CreateDirectory does nothing when the folder already exists, so every icon call can
            // make sure of it without checking.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // With no filter, a copy of the resource bitmap is made. Either way, the bitmap saved
            // and then disposed is a new one from the copy or from ApplyColourFilter, and the
            // resource bitmap passed in is not disposed here.
            using (System.Drawing.Bitmap bitmap = filter == null ? new System.Drawing.Bitmap(icon) : filter(icon))
            {
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        /// <summary>
        /// Returns a copy of the icon in the colours of the colour filter the user chose for the
        /// program, so the report's icons look as they do on screen. Tone and no filter leave the
        /// colours as they are.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Drawing.Bitmap ApplyColourFilter(System.Drawing.Bitmap icon)
        {
            // rgb[k] holds the weights of input red, green and blue that make output channel k.
            // The matrix below transposes it, because a GDI+ colour matrix row holds one input
            // channel's share of each output.
            float[][] rgb;
            switch (ThemeManager.CurrentFilter)
            {
                case ColorFilters.Invert:
                    // Invert negates each channel on its own. With the offset below, a red of 0.2
                    // comes out as -0.2 + 1 = 0.8.
                    rgb = new[] { new float[] { -1, 0, 0 }, new float[] { 0, -1, 0 }, new float[] { 0, 0, -1 } };
                    break;
                case ColorFilters.Greyscale:
                case ColorFilters.Achromatopsia:
                    // All three outputs get the same mix, so the icon turns grey. Pure red (1, 0,
                    // 0) becomes 0.299 in every channel, and white stays 1 because these weights
                    // add up to 1.
                    rgb = new[] { new[] { 0.299f, 0.587f, 0.114f }, new[] { 0.299f, 0.587f, 0.114f }, new[] { 0.299f, 0.587f, 0.114f } };
                    break;
                case ColorFilters.GreyscaleInvert:
                    // The same mix negated. With the offset of 1, white becomes 0 and black
                    // becomes 1.
                    rgb = new[] { new[] { -0.299f, -0.587f, -0.114f }, new[] { -0.299f, -0.587f, -0.114f }, new[] { -0.299f, -0.587f, -0.114f } };
                    break;
                case ColorFilters.Protanopia:
                    rgb = new[] { new[] { 0.567f, 0.433f, 0f }, new[] { 0.558f, 0.442f, 0f }, new[] { 0f, 0.242f, 0.758f } };
                    break;
                case ColorFilters.Deuteranopia:
                    rgb = new[] { new[] { 0.625f, 0.375f, 0f }, new[] { 0.7f, 0.3f, 0f }, new[] { 0f, 0.3f, 0.7f } };
                    break;
                case ColorFilters.Tritanopia:
                    rgb = new[] { new[] { 0.95f, 0.05f, 0f }, new[] { 0f, 0.433f, 0.567f }, new[] { 0f, 0.475f, 0.525f } };
                    break;
                case ColorFilters.BlueConeMonochromacy:
                    rgb = new[] { new[] { 0.01775f, 0.10945f, 0.87262f }, new[] { 0.01775f, 0.10945f, 0.87262f }, new[] { 0.01775f, 0.10945f, 0.87262f } };
                    break;
                default:
                    return new System.Drawing.Bitmap(icon);
            }

            // A negative factor inverts a channel; the offset row adds it back to the top of the
            // range.
            float offset = rgb[0][0] < 0 || rgb[0][1] < 0 ? 1 : 0;
            // The fourth row and column pass alpha through unchanged, so transparent icon edges
            // stay transparent, and the fifth row adds the offset to each colour channel. Only the
            // first output row's red and green weights are checked for a negative sign, which
            // catches both inverting filters above because their first rows are negative.
            var matrix = new System.Drawing.Imaging.ColorMatrix(new[]
            {
                new[] { rgb[0][0], rgb[1][0], rgb[2][0], 0, 0 },
                new[] { rgb[0][1], rgb[1][1], rgb[2][1], 0, 0 },
                new[] { rgb[0][2], rgb[1][2], rgb[2][2], 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new[] { offset, offset, offset, 0, 1 }
            });

            // A 32-bit ARGB target keeps the alpha channel that the matrix passes through.
            var result = new System.Drawing.Bitmap(icon.Width, icon.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (var attributes = new System.Drawing.Imaging.ImageAttributes())
            using (var graphics = System.Drawing.Graphics.FromImage(result))
            {
                attributes.SetColorMatrix(matrix);
                // Drawing the whole icon through the attributes applies the matrix to every pixel
                // in one pass. The graphics and attributes are disposed before returning, and the
                // caller owns the returned bitmap.
                graphics.DrawImage(icon, new System.Drawing.Rectangle(0, 0, icon.Width, icon.Height),
                    0, 0, icon.Width, icon.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
            }
            return result;
        }

        /// <summary>
        /// The indentation of one level in the written file.
        /// </summary>
        private static string GetIndentSpaces()
        {
            // Four spaces per nesting level, used as IndentChars by WriteHtmlFile.
            return new string(' ', 4);
        }

        /// <summary>
        /// The page head: character set, the title with the short names, the style sheet and,
        /// when the page has it, the script.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XElement GetHeadHtmlTag()
        {
            XElement head = HTMLOutput("head", null, true);
            // The charset meta comes first, matching the UTF-8 encoding without a byte order mark
            // that WriteHtmlFile writes the file in.
            head.Add(HTMLOutput("meta", null, true, new HTMLAttribute("charset", "utf-8")));
            head.Add(HTMLOutput("title", _options.ReportTitleHtmlTag, false));
            // No style element is written for a null or empty style sheet.
            if (!string.IsNullOrEmpty(_options.StyleSheet))
            {
                head.Add(HTMLOutput("style", _options.StyleSheet, false));
            }
            // GetJavaScript also refreshes the _b size fields, so they are updated only for pages
            // that carry the script.
            if (_options.HasJavaScript)
            {
                head.Add(HTMLOutput("script", GetJavaScript(), false));
            }
            return head;
        }

        /// <summary>
        /// The menu kept in the page when the script does not build it: the icons copied beside
        /// the report. A text-only report has none.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XElement GetStaticMenu()
        {
            // Text-only reports, or a missing icon folder, leave no image path to point at, so no
            // menu is returned.
            if (_options.IsTextOnly || string.IsNullOrEmpty(_options.SafeFolder))
            {
                return null;
            }
            // Only the folder's own name is kept, so the src paths are relative and resolve when
            // the page sits beside the icon folder.
            string folder = Path.GetFileName(_options.SafeFolder);
            XElement menu = HTMLOutput("div", null, true, new HTMLAttribute("id", "menu_images"));
            // Only the three plain gender icons are listed. The circle, anniversary and star icons
            // copied by WriteHtmlFile are not part of this menu.
            foreach (string icon in new[] { "male_icon.png", "female_icon.png", "other_icon.png" })
            {
                menu.Add(HTMLOutput("img", null, true, new HTMLAttribute("src", folder + "/" + icon)));
            }
            return menu;
        }

        /// <summary>
        /// Builds the parent-child statistics report. Each Add method appends its section to the
        /// same div, so sections appear in call order, from the parent-child counts to the multiple
        /// births.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XElement GetParentChildRelationships()
        {
            XElement lists = HTMLOutput("div", "", false, new HTMLAttribute[0]);

            AddParentChildCounts(lists);
            AddChildlessPeople(lists);
            AddLargestFamilies(lists);
            AddAdoptedChildren(lists);
            AddStepChildren(lists);
            AddFosterChildren(lists);
            AddGuardianships(lists);
            AddParentAges(lists);
            AddChildrenWithoutParents(lists);
            AddSingleParents(lists);
            AddMultipleBirths(lists);

            return lists;
        }

        /// <summary>
        /// Builds the spouse statistics report in the same way: spouse counts, then marriage ages,
        /// then marriage durations, all appended to one div.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XElement GetSpouseRelationships()
        {
            XElement lists = HTMLOutput("div", "", false, new HTMLAttribute[0]);

            AddSpouseCounts(lists);
            AddMarriageAges(lists);
            AddMarriageDurations(lists);

            return lists;
        }

        /// <summary>
        /// Builds the dates and ages report in the same way: oldest living and longest lived people
        /// first, then youngest deaths, birth and death decades, and finally average lifespans.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XElement GetDatesAges()
        {
            XElement lists = HTMLOutput("div", "", false, new HTMLAttribute[0]);

            AddOldestLiving(lists);
            AddLongestLived(lists);
            AddYoungestDeaths(lists);
            AddBirthDecades(lists);
            AddDeathDecades(lists);
            AddAverageLifespans(lists);

            return lists;
        }
    }
}
