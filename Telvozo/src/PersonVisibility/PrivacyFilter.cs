/*
 * Decides whether a person, name, event, spouse link or attached file may be shown, from its
 * privacy and living flags and from hide settings cached in static fields. The checks build on one
 * another: most start from IsPersonVisible or their own null test, then ask HidePrivateInformation
 * or HideLivingPeople. Those two pick one cached flag from the navigator's current view or,
 * failing that, its current action. RefreshSettings fills the cache from the stored settings, and
 * the reports pair can also be changed through its setters until the next refresh. Callers pass
 * plain objects, which each check casts to Person, Fact, SpouseLink or PackagedFile.
 */
using Genealogy.Shell;
using DateConversion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telvozo.MyFamilyTree;
using Localization3;
using Navigation;
namespace PersonVisibility { 
    /// <summary>
    /// Holds only static members, so every cached flag is shared by all callers in the process.
    /// </summary>
    internal abstract class PrivacyFilter {
    
    /// <summary>
    /// Each tag list holds one entry from the localized string table, read once when the type is
    /// initialized; GetTaggedFacts matches these against each fact's Tag, and RefreshSettings does
    /// not reread them.
    /// </summary>
    private static readonly string[] primaryTags = new string[]{(string)Localization3.StringTable.cwao(37236)};
    private static readonly string[] secondaryTags = new string[]{(string)Localization3.StringTable.cwao(37248)};
    /// <summary>
    /// Cached hide flags, one living/private pair per output kind. RefreshSettings writes all ten;
    /// they are read through the two Hide methods, the reports getters and IsPackagedFileVisible.
    /// </summary>
    private static bool printingHideLiving;
    private static bool printingHidePrivate;
    private static bool csvHideLiving;
    private static bool csvHidePrivate;
    private static bool imageHideLiving;
    private static bool imageHidePrivate;
    private static bool pdfHideLiving;
    private static bool pdfHidePrivate;
    private static bool reportsHideLiving;
    private static bool reportsHidePrivate;
    [System.Runtime.CompilerServices.SpecialName]
        public static bool GetHideLivingInReports() {
            return reportsHideLiving;
        }
    /// <summary>
    /// Changes the reports flag for later checks until the next RefreshSettings, on a language
    /// change or after the print dialog, replaces it with the stored setting.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
        public static void SetHideLivingInReports(bool value) {
            reportsHideLiving = value;
        }
    [System.Runtime.CompilerServices.SpecialName]
        public static bool GetHidePrivateInReports() {
            return reportsHidePrivate;
        }
    [System.Runtime.CompilerServices.SpecialName]
        public static void SetHidePrivateInReports(bool value) {
            reportsHidePrivate = value;
        }
/// <summary>
/// The settings are cached. They are read when the type is first used and again when the
/// language changes or the print privacy dialog closes.
/// </summary>
static PrivacyFilter() {
        // Subscribes before the first read, so later language changes reload the cache.
        Genealogy.Shell.ApplicationHub.Instance.AddLanguageChanged(new EventHandler(OnLanguageChanged));
        RefreshSettings();
}
private static void OnLanguageChanged(object sender, EventArgs e) {
        RefreshSettings();
}
/// <summary>
/// Copies all ten flags from the application settings in one pass, overwriting any value set
/// through SetHideLivingInReports or SetHidePrivateInReports.
/// </summary>
private static void RefreshSettings() {
printingHideLiving = Telvozo.MyFamilyTree.Properties.Settings.Default.Printing_HideLivingPeople;
printingHidePrivate = Telvozo.MyFamilyTree.Properties.Settings.Default.Printing_HidePrivateInformation;
csvHideLiving = Telvozo.MyFamilyTree.Properties.Settings.Default.CSV_HideLivingPeople;
csvHidePrivate = Telvozo.MyFamilyTree.Properties.Settings.Default.CSV_HidePrivateInformation;
imageHideLiving = Telvozo.MyFamilyTree.Properties.Settings.Default.Image_HideLivingPeople;
imageHidePrivate = Telvozo.MyFamilyTree.Properties.Settings.Default.Image_HidePrivateInformation;
pdfHideLiving = Telvozo.MyFamilyTree.Properties.Settings.Default.Pdf_HideLivingPeople;
pdfHidePrivate = Telvozo.MyFamilyTree.Properties.Settings.Default.Pdf_HidePrivateInformation;
reportsHideLiving = Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_HideLivingPeople;
reportsHidePrivate = Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_HidePrivateInformation;
}
/// <summary>
/// Keeps primary facts whose Tag is in tags and that either have a fixed display date or, when
/// includeCustomAge is true, a custom age-at-event with prefix zero. Both callers pass true, so the
/// returned lists may hold undated custom-age facts, which the callers split apart again.
/// </summary>
private static IEnumerable<Fact> GetTaggedFacts(Person person, IEnumerable<string> tags, bool includeCustomAge) {
return person.AllIndividualFacts.Where(f => tags.Contains(f.Tag) && (DateHelper.IsFixedDate(f.FactDate.DisplayDate) || (includeCustomAge && f.AgeAtEvent.Kind == AgeAtEventKind.Custom && f.AgeAtEvent.Prefix == 0)) && f.IsPrimary);
}
        internal static bool IsBirthInformationVisible(object a, bool includeText = false) {
            if(!IsPersonVisible(a)) {
                return false;
            }
            var person = (Person)a;
            // The cast is reached only after IsPersonVisible has rejected null and hidden people;
            // datedPrimary then drops facts that were kept only for their custom age.
            var primaryFacts = GetTaggedFacts(person, primaryTags, true).ToList();
            var secondaryFacts = GetTaggedFacts(person, secondaryTags, true).ToList();
            var datedPrimary = primaryFacts.Where(f => DateHelper.IsFixedDate(f.FactDate.DisplayDate)).ToList();
            var customSecondary = secondaryFacts.Where(f => f.AgeAtEvent.Kind == AgeAtEventKind.Custom && f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank).ToList();
            var datedSecondary = secondaryFacts.Where(f => DateHelper.IsFixedDate(f.FactDate.DisplayDate)).ToList();
            // For a deceased person with dated custom-age secondary facts, the answer follows the
            // birth event's visibility.
            if(!person.IsLiving && datedSecondary.Any() && customSecondary.Any()) {
                return HasVisibleEvent(a, person.Birth);
            }
            // Otherwise any fixed-dated primary-tag fact ties the answer to the birth event, so a
            // null Birth, or a private one under the hide-private flag, gives false. Secondary
            // facts alone never lead here for a living person: a living person with only a
            // fixed-date secondary fact falls through to the text check.
            if(datedPrimary.Any()) {
                return HasVisibleEvent(a, person.Birth);
            }
            // Without includeText, having no dated fact means false. With it, any non-blank text
            // summary on the birth date is enough, a null Birth or FactDate counting as blank;
            // this path does not test the birth event's own privacy.
            if(!includeText) {
                return false;
            }
            var birthAll = ((Person)a).Birth != null ? ((Person)a).Birth.FactDate != null ? ((Person)a).Birth.FactDate.TextSummary : null : null ;
            return !string.IsNullOrWhiteSpace(birthAll);
        }
    
