/*
 * Exports the places in a family tree's facts as a KML map document, which can also be packed into
 * a KMZ archive. TryWriteReport is the only entry point. It builds a kml/Document tree and adds
 * shared styles from AddStyleElements. One of four folder builders then fills an index folder with
 * placemarks, with PrivacyFilter checks applied along the way. Placemarks refer to the styles by
 * id (#malePerson, #femalePerson, #journeyLine), so those ids and the styleUrl strings must stay
 * in step. Elements are built without a namespace, and the KML namespace is applied to the whole
 * tree just before saving.
 */
using Telvozo.MyFamilyTree;
using DateConversion;
using ErrorReporting;
using FamilyTree.Persistence;
using FileCaching;
using FileExtensions;
using FileIo;
using Imaging;
using kg;
using PersonVisibility;
using StringExtensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using XmlNamespaces;
using App.OneDriveFiles;
using UI = Telvozo.MyFamilyTreeLocalization.Properties;

namespace Reports.Places {
  internal abstract class PlacesReportBuilder {
    /// <summary>
    /// Put on every element by NamespaceRewriter at save time, so the builders below can create
    /// plain unqualified names.
    /// </summary>
    private const string KmlNamespace = "http://www.opengis.net/kml/2.2";

    /// <summary>
    /// Returns true once the file is written (and compressed, for .kmz). Any exception is logged,
    /// the written file is removed and false is returned.
    /// </summary>
    internal static bool TryWriteReport(ObservableCollectionBase<Person> people, object filename, PlacesReportType reportType) {
      // Holds the user's target path, because filename is redirected to a temporary .kml when a
      // KMZ is requested.
      string fullFilename = (string)filename;
      var isCompressed = FileExtensionFilter.MatchesExtension(filename, ".kmz");
      string kmzTempDirectory = string.Empty;
      try {
        if (isCompressed) {
          // For example "trip.kmz" becomes "trip.kml", the document that goes inside the archive.
          string baseFilename = Path.ChangeExtension(Path.GetFileName((string)filename), "kml");
          if (string.IsNullOrWhiteSpace(baseFilename))
            return false;
          // A GUID-named folder under the app cache keeps concurrent exports from sharing a
          // staging directory.
          kmzTempDirectory = FileHelpers.GetUniqueFullPath(AppStorage.ResolveCacheEntryPath(string.Empty, true), Guid.NewGuid().ToString(), true);
          filename = Path.Combine(kmzTempDirectory, Path.GetFileName(baseFilename));
          // Icons go into a "files" subfolder, which matches the relative "files/" icon path that
          // AddStyleElements uses when compressed is true.
          string imageDirectory = FileHelpers.GetUniqueFullPath(kmzTempDirectory, @"files", false);
          ImageHelper.ExportImage("bullet.png", 64, Path.Combine(imageDirectory, "bullet.png"));
          ImageHelper.ExportImage("marker.png", 64, Path.Combine(imageDirectory, "marker.png"));
        }
        var xmlRoot = new XElement("kml");
        var xmlDocument = new XElement("Document");
        AddStyleElements(xmlDocument, isCompressed, Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_HideMapText);
        // Create the Folder index.
        var xmlIndexFolder = CreatePlaceFolder(Path.GetFileNameWithoutExtension((string)filename), true);
        // A report type with no case here leaves the index folder empty but still writes a valid
        // file.
        switch (reportType) {
          case PlacesReportType.Places:
            AddPlacesFolder(people, xmlIndexFolder);
            break;
          case PlacesReportType.PlacesWithTimes:
            AddPlacesWithTimesFolder(people, xmlIndexFolder);
            break;
          case PlacesReportType.Lifetimes:
            AddLifetimesFolder(people, xmlIndexFolder);
            break;
          case PlacesReportType.PeopleMovements:
            AddPeopleMovementsFolder(people, xmlIndexFolder);
            break;
        }
        xmlDocument.Add(xmlIndexFolder);
        xmlRoot.Add(xmlDocument);
        FileAvailabilityChecker.RecordFileUsage((string)filename);
        using (TextWriter writer = new StreamWriter((string)filename, false, System.Text.Encoding.UTF8)) {
          var xmlTree = new XDocument(xmlRoot);
          // Must run before Save, or the elements would be written with no namespace.
          NamespaceRewriter.SetNamespaceRecursively(xmlTree.Root, (XNamespace)KmlNamespace);
          xmlTree.Save(writer);
          writer.Flush();
        }
        if (isCompressed)
          ObjectCopier.CompressExportKmz(kmzTempDirectory, fullFilename);
        return true;
      } catch (Exception ex) {
        ReportingService.SubmitLog(ex, true, null, null, null, null);
        // At this point filename is the temporary .kml for KMZ exports, or the target file
        // otherwise.
        FileHelpers.DeleteFileIfNotBlank(filename);
        return false;
      } finally {
        // Runs after both success and failure, so the staging directory never outlives the call.
        if (isCompressed)
          FileHelpers.DeleteFilesRecursively(kmzTempDirectory);
      }
    }

