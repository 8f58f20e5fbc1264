/*
 * Builds the text shown in a person's chart box: the name with an optional multiple-birth marker,
 * one or two lines of birth and death dates with places and age, contact details, occupation,
 * surname and a chart note. Each getter takes the person as an object and casts it to Person. It
 * checks PrivacyFilter and ChartSettings before producing anything and falls back to an empty
 * string or a placeholder resource. GetLifeDateLines chooses a layout and hands each single line
 * to BuildDateLine. All results are formatted from StringTable entries using the current culture.
 */
using System;
using System.Globalization;
using System.Linq;
using Calculations;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Conversion;
using DateConversion;
using DateDisplay;
using Localization3;
using NumberFormatting;
using PersonVisibility;
using StoryText;
using ChartSettings = FamilyTree.Charts.ChartViewModel;
using ChartView = ChartViews.ChartViewModel;

namespace ChartLabels
{
    internal class PersonLabelFormatter
    {
        #region Methods

        internal static void GetName(object person, double? day, out string name)
        {
            name = String.Empty;
            // A null person yields an empty name rather than an exception.
            if (person == null) return;
            var p = (Person)person;
            var multipleBirths = ChartSettings.GetDisplayMultipleBirths();
            var date = day ?? DateHelper.GetTodayFixedDate();
            // Living status is judged on the requested day, or today's fixed date when day is
            // null. A recorded death whose first date falls after that day still counts as living,
            // so a chart dated earlier treats the person as alive then.
            var living = p.IsLiving || (p.DeathDate != null && p.DeathDate.DisplayDate?.FirstDate > date);
            var showAsLiving = living && PrivacyFilter.HideLivingPeople();
            // When the name is hidden, the private-record text replaces the whole formatted name
            // and the multiple-birth marker is suppressed.
            var unknown = !PrivacyFilter.IsNameVisible(person);

            var displayName = unknown ? Resources.PrivateRecord : NameFormatter.FormattedName(p.PrimaryName, NameTypeOption.Chart, showAsLiving, false, Resources.Unknown);
            // The ordinal counts the person plus their twins. For example, two twin siblings give
            // Twins.Count() of 2, so 3 is passed in.
            var twinIndex = multipleBirths && !showAsLiving && !unknown && p.IsTwin ? OrdinalNumbers.ToMultipleBirthsText(p.Twins.Count() + 1) : String.Empty;

            if (!String.IsNullOrWhiteSpace(twinIndex))
            {
                name = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13608), displayName, twinIndex);
            }
            else
            {
                name = displayName;
            }
        }

        internal static void GetLifeDateLines(object person, double? day, out string chart, out string context)
        {
            chart = String.Empty;
            context = String.Empty;
            if (person == null) return;
            // When dates and ages are both switched off, both outputs stay empty.
            if (!ChartSettings.GetDisplayBirthDeathDates() && !ChartSettings.GetDisplayAges()) return;
            var p = (Person)person;
            var showAbbreviations = ChartSettings.GetDateDescriptionMode() == ChartDateDescriptionMode.Abbreviations;
            var showSymbols = ChartSettings.GetDateDescriptionMode() == ChartDateDescriptionMode.Symbols;
            var showAges = ChartSettings.GetDisplayAges();
            var date = day ?? DateHelper.GetTodayFixedDate();
            var living = p.IsLiving || (p.DeathDate != null && p.DeathDate.DisplayDate?.FirstDate > date);

            // Age
            var ageLabel = RelationshipPhrases.Age(person, showAbbreviations, showSymbols);
            // Age is empty when ages are off or the lifespan is hidden, and showAge follows from
            // that.
            var age = showAges && PrivacyFilter.IsLifespanVisible(person) ? global::Calculations.AgeCalculator.FormatAgeOnDate(person, date, true) : String.Empty;
            var showAge = !String.IsNullOrEmpty(age);

            // In the age-only case only chart is set. If no age is available, both outputs remain
            // empty.
            if (!ChartSettings.GetDisplayBirthDeathDates())
            {
                if (showAge)
                {
                    chart = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13630), ageLabel, age);
                }
                return;
            }

            // Places are never added on the ancestors chart, whatever the places setting says.
            var showPlaces = ChartView.Instance.CurrentView != ChartView.ChartMode.AncestorsChart && ChartSettings.GetDisplayPlacesWithDates();
            var yearOnly = ChartSettings.GetDateDisplayMode() == ChartDateDisplayMode.YearOnly;
            var fullDates = ChartSettings.GetAlwaysShowDateDescriptions() || ChartSettings.GetDateDisplayMode() == ChartDateDisplayMode.Full;
            var birthLabel = RelationshipPhrases.GetPersonSexPhrase(person, showAbbreviations, showSymbols);
            var livingLabel = RelationshipPhrases.Living(person, showAbbreviations, showSymbols);

            var birthDate = DateFormatting2.FormatDateValue(p.BirthDate, yearOnly);
            var birthDateAccuracy = p.BirthDate?.DateDescriptor;
            var birthDateIsBound = birthDateAccuracy == DateDescriptor.Before ||
                                   birthDateAccuracy == DateDescriptor.After;

            // The visibility check is asked for full precision unless the chart is year-only and
            // the date is not a before/after bound. A missing or hidden birth becomes the living
            // label for living people and an empty string otherwise.
            var unknownBirth = String.IsNullOrWhiteSpace(birthDate) || !PrivacyFilter.IsBirthInformationVisible(person, !yearOnly || birthDateIsBound);
            var birth = unknownBirth
                ? !living ? String.Empty : livingLabel
                : birthDate;

            var birthPlace = !showPlaces || !PrivacyFilter.HasVisibleEvent(person, p.Birth) ? String.Empty : p.Birth.PlaceDetails.Description;

            var deathLabel = !living ? RelationshipPhrases.GetPersonSexLabel(person, showAbbreviations, showSymbols) : String.Empty;
            var deceasedLabel = RelationshipPhrases.Deceased(person, showAbbreviations, showSymbols);

            var deathDate = !living ? DateFormatting2.FormatDateValue(p.DeathDate, yearOnly) : String.Empty;
            var deathDateIsBound = !living &&
                                   (p.DeathDate?.DateDescriptor == DateDescriptor.Before ||
                                    p.DeathDate?.DateDescriptor == DateDescriptor.After);
            // Living people get no death text. A dead person whose death date is missing or hidden
            // gets the deceased label instead of the date.
            var death = living || String.IsNullOrWhiteSpace(deathDate) || !PrivacyFilter.IsDeathInformationVisible(person, !yearOnly || deathDateIsBound)
                ? living ? String.Empty : deceasedLabel
                : deathDate;
            var deathPlace = living || !showPlaces || !PrivacyFilter.HasVisibleEvent(person, p.Death) ? String.Empty : p.Death.PlaceDetails.Description;

            var birthDetails = !String.IsNullOrEmpty(birthPlace);
            var deathDetails = !String.IsNullOrEmpty(deathPlace);
            var hasBirth = !String.IsNullOrEmpty(birth);

            // Living people always get a single chart line. The compact birth-plus-age format is
            // used only when places are off, an age exists and full descriptions are not required.
            if (living)
            {
                if (showPlaces || !showAge || fullDates)
                {
                    chart = BuildDateLine(birth, birthPlace, age, birthLabel, ageLabel, livingLabel);
                    return;
                }
                chart = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13648), birth, age);
                return;
            }

            // With no birth text, only the death line is built, and unknownBirth is passed as
            // showLabel so the death label is forced on.
            if (!hasBirth)
            {
                chart = BuildDateLine(death, deathPlace, age, deathLabel, ageLabel, deceasedLabel, unknownBirth);
                return;
            }

            // A place on either event, or anything other than year-only dates, splits birth into
            // chart and death plus age into context.
            if (birthDetails || deathDetails || !yearOnly)
            {
                chart = BuildDateLine(birth, birthPlace, null, birthLabel, null, livingLabel);
                context = BuildDateLine(death, deathPlace, age, deathLabel, ageLabel, deceasedLabel);
                return;
            }

            // From here on the chart is year-only and no places are shown.
            var view = ChartView.Instance.CurrentView;
            if ((view == ChartView.ChartMode.AncestorsChart || view == ChartView.ChartMode.FanChart) && fullDates)
            {
                chart = BuildDateLine(birth, null, null, birthLabel, null, livingLabel);
                context = BuildDateLine(death, null, age, deathLabel, ageLabel, deceasedLabel);
                return;
            }

            // Here both lines are built with labels and then joined into the single chart string.
            if (ChartSettings.GetAlwaysShowDateDescriptions())
            {
                var birthLine = BuildDateLine(birth, null, null, birthLabel, null, livingLabel);
                var deathLine = BuildDateLine(death, null, age, deathLabel, ageLabel, deceasedLabel);
                chart = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13670), birthLine, deathLine);
                return;
            }

            if (showAge)
            {
                chart = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13690), birth, death, age);
                return;
            }

            chart = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13724), birth, death);
        }

        /// <summary>
        /// The label decision reads the global settings again, not the caller's layout choice, so
        /// the same arguments can render differently when settings change.
        /// </summary>
        internal static string BuildDateLine(object text, object place, object age, object label, object ageLabel, object fallback, bool showLabel = false)
        {
            var withLabel = showLabel
                            || ChartSettings.GetDisplayPlacesWithDates()
                            || ChartSettings.GetAlwaysShowDateDescriptions()
                            || ChartSettings.GetDateDisplayMode() == ChartDateDisplayMode.Full;

            // Text equal to the fallback placeholder, such as the living or deceased label, is
            // returned undecorated so the placeholder is not labelled twice.
            if ((string)text == (string)fallback) return (string)text;

            var value = (string)text;
            if (!String.IsNullOrWhiteSpace((string)age))
            {
                value = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13746), text, ageLabel, age);
            }

            // A place is attached only when there is date text to attach it to. This form always
            // includes the label.
            if (!String.IsNullOrWhiteSpace((string)place) && !String.IsNullOrWhiteSpace((string)text))
            {
                return String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13774), label, value, place);
            }

            // Without a required label the bare text is returned, not the age-combined value.
            if (!withLabel) return (string)text;

            return String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13630), label, value);
        }

        internal static void GetEmailAddress(object person, out string value)
        {
            value = String.Empty;
            if (!PrivacyFilter.IsPersonVisible(person)) return;

            var p = (Person)person;
            if (!p.HasAddress) return;

            var email = p.Address.Email;
            var phone = p.Address.Phone;

            // Trim removes any surrounding whitespace from the combined email and phone result.
            value = String.Format(CultureInfo.CurrentCulture, StringTable.cwao(13802), email, phone).Trim();
        }

        internal static void GetOccupation(object person, out string value)
        {
            value = String.Empty;
            var p = (Person)person;
            // No person-level visibility check is made here; only the occupation event's
            // visibility decides. A null person would fail at the member access above.
            if (!PrivacyFilter.HasVisibleEvent(person, p.Occupation)) return;
            var personOccupation = p.Occupation;
            value = personOccupation.Details;
        }

        internal static void GetDisplayedName(object person, out string value)
        {
            // Unknown is the default for a hidden person, a missing primary name, or a blank
            // surname.
            value = Resources.Unknown;
            if (!PrivacyFilter.IsPersonVisible(person)) return;

            var primaryName = ((Person)person)?.PrimaryName;
            if (primaryName == null) return;

            if (!PrivacyFilter.IsNameVisible(person))
            {
                // A visible person with a hidden name shows the private-record text instead of the
                // surname.
                value = Resources.PrivateRecord;
                return;
            }

            if (String.IsNullOrWhiteSpace(primaryName.Surname)) return;

            value = primaryName.Surname;
        }

        internal static void GetChartNote(object person, out string value)
        {
            value = String.Empty;
            if (!PrivacyFilter.IsPersonVisible(person)) return;

            // Only the first note flagged for charts is used. With no such note the result stays
            // empty.
            var personNote = ((Person)person).Notes.Notes.FirstOrDefault(n => n.IsChartNote);

            if (personNote == null) return;

            value = (string)StoryConverter.ExtractFormattedText(personNote, StringTable.cwao(13820));
        }

        #endregion
    }
}