        internal static bool IsDeathInformationVisible(object a, bool includeText = false) {
            if(!IsPersonVisible(a)) {
                return false;
            }
            var person = (Person)a;
            // Living people never show death information, even with includeText.
            if(person.IsLiving) {
                return false;
            }
            var primaryFacts = GetTaggedFacts(person, primaryTags, true).ToList();
            var secondaryFacts = GetTaggedFacts(person, secondaryTags, true).ToList();
            var datedPrimary = primaryFacts.Where(f => DateHelper.IsFixedDate(f.FactDate.DisplayDate)).ToList();
            var customSecondary = secondaryFacts.Where(f => f.AgeAtEvent.Kind == AgeAtEventKind.Custom && f.AgeAtEvent.Prefix == AgeAtEventPrefix.Blank).ToList();
            var datedSecondary = secondaryFacts.Where(f => DateHelper.IsFixedDate(f.FactDate.DisplayDate)).ToList();
            // A fixed-dated primary-tag fact together with a custom-age blank-prefix secondary
            // fact requires both birth and death to pass HasVisibleEvent. If either event is null
            // or hidden, the result is false without trying the later branches.
            if(datedPrimary.Any() && customSecondary.Any()) {
                return HasVisibleEvent(a, person.Birth) && HasVisibleEvent(a, person.Death);
            }
            // Otherwise a fixed-dated secondary-tag fact ties the answer to the death event alone.
            if(datedSecondary.Any()) {
                return HasVisibleEvent(a, person.Death);
            }
            if(!includeText) {
                return false;
            }
            // Same text fallback as for birth: a null Death or FactDate counts as blank, and the
            // event's privacy is not tested.
            var deathAll = person.Death != null ? person.Death.FactDate != null ? person.Death.FactDate.TextSummary : null : null ;
            return !string.IsNullOrWhiteSpace(deathAll);
        }
    