    /// <summary>
    /// Adds one journey placemark per visible person who has at least one fact with coordinates,
    /// all inside a single people folder.
    /// </summary>
    private static void AddPeopleMovementsFolder(IEnumerable<Person> people, object parentElement) {
      XElement xmlPersonFolder = CreatePlaceFolder(UI.Resources.PlacesReport_People, false);
      foreach (Person person in people) {
        if (!PrivacyFilter.IsPersonVisible(person))
          continue;
        XElement xmlPlacemarks = CreateMovementPlacemarks(person);
        if (xmlPlacemarks != null)
          xmlPersonFolder.Add(xmlPlacemarks);
      }
      ((XContainer)parentElement).Add(xmlPersonFolder);
    }


    /// <summary>
    /// Adds one placemark per visible person, placed at the birth place or else the death place,
    /// with a lifespan when both years may be shown.
    /// </summary>
    private static void AddLifetimesFolder(IEnumerable<Person> people, object parentElement) {
      XElement xmlPersonFolder = CreatePlaceFolder(UI.Resources.PlacesReport_People, false);
      foreach (Person person in people) {
        if (!PrivacyFilter.IsPersonVisible(person))
          continue;
        Place firstPlace = new Place();
        var firstDate = string.Empty;
        var lastDate = string.Empty;
        // A hidden name is replaced by the localized private-record text, but the placemark is
        // still made.
        var personName = PrivacyFilter.IsNameVisible(person) ? person.PrimaryName.NamesSurname : UI.Resources.PrivateRecord;
        // Birth wins over death. The death place is only used when the birth event is hidden or
        // has a blank place description.
        if (PrivacyFilter.HasVisibleEvent(person, person.Birth) && !string.IsNullOrWhiteSpace(person.Birth.PlaceDetails.Description)) {
          firstPlace = person.Birth.PlaceDetails;
        } else if (PrivacyFilter.HasVisibleEvent(person, person.Death) && !string.IsNullOrWhiteSpace(person.Death.PlaceDetails.Description)) {
          firstPlace = person.Death.PlaceDetails;
        }
        if (PrivacyFilter.IsBirthInformationVisible(person, false))
          firstDate = person.YearOfBirth;
        if (PrivacyFilter.IsDeathInformationVisible(person, false))
          lastDate = person.YearOfDeath;
        // A new Place is kept when neither event qualifies, so people without a usable place get
        // no placemark.
        if (!string.IsNullOrEmpty(firstPlace.Description))
          xmlPersonFolder.Add(CreatePlacemark(personName, firstPlace, person.Biology.Sex, string.Empty, firstDate, lastDate));
      }
      ((XContainer)parentElement).Add(xmlPersonFolder);
    }

    /// <summary>
    /// Like AddPlacesFolder, but keeps only dated facts and adds the Gregorian year to the name,
    /// the description and a TimeSpan element.
    /// </summary>
    private static void AddPlacesWithTimesFolder(IEnumerable<Person> people, object parentElement) {
      var allFacts = from person in FamilyTreeContext.Instance.People
                     from fact in person.FactList
                     where PlacesReportBuilder.IsFactValid(person, fact) && fact.HasDate
                     select (person, fact);
      // GroupBy yields one folder per localized fact tag, in the order each tag first appears, and
      // each folder starts hidden.
      foreach (var tagGrouping in allFacts.GroupBy(i => i.Item2.LocalizedTag)) {
        XElement xmlTagFolder = CreatePlaceFolder(tagGrouping.Key);
        foreach ((var person, Fact currentFact) in tagGrouping) {
          var personName = PrivacyFilter.IsNameVisible(person) ? person.PrimaryName.NamesSurname : UI.Resources.PrivateRecord;
          // Only the first date of the display date is used, reduced to its Gregorian year, so a
          // range like 1890–1895 shows as its first year, 1890.
          var dateToString = DateHelper.GetGregorianYear(currentFact.FactDate.DisplayDate.FirstDate.Value).ToString(CultureInfo.CurrentCulture);
          // The year is passed as extraData, which makes CreatePlacemark prefix it to the
          // description and emit a TimeSpan/data element.
          XElement xmlPlacemark = CreatePlacemark(string.Format(CultureInfo.CurrentCulture, "{0} - {1} ({2})", personName, currentFact.LocalizedTag, dateToString), currentFact.PlaceDetails, person.Biology.Sex, dateToString);
          xmlTagFolder.Add(xmlPlacemark);
        }
        ((XContainer)parentElement).Add(xmlTagFolder);
      }
    }

