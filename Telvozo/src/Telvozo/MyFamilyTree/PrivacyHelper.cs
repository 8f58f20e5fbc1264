/*
 * Decides whether a person, fact, relationship or packaged file may be shown. It combines each
 * object's own private flag with two switches, HidePrivateInformation and HideLivingPeople, which
 * are read afresh from the current application view or action on every access. IsPersonVisible is
 * the base test, and the fact, birth, death and lifespan tests build on it; the birth and death
 * tests also weigh the person's primary facts whose tags are in the home or work tag lists.
 * Arguments are typed as object and cast inside, so a value of the wrong type fails at the cast.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    internal static class PrivacyHelper
    {
        /// <summary>
        /// Fixed tag lists matched exactly against Fact.Tag; they are set once in the static
        /// constructor and only read afterwards.
        /// </summary>
        static readonly string[] homeAddressTags;
        static readonly string[] workAddressTags;

        static PrivacyHelper()
        {
            homeAddressTags = new string[] { "_HOME", };
            workAddressTags = new string[] { "_WORK", };
        }

        /// <summary>
        /// Keeps primary facts whose tag is in the list and that either have a display date within
        /// the privacy period or, when includeAgeAtEvents is true, a Custom age at event with a
        /// Blank prefix. Every caller here passes true, so the result mixes both kinds and callers
        /// split them again.
        /// </summary>
        static IEnumerable<Fact> GetFactsWithModifier(object person, IEnumerable<string> tags, bool includeAgeAtEvents)
        {
            return ((Person)person).Facts.Where(f => tags.Contains(f.Tag)
                && (DateHelpers.IsWithinPrivacyPeriod(f.FactDate.DisplayDate) || (includeAgeAtEvents && f.AgeAtEvent.Type == AgeAtEventType.Custom && f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank))
                && f.IsPrimary);
        }

        internal static bool IsBirthInformationVisible(object person, bool useTextSummary = false)
        {
            if (!IsPersonVisible(person))
                return false;

            List<Fact> homeFacts = GetFactsWithModifier(person, homeAddressTags, true).ToList();
            List<Fact> workFacts = GetFactsWithModifier(person, workAddressTags, true).ToList();
            // The lists below re-split the combined result. For example, a home fact with a
            // Custom, Blank-prefix age but a date outside the privacy period is in homeFacts, yet
            // not in datedHomeFacts, so it does not count in the tests below.
            List<Fact> datedHomeFacts = homeFacts.Where(f => DateHelpers.IsWithinPrivacyPeriod(f.FactDate.DisplayDate)).ToList();
            List<Fact> agedWorkFacts = workFacts.Where(f => f.AgeAtEvent.Type == AgeAtEventType.Custom && f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank).ToList();
            List<Fact> datedWorkFacts = workFacts.Where(f => DateHelpers.IsWithinPrivacyPeriod(f.FactDate.DisplayDate)).ToList();

            // For a living person the work facts play no part; only a dated home fact lets the
            // Birth fact decide.
            if (((Person)person).IsLiving)
            {
                if (datedHomeFacts.Any())
                    return IsFactVisible(person, ((Person)person).Birth);

                if (!useTextSummary)
                    return false;

                // Fallback when no qualifying fact exists: a birth counts as visible only if the
                // caller asked for text summaries and the Birth fact has a summary that is not
                // empty or whitespace. A missing Birth or FactDate yields null, which counts as
                // empty.
                return !IsStringNullOrEmpty(((Person)person).Birth?.FactDate?.TextSummary);
            }

            // For someone not living, this test comes before the Birth test, so when both work
            // lists are non-empty the result depends on the Birth fact only.
            if (datedWorkFacts.Any() && agedWorkFacts.Any())
                return IsFactVisible(person, ((Person)person).Birth);

            if (datedHomeFacts.Any())
                return IsFactVisible(person, ((Person)person).Birth);

            if (!useTextSummary)
                return false;

            return !IsStringNullOrEmpty(((Person)person).Birth?.FactDate?.TextSummary);
        }

        internal static bool IsDeathInformationVisible(object person, bool useTextSummary = false)
        {
            if (!IsPersonVisible(person))
                return false;

            // Death information is never shown for a living person, whatever the facts or settings
            // say.
            if (((Person)person).IsLiving)
                return false;

            List<Fact> homeFacts = GetFactsWithModifier(person, homeAddressTags, true).ToList();
            List<Fact> workFacts = GetFactsWithModifier(person, workAddressTags, true).ToList();
            List<Fact> datedHomeFacts = homeFacts.Where(f => DateHelpers.IsWithinPrivacyPeriod(f.FactDate.DisplayDate)).ToList();
            List<Fact> agedWorkFacts = workFacts.Where(f => f.AgeAtEvent.Type == AgeAtEventType.Custom && f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank).ToList();
            List<Fact> datedWorkFacts = workFacts.Where(f => DateHelpers.IsWithinPrivacyPeriod(f.FactDate.DisplayDate)).ToList();

            // This branch needs both a dated home fact and an aged work fact, and then the Birth
            // and Death facts must both pass IsFactVisible.
            if (datedHomeFacts.Any() && agedWorkFacts.Any())
                return IsFactVisible(person, ((Person)person).Birth) && IsFactVisible(person, ((Person)person).Death);

            // If the branch above is not taken, a dated work fact alone lets the Death fact
            // decide.
            if (datedWorkFacts.Any())
                return IsFactVisible(person, ((Person)person).Death);

            if (!useTextSummary)
                return false;

            return !IsStringNullOrEmpty(((Person)person).Death?.FactDate?.TextSummary);
        }

        internal static bool IsLifespanVisible(object person)
        {
            if (!IsPersonVisible(person))
                return false;

            // Passing false turns off the text-summary fallback, so a lifespan needs real
            // qualifying facts. A living person has no death part, so birth alone decides.
            if (((Person)person).IsLiving)
                return IsBirthInformationVisible(person, false);

            return IsBirthInformationVisible(person, false) && IsDeathInformationVisible(person, false);
        }

        internal static bool IsPersonVisible(object person)
        {
            if (person == null)
                return false;

            // Each setting hides only what it targets: a private person is hidden only while
            // private information is hidden, and a living person only while living people are
            // hidden.
            if (((Person)person).Privacy.IsPrivate && HidePrivateInformation)
                return false;

            if (((Person)person).IsLiving && HideLivingPeople)
                return false;

            return true;
        }

        internal static bool IsFactVisible(object person, object factObject)
        {
            Fact fact = (Fact)factObject;

            if (fact == null)
                return false;

            if (!IsPersonVisible(person))
                return false;

            // Family facts belong to a spouse relationship. The first relationship holding the
            // fact in its facts or LDS facts is found. If none holds it, relation is null and the
            // visibility test fails before RelationTo is read. That failure hides the fact only
            // while private information is hidden.
            if (fact.FactType == FactType.Family || fact.FactType == FactType.FamilyLDS)
            {
                SpouseRelationship relation = ((Person)person).SpouseRelationships.Where(r => r.Facts.Contains(fact) || r.LDSFacts.Contains(fact)).FirstOrDefault();

                if ((!IsRelationshipVisible(relation) || !IsPersonVisible(relation.RelationTo)) && HidePrivateInformation)
                    return false;
            }

            if (fact.Privacy.IsPrivate && HidePrivateInformation)
                return false;

            return true;
        }

        /// <summary>
        /// A person's fact is checked against that person alone; a relationship's fact against
        /// both partners.
        /// </summary>
        internal static bool FactIsUnlocked(object person, object fact) => IsFactVisible(person, fact);

        /// <summary>
        /// The spouse is checked only with IsPersonVisible, so the privacy flag of the relationship
        /// itself is not consulted by this overload.
        /// </summary>
        internal static bool FactIsUnlocked(object person, object spouse, object fact) => IsFactVisible(person, fact) && IsPersonVisible(spouse);

        internal static bool IsRelationshipVisible(object relationship)
        {
            if (relationship == null)
                return false;

            if (((SpouseRelationship)relationship).Privacy.IsPrivate && HidePrivateInformation)
                return false;

            return true;
        }

        internal static bool IsFileVisible(object file, bool isPrinting = false)
        {
            if (file == null)
                return false;

            // When printing, the printing setting can hide a private file even if the view-based
            // switch below would show it.
            if (isPrinting && Properties.Settings.Default.Printing_HidePrivateInformation && ((PackagedFile)file).Privacy.IsPrivate)
                return false;

            if (((PackagedFile)file).Privacy.IsPrivate && HidePrivateInformation)
                return false;

            return true;
        }

        /// <summary>
        /// The current view is checked first; only when it matches none of the listed views does
        /// the current action decide. Any other action, and the secure-copy image export, yields
        /// false, so nothing private is hidden.
        /// </summary>
        internal static bool HidePrivateInformation
        {
            get
            {
                var currentApplicationView = ApplicationViewManager.Instance.CurrentView;

                if (currentApplicationView == ApplicationViewManager.ApplicationView.Reports || currentApplicationView == ApplicationViewManager.ApplicationView.Sources || currentApplicationView == ApplicationViewManager.ApplicationView.Timeline || currentApplicationView == ApplicationViewManager.ApplicationView.Places)
                    return Properties.Settings.Default.Reports_HidePrivateInformation;

                if (currentApplicationView == ApplicationViewManager.ApplicationView.StoryView || currentApplicationView == ApplicationViewManager.ApplicationView.PersonPhotosAndStoryView)
                    return Properties.Settings.Default.Printing_HidePrivateInformation;

                var currentApplicationAction = ApplicationViewManager.Instance.CurrentAction;

                switch (currentApplicationAction)
                {
                    case ApplicationViewManager.ApplicationAction.CSVExport:
                        return Properties.Settings.Default.CSV_HidePrivateInformation;
                    case ApplicationViewManager.ApplicationAction.ReportExport:
                        return Properties.Settings.Default.Reports_HidePrivateInformation;
                    case ApplicationViewManager.ApplicationAction.ImageExportThumbnail:
                        return Properties.Settings.Default.Image_HidePrivateInformation;
                    case ApplicationViewManager.ApplicationAction.Printing:
                        return Properties.Settings.Default.Printing_HidePrivateInformation;
                    case ApplicationViewManager.ApplicationAction.ImageExportSecureCopy:
                        return false;
                }

                return false;
            }
        }

        internal static bool HideLivingPeople
        {
            get
            {
                var currentApplicationView = ApplicationViewManager.Instance.CurrentView;

                if (currentApplicationView == ApplicationViewManager.ApplicationView.Reports || currentApplicationView == ApplicationViewManager.ApplicationView.Sources || currentApplicationView == ApplicationViewManager.ApplicationView.Timeline || currentApplicationView == ApplicationViewManager.ApplicationView.Places)
                    return Properties.Settings.Default.Reports_HideLivingPeople;

                // Unlike HidePrivateInformation, this list also includes the Multimedia view,
                // which takes the printing setting here.
                if (currentApplicationView == ApplicationViewManager.ApplicationView.StoryView || currentApplicationView == ApplicationViewManager.ApplicationView.PersonPhotosAndStoryView || currentApplicationView == ApplicationViewManager.ApplicationView.Multimedia)
                    return Properties.Settings.Default.Printing_HideLivingPeople;

                var currentApplicationAction = ApplicationViewManager.Instance.CurrentAction;

                switch (currentApplicationAction)
                {
                    case ApplicationViewManager.ApplicationAction.CSVExport:
                        return Properties.Settings.Default.CSV_HideLivingPeople;
                    case ApplicationViewManager.ApplicationAction.ReportExport:
                        return Properties.Settings.Default.Reports_HideLivingPeople;
                    case ApplicationViewManager.ApplicationAction.ImageExportThumbnail:
                        return Properties.Settings.Default.Image_HideLivingPeople;
                    case ApplicationViewManager.ApplicationAction.Printing:
                        return Properties.Settings.Default.Printing_HideLivingPeople;
                    case ApplicationViewManager.ApplicationAction.ImageExportSecureCopy:
                        return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns true without showing anything when the print prompt is turned off. Otherwise it
        /// shows the dialog modally over the main window and passes its nullable result through
        /// unchanged.
        /// </summary>
        internal static bool? TestPrintPrivacyDialog()
        {
            if (!Properties.Settings.Default.Printing_Prompt)
            {
                return true;
            }
            else
            {
                var dialog = new PrintPrivacyDialogWindow();

                dialog.Owner = System.Windows.Application.Current.MainWindow;
                
                return dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Uses IsNullOrWhiteSpace, so text made only of whitespace also counts as empty. A
        /// non-string argument fails at the cast.
        /// </summary>
        internal static bool IsStringNullOrEmpty(object text)
        {
            return String.IsNullOrWhiteSpace((string)text);
        }
    }
}