        /// <summary>
        /// Passes includeText false, so only dated facts count. A living person needs only visible
        /// birth information; a deceased one needs birth and then death, and death is skipped once
        /// birth fails.
        /// </summary>
        internal static bool IsLifespanVisible(object a) {
            if(!IsPersonVisible(a)) {
                return false;
            }
            if(((Person)a).IsLiving) {
                return IsBirthInformationVisible(a, false);
            }
            if(!IsBirthInformationVisible(a, false)) {
                return false;
            }
            return IsDeathInformationVisible(a, false);
        }
    
        /// <summary>
        /// Casts to Person, so a non-null object of another type throws InvalidCastException. The
        /// person is hidden when private under the current hide-private flag or living under the
        /// current hide-living flag, and either test alone is enough.
        /// </summary>
        internal static bool IsPersonVisible(object a) {
            if(a == null) {
                return false;
            }
            if(((Person)a).Privacy.IsPrivate && HidePrivateInformation()) {
                return false;
            }
            if(((Person)a).IsLiving && HideLivingPeople()) {
                return false;
            }
            return true;
        }
    
        internal static bool IsNameVisible(object a) {
            if(!IsPersonVisible(a)) {
                return false;
            }
            var name = ((Person)a).PrimaryName;
            // A null primary name counts as not private, so the person's own visibility decides.
            var isPrivate = name != null ? name.Privacy.IsPrivate : false;
            if(isPrivate && HidePrivateInformation()) {
                return false;
            }
            return true;
        }
    
        /// <summary>
        /// a is the person and b a Fact. A null event is invisible even for a visible person, and
        /// the event's own privacy counts only after the person passes.
        /// </summary>
        internal static bool HasVisibleEvent(object a, object b) {
            if(b == null) {
                return false;
            }
            if(!IsPersonVisible(a)) {
                return false;
            }
            if(((Fact)b).Privacy.IsPrivate && HidePrivateInformation()) {
                return false;
            }
            return true;
        }
    
        /// <summary>
        /// Both partners and the link itself must pass IsSpouseLinkVisible before the fact's own
        /// privacy is considered.
        /// </summary>
        internal static bool IsSpouseFactVisible(object a, object b) {
            if(b == null) {
                return false;
            }
            if(!IsSpouseLinkVisible(a)) {
                return false;
            }
            if(((Fact)b).Privacy.IsPrivate && HidePrivateInformation()) {
                return false;
            }
            return true;
        }
    
        /// <summary>
        /// Person and Spouse must both pass IsPersonVisible, so a null partner also hides the link;
        /// only then is the link's own privacy applied.
        /// </summary>
        internal static bool IsSpouseLinkVisible(object a) {
            if(a == null) {
                return false;
            }
            if(!IsPersonVisible(((SpouseLink)a).Person)) {
                return false;
            }
            if(!IsPersonVisible(((SpouseLink)a).Spouse)) {
                return false;
            }
            if(((SpouseLink)a).Privacy.IsPrivate && HidePrivateInformation()) {
                return false;
            }
            return true;
        }
    