    /// <summary>
    /// Groups every valid fact by its localized tag and adds one hidden folder per tag, each
    /// holding a "Name - Tag" placemark per fact.
    /// </summary>
    private static void AddPlacesFolder(IEnumerable<Person> people, object parentElement) {
      var allFacts = from person in FamilyTreeContext.Instance.People
                     from fact in person.FactList
                     where PlacesReportBuilder.IsFactValid(person,fact)
                     select (person, fact);
      foreach (var tagGrouping in allFacts.GroupBy(i => i.fact.LocalizedTag)) {
        XElement xmlTagFolder = CreatePlaceFolder(tagGrouping.Key);
        foreach ((var person, Fact currentFact) in tagGrouping) {
          var personName = PrivacyFilter.IsNameVisible(person) ? person.PrimaryName.NamesSurname : UI.Resources.PrivateRecord;
          XElement xmlPlacemark = CreatePlacemark(string.Format(CultureInfo.CurrentCulture, "{0} - {1}", personName, currentFact.LocalizedTag), currentFact.PlaceDetails, person.Biology.Sex);
          xmlTagFolder.Add(xmlPlacemark);
        }
        ((XContainer)parentElement).Add(xmlTagFolder);
      }
    }

    /// <summary>
    /// The Place's description serves as both the address and the description. A Point is added
    /// only when its coordinates are valid, so placemarks without coordinates rely on the viewer
    /// geocoding the address.
    /// </summary>
    private static XElement CreatePlacemark(Object name, object placeDetails, Sex sex, string extraData = "", string firstDate = "", string lastDate = "") {
      var xmlPlacemark = new XElement("Placemark");
      var xmlName = new XElement("name", name);
      var xmlAddress = new XElement("address", ((Place)placeDetails).Description);
      // extraData and the description are joined with a space through
      // StringHelpers.JoinNonBlankValues.
      var xmlDescription = new XElement("description", StringHelpers.JoinNonBlankValues(" ", new string[] { extraData, ((Place)placeDetails).Description }));
      xmlPlacemark.Add(xmlName);
      xmlPlacemark.Add(xmlAddress);
      xmlPlacemark.Add(xmlDescription);
      if (((Place)placeDetails).HasValidCoordinates) {
        var xmlPoint = new XElement("Point");
        xmlPoint.Add(new XElement("coordinates", ((Place)placeDetails).KMLCoordinates));
        xmlPlacemark.Add(xmlPoint);
      }

      // Only the dated-places report passes extraData; lifetimes pass dates through firstDate and
      // lastDate instead.
      if (!string.IsNullOrWhiteSpace(extraData)) {
        var xmlExtendedData = new XElement("TimeSpan");
        xmlExtendedData.Add(new XElement("data", extraData));
        xmlPlacemark.Add(xmlExtendedData);
      }
      var hasFirst = !string.IsNullOrWhiteSpace(firstDate);
      var hasLast = !string.IsNullOrWhiteSpace(lastDate);
      // Both ends are required, so a person with only a birth year gets no TimeSpan at all.
      if (hasFirst && hasLast) {
        var xmlTimeSpan = new XElement("TimeSpan");
        var xmlFirstDate = new XElement("begin", firstDate);
        var xmlLastDate = new XElement("end", lastDate);
        xmlTimeSpan.Add(xmlFirstDate);
        xmlTimeSpan.Add(xmlLastDate);
        xmlPlacemark.Add(xmlTimeSpan);
      }
      // Any sex other than Female, including unknown, falls back to the male style map.
      xmlPlacemark.Add(new XElement("styleUrl", sex == Sex.Female ? "#femalePerson" : "#malePerson"));
      return xmlPlacemark;
    }

