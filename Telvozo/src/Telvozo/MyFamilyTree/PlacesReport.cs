/*
 * Builds a KML-style map document from a collection of people and writes it either as a plain XML
 * file or, when the target path has the configured zipped extension, as an archive. For the
 * archive, the XML and pin images are first written into a temporary folder, which is packed and
 * then deleted. WritePlacesReportExtendedFile creates the root and KML elements and adds a shared
 * header of icon, line and style-map styles through CreateStylesHeader. The chosen report type
 * then fills one top-level folder, with every builder filtering people through PrivacyHelper and
 * turning facts into placemarks. Element names, style ids and most literal values are read from
 * Settings, and the object-typed helpers at the end do the casts needed to assemble the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Linq;
using System.Windows;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTree.Properties;
using System.Xml.XPath;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
    internal static class PlacesReport
    {
        /// <summary>
        /// Writes the whole report and returns true on success or false on any failure. Exceptions
        /// are logged rather than thrown. The original path is kept in xmlFilePath because filePath
        /// is redirected to a temporary XML file when zipping, and the archive must still land at
        /// the caller's target.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool WritePlacesReportExtendedFile(ObservableCollectionBase<Person> persons, object filePath, PlacesReportType reportType)
        {
            string xmlFilePath = (string)filePath;
            // The zipped flag decides three things: whether a temporary folder is used, whether
            // pin images are written, and whether style icons point at local pin names or at URIs
            // (see CreateStylesHeader).
            bool zipped = FileExtensions.FileExtensionFilter.MatchesExtension(filePath, Settings.Default.MFTZExtension);
            string tempFolder = string.Empty;

            try
            {
                XElement root;
                {
                    if (zipped)
                    {
                        string fileName = Path.ChangeExtension(Path.GetFileName((string)filePath), Settings.Default.XMLExtension);

                        // Without a usable file name there is nothing to write into the temporary
                        // folder, so the method gives up before creating it.
                        if (string.IsNullOrWhiteSpace(fileName))
                        {
                            return false;
                        }
                        // A fresh GUID-named folder keeps concurrent or repeated exports from
                        // sharing files. The finally block removes this folder again.
                        tempFolder = IOHelper.Combine(FoldersManager.GetCopyTarget(string.Empty), Guid.NewGuid().ToString(), createFolder: true);

                        // From here on, filePath names the XML inside the temporary folder, so the
                        // document and its pin images are zipped together.
                        filePath = Path.Combine(tempFolder, Path.GetFileName(fileName));

                        string pinImageFolder = IOHelper.Combine(tempFolder, Settings.Default.PlacesReport_PinImageFolder, false);

                        // The icon image is saved into the pin folder under both configured pin
                        // file names, so the archive contains the files that the zipped style
                        // hrefs refer to.
                        Resources.man_icon.Save(Path.Combine(pinImageFolder, Settings.Default.PlacesReport_ManPinFileName));
                        Resources.man_icon.Save(Path.Combine(pinImageFolder, Settings.Default.PlacesReport_ManPinFileName2));

                    }

                    root = new XElement(Settings.Default.PlacesReport_ElementRoot);
                    XElement kmlElement = new XElement(Settings.Default.PlacesReport_ElementKML);

                    // The styles must sit in the KML element ahead of the document folder, because
                    // placemarks refer to them by id through their style URLs.
                    CreateStylesHeader(kmlElement, zipped, Settings.Default.Reports_HideMapText);

                    // The document folder is named after the output file without its extension and
                    // is marked open at start. For a zipped target this is the temporary XML name,
                    // which shares the archive's base name.
                    XElement documentElement = CreateFolderElement(Path.GetFileNameWithoutExtension((string)filePath), true);

                    // Each report type fills the document folder with one subfolder. A value not
                    // listed here adds nothing, so the file then holds only the styles and an
                    // empty document folder.
                    switch (reportType)
                    {
                        case PlacesReportType.Places:
                            CreatePlacesForPersons(persons, documentElement);
                            break;
                        case PlacesReportType.PlacesWithTimes:
                            CreatePlacesMarkersWithTimesForPersons(persons, documentElement);
                            break;
                        case PlacesReportType.Lifetimes:
                            CreateLifetimesForPersons(persons, documentElement);
                            break;
                        case PlacesReportType.PeopleMovements:
                            CreatePlacesMarkersForPersons(persons, documentElement);
                            break;
                    }

                    kmlElement.Add(documentElement);
                    root.Add(kmlElement);

                }
                // The helper is called on the output path before the stream opens it.
                OneDriveFilesOnDemandHelper.ModifyOneDriveFilesOnDemandAttributes(filePath);

                // Passing false for append overwrites any existing file, and the content is
                // written as UTF-8.
                using (TextWriter writer = new StreamWriter((string)filePath, false, Encoding.UTF8))
                {
                    XDocument doc = new XDocument(root);
                    // The configured KML namespace is applied to the tree before saving, so
                    // elements created with bare names end up in that namespace.
                    doc.Root.SetMissingNamespace(Settings.Default.PlacesReport_kmlNamespace);
                    doc.Save(writer);
                    writer.Flush();
                }

                if (zipped)
                {
                    // The archive is built from the whole temporary folder, so the XML and the pin
                    // image folder are both included, and it is written to the path the caller
                    // asked for.
                    ZipFileHelper.CreateFromDirectory(tempFolder, xmlFilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex, true);
                // Removes whatever file filePath names at the point of failure. In the zipped case
                // after redirection, that is the temporary XML rather than the archive target.
                IOHelper.DeleteFile((string)filePath);
                return false;
            }
            finally
            {
                // This runs on success, on failure and after the early return. The temporary
                // folder is removed recursively whenever the zipped path was taken.
                if (zipped)
                {
                    IOHelper.DeleteFolder(tempFolder, true);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the people-movements folder, with one journey placemark per visible person.
        /// CreatePlacesMarkersForPerson returns null for a person without any fact that has both
        /// latitude and longitude, and such people are left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreatePlacesMarkersForPersons(IEnumerable<Person> persons, XElement documentElement)
        {

            XElement stylesFolderElement = CreateFolderElement(Resources.PlacesReport_People, false);

            foreach (Person p in persons)
            {
                if (PrivacyHelper.IsPersonVisible(p))
                {
                    XElement person = CreatePlacesMarkersForPerson(p);
                    if (person != null)
                    {
                        stylesFolderElement.Add(person);
                    }

                }
            }
            documentElement.Add(stylesFolderElement);
        }

        /// <summary>
        /// Builds the lifetimes folder, with at most one placemark per visible person. It is placed
        /// at the birth place, or at the death place when the birth cannot be used, and carries the
        /// birth and death years where privacy allows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateLifetimesForPersons(IEnumerable<Person> persons, XElement documentElement)
        {

            XElement stylesFolderElement = CreateFolderElement(Resources.PlacesReport_People, false);

            foreach (Person p in persons)
            {
                if (PrivacyHelper.IsPersonVisible(p))
                {
                    string birthYear = string.Empty;
                    string deathYear = string.Empty;

                    // Falls back to a fresh Place, so a person with neither a usable birth place
                    // nor a usable death place is skipped by the Description check below.
                    Place pl = new Place();
                    // The birth place wins only if the birth fact is visible and has a non-blank
                    // description. Otherwise the death fact is tried under the same two
                    // conditions.
                    if (PrivacyHelper.IsFactVisible(p, p.Birth) && !string.IsNullOrWhiteSpace(p.Birth.PlaceDetails.Description))
                    {
                        pl = p.Birth.PlaceDetails;
                    }
                    else if (PrivacyHelper.IsFactVisible(p, p.Death) && !string.IsNullOrWhiteSpace(p.Death.PlaceDetails.Description))
                    {
                        pl = p.Death.PlaceDetails;
                    }

                    // Years are filled independently of which place was chosen. A hidden birth
                    // therefore still allows a death year, and the reverse.
                    if (PrivacyHelper.IsBirthInformationVisible(p, false))
                    {
                        birthYear = p.YearOfBirth;
                    }
                    if (PrivacyHelper.IsDeathInformationVisible(p, false))
                    {
                        deathYear = p.YearOfDeath;
                    }

                    if (!string.IsNullOrEmpty(pl.Description))
                    {
                        // CreatePlaceElement only writes the time span when both years are
                        // non-blank. For example, birthYear "1850" with a hidden death gives a
                        // placemark with no span at all.
                        stylesFolderElement.Add(CreatePlaceElement(p.PrimaryName.NamesSurname, pl, p.Biology.Gender, year1: birthYear, year2: deathYear));
                    }

                }
            }
            documentElement.Add(stylesFolderElement);
        }

        /// <summary>
        /// Builds a facts folder with one timed placemark for every fact that has a place
        /// description and a first date. The date becomes the placemark's time stamp, so map
        /// viewers can animate facts over time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreatePlacesMarkersWithTimesForPersons(IEnumerable<Person> persons, XElement documentElement)
        {

            XElement stylesFolderElement = CreateFolderElement(Resources.PlacesReport_Facts, false);

            foreach (Person p in persons)
            {
                if (PrivacyHelper.IsPersonVisible(p))
                {
                    List<Fact> factsList = new List<Fact>();
                    // Facts lacking a place description or a first display date are dropped here.
                    // This is why FirstDate.Value below cannot be read on a null date.
                    factsList.AddRange(p.Facts.Where(fact => !string.IsNullOrEmpty(fact.PlaceDetails.Description) && fact.FactDate.DisplayDate.FirstDate != null));
                    foreach (Fact f in factsList)
                    {
                        // The placemark name comes from the configured format, filled with the
                        // person's name and the fact's localized tag. The time stamp is the first
                        // date converted to a DateTime and formatted in the current UI culture.
                        stylesFolderElement.Add(CreatePlaceElement(String.Format(LocalizationManager.CurrentUICulture, Settings.Default.PlacesReport_FormatPlace, p.PrimaryName.NamesSurname, f.LocalizedTag), f.PlaceDetails, p.Biology.Gender, timeStamp: DateHelpers.ToDateTime(f.FactDate.DisplayDate.FirstDate.Value).ToString(LocalizationManager.CurrentUICulture)));
                    }

                }
            }
            documentElement.Add(stylesFolderElement);
        }

        /// <summary>
        /// Builds a facts folder with one placemark for every fact of a visible person that has a
        /// place description. This is the same as the timed variant but without any date filter or
        /// time stamp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreatePlacesForPersons(IEnumerable<Person> persons, XElement documentElement)
        {

            XElement stylesFolderElement = CreateFolderElement(Resources.PlacesReport_Facts, false);

            foreach (Person p in persons)
            {
                if (PrivacyHelper.IsPersonVisible(p))
                {
                    List<Fact> factsList = new List<Fact>();
                    factsList.AddRange(p.Facts.Where(fact => !string.IsNullOrEmpty(fact.PlaceDetails.Description)));
                    foreach (Fact f in factsList)
                    {
                        stylesFolderElement.Add(CreatePlaceElement(String.Format(LocalizationManager.CurrentUICulture, Settings.Default.PlacesReport_FormatPlace, p.PrimaryName.NamesSurname, f.LocalizedTag), f.PlaceDetails, p.Biology.Gender));
                    }

                }
            }
            documentElement.Add(stylesFolderElement);
        }

        /// <summary>
        /// Builds one placemark whose name is the given label and whose address and description
        /// both hold the place's description. It adds a point only when the place reports valid
        /// coordinates, a time stamp when timeStamp is non-blank, and a time span only when both
        /// years are non-blank. Female gender selects the woman style URL; every other gender value
        /// selects the man style.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XElement CreatePlaceElement(object fullNameParameter, object placeDetailsParameter, Gender genderParameter, string timeStamp = "", string year1 = "", string year2 = "")
        {
            Place place = (Place)placeDetailsParameter;

            XElement placemarkElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementPlacemark));
            XElement nameElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementName), fullNameParameter);
            XElement addressElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementAddress), place.Description);
            XElement descriptionElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementDescription), place.Description);
            AddElement(placemarkElement, nameElement);
            AddElement(placemarkElement, addressElement);
            AddElement(placemarkElement, descriptionElement);

            // Without valid coordinates the placemark carries no point, and only its address text
            // is left for locating it.
            if (place.HasValidCoordinates)
            {
                XElement pointElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementPointer));
                XElement coordinatesElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementCoords), place.KMLCoordinates);
                AddElement(pointElement, coordinatesElement);
                AddElement(placemarkElement, pointElement);
            }

            if (!IsNullOrWhiteSpace(timeStamp))
            {
                XElement timeStampElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementTime));
                XElement whenElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementWhen), timeStamp);
                AddElement(timeStampElement, whenElement);
                AddElement(placemarkElement, timeStampElement);
            }

            if (!IsNullOrWhiteSpace(year1) && !IsNullOrWhiteSpace(year2))
            {
                XElement timeSpanElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementTime));
                XElement year1Element = new XElement(GetElementName(Settings.Default.PlacesReport_ElementYear1), year1);
                XElement year2Element = new XElement(GetElementName(Settings.Default.PlacesReport_ElementYear2), year2);
                AddElement(timeSpanElement, year1Element);
                AddElement(timeSpanElement, year2Element);
                AddElement(placemarkElement, timeSpanElement);
            }

            // The style URL must match one of the style-map ids declared by CreateStylesHeader for
            // the pin colour and icon to apply.
            XElement styleUrlElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementStyleMapURL), Gender.Female == genderParameter ? Settings.Default.PlacesReport_StyleUrlWoman : Settings.Default.PlacesReport_StyleUrlMan);
            AddElement(placemarkElement, styleUrlElement);

            return placemarkElement;
        }

        /// <summary>
        /// Builds one journey placemark for a person: a line through the coordinates of each fact
        /// that has both latitude and longitude, in sorted order. It returns null when there are no
        /// such facts, so the caller can skip the person.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XElement CreatePlacesMarkersForPerson(object personParameter)
        {
            Person person = (Person)personParameter;
            List<ReportDataItem> placesList = new List<ReportDataItem>();
            // Both latitude and longitude must be non-blank for a fact to count. Each kept fact
            // becomes an item carrying the person's name, the place description and the KML
            // coordinate text.
            placesList.AddRange(person.Facts.Where(f => !string.IsNullOrWhiteSpace(f.PlaceDetails.Latitude)).Where(f => !string.IsNullOrWhiteSpace(f.PlaceDetails.Longitude)).Select(f => new ReportDataItem { Name = person.PrimaryName.NamesSurname, Description = f.PlaceDetails.Description, Coordinates = f.PlaceDetails.KMLCoordinates }));
            // Sorting uses ReportDataItem's own comparison, and that order is the order the line's
            // points are joined in.
            SortItems(placesList);

            if (!placesList.Any())
            {
                return null;
            }

            XElement personElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementPlacemark));
            XElement fullNameElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementName), person.PrimaryName.NamesSurname);
            XElement addressElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementAddress), Resources.PlacesReport_Journey);
            XElement descriptionElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementDescription), Resources.PlacesReport_Journey);
            AddElement(personElement, fullNameElement);
            AddElement(personElement, addressElement);
            AddElement(personElement, descriptionElement);

            // The seed is an empty string and every coordinate is prefixed with a newline. For
            // example, "a" and "b" give "\na\nb", which is a leading line break followed by one
            // coordinate per line. Empty coordinate strings are skipped.
            string coordinates = placesList.Select(item => item.Coordinates).Where(temp => !string.IsNullOrEmpty(temp)).Aggregate(string.Empty, (current, temp) => current + Environment.NewLine + temp);

            // If every item's coordinates were empty, the placemark is still returned but without
            // a line.
            if (!IsNullOrWhiteSpace(coordinates))
            {
                XElement lineElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementLine));
                // The tessellate element reuses the open-at-start setting value as its content.
                XElement tessellateElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementTessellate), Settings.Default.PlacesReport_DescOpenAtStart);
                XElement coordinatesElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementCoords), coordinates);
                AddElement(lineElement, tessellateElement);
                AddElement(lineElement, coordinatesElement);
                AddElement(personElement, lineElement);
            }

            XElement styleUrlElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementStyleMapURL), Settings.Default.PlacesReport_StyleUrlJourney);
            AddElement(personElement, styleUrlElement);

            return personElement;
        }

        /// <summary>
        /// Builds a folder element with a name and an open-at-start flag. The flag's text comes
        /// from the open or close setting, depending on open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XElement CreateFolderElement(object nameValue, bool open = false)
        {
            XElement folderElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementFolder));
            XElement nameElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementName), nameValue);
            XElement openElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementIsFolderOpenedAtStart), open ? Settings.Default.PlacesReport_DescOpenAtStart : Settings.Default.PlacesReport_DescCloseAtStart);
            AddElement(folderElement, nameElement);
            AddElement(folderElement, openElement);
            return folderElement;
        }

        /// <summary>
        /// Builds a point style with an id attribute. It holds an icon style with colour, scale and
        /// icon href, plus a label style whose scale controls how large or hidden the label text
        /// is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XElement CreateStyleElement(object styleID, object colour, object scale, object labelScale, object iconPath)
        {
            XElement styleElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementStyle));
            SetAttributeValue(styleElement, GetElementName(Settings.Default.PlacesReport_AttributeID), styleID);

            XElement iconStyleElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementIconStyle));
            XElement colourElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementColumnColour), colour);
            XElement scaleElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementScale), scale);

            AddElement(iconStyleElement, colourElement);
            AddElement(iconStyleElement, scaleElement);

            XElement iconElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementIcon));
            XElement hrefElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementHREF), iconPath);
            AddElement(iconElement, hrefElement);
            AddElement(iconStyleElement, iconElement);

            AddElement(styleElement, iconStyleElement);

            XElement labelStyleElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementLabelStyle));
            XElement labelScaleElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementScale), labelScale);
            AddElement(labelStyleElement, labelScaleElement);
            AddElement(styleElement, labelStyleElement);
            return styleElement;
        }

        /// <summary>
        /// Builds a line style with an id attribute. It holds an icon style with only a scale,
        /// followed by a line style holding colour and width, and the children are added in that
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XElement CreateLineStyleElement(object styleID, object width, object colour, object iconScale)
        {
            XElement colourElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementColumnColour), colour);
            XElement widthElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementWidth), width);

            XElement iconStyleElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementIconStyle));
            XElement scaleElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementScale), iconScale);
            AddElement(iconStyleElement, scaleElement);

            XElement lineStyleElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementLineStyle));
            AddElements(lineStyleElement, new object[] { colourElement, widthElement });

            XElement styleElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementStyle));
            SetAttributeValue(styleElement, GetElementName(Settings.Default.PlacesReport_AttributeID), styleID);
            AddElements(styleElement, new object[] { iconStyleElement, lineStyleElement });

            return styleElement;
        }

        /// <summary>
        /// Builds a style map pairing a normal style and a highlight style under one id. The
        /// highlight id comes before the normal id in the parameters, but the normal pair is added
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XElement CreateStyleMapElement(object styleID, object highlightStyle, object normalStyle)
        {
            XElement styleMapElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementStyleMap));
            SetAttributeValue(styleMapElement, GetElementName(Settings.Default.PlacesReport_AttributeID), styleID);
            XElement normalPairElement = CreatePairElement(Settings.Default.PlacesReport_KeyNormal, normalStyle);
            XElement highlightPairElement = CreatePairElement(Settings.Default.PlacesReport_KeyHighlight, highlightStyle);
            AddElement(styleMapElement, normalPairElement);
            AddElement(styleMapElement, highlightPairElement);
            return styleMapElement;
        }

        /// <summary>
        /// Builds one key and style-URL pair. The style URL is the configured prefix concatenated
        /// with the style id, so it refers to a style declared elsewhere in the header.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XElement CreatePairElement(object key, object styleName)
        {
            XElement pairElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementColumnPair));
            XElement keyElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementKey), key);
            XElement styleUrlElement = new XElement(GetElementName(Settings.Default.PlacesReport_ElementStyleMapURL), GetStyleName(Settings.Default.PlacesReport_ElementStyleHashAdd, styleName));
            AddElement(pairElement, keyElement);
            AddElement(pairElement, styleUrlElement);
            return pairElement;
        }

        /// <summary>
        /// Adds nine style elements to the given container, in groups of three for man, woman and
        /// line. Each group is a normal style, a highlight style and the style map that ties the
        /// two together. The style-map ids are what placemarks reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateStylesHeader(object stylesParameter, bool zipped = false, bool hideText = false)
        {
            // With hideText, the label scale takes the close-at-start setting value instead of the
            // shown label scale. Highlight styles pass the icon scale as their label scale, so
            // they are not affected by hideText.
            string labelScale = hideText ? Settings.Default.PlacesReport_DescCloseAtStart : Settings.Default.PlacesReport_LabelScaleShown;

            // Zipped reports point icons at the pin names inside the archive, while plain XML
            // reports point at the URI settings instead.
            XElement manStyleElement = CreateStyleElement(Settings.Default.PlacesReport_IconNameManId, Settings.Default.PlacesReport_ColourMan, Settings.Default.PlacesReport_Scale, labelScale, zipped ? Settings.Default.PlacesReport_PinIconNameMan : Settings.Default.PlacesReport_PinIconNameManURI);
            XElement manHighlightStyleElement = CreateStyleElement(Settings.Default.PlacesReport_IconNameManIdHighlight, Settings.Default.PlacesReport_ColourMan, Settings.Default.PlacesReport_Scale, Settings.Default.PlacesReport_Scale, zipped ? Settings.Default.PlacesReport_PinIconNameMan : Settings.Default.PlacesReport_PinIconNameManURI);
            XElement manStyleMapElement = CreateStyleMapElement(Settings.Default.PlacesReport_StyleMapManId, Settings.Default.PlacesReport_IconNameManIdHighlight, Settings.Default.PlacesReport_IconNameManId);

            XElement womanStyleElement = CreateStyleElement(Settings.Default.PlacesReport_IconNameWomanId, Settings.Default.PlacesReport_ColourWoman, Settings.Default.PlacesReport_Scale, labelScale, zipped ? Settings.Default.PlacesReport_PinIconNameWoman : Settings.Default.PlacesReport_PinIconNameWomanURI);
            XElement womanHighlightStyleElement = CreateStyleElement(Settings.Default.PlacesReport_IconNameWomanIdHighlight, Settings.Default.PlacesReport_ColourWoman, Settings.Default.PlacesReport_Scale, Settings.Default.PlacesReport_Scale, zipped ? Settings.Default.PlacesReport_PinIconNameWoman : Settings.Default.PlacesReport_PinIconNameWomanURI);
            XElement womanStyleMapElement = CreateStyleMapElement(Settings.Default.PlacesReport_StyleMapWomanId, Settings.Default.PlacesReport_IconNameWomanId, Settings.Default.PlacesReport_IconNameWomanId);

            XElement lineStyleElement = CreateLineStyleElement(Settings.Default.PlacesReport_LineStyleId, Settings.Default.PlacesReport_LineWidth, Settings.Default.PlacesReport_ColourLine, Settings.Default.PlacesReport_LineIconScale);
            XElement lineHighlightStyleElement = CreateLineStyleElement(Settings.Default.PlacesReport_LineStyleIdHighlight, Settings.Default.PlacesReport_LineWidth, Settings.Default.PlacesReport_ColourLine, Settings.Default.PlacesReport_LineIconScaleHighlight);
            XElement lineStyleMapElement = CreateStyleMapElement(Settings.Default.PlacesReport_StyleMapLineId, Settings.Default.PlacesReport_LineStyleIdHighlight, Settings.Default.PlacesReport_LineStyleId);

            AddElements(
                stylesParameter,
                new object[]
                {
                    manStyleElement,
                    manHighlightStyleElement,
                    manStyleMapElement,
                    womanStyleElement,
                    womanHighlightStyleElement,
                    womanStyleMapElement,
                    lineStyleElement,
                    lineHighlightStyleElement,
                    lineStyleMapElement
                });
        }

        /// <summary>
        /// Casts the value to string and converts it to an XName. A non-string argument throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static XName GetElementName(object value) { return (XName)(string)value; }

        /// <summary>
        /// Adds the child to any XContainer, so both elements and documents work as parents.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddElement(object parentParameter, object elementParameter) { ((XContainer)parentParameter).Add(elementParameter); }

        /// <summary>
        /// Casts to string before the check, so only strings or null are accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrWhiteSpace(object value) { return string.IsNullOrWhiteSpace((string)value); }

        /// <summary>
        /// Sorts the list in place, which changes the caller's list rather than returning a new
        /// one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortItems(object value) { ((List<ReportDataItem>)value).Sort(); }

        /// <summary>
        /// Follows XElement.SetAttributeValue semantics, where a null value removes the attribute
        /// instead of setting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAttributeValue(object parentParameter, object name, object value) { ((XElement)parentParameter).SetAttributeValue((XName)name, value); }

        /// <summary>
        /// Expects an object array and adds each entry in array order, which fixes the order of the
        /// children in the output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddElements(object parentParameter, object value) { ((XContainer)parentParameter).Add((object[])value); }

        /// <summary>
        /// Joins the prefix and the value with string.Concat, which treats a null part as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStyleName(object prefix, object value) { return string.Concat((string)prefix, (string)value); }
    }
}