        /// <summary>
        /// With checkPrinting, a private file is hidden whenever the cached printing hide-private
        /// flag is set, whatever the view or action. Otherwise only the flag chosen by
        /// HidePrivateInformation applies. Example: in an unlisted view during a Csv action, with
        /// printing hide on and CSV hide off, checkPrinting true hides a private file and false
        /// shows it.
        /// </summary>
        internal static bool IsPackagedFileVisible(object a, bool checkPrinting = false) {
            if(a == null) {
                return false;
            }
            if(checkPrinting && printingHidePrivate && ((PackagedFile)a).Privacy.IsPrivate) {
                return false;
            }
            if(((PackagedFile)a).Privacy.IsPrivate && HidePrivateInformation()) {
                return false;
            }
            return true;
        }
    
        /// <summary>
        /// The view is checked before the action, so a matching view wins: in StoryView during a
        /// Csv action the printing flag applies, not the CSV one. When neither the view nor the
        /// action matches, nothing is hidden. The Reports view and the Reports action share the
        /// reports flag.
        /// </summary>
        internal static bool HidePrivateInformation() {
            switch (ViewNavigator.Instance.CurrentView) {
                case ViewNavigator.ViewName.PersonPhotosAndStoryView:
                case ViewNavigator.ViewName.StoryView:
                    return printingHidePrivate;
                case ViewNavigator.ViewName.Reports:
                case ViewNavigator.ViewName.Sources:
                case ViewNavigator.ViewName.Timeline:
                case ViewNavigator.ViewName.Places:
                    return GetHidePrivateInReports();
            }
            switch(ViewNavigator.Instance.CurrentAction) {
                case ViewNavigator.ActionKind.Csv:
                    return csvHidePrivate;
                case ViewNavigator.ActionKind.Pdf:
                    return pdfHidePrivate;
                case ViewNavigator.ActionKind.Reports:
                    return GetHidePrivateInReports();
                case ViewNavigator.ActionKind.Image:
                    return imageHidePrivate;
                case ViewNavigator.ActionKind.Printing:
                    return printingHidePrivate;
            }
            return false;
        }
    
        /// <summary>
        /// Mirrors HidePrivateInformation but for living people. Multimedia is listed only here, so it
        /// follows the printing hide-living setting while private data there falls through to the
        /// action.
        /// </summary>
        internal static bool HideLivingPeople() {
            // Uses the same order and the same fallback to false as HidePrivateInformation. For
            // example, the Multimedia view during a Pdf action uses printingHideLiving, not
            // pdfHideLiving.
            switch (ViewNavigator.Instance.CurrentView) {
                case ViewNavigator.ViewName.PersonPhotosAndStoryView:
                case ViewNavigator.ViewName.StoryView:
                case ViewNavigator.ViewName.Multimedia:
                    return printingHideLiving;
                case ViewNavigator.ViewName.Reports:
                case ViewNavigator.ViewName.Sources:
                case ViewNavigator.ViewName.Timeline:
                case ViewNavigator.ViewName.Places:
                    return GetHideLivingInReports();
            }
            switch(ViewNavigator.Instance.CurrentAction) {
                case ViewNavigator.ActionKind.Csv:
                    return csvHideLiving;
                case ViewNavigator.ActionKind.Pdf:
                    return pdfHideLiving;
                case ViewNavigator.ActionKind.Reports:
                    return GetHideLivingInReports();
                case ViewNavigator.ActionKind.Image:
                    return imageHideLiving;
                case ViewNavigator.ActionKind.Printing:
                    return printingHideLiving;
            }
            return false;
        }
    
        /// <summary>
        /// Returns true without any dialog when Printing_Prompt is off. Otherwise it returns the
        /// modal dialog's ShowDialog result, which may be false or null, and the using block
        /// disposes the dialog once it has closed.
        /// </summary>
        internal static bool? ConfirmPrintPrivacy() {
            if(Telvozo.MyFamilyTree.Properties.Settings.Default.Printing_Prompt) {
                using(var d = new PrintPrivacyDialogWindow() {
                    Owner = System.Windows.Application.Current.MainWindow
                }) {
                    // Blocks until the dialog closes. The refresh below runs whatever the result,
                    // so a cancelled dialog also reloads the stored settings.
                    bool? result = d.ShowDialog();
                    // The choices the dialog has just stored are read, so the print follows them.
                    RefreshSettings();
                    return result;
                }
            }
            return true;
        }
    }}