    /// <summary>
    /// Returns one Placemark holding a LineString through every fact that has both latitude and
    /// longitude, or null when there are none.
    /// </summary>
    private static XElement CreateMovementPlacemarks(Person person) {
      var movementData = new List<ReportDataItem>();
      // Facts are filtered on raw latitude and longitude strings, not on HasValidCoordinates as
      // CreatePlacemark does.
      movementData.AddRange(from currentFact in person.FactList
                            where !string.IsNullOrWhiteSpace(currentFact.PlaceDetails.Latitude)
                            where !string.IsNullOrWhiteSpace(currentFact.PlaceDetails.Longitude)
                            select new ReportDataItem { Name = person.PrimaryName.NamesSurname, Description = currentFact.PlaceDetails.Description, Coordinates = currentFact.PlaceDetails.KMLCoordinates });
      // Ordered by ReportDataItem's own comparison, which sets the order in which the line visits
      // the points.
      movementData.Sort();
      if (!movementData.Any())
        return null;

      XElement xmlPlacemarks = new XElement("Placemark");
      XElement xmlName = new XElement("name", person.PrimaryName.NamesSurname);
      XElement xmlAddress = new XElement("address", UI.Resources.PlacesReport_Journey);
      XElement xmlDescription = new XElement("description", UI.Resources.PlacesReport_Journey);
      xmlPlacemarks.Add(xmlName);
      xmlPlacemarks.Add(xmlAddress);
      xmlPlacemarks.Add(xmlDescription);

      // Each coordinate tuple is prefixed with a space, so two points give " a b". KML accepts
      // whitespace-separated tuples, so the leading space is harmless.
      string coordinates = movementData.Select(i => i.Coordinates).Where(temp => !string.IsNullOrEmpty(temp)).Aggregate(String.Empty, (current, temp) => current + " " + temp);
      if (!string.IsNullOrWhiteSpace(coordinates)) {
        XElement lineString = new XElement("LineString");
        // Under KML, tessellate 1 lets the line follow the ground between points.
        lineString.Add(new XElement("tessellate", "1"));
        lineString.Add(new XElement("coordinates", coordinates));
        xmlPlacemarks.Add(lineString);
      }
      // Points to the journey StyleMap built in AddStyleElements.
      xmlPlacemarks.Add(new XElement("styleUrl", "#journeyLine"));
      return xmlPlacemarks;
    }

    /// <summary>
    /// Only TryWriteReport's index folder passes true; every tag and people folder starts hidden
    /// until the user ticks it.
    /// </summary>
    private static XElement CreatePlaceFolder(Object name, bool visibility=false) {
      // The folder defaults to not visible.
      XElement xmlFolder = new XElement("Folder");
      XElement xmlName = new XElement("name", name);
      XElement xmlCheckbox = new XElement("visibility", visibility == false ? "0" : "1");

      xmlFolder.Add(xmlName);
      xmlFolder.Add(xmlCheckbox);
      return xmlFolder;
    }

    /// <summary>
    /// Builds a KML Style with the given id, an IconStyle (color, scale, icon href) and a
    /// LabelStyle scale.
    /// </summary>
    private static XElement CreateStyle(object id, object iconColor, object iconScale, object labelScale, object iconHref) {
      var xmlStyle = new XElement("Style");
      xmlStyle.SetAttributeValue("id", id);
      var xmlIconStyle = new XElement("IconStyle");
      xmlIconStyle.Add(new XElement("color", iconColor));
      xmlIconStyle.Add(new XElement("scale", iconScale));
      var xmlIcon = new XElement("Icon");
      var xmlHref = new XElement("href", iconHref);
      xmlIcon.Add(xmlHref);
      xmlIconStyle.Add(xmlIcon);
      xmlStyle.Add(xmlIconStyle);

      var xmlLabelStyle = new XElement("LabelStyle", new XElement("scale", labelScale));
      xmlStyle.Add(xmlLabelStyle);
      return xmlStyle;
    }

    /// <summary>
    /// Builds a Style for journey lines: an icon scale plus a LineStyle color and width.
    /// </summary>
    private static XElement CreateLineStyle(object id, object lineWidth, object lineColor, object iconScale) {
      var xmlColor = new XElement("color", lineColor);
      var xmlWidth = new XElement("width", lineWidth);
      var xmlIconStyle = new XElement("IconStyle");
      xmlIconStyle.Add(new XElement("scale", iconScale));
      var xmlLineStyle = new XElement("LineStyle");
      xmlLineStyle.Add(xmlColor, xmlWidth);
      var xmlStyle = new XElement("Style");
      xmlStyle.SetAttributeValue("id", id);
      xmlStyle.Add(xmlIconStyle, xmlLineStyle);
      return xmlStyle;
    }

