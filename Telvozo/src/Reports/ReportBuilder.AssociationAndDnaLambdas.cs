/*
 * Holds the helper members that ReportBuilder's report queries call through its nested
 * DelegateCache. Fourteen getters read a named member from an object whose type is known only at
 * run time. Each builds its dynamic call site on first use, stores it in a static field of
 * ReportBuilder.DynamicCallSites, and reuses it afterwards. Other members project a fact's or
 * spouse link's associations into report rows and join ids and names into string keys. They also
 * filter mtDNA SNPs by region, format difference text with the current culture, and cast object
 * arguments to model types to read or set one member. Constructing an IdCounter runs the startup
 * bootstrapper.
 */
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Reports
{
    internal partial class ReportBuilder
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Reads the member named by string-table entry 75074 from i. The site is built only
            /// when DynamicCallSite03 is still null, so later calls skip binder setup. A missing
            /// member surfaces as a RuntimeBinderException from Target, not here at creation.
            /// </summary>
            internal object InvokeGetter01(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite03 == null) {
                    // ReportBuilder is passed as the binding context, which decides which members
                    // the runtime binder may see. The single argument info, with no flags and no
                    // name, describes the receiver i.
                    ReportBuilder.DynamicCallSites.DynamicCallSite03 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(75074), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                // Target is invoked with the site itself as its first argument, as CallSite
                // delegates require, so the site can update its cached bindings for each new
                // runtime type of i.
                return ReportBuilder.DynamicCallSites.DynamicCallSite03.Target(ReportBuilder.DynamicCallSites.DynamicCallSite03, i);
            }

            /// <summary>
            /// Same pattern as InvokeGetter01, reading the member named by entry 214006 through
            /// DynamicCallSite04.
            /// </summary>
            internal object InvokeGetter02(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite04 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite04 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(214006), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite04.Target(ReportBuilder.DynamicCallSites.DynamicCallSite04, i);
            }

            /// <summary>
            /// Reads the member named by entry 50216 through DynamicCallSite05.
            /// </summary>
            internal object InvokeGetter03(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite05 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite05 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(50216), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite05.Target(ReportBuilder.DynamicCallSites.DynamicCallSite05, i);
            }

            /// <summary>
            /// Reads the member named by entry 75152 through DynamicCallSite06.
            /// </summary>
            internal object InvokeGetter04(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite06 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite06 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(75152), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite06.Target(ReportBuilder.DynamicCallSites.DynamicCallSite06, i);
            }

            /// <summary>
            /// Reads the member named by entry 55508, fetched straight from the string table rather
            /// than through ResolveString, which returns the same call's result.
            /// </summary>
            internal object InvokeGetter05(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite07 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite07 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, Localization3.StringTable.GetString(55508), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite07.Target(ReportBuilder.DynamicCallSites.DynamicCallSite07, i);
            }

            /// <summary>
            /// Binds the same member name as InvokeGetter01 (entry 75074) but keeps its own
            /// DynamicCallSite08, so each caches its bindings independently. Creating the argument
            /// info directly gives the same value as CreateArgumentInfo.
            /// </summary>
            internal object InvokeGetter06(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite08 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite08 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(75074), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, (string)null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite08.Target(ReportBuilder.DynamicCallSites.DynamicCallSite08, i);
            }

            /// <summary>
            /// Binds the same name as InvokeGetter02 (entry 214006) on a separate site,
            /// DynamicCallSite09.
            /// </summary>
            internal object InvokeGetter07(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite09 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite09 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(214006), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite09.Target(ReportBuilder.DynamicCallSites.DynamicCallSite09, i);
            }

            /// <summary>
            /// Binds the same name as InvokeGetter03 (entry 50216). The context here is
            /// typeof(ReportBuilder) itself, which is the same Type that GetTypeFromHandle returns
            /// for its handle.
            /// </summary>
            internal object InvokeGetter08(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite10 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite10 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(50216), typeof(ReportBuilder), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite10.Target(ReportBuilder.DynamicCallSites.DynamicCallSite10, i);
            }

            /// <summary>
            /// Reads the member named by entry 327558 through DynamicCallSite11.
            /// </summary>
            internal object InvokeGetter09(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite11 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite11 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(327558), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite11.Target(ReportBuilder.DynamicCallSites.DynamicCallSite11, i);
            }

            /// <summary>
            /// Reads the same name as InvokeGetter09 on its own site, DynamicCallSite12.
            /// </summary>
            internal object InvokeGetter10(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite12 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite12 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(327558), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite12.Target(ReportBuilder.DynamicCallSites.DynamicCallSite12, i);
            }

            /// <summary>
            /// Reads the member named by entry 158100 through DynamicCallSite13.
            /// </summary>
            internal object InvokeGetter11(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite13 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite13 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, Localization3.StringTable.GetString(158100), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, (string)null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite13.Target(ReportBuilder.DynamicCallSites.DynamicCallSite13, i);
            }

            /// <summary>
            /// Reads the same name as InvokeGetter11 on DynamicCallSite14, using
            /// typeof(ReportBuilder) directly as context.
            /// </summary>
            internal object InvokeGetter12(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite14 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite14 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, Localization3.StringTable.GetString(158100), typeof(ReportBuilder), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite14.Target(ReportBuilder.DynamicCallSites.DynamicCallSite14, i);
            }

            /// <summary>
            /// Reads the member named by entry 327592 through DynamicCallSite15.
            /// </summary>
            internal object InvokeGetter13(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite15 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite15 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(327592), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite15.Target(ReportBuilder.DynamicCallSites.DynamicCallSite15, i);
            }

            /// <summary>
            /// Reads the same name as InvokeGetter13 on DynamicCallSite16.
            /// </summary>
            internal object InvokeGetter14(object i) {
                if (ReportBuilder.DynamicCallSites.DynamicCallSite16 == null) {
                    ReportBuilder.DynamicCallSites.DynamicCallSite16 = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, (string)ResolveString(327592), GetTypeFromHandle(typeof(ReportBuilder).TypeHandle), new CSharpArgumentInfo[]{(CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null)}));
                }

                return ReportBuilder.DynamicCallSites.DynamicCallSite16.Target(ReportBuilder.DynamicCallSites.DynamicCallSite16, i);
            }

            /// <summary>
            /// Turns each association of fact f into a report row through
            /// FactAssociationScope.ProjectRole, with f carried in the scope as OwnerFact. Select
            /// is lazy, so rows are built only as the result is enumerated. f.Associations is read
            /// immediately, though, so a null f throws here, and a null Associations makes Select
            /// throw ArgumentNullException.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<FactReportRow<Telvozo.MyFamilyTree.Fact, string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>>> SelectAssociationRows(Telvozo.MyFamilyTree.Fact f) {
                ReportBuilder.FactAssociationScope scope = new ReportBuilder.FactAssociationScope();
                scope.OwnerFact = f;
                return System.Linq.Enumerable.Select<Telvozo.MyFamilyTree.Association, FactReportRow<Telvozo.MyFamilyTree.Fact, string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>>>((System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Association>)scope.OwnerFact.Associations, new System.Func<Telvozo.MyFamilyTree.Association, FactReportRow<Telvozo.MyFamilyTree.Fact, string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>>>(scope.ProjectRole));
            }

            /// <summary>
            /// Joins person id, name and fact id with no separator. For example, person id 12, name
            /// Ann and fact id 7 give "12Ann7". A row without a person contributes an empty first
            /// part instead of failing, but a null Fact throws.
            /// </summary>
            internal string BuildAssociationKey(FactReportRow<Telvozo.MyFamilyTree.Fact, string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>> w) {
                return w.Person?.Id + w.Name + w.Fact.Id;
            }

            /// <summary>
            /// Unlike BuildAssociationKey, Person is dereferenced without a null check, so an entry
            /// with no person throws NullReferenceException.
            /// </summary>
            internal string BuildFactRoleKey(FactEntry<Telvozo.MyFamilyTree.Fact, Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Role, string> w) {
                return w.Person.Id + w.Fact.Id;
            }

            /// <summary>
            /// Every read of a is null-conditional, so a null association still yields an entry
            /// with null name and role. The label comes from GetEnumLabel, given the role, the
            /// custom role text, and Role.Custom and Role.Blank. The person is looked up by
            /// PersonId in the shared FamilyTreeContext.Instance.People, so the entry reflects the
            /// store's current contents.
            /// </summary>
            internal AssociationEntry<string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>> CreateNamedPersonRow(Telvozo.MyFamilyTree.Association a) {
                return new AssociationEntry<string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>>(ReportBuilder.GetEnumLabel(a?.Role, a?.CustomRole, Telvozo.MyFamilyTree.Role.Custom, Telvozo.MyFamilyTree.Role.Blank), a?.PersonName, global::FamilyTree.Persistence.FamilyTreeContext.Instance.People.Find(a?.PersonId, null), a?.Role);
            }

            /// <summary>
            /// Key is person id followed by name, with an empty id part when no person was found.
            /// Two unresolved rows with the same name therefore get the same key.
            /// </summary>
            internal string BuildNamedPersonKey(AssociationEntry<string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>> w) {
                return w.Person?.Id + w.Name;
            }

            /// <summary>
            /// Keys by person id alone and throws if Person is null.
            /// </summary>
            internal string BuildPersonRoleKey(PersonRoleEntry<Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Role, string> w) {
                return w.Person.Id;
            }

            /// <summary>
            /// Spouse-link counterpart of SelectAssociationRows: the link is held in
            /// SpouseAssociationScope.Link, and each association is projected lazily through its
            /// ProjectRole. A null link fails at the call, not during enumeration.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<SpouseEntry<Telvozo.MyFamilyTree.SpouseLink, string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>>> SelectSpouseAssociationRows(Telvozo.MyFamilyTree.SpouseLink r) {
                ReportBuilder.SpouseAssociationScope scope = new ReportBuilder.SpouseAssociationScope();
                scope.Link = r;
                return System.Linq.Enumerable.Select<Telvozo.MyFamilyTree.Association, SpouseEntry<Telvozo.MyFamilyTree.SpouseLink, string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>>>((System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Association>)scope.Link.Associations, new System.Func<Telvozo.MyFamilyTree.Association, SpouseEntry<Telvozo.MyFamilyTree.SpouseLink, string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>>>(scope.ProjectRole));
            }

            /// <summary>
            /// Person id, name and relationship id joined with no separator. A missing person
            /// leaves the first part empty, while a null Relationship throws.
            /// </summary>
            internal string BuildSpouseAssociationKey(SpouseEntry<Telvozo.MyFamilyTree.SpouseLink, string, string, Telvozo.MyFamilyTree.Person, System.Nullable<Telvozo.MyFamilyTree.Role>> w) {
                return w.Person?.Id + w.Name + w.Relationship.Id;
            }

            /// <summary>
            /// Person id followed by relationship id. Neither part is null-checked.
            /// </summary>
            internal string BuildSpouseRelationKey(SpouseRoleEntry<Telvozo.MyFamilyTree.SpouseLink, Telvozo.MyFamilyTree.Person, Telvozo.MyFamilyTree.Role, string> w) {
                return w.Person.Id + w.Relationship.Id;
            }

            /// <summary>
            /// True when the SNP's Region equals string-table entry 181080. AreEqual compares
            /// ordinally and case-sensitively, and a null region matches only a null entry.
            /// </summary>
            internal bool IsRegionMatch(Telvozo.MyFamilyTree.MtDNASNP snp) {
                return AreEqual(GetRegion(snp), Localization3.StringTable.GetString(181080));
            }

            /// <summary>
            /// Same test against entry 181068, reached through ResolveString.
            /// </summary>
            internal bool IsMutationMatch(Telvozo.MyFamilyTree.MtDNASNP snp) {
                return AreEqual(GetRegion(snp), ResolveString(181068));
            }

            /// <summary>
            /// Same test against entry 181092.
            /// </summary>
            internal bool IsDifferenceMatch(Telvozo.MyFamilyTree.MtDNASNP snp) {
                return AreEqual(GetRegion(snp), ResolveString(181092));
            }

            /// <summary>
            /// Returns the SNP's Difference through the object-typed accessor and casts it back to
            /// string.
            /// </summary>
            internal string GetSnpDifference(Telvozo.MyFamilyTree.MtDNASNP snp) {
                return (string)GetDifference(snp);
            }

            /// <summary>
            /// Fills string-table template 13670 with current and next as arguments {0} and {1},
            /// formatted with the current culture. Changing that template's placeholders changes
            /// the text of every change formatter here.
            /// </summary>
            internal string FormatChange(string current, string next) {
                return (string)FormatWithCulture(GetCurrentCulture(), ResolveString(13670), current, next);
            }

            /// <summary>
            /// Same result as GetSnpDifference, which goes through the same accessor.
            /// </summary>
            internal string GetSnpDifferenceText(Telvozo.MyFamilyTree.MtDNASNP snp) {
                return (string)GetDifference(snp);
            }

            /// <summary>
            /// Same output as FormatChange, reading the template straight from the string table.
            /// </summary>
            internal string FormatChangeText(string current, string next) {
                return (string)FormatWithCulture(GetCurrentCulture(), Localization3.StringTable.GetString(13670), current, next);
            }

            /// <summary>
            /// Reads Difference directly, without the object-cast helper used by the two methods
            /// above.
            /// </summary>
            internal string GetDifferenceValue(Telvozo.MyFamilyTree.MtDNASNP snp) {
                return snp.Difference;
            }

            /// <summary>
            /// Same output as FormatChange and FormatChangeText.
            /// </summary>
            internal string FormatChangeValue(string current, string next) {
                return (string)FormatWithCulture(GetCurrentCulture(), ResolveString(13670), current, next);
            }

            /// <summary>
            /// Runs the application bootstrapper. IdCounter's constructor calls this, so every new
            /// IdCounter triggers it again.
            /// </summary>
            internal static void InitializeLibrary() {
                Startup.Bootstrapper.Initialize();
            }

            /// <summary>
            /// True while the shared SortKeySelectors reference has not yet been assigned.
            /// </summary>
            internal static bool IsCacheEmpty() {
                return SortKeySelectors == null;
            }

            /// <summary>
            /// Returns the shared instance as is, which may still be null. Check IsCacheEmpty first
            /// when that matters.
            /// </summary>
            internal static ReportBuilder.DelegateCache GetCache() {
                return SortKeySelectors;
            }

            /// <summary>
            /// Each accessor from here on casts its object argument to one model type and reads or
            /// sets one member. A wrong type throws InvalidCastException, and a null argument
            /// throws NullReferenceException where a member is accessed.
            /// </summary>
            internal static object GetPersonBiology(object a) {
                return ((Telvozo.MyFamilyTree.Person)a).Biology;
            }

            internal static Telvozo.MyFamilyTree.Sex GetBiologySex(object a) {
                return ((Telvozo.MyFamilyTree.Biology)a).Sex;
            }

            internal static object GetPrimaryName(object a) {
                return ((Telvozo.MyFamilyTree.Person)a).PrimaryName;
            }

            internal static object GetFirstNameSoundex(object a) {
                return ((Telvozo.MyFamilyTree.Name)a).FirstNameSoundexCode;
            }

            internal static bool IsPersonLiving(object a) {
                return ((Telvozo.MyFamilyTree.Person)a).IsLiving;
            }

            internal static System.Guid NewGuid() {
                return System.Guid.NewGuid();
            }

            internal static double GetOnThisDayDays(object a) {
                return ((Telvozo.MyFamilyTree.OnThisDayEvent)a).Days;
            }

            internal static object GetPackagedFileName(object a) {
                return ((Telvozo.MyFamilyTree.PackagedFile)a).FileName;
            }

            /// <summary>
            /// Passes the argument unchanged to FileExtensionFilter.IsPrimaryExtension and returns
            /// its answer.
            /// </summary>
            internal static bool IsValid(object a) {
                return FileExtensions.FileExtensionFilter.IsPrimaryExtension(a);
            }

            /// <summary>
            /// Shared lookup behind most string-table reads in this class. It returns object, so
            /// callers cast to string.
            /// </summary>
            internal static object ResolveString(int a) {
                return Localization3.StringTable.GetString(a);
            }

            /// <summary>
            /// Uses the implicit string-to-XName conversion. The argument must already be a string,
            /// or the cast throws.
            /// </summary>
            internal static object ToXName(object a) {
                return (System.Xml.Linq.XName)(string)a;
            }

            /// <summary>
            /// Asks PrivacyFilter.IsPersonVisible about the argument and returns its answer.
            /// </summary>
            internal static bool CanAddChild(object a) {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(a);
            }

            /// <summary>
            /// Stores b, cast to ObjectBase, in the row's BornAt member.
            /// </summary>
            internal static void AddObject(object a, object b) {
                ((ReportBuilder.ReportRow)a).BornAt = (Telvozo.MyFamilyTree.ObjectBase)b;
            }

            /// <summary>
            /// Asks PrivacyFilter.IsSpouseLinkVisible about the argument and returns its answer.
            /// </summary>
            internal static bool CheckState(object a) {
                return PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(a);
            }

            /// <summary>
            /// Stores b, cast to ObjectBase, as the row's Item.
            /// </summary>
            internal static void SetItem(object a, object b) {
                ((ReportBuilder.ReportRow)a).Item = (Telvozo.MyFamilyTree.ObjectBase)b;
            }

            internal static object GetRelationshipTypeText() {
                return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Relationship;
            }

            internal static object GetPackagedFileTypeText() {
                return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_PackagedFile;
            }

            /// <summary>
            /// Sets the row's Type text. It pairs with the two resource getters above, which supply
            /// type labels.
            /// </summary>
            internal static void SetType(object a, object b) {
                ((ReportBuilder.ReportRow)a).Type = (string)b;
            }

            internal static object GetOpenDate(object a) {
                return ((Telvozo.MyFamilyTree.Task)a).OpenDate;
            }

            internal static Telvozo.MyFamilyTree.TaskStatus GetTaskStatus(object a) {
                return ((Telvozo.MyFamilyTree.Task)a).Status;
            }

            internal static object GetClosedDate(object a) {
                return ((Telvozo.MyFamilyTree.Task)a).ClosedDate;
            }

            internal static object GetCategory(object a) {
                return ((Telvozo.MyFamilyTree.Task)a).Category;
            }

            internal static object GetSourceId(object a) {
                return ((Telvozo.MyFamilyTree.Task)a).SourceId;
            }

            internal static int GetTree(object a) {
                return ((Telvozo.MyFamilyTree.Person)a).Tree;
            }

            internal static int GetCount(object a) {
                return ((Telvozo.MyFamilyTree.TreeViewModel)a).Count;
            }

            internal static object GetAddress(object a) {
                return ((Telvozo.MyFamilyTree.Person)a).Address;
            }

            /// <summary>
            /// True for null or "". The text "  " is not empty here, but IsBlankString below treats
            /// it as blank.
            /// </summary>
            internal static bool IsEmptyString(object a) {
                return string.IsNullOrEmpty((string)a);
            }

            internal static object GetFullName(object a) {
                return ((Telvozo.MyFamilyTree.Name)a).FullNamesFullSurname;
            }

            internal static int GetMonth(object a) {
                return ((ReportBuilder.CalendarEntry)a).Month;
            }

            internal static int GetDay(object a) {
                return ((ReportBuilder.CalendarEntry)a).Day;
            }

            internal static int GetYear(object a) {
                return ((ReportBuilder.CalendarEntry)a).Year;
            }

            internal static bool IsTwin(object a) {
                return ((Telvozo.MyFamilyTree.Person)a).IsTwin;
            }

            /// <summary>
            /// True for null, "" and whitespace-only text such as "  ".
            /// </summary>
            internal static bool IsBlankString(object a) {
                return string.IsNullOrWhiteSpace((string)a);
            }

            internal static object GetSurname(object a) {
                return ((Telvozo.MyFamilyTree.Name)a).Surname;
            }

            internal static Telvozo.MyFamilyTree.ParentChildModifier GetParentChildModifier(object a) {
                return ((Telvozo.MyFamilyTree.ParentChildLink)a).ParentChildModifier;
            }

            internal static object GetCustomParentChildModifier(object a) {
                return ((Telvozo.MyFamilyTree.ParentChildLink)a).CustomParentChildModifier;
            }

            internal static object GetParentAdoptedText() {
                return Telvozo.MyFamilyTreeLocalization.Properties.Resources.ParentAdopted;
            }

            /// <summary>
            /// string.Concat treats null parts as empty. For example, "a", null and "c" give "ac".
            /// </summary>
            internal static object JoinStrings(object a, object b, object c) {
                return string.Concat((string)a, (string)b, (string)c);
            }

            internal static object GetNoteReportName(object a) {
                return ((Telvozo.MyFamilyTree.NoteReportViewModel)a).Name;
            }

            /// <summary>
            /// Used by the InvokeGetter methods to describe their single receiver argument, with no
            /// flags and no name.
            /// </summary>
            internal static object CreateArgumentInfo(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags a, object b) {
                return Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(a, (string)b);
            }

            /// <summary>
            /// Supplies the binding context type for the dynamic call sites.
            /// </summary>
            internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle a) {
                return System.Type.GetTypeFromHandle(a);
            }

            internal static object GetRegion(object a) {
                return ((Telvozo.MyFamilyTree.MtDNASNP)a).Region;
            }

            /// <summary>
            /// Both sides are cast to string, so non-string arguments throw InvalidCastException.
            /// The == comparison is ordinal and case-sensitive.
            /// </summary>
            internal static bool AreEqual(object a, object b) {
                return (string)a == (string)b;
            }

            internal static object GetDifference(object a) {
                return ((Telvozo.MyFamilyTree.MtDNASNP)a).Difference;
            }

            internal static object GetCurrentCulture() {
                return System.Globalization.CultureInfo.CurrentCulture;
            }

            /// <summary>
            /// Passes the culture as the format provider. A format string that is null or refers to
            /// placeholders beyond {1} makes string.Format throw.
            /// </summary>
            internal static object FormatWithCulture(object a, object b, object c, object d) {
                return string.Format((System.IFormatProvider)a, (string)b, c, d);
            }
        }

        private sealed partial class IdCounter
        {
            /// <summary>
            /// Publicly writable counter value. Nothing shown here changes it.
            /// </summary>
            public int Value;
            /// <summary>
            /// Static slot for a shared IdCounter. Nothing in this class assigns it.
            /// </summary>
            private static ReportBuilder.IdCounter instance;

            /// <summary>
            /// Each construction runs DelegateCache.InitializeLibrary, so the bootstrapper runs
            /// before the counter is used.
            /// </summary>
            public IdCounter() {
                DelegateCache.InitializeLibrary();
            }
        }
    }
}
