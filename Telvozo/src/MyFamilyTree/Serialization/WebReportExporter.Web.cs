/*
 * A nested PageEvent class gathers small selector, predicate and projection methods over genealogy
 * objects (people, facts, families, packaged files), reached through one shared static instance.
 * Most of them link into chains: filter by privacy or living status, pair a person with a computed
 * age or date, test that value, then take the person back out. The family chain wraps a family
 * step by step with its wife, husband, spouse relationship and primary marriage. It then filters
 * on visibility and living status, attaches the marriage date and builds a CalendarItem. Apart
 * from that static instance, the class keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Xml.Linq;
using LiteDB;
using Telvozo.MyFamilyTree;
using Telvozo.Watchers;
using Telvozo.Shared;
using Telvozo.Services;
using Telvozo.Listeners;
using Telvozo.Stubs;
using MyFamilyTree.Workers;
using MyFamilyTree.Identifiers;
using MyFamilyTree.Messages;
using MyFamilyTree.Configurations;
using MyFamilyTree.Licensing;

namespace MyFamilyTree.Serialization
{
	//=====================
	// WebReportExporter
	//=====================
	partial class WebReportExporter
	{
		//==============
		// PageEvent
		//==============

		#region ■ PageEvent

		[Serializable]
		sealed partial class PageEvent
		{
			/// <summary>
			/// The class declares no instance fields, so this single instance can be shared by
			/// every caller.
			/// </summary>
			public static readonly PageEvent m_AttrEvent = new PageEvent();

			internal IEnumerable<Person> WriteResolver(Person var1) => var1.NaturalParents;
			/// <summary>
			/// The null-conditional chain yields null when BirthDate is missing, and the fallback
			/// double.MaxValue then makes undated people compare greater than any real date.
			/// </summary>
			internal double EnableResolver(Person key) => key.BirthDate?.DisplayDate.FirstDate ?? double.MaxValue;
			/// <summary>
			/// Unlike the birth-date resolver, this one does not guard FactDate, so the fact must
			/// carry a date object.
			/// </summary>
			internal double? RateResolver(Fact asset) => asset.FactDate.DisplayDate.FirstDate;
			/// <summary>
			/// The argument is ignored and a fresh Guid is produced on every call, so the result
			/// never repeats for the same event.
			/// </summary>
			internal Guid MapResolver(OnThisDayEvent first) => Guid.NewGuid();
			internal double ForgotResolver(OnThisDayEvent value) => value.Days;
			/// <summary>
			/// A file passes only if it is visible under PrivacyVisibility with the flag false and
			/// is also an image; the &amp;&amp; short-circuits the image test.
			/// </summary>
			internal bool CloneResolver(PackagedFile config) => PrivacyVisibility.IsFileVisible(config,
				false) && PackagedFile.IsImageFile(config);
			internal FileAndPersonPair<PackagedFile, Person> DisableResolver(PackagedFile first, Person cont) => new FileAndPersonPair<PackagedFile, Person>(first, cont);
			/// <summary>
			/// A pair passes when its person is visible and lists the file's Id in Multimedia, so a
			/// file linked to three visible people yields three pairs.
			/// </summary>
			internal bool CountResolver(FileAndPersonPair<PackagedFile, Person> reference) => PrivacyVisibility.IsPersonVisible(reference.person) && reference.person.Multimedia.Contains(reference.file.Id);
			internal PackagedFile ComputeResolver(FileAndPersonPair<PackagedFile, Person> first) => first.file;
			internal bool RevertResolver(Person config) => !config.IsPrivate;
			/// <summary>
			/// Count() &gt; 4 means five or more natural children; four fails.
			/// </summary>
			internal bool OrderDescriptor(Person var1) => var1.NaturalChildren.Count() > 4;
			internal bool SetupDescriptor(Person item) => !item.IsPrivate;
			/// <summary>
			/// Living people are rejected first, and a null Age also fails, so a deceased person
			/// aged 81 passes while 80 does not.
			/// </summary>
			internal bool SetDescriptor(Person spec)
			{
				if (spec.IsLiving) return false;
				var age = spec.Age;
				return age is not null && age > 80;
			}
			internal bool InitDescriptor(Person asset)
			{
				return !asset.IsPrivate;
			}
			internal bool AwakeDescriptor(Person var1)
			{
				// Same shape as the over-80 rule but with age < 10, so a deceased person aged 9
				// passes and 10 fails.
				if (var1.IsLiving) return false;
				var age = var1.Age;
				return age is not null && age < 10;
			}
			internal bool RunDescriptor(Person res) => !res.IsPrivate;
			/// <summary>
			/// Pairs the person with AgeAtFirstChild so the following predicate can test the age
			/// and PopDescriptor can recover the person.
			/// </summary>
			internal Properties.TokenizerSystem<Person, int?> ReflectDescriptor(Person item) => new Properties.TokenizerSystem<Person, int?>(item, Telvozo.Shared.AgeCalculations.AgeAtFirstChild(item));
			/// <summary>
			/// Keeps ages 0 through 17 inclusive: 17 passes, while 18, -1 and null fail.
			/// </summary>
			internal bool PostDescriptor(Properties.TokenizerSystem<Person, int?> setup) => setup.age != null && setup.age < 18 && setup.age >= 0;
			internal Person PopDescriptor(Properties.TokenizerSystem<Person, int?> key) => key.p;
			internal bool CalcDescriptor(Person value)
			{
				return !value.IsPrivate;
			}
			internal Properties.TokenizerSystem<Person, int?> ResolveDescriptor(Person last) => new Properties.TokenizerSystem<Person, int?>(last, Telvozo.Shared.AgeCalculations.AgeAtFirstChild(last));
			/// <summary>
			/// A null age makes the lifted comparison false, so people without a first child are
			/// dropped with no explicit check.
			/// </summary>
			internal bool ConnectDescriptor(Properties.TokenizerSystem<Person, int?> asset) => asset.age > 40;
			internal Person RestartDescriptor(Properties.TokenizerSystem<Person, int?> info) => info.p;
			internal bool AddDescriptor(Person param)
			{
				return !param.IsPrivate;
			}
			internal Properties.TokenizerSystem<Person, int?> PrintDescriptor(Person ident) => new Properties.TokenizerSystem<Person, int?>(ident, Telvozo.Shared.AgeCalculations.AgeAtFirstMarriage(ident));
			/// <summary>
			/// A null age already makes age &lt; 18 false, so an age of 16 passes while null or 18
			/// fails.
			/// </summary>
			internal bool NewDescriptor(Properties.TokenizerSystem<Person, int?> init) => init.age < 18 && init.age != null;
			internal Person MoveDescriptor(Properties.TokenizerSystem<Person, int?> value) => value.p;
			internal bool PrepareDescriptor(Person asset)
				=> !asset.IsPrivate;
			internal Properties.TokenizerSystem<Person, int?> DefineDescriptor(Person key)
				=> new Properties.TokenizerSystem<Person, int?>(key, Telvozo.Shared.AgeCalculations.AgeAtFirstMarriage(key));
			/// <summary>
			/// Keeps people whose first marriage came after age 40; 41 passes and 40 does not.
			/// </summary>
			internal bool RegisterDescriptor(Properties.TokenizerSystem<Person, int?> setup)
				=> setup.age is not null && setup.age > 40;
			internal Person PublishDescriptor(Properties.TokenizerSystem<Person, int?> i) => i.p;
			internal bool ExcludeDescriptor(Person v) => !v.IsPrivate;
			/// <summary>
			/// More than two non-private spouses, that is three or more.
			/// </summary>
			internal bool SearchDescriptor(Person init) => init.NonPrivateSpouses.Count() > 2;
			internal bool SortDescriptor(Person setup) => !setup.IsPrivate;
			internal bool ManageDescriptor(Person last)
			{
				return last.IsLiving;
			}
			/// <summary>
			/// Each witness of the fact becomes a triple of the fact, the person found by the
			/// witness's PersonId in FamilyTreeData.Instance.People, and the witness type.
			/// </summary>
			internal IEnumerable<RequestStubService<Fact, Person, FactWitnessType>> CustomizeDescriptor(Fact reference) => reference.Witnesses.Select(requestStubService =>
				new RequestStubService<Fact, Person, FactWitnessType>(reference, FamilyTreeData.Instance.People.Find(requestStubService.PersonId, null), requestStubService.Type));
			/// <summary>
			/// The key joins Person.Id and Fact.Id as strings; FlushDescriptor below builds the
			/// same key.
			/// </summary>
			internal string VerifyDescriptor(RequestStubService<Fact, Person, FactWitnessType> init) => init.Person.Id + init.Fact.Id;
			internal string FlushDescriptor(RequestStubService<Fact, Person, FactWitnessType> init) => init.Person.Id+init.Fact.Id;
			internal bool FillDescriptor(Person value) => value.IsLiving && !value.IsPrivate && PrivacyVisibility.IsBirthInformationVisible(value, false);
			/// <summary>
			/// A missing person or birth date gives a null date through the null-conditional chain.
			/// </summary>
			internal AdapterSystem<Person, CustomDate> RemoveDescriptor(Person config)
			{
				Person person = config;
				return new AdapterSystem<Person, CustomDate>(person, config?.BirthDate?.DisplayDate);
			}
			/// <summary>
			/// The date must be non-null and FirstDate must have a value, or .Value throws
			/// InvalidOperationException.
			/// </summary>
			internal CalendarItem CancelDescriptor(AdapterSystem<Person, CustomDate> task)
			{
				var x= new CalendarItem{ Person = task.person, Tag = (string)CustomerCustomer.DeleteGenericInitializer(45636) };
				x.CompareResolver(task.bd.FirstDate.Value);
				return x;
			}
			/// <summary>
			/// Starts the family chain with the wife; CollectDescriptor, ReadDescriptor and
			/// InstantiateDescriptor each wrap the previous result and add the husband, the spouse
			/// relationship and the primary marriage.
			/// </summary>
			internal AttrParamWorker<Family, Person> CalculateDescriptor(Family v) => new AttrParamWorker<Family, Person>(v, v.Wife);
			internal RegistryBridgeID<AttrParamWorker<Family, Person>, Person> CollectDescriptor(AttrParamWorker<Family, Person> last) => new RegistryBridgeID<AttrParamWorker<Family, Person>, Person>(last, last.family.Husband);
			internal IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink> ReadDescriptor(RegistryBridgeID<AttrParamWorker<Family, Person>, Person> value) => new IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>(value, value.PrintInitializer().family.SpouseRelationship);
			/// <summary>
			/// When the relationship is null, ?. yields a null marriage fact instead of throwing.
			/// </summary>
			internal FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact> InstantiateDescriptor(IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink> init) => new FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact>(init, init.PublishInitializer()?.PrimaryMarriage);
			internal bool InterruptDescriptor(FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact> asset)
			{
				// Checks run in order and stop at the first false, so the relationship is known to
				// be non-null before its modifier is read, and the fact before its visibility is
				// tested. A pair passes only if married, both wrapped people are visible and
				// living, and the marriage fact is visible.
				return asset.SearchInitializer().PublishInitializer() != null
					   && PrivacyVisibility.IsRelationshipVisible(asset.SearchInitializer().PublishInitializer())
					   && (asset.SearchInitializer().PublishInitializer().SpouseModifier == Telvozo.MyFamilyTree.SpouseModifier.Married)
					   && PrivacyVisibility.IsPersonVisible(asset.SearchInitializer().DefineInitializer().PrintInitializer().RestartInitializer())
					   && asset.SearchInitializer().DefineInitializer().PrintInitializer().RestartInitializer().IsLiving
					   && PrivacyVisibility.IsPersonVisible(asset.SearchInitializer().DefineInitializer().MoveInitializer())
					   && asset.SearchInitializer().DefineInitializer().MoveInitializer().IsLiving
					   && asset.ManageInitializer() != null
					   && PrivacyVisibility.IsFactVisible(asset.SearchInitializer().DefineInitializer().MoveInitializer(), asset.ManageInitializer());
			}
			internal CandidateStubService<FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact>, CustomDate> CheckDescriptor(
				FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact> init) => new CandidateStubService<FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact>, CustomDate>(init, init.ManageInitializer().FactDate.DisplayDate);
			/// <summary>
			/// Emits one item naming husband and wife, dated from the marriage's FirstDate, which
			/// must have a value.
			/// </summary>
			internal CalendarItem IncludeDescriptor(CandidateStubService<FactorySystem<IssuerPublisherStub<RegistryBridgeID<AttrParamWorker<Family, Person>, Person>, SpouseLink>, Fact>, CustomDate> var1)
			{
				var x = new CalendarItem{ Person = var1.CustomizeInitializer().SearchInitializer().DefineInitializer().PrintInitializer().family.Husband, Spouse = var1.CustomizeInitializer().SearchInitializer().DefineInitializer().PrintInitializer().family.Wife, Tag = (string)CustomerCustomer.DeleteGenericInitializer(52838) };
				x.CompareResolver(var1.FlushInitializer().FirstDate.Value);
				return x;
			}
			internal TemplateSystem<Date, XElement> UpdateDescriptor(SetterErrorMessage<Date, XElement> var1) => new TemplateSystem<Date, XElement>(var1.RemoveInitializer(), var1.data);
			/// <summary>
			/// Compares only day and month, so a 5 March item matches 5 March in any year.
			/// </summary>
			internal bool CallDescriptor(GetterPublisherStub<EventBridgeID<DecoratorSystem<CalendarItem, double>, Date>, Date> res)
				=> (res.ListInitializer().InsertInitializer().Day == res.id.Day) && (res.ListInitializer().InsertInitializer().Month == res.id.Month);
			/// <summary>
			/// The element name comes from a string lookup, and the text becomes its content.
			/// </summary>
			internal XElement PushDescriptor(string res) => new XElement((string)RunDistributedWatcher(161772), res);
			internal XElement InsertDescriptor(IEnumerable<XElement> asset) => new XElement((string)RunDistributedWatcher(169268), asset);
			internal bool TestDescriptor(Person setup)
			{
				// Keeps deceased, non-private people whose death information is visible.
				return !setup.IsLiving && !setup.IsPrivate && PrivacyVisibility.IsDeathInformationVisible(setup, false);
			}
		}
		#endregion
	}
}