    /// <summary>
    /// Maps the normal and highlight states to two style ids, each turned into a "#id" reference by
    /// CreateStylePair.
    /// </summary>
    private static XElement CreateStyleMap(object id, object highlightID, object normalID) {
      var xmlStyleMap = new XElement("StyleMap");
      xmlStyleMap.SetAttributeValue("id", id);
      var xmlNormalPair = CreateStylePair("normal", normalID);
      var xmlHighlightPair = CreateStylePair("highlight", highlightID);

      xmlStyleMap.Add(xmlNormalPair);
      xmlStyleMap.Add(xmlHighlightPair);
      return xmlStyleMap;
    }

    private static XElement CreateStylePair(object key, object styleID) {
      var xmlPair = new XElement("Pair");
      var xmlKey = new XElement("key", key);
      // styleID must be a string, or the cast throws.
      var xmlStyleUrl = new XElement("styleUrl", string.Concat("#", (string)styleID));
      xmlPair.Add(xmlKey);
      xmlPair.Add(xmlStyleUrl);
      return xmlPair;
    }

    /// <summary>
    /// Adds nine style elements, three each for male, female and journey, ahead of the folders that
    /// refer to them.
    /// </summary>
    private static void AddStyleElements(object parentElement, bool compressed = false, bool hideMapText = false) {
      string labelScale;
      const string maleColor = "ffffffff";
      const string femaleColor = "ffcc99ff";
      const string highlightScale = @"1.2";
      const string lineColor = "FFFF7F00";
      const string lineWidth = @"2";
      // A label scale of 0 hides placemark names on the map, while highlight styles still show
      // labels at 1.2.
      if (hideMapText ) {
        labelScale = "0";
      } else {
        labelScale = @"1.0";
      }
      // KMZ exports point at the icons packed into files/; plain KML points at an online icon set
      // instead.
      string imagePath = compressed ? @"files/" : @"http://maps.google.com/intl/en_us/mapfiles/ms/micons/";
      const string bulletImage = "bullet.png";
      const string markerImage = "marker.png";

      // Normal and highlight styles share the icon scale and differ only in label scale.
      var xmlMaleNormalStyle = CreateStyle(@"maleNormalStyle", maleColor, highlightScale, labelScale, imagePath + bulletImage);
      var xmlMaleHighlightStyle = CreateStyle(@"maleHighlightStyle", maleColor, highlightScale, highlightScale, imagePath + bulletImage);
      var xmlMaleStyleMap = CreateStyleMap(@"malePerson", @"maleHighlightStyle", @"maleNormalStyle");

      var xmlFemaleNormalStyle = CreateStyle(@"femaleNormalStyle", femaleColor, highlightScale, labelScale, imagePath + markerImage);
      var xmlFemaleHighlightStyle = CreateStyle(@"femaleHighlightStyle", femaleColor, highlightScale, highlightScale, imagePath + markerImage);
      var xmlFemaleStyleMap = CreateStyleMap(@"femalePerson", @"femaleHighlightStyle", @"femaleNormalStyle");

      // Journey styles differ only in icon scale, 0.75 for normal and 1.1 for highlight.
      var xmlJourneyNormalStyle = CreateLineStyle(@"journeyNormalStyle", lineWidth, lineColor, @"0.75");
      var xmlJourneyHighlightStyle = CreateLineStyle(@"journeyHighlightStyle", lineWidth, lineColor, @"1.1");
      var xmlJourneyStyleMap = CreateStyleMap(@"journeyLine", @"journeyHighlightStyle", @"journeyNormalStyle");

      ((XContainer)parentElement).Add(xmlMaleNormalStyle, xmlMaleHighlightStyle, xmlMaleStyleMap,
        xmlFemaleNormalStyle, xmlFemaleHighlightStyle, xmlFemaleStyleMap,
        xmlJourneyNormalStyle, xmlJourneyHighlightStyle, xmlJourneyStyleMap);
   }

    /// <summary>
    /// A fact counts when its event passes the privacy check and it has a non-empty place
    /// description.
    /// </summary>
    private static bool IsFactValid(Person person, Fact fact)
    {
      return PrivacyFilter.HasVisibleEvent(person, fact) && !string.IsNullOrEmpty(fact.PlaceDetails.Description);
    }
  }

}
