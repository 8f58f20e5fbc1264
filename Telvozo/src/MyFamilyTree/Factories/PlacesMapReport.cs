/*
 * Builds an XML map document of people's places and writes it to the given path, optionally
 * staging it in a temporary folder with icon images first. WritePlacesReportExtendedFile creates
 * the root and document elements and adds a shared block of style definitions through
 * CreateStylesHeader. It then fills one top-level folder using whichever of four per-person
 * builders the report type selects. Every builder skips people that PrivacyVisibility hides and
 * emits placemarks through CreatePlaceElement, or, for movements, one path placemark per person
 * through CreatePlacesMarkersForPerson. The style, style-map and pair helpers produce the style
 * definitions that the placemarks' style elements point at.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Telvozo.Listeners;
using Telvozo.Maps;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.Services;
using Telvozo.Watchers;
using MyFamilyTree.Classes;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
using Settings = Telvozo.MyFamilyTree.Properties.Settings;

namespace MyFamilyTree.Factories
{
    /// <summary>
    /// Stateless helpers with no fields: every member builds XElement trees and either returns them
    /// or appends them to a container passed in as object, so a caller passing anything other than
    /// an XContainer gets an InvalidCastException.
    /// </summary>
    internal static class PlacesMapReport
    {
        /// <summary>
        /// Returns true once the file is written, and false when the inner file name comes out
        /// blank or any step inside the try throws. The cast and extension check sit outside the
        /// try, so a non-string connection throws to the caller instead of returning false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool WritePlacesReportExtendedFile(ObservableCollectionBase<Person> asset, object connection, PlacesReportType c)
        {
            // Keeps the caller's destination path, because in the zipped case connection is
            // redirected into the temporary folder and this original path is still needed at the
            // end.
            string value = (string)connection;
            bool isKmlZipped = FileExtensionChecks.MatchesExtension(connection, CustomerCustomer.DeleteGenericInitializer(166872));
            string imageFolder = string.Empty;
            try
            {
                if (isKmlZipped)
                {
                    // Derives the inner file name by swapping the extension of the target's file
                    // name. A blank result returns false before any folder is created, though the
                    // finally block still runs.
                    string fileNameNoZip = Path.ChangeExtension(Path.GetFileName((string)connection), (string)CustomerCustomer.DeleteGenericInitializer(166884));
                    if (string.IsNullOrWhiteSpace(fileNameNoZip))
                        return false;

                    // The new GUID gives each run its own folder under the application cache, so
                    // the image files and the XML written below are grouped apart from any other
                    // run.
                    imageFolder = FileSystemHelper.Rename(FileCaching.AppStorage.ResolveCacheEntryPath(string.Empty, true), Guid.NewGuid().ToString(), true);

                    // From here on connection points inside the temporary folder, so the writer,
                    // the failure cleanup and the namespace step all act on the staged copy rather
                    // than on the caller's path.
                    connection = Path.Combine(imageFolder, Path.GetFileName(fileNameNoZip));
                    string fileImageFolder = FileSystemHelper.Rename(imageFolder, CustomerCustomer.DeleteGenericInitializer(166896), false);

                    Resources.man_icon.Save(Path.Combine(fileImageFolder, (string)CustomerCustomer.DeleteGenericInitializer(166910)));
                    Resources.man_icon.Save(Path.Combine(fileImageFolder, (string)CustomerCustomer.DeleteGenericInitializer(166928)));
                }

                // Styles are added to doc before the content folder, so the definitions come ahead
                // of the placemarks that refer to them.
                XElement kml = new XElement((string)CustomerCustomer.DeleteGenericInitializer(166950));
                XElement doc = new XElement((string)CustomerCustomer.DeleteGenericInitializer(166960));
                // The HideMapText setting picks the balloon value used by the normal styles, and
                // isKmlZipped picks the icon-style values for the zipped output.
                CreateStylesHeader(doc, isKmlZipped, Settings.Default.Reports_HideMapText);
                // The top folder is named after the output file without its extension and gets the
                // true open flag, while each builder's inner folder gets false.
                var document = CreateFolderElement(Path.GetFileNameWithoutExtension((string)connection), true);

                // A report type not listed here falls through with no builder, so the file is
                // still written with styles and an empty top folder.
                switch (c)
                {
                    case PlacesReportType.Places:
                        CreatePlacesForPersons(asset, document);
                        break;
                    case PlacesReportType.PlacesWithTimes:
                        CreatePlacesMarkersWithTimesForPersons(asset, document);
                        break;
                    case PlacesReportType.Lifetimes:
                        CreateLifetimesForPersons(asset, document);
                        break;
                    case PlacesReportType.PeopleMovements:
                        CreatePlacesMarkersForPersons(asset, document);
                        break;
                }

                doc.Add(document);
                kml.Add(doc);

                MockServiceFactory.SortValue(connection);
                // The writer overwrites any existing file rather than appending and always writes
                // UTF-8.
                using (TextWriter textWriter = new StreamWriter((string)connection, false, Encoding.UTF8))
                {
                    var kmlDocument = new XDocument(kml);
                    // Elements were created with unqualified names, so the namespace is applied to
                    // the finished root in one pass before saving.
                    XElementNamespaceExtensions.ApplyMissingNamespace(kmlDocument.Root, CustomerCustomer.DeleteGenericInitializer(166980));
                    kmlDocument.Save(textWriter);
                    textWriter.Flush();
                }

                // Runs only after the using block has disposed the writer, so the staged XML file
                // is complete on disk when the folder and the original path are handed on.
                if (isKmlZipped)
                {
                    ResolverStub.CollectTokenizer(imageFolder, value);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and becomes a false return. The deleted file is whatever
                // connection holds at that moment, which in the zipped case is the staged copy,
                // not the caller's target.
                global::Telvozo.MyFamilyTree.Logger.Log(ex, true);
                FileSystemHelper.DeleteFile(connection);
                return false;
            }
            finally
            {
                // Clears the temporary folder on success and on failure alike, once its contents
                // have been handed on or abandoned.
                if (isKmlZipped)
                    FileSystemHelper.DeleteFolderContents(imageFolder);
            }

            return true;
        }

        /// <summary>
        /// Adds one journey placemark per visible person. The null test drops people with no fact
        /// that has both latitude and longitude, so the folder can end up holding only its name and
        /// open tag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CreatePlacesMarkersForPersons(IEnumerable<Person> value, object result)
        {
            var folder = CreateFolderElement(Resources.PlacesReport_People, false);
            foreach (var person in value)
            {
                if (PrivacyVisibility.IsPersonVisible(person) &&
                    CreatePlacesMarkersForPerson(person) != null)
                {
                    folder.Add(CreatePlacesMarkersForPerson(person));
                }
            }
            ((XContainer)result).Add(folder);
        }

        /// <summary>
        /// Places each visible person once, at the birth place when the birth fact is visible and
        /// has a place description, otherwise at the death place under the same test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CreateLifetimesForPersons(IEnumerable<Person> item, object vis)
        {
            var folder =CreateFolderElement(Resources.PlacesReport_People, false);
            foreach (var person in item)
            {
                if (PrivacyVisibility.IsPersonVisible(person))
                {
                    Place place = new Place();
                    string birth = string.Empty;
                    string death = string.Empty;
                    // Birth wins over death. For example, if the birth fact is hidden and the
                    // death place is described, the marker goes at the death place.
                    if (PrivacyVisibility.IsFactVisible(person, person.Birth) && !string.IsNullOrWhiteSpace(person.Birth.PlaceDetails.Description))
                    {
                        place = person.Birth.PlaceDetails;
                    }
                    else if (PrivacyVisibility.IsFactVisible(person, person.Death) && !string.IsNullOrWhiteSpace(person.Death.PlaceDetails.Description))
                    {
                        place = person.Death.PlaceDetails;
                    }

                    // Years are gated separately from places, so a marker can sit at a visible
                    // birth place while its years stay empty.
                    if (PrivacyVisibility.IsBirthInformationVisible(person, false))
                    {
                        birth = person.YearOfBirth;
                    }

                    if (PrivacyVisibility.IsDeathInformationVisible(person, false))
                    {
                        death = person.YearOfDeath;
                    }

                    // A person is skipped when neither fact supplied a place with a description.
                    if (!string.IsNullOrEmpty(place.Description))
                    {
                        // The empty fourth argument suppresses the subject block, and
                        // CreatePlaceElement writes the lifetime block only when both years are
                        // non-blank. A visible birth year of 1850 with a hidden death year
                        // therefore produces no lifetime data.
                        folder.Add(CreatePlaceElement(
                            person.PrimaryName.NamesSurname,
                            place,
                            person.Biology.Gender,
                            string.Empty,
                            birth,
                            death));
                    }
                }
            }

            ((XContainer)vis).Add(folder);
        }

        /// <summary>
        /// Emits one placemark per fact, for every visible person's fact that has both a place
        /// description and a first date, tagged with the year of that date.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CreatePlacesMarkersWithTimesForPersons(IEnumerable<Person> key, object pol)
        {
            var folder = CreateFolderElement(Resources.PlacesReport_Facts, false);
            foreach (var person in key)
            {
                if (PrivacyVisibility.IsPersonVisible(person))
                {

                    List<Fact> facts = new List<Fact>();
                    // The FirstDate null test is required because .Value is read when the year is
                    // formatted below, and that read would throw for a fact without a date.
                    facts.AddRange(person.AllIndividualFacts.Where(f => (!string.IsNullOrEmpty(f.PlaceDetails.Description)) && (null != f.FactDate.DisplayDate.FirstDate)));

                    foreach (var fact in facts)
                    {
                        // The name is built from a localized format string with the person's name
                        // and the fact's localized tag. The year goes into the subject slot, so
                        // the lifetime block is never written here.
                        folder.Add(CreatePlaceElement(
                            string.Format(LocalizationManager.CurrentUICulture, (string)CustomerCustomer.DeleteGenericInitializer(50586), person.PrimaryName.NamesSurname, fact.LocalizedTag),
                            fact.PlaceDetails,
                            person.Biology.Gender,
                            CalendarDateHelpers.YearAD(fact.FactDate.DisplayDate.FirstDate.Value).ToString(LocalizationManager.CurrentUICulture),
                            string.Empty,
                            string.Empty));
                    }
                }
            }
            ((XContainer)pol).Add(folder);
        }

        /// <summary>
        /// Same per-fact output as the timed report, but with no date filter and all three extras
        /// empty. Each placemark carries only name, description, style reference, optional point
        /// and gender.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CreatePlacesForPersons(IEnumerable<Person> info, object caller)
        {
            var folder = CreateFolderElement(Resources.PlacesReport_Facts, false);
            foreach (var person in info)
            {
                if (PrivacyVisibility.IsPersonVisible(person))
                {
                    List<Fact> facts = new List<Fact>();
                    facts.AddRange(person.AllIndividualFacts.Where(f => !string.IsNullOrEmpty(f.PlaceDetails.Description)));

                    foreach (var fact in facts)
                    {
                        folder.Add(CreatePlaceElement(
                            string.Format(LocalizationManager.CurrentUICulture, (string)CustomerCustomer.DeleteGenericInitializer(50586), person.PrimaryName.NamesSurname, fact.LocalizedTag),
                            fact.PlaceDetails,
                            person.Biology.Gender,
                            "",
                            "",
                            ""
                            ));
                    }
                }
            }
            ((XContainer)caller).Add(folder);
        }

        /// <summary>
        /// Builds one placemark: name, place description, style reference, a point only when the
        /// place reports valid coordinates, optional extended blocks and a gender style element. A
        /// placemark without coordinates is still returned and added by every caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement CreatePlaceElement(
            object res, 
            object visitor,
            Gender util,
            string ivk2 = "", 
            string item3 = "", 
            string last4 = "")
        {
            Place place = (Place)visitor;
            XElement placeMark = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167044)),
                place_name = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167066), res),
                place_description = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167078), place.Description);

            XElement styleUrl = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167096), place.Description);
            placeMark.Add(place_name);
            placeMark.Add(place_description);
            placeMark.Add(styleUrl);
            if (place.HasValidCoordinates)
            {
                XElement point = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167122));
                XElement coordinates = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167136), place.KMLCoordinates);
                point.Add(coordinates);
                placeMark.Add(point);
            }

            // The subject block is written whenever ivk2 has non-whitespace text, independent of
            // the lifetime block below. Both can appear on one placemark as two separate extended
            // elements.
            if (!string.IsNullOrWhiteSpace(ivk2))
            {
                XElement extended = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167162));
                XElement subjectInfo = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167184), ivk2);
                extended.Add(subjectInfo);
                placeMark.Add(extended);
            }

            // Both years must be present. A one-sided lifetime omits the whole block rather than
            // writing half of it.
            if (!string.IsNullOrWhiteSpace(item3) && !string.IsNullOrWhiteSpace(last4))
            {
                XElement lifeExtended = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167162));
                XElement birthInfo = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167196), item3);
                XElement Data = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167210), last4);
                lifeExtended.Add(birthInfo);
                lifeExtended.Add(Data);
                placeMark.Add(lifeExtended);
            }

            // Female selects one value, and every other Gender value, including any unknown one,
            // selects the other.
            XElement sexInfo = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167220), Gender.Female == util ? CustomerCustomer.DeleteGenericInitializer(167248) : CustomerCustomer.DeleteGenericInitializer(167240));
            placeMark.Add(sexInfo);

            return placeMark;
        }

        /// <summary>
        /// Returns null when the person has no fact with both latitude and longitude text, which is
        /// how the caller decides to skip them. Otherwise it returns a placemark named after the
        /// person with the journey description.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement CreatePlacesMarkersForPerson(object def)
        {
            Person person = (Person)def;

            List<ReportDataItem> list = new List<ReportDataItem>();
            // Only the presence of latitude and longitude text is checked here, not validity. An
            // entry whose coordinate text is empty is dropped later, at the join.
            list.AddRange(person.AllIndividualFacts
                .Where(f => !string.IsNullOrWhiteSpace(f.PlaceDetails.Latitude))
                .Where(f => !string.IsNullOrWhiteSpace(f.PlaceDetails.Longitude))
                .Select(f => new ReportDataItem
                {
                    Name = person.PrimaryName.NamesSurname,
                    Description = f.PlaceDetails.Description,
                    Coordinates = f.PlaceDetails.KMLCoordinates
                }));
            // List.Sort uses ReportDataItem's default comparison, which fixes the order of points
            // along the path. The call throws if that type provides no comparison.
            list.Sort();
            if (!list.Any())
                return null;

            XElement placeMark = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167044));
            XElement place_name = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167066), person.PrimaryName.NamesSurname);
            XElement place_description = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167078), Resources.PlacesReport_Journey);
            XElement styleUrl = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167096), Resources.PlacesReport_Journey);
            placeMark.Add(place_name);
            placeMark.Add(place_description);
            placeMark.Add(styleUrl);

            // Because the seed is empty and the separator goes in front of each item, the
            // separator also precedes the first value. Items A and B join as
            // separator+A+separator+B.
            string coordinates = list
                .Select(x => x.Coordinates)
                .Where(x => !string.IsNullOrEmpty(x))
                .Aggregate(string.Empty, (i, j) => i + CustomerCustomer.DeleteGenericInitializer(35294) + j);

            // The path is added only when the joined text is not blank. Otherwise the placemark is
            // still returned with name, description and style but no geometry.
            if (!string.IsNullOrWhiteSpace(coordinates))
            {
                XElement path = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167256));
                XElement pathOption = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167280), CustomerCustomer.DeleteGenericInitializer(29092));
                XElement pathCoordinates = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167136), coordinates);
                path.Add(pathOption);
                path.Add(pathCoordinates);
                placeMark.Add(path);
            }

            // The style reference here is a single fixed value, unlike the gender-based choice in
            // CreatePlaceElement.
            XElement styleInfo = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167220), CustomerCustomer.DeleteGenericInitializer(167304));
            placeMark.Add(styleInfo);
            return placeMark;
        }

        /// <summary>
        /// Builds a folder element holding a name and an open flag. excluderesult picks between two
        /// fixed values, and callers pass true only for the top folder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement CreateFolderElement(object def, bool excluderesult = false)
        {
            XElement document = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167340));
            XElement nameTag = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167066), def);
            XElement openTag = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167356), excluderesult ? CustomerCustomer.DeleteGenericInitializer(29092) : CustomerCustomer.DeleteGenericInitializer(37602));
            document.Add(nameTag);
            document.Add(openTag);
            return document;
        }

        /// <summary>
        /// Builds a style whose id attribute is res. The icon style holds attr and helper, and the
        /// label style, carrying map3, is nested inside the icon style rather than beside it. The
        /// balloon style holds connection2 under the same element name as helper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement CreateStyleElement(object res, object attr, object helper, object connection2, object map3)
        {
            XElement style = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167368));
            style.SetAttributeValue((string)CustomerCustomer.DeleteGenericInitializer(167382), res);

            XElement iconStyle = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167390));
            XElement name = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167412), attr);
            XElement empty = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167426), helper);
            iconStyle.Add(name);
            iconStyle.Add(empty);

            XElement labelStyle = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167440));
            XElement yellow = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167452), map3);
            labelStyle.Add(yellow);

            iconStyle.Add(labelStyle);
            style.Add(iconStyle);
            XElement balloonStyle = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167464));
            XElement bgColor = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167426), connection2);
            balloonStyle.Add(bgColor);
            style.Add(balloonStyle);
            return style;
        }

        /// <summary>
        /// Builds a style whose id is first, with an icon style holding only cfg2 and a separate
        /// icon element holding comp and the vis reference. Both are added as siblings under the
        /// style.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement CreateLineStyleElement(object first, object vis, object comp, object cfg2)
        {
            XElement iconName = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167412), comp);
            XElement href = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167488), vis);
            XElement iconStyle = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167390));
            XElement iconValue = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167426), cfg2);
            iconStyle.Add(iconValue);
            XElement icon = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167502));
            icon.Add(iconName, href);
            XElement style = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167368));
            style.SetAttributeValue((string)CustomerCustomer.DeleteGenericInitializer(167382), first);
            style.Add(iconStyle, icon);
            return style;
        }

        /// <summary>
        /// The argument order is the reverse of the output order: the first pair refers to proc and
        /// the second to visitor. CreateStylesHeader therefore passes the id, then the highlight
        /// style, then the normal style.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement CreateStyleMapElement(object ident, object visitor, object proc)
        {
            XElement map = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167524));
            map.SetAttributeValue((string)CustomerCustomer.DeleteGenericInitializer(167382), ident);
            XElement normalEntry = CreatePairElement(CustomerCustomer.DeleteGenericInitializer(167544), proc);
            XElement highlightEntry = CreatePairElement(CustomerCustomer.DeleteGenericInitializer(167560), visitor);
            map.Add(normalEntry);
            map.Add(highlightEntry);
            return map;
        }

        /// <summary>
        /// The style reference is a fixed prefix concatenated with cust, so cust must be a string
        /// or null. A null yields just the prefix.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement CreatePairElement(object config, object cust)
        {
            XElement entry = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167582));
            XElement entryKey = new XElement((string)CustomerCustomer.DeleteGenericInitializer(42768), config);
            XElement entryStyle = new XElement((string)CustomerCustomer.DeleteGenericInitializer(167220), CustomerCustomer.DeleteGenericInitializer(150528) + (string)cust);
            entry.Add(entryKey);
            entry.Add(entryStyle);
            return entry;
        }

        /// <summary>
        /// Appends three groups of normal style, highlight style and style map to res, in that
        /// order. The first two groups use CreateStyleElement, and the third uses
        /// CreateLineStyleElement, where the two entries share the same icon reference and name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CreateStylesHeader(object res, bool iscust = false, bool createpool = false)
        {
            // createpool, fed from the HideMapText setting, picks the balloon value for the two
            // normal styles. The highlight styles always use a fixed value instead.
            string textValue = createpool ? (string)CustomerCustomer.DeleteGenericInitializer(37602) : (string)CustomerCustomer.DeleteGenericInitializer(167594);

            // iscust, true for zipped output, switches the last argument for both styles in each
            // of the first two groups together, so normal and highlight always agree.
            XElement firstNormal = CreateStyleElement(CustomerCustomer.DeleteGenericInitializer(167606), CustomerCustomer.DeleteGenericInitializer(167616), CustomerCustomer.DeleteGenericInitializer(167636), textValue, iscust ? CustomerCustomer.DeleteGenericInitializer(167750) : CustomerCustomer.DeleteGenericInitializer(167646));
            XElement firstHighlight = CreateStyleElement(CustomerCustomer.DeleteGenericInitializer(167780), CustomerCustomer.DeleteGenericInitializer(167616), CustomerCustomer.DeleteGenericInitializer(167636), CustomerCustomer.DeleteGenericInitializer(167636), iscust ? CustomerCustomer.DeleteGenericInitializer(167750) : CustomerCustomer.DeleteGenericInitializer(167646));
            XElement firstMap = CreateStyleMapElement(CustomerCustomer.DeleteGenericInitializer(59096), CustomerCustomer.DeleteGenericInitializer(167780), CustomerCustomer.DeleteGenericInitializer(167606));
            XElement secondNormal = CreateStyleElement(CustomerCustomer.DeleteGenericInitializer(167790), CustomerCustomer.DeleteGenericInitializer(167800), CustomerCustomer.DeleteGenericInitializer(167636), textValue, iscust ? CustomerCustomer.DeleteGenericInitializer(167928) : CustomerCustomer.DeleteGenericInitializer(167820));
            XElement secondHighlight = CreateStyleElement(CustomerCustomer.DeleteGenericInitializer(167962), CustomerCustomer.DeleteGenericInitializer(167800), CustomerCustomer.DeleteGenericInitializer(167636), CustomerCustomer.DeleteGenericInitializer(167636), iscust ? CustomerCustomer.DeleteGenericInitializer(167928) : CustomerCustomer.DeleteGenericInitializer(167820));
            XElement secondMap = CreateStyleMapElement(CustomerCustomer.DeleteGenericInitializer(160262), CustomerCustomer.DeleteGenericInitializer(167790), CustomerCustomer.DeleteGenericInitializer(167790));
            XElement thirdNormal = CreateLineStyleElement(CustomerCustomer.DeleteGenericInitializer(167972), CustomerCustomer.DeleteGenericInitializer(29098), CustomerCustomer.DeleteGenericInitializer(168004), CustomerCustomer.DeleteGenericInitializer(38820));
            XElement thirdHighlight = CreateLineStyleElement(CustomerCustomer.DeleteGenericInitializer(168024), CustomerCustomer.DeleteGenericInitializer(29098), CustomerCustomer.DeleteGenericInitializer(168004), CustomerCustomer.DeleteGenericInitializer(168056));
            XElement thirdMap = CreateStyleMapElement(CustomerCustomer.DeleteGenericInitializer(168066), CustomerCustomer.DeleteGenericInitializer(168024), CustomerCustomer.DeleteGenericInitializer(167972));

            ((XContainer)res).Add(firstNormal, firstHighlight, firstMap, secondNormal, secondHighlight, secondMap, thirdNormal, thirdHighlight, thirdMap);
        }

    }
}
