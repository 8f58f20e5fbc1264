/*
 * Builds XElement sections for a web report export from the family tree data: a list of media
 * files for a set of people, nine filtered groups of people, a note from the current family's
 * spouse relationship, a note for the current person, and a facts section. Every element is
 * created through PushHelper with an empty ListenerPrototypeFilter array. The family and person
 * methods read the current item from exporterConnection, so that field must hold the right object
 * before they are called. Most methods return null when there is nothing to emit.
 */
namespace MyFamilyTree.Serialization
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Xml.Linq;

	using Telvozo.Listeners;
	using Telvozo.MyFamilyTree;

	internal partial class WebReportExporter
	{
		/// <summary>
		/// Returns one element with a child for each media file linked to the given people, or null
		/// when no file matches. The Where and Select steps before and after the SelectMany come
		/// from PageEvent.m_AttrEvent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement StartAttribute(IEnumerable<Person> first)
		{
			var worker = new MessageParamWorker();
			// The worker carries the people set into its ReadTask projection. ToList runs the
			// query at once, while iteratorPool still holds first.
			worker.iteratorPool = first;
			var mediaFiles = FamilyTreeData.Instance.Multimedia
				.Where(PageEvent.m_AttrEvent.CloneResolver)
				.SelectMany(worker.ReadTask, PageEvent.m_AttrEvent.DisableResolver)
				.Where(PageEvent.m_AttrEvent.CountResolver)
				.Select(PageEvent.m_AttrEvent.ComputeResolver)
				.ToList();
			// Returning null instead of an empty element means no empty container is produced.
			if (!mediaFiles.Any()) { return null; }

			var root = PushHelper(Workers.CustomerCustomer.DeleteGenericInitializer(169178), "", false, new ListenerPrototypeFilter[0]);
			foreach (var file in mediaFiles)
			{
				// Each child is built from the file's FullyQualifiedPath, in the order the query
				// produced the files.
				root.Add(CallHelper(file.FullyQualifiedPath, (string)Workers.CustomerCustomer.DeleteGenericInitializer(169238), string.Empty, ""));
			}
			return root;
		}

		/// <summary>
		/// Builds nine lazy queries over the same People collection, each with its own filters, and
		/// passes each one with the shared root to CheckHelper. The filters run only when the
		/// sequences are enumerated.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement QueryAttribute()
		{
			var firstSet = ((FamilyTreeData)CloneDistributedCreator()).People
				.Where(PageEvent.m_AttrEvent.RevertResolver)
				.Where(PageEvent.m_AttrEvent.OrderDescriptor);
			var secondSet = ((FamilyTreeData)CloneDistributedCreator()).People
				.Where(PageEvent.m_AttrEvent.SetupDescriptor)
				.Where(PageEvent.m_AttrEvent.SetDescriptor);
			var thirdSet = ((FamilyTreeData)CloneDistributedCreator()).People
				.Where(PageEvent.m_AttrEvent.InitDescriptor)
				.Where(PageEvent.m_AttrEvent.AwakeDescriptor);
			// The fourth to seventh queries project each person with Select, filter again, then
			// project again. Their element type can therefore differ from Person.
			var fourthSet = ((FamilyTreeData)CloneDistributedCreator()).People
				.Where(PageEvent.m_AttrEvent.RunDescriptor)
				.Select(PageEvent.m_AttrEvent.ReflectDescriptor)
				.Where(PageEvent.m_AttrEvent.PostDescriptor)
				.Select(PageEvent.m_AttrEvent.PopDescriptor);
			var fifthSet = ((FamilyTreeData)CloneDistributedCreator()).People
				.Where(PageEvent.m_AttrEvent.CalcDescriptor)
				.Select(PageEvent.m_AttrEvent.ResolveDescriptor)
				.Where(PageEvent.m_AttrEvent.ConnectDescriptor)
				.Select(PageEvent.m_AttrEvent.RestartDescriptor);
			var sixthSet = ((FamilyTreeData)CloneDistributedCreator()).People
				.Where(PageEvent.m_AttrEvent.AddDescriptor)
				.Select(PageEvent.m_AttrEvent.PrintDescriptor)
				.Where(PageEvent.m_AttrEvent.NewDescriptor)
				.Select(PageEvent.m_AttrEvent.MoveDescriptor);
			var seventhSet = ((FamilyTreeData)CloneDistributedCreator()).People
				.Where(PageEvent.m_AttrEvent.PrepareDescriptor)
				.Select(PageEvent.m_AttrEvent.DefineDescriptor)
				.Where(PageEvent.m_AttrEvent.RegisterDescriptor)
				.Select(PageEvent.m_AttrEvent.PublishDescriptor);
			var eighthSet = ((FamilyTreeData)CloneDistributedCreator()).People
				.Where(PageEvent.m_AttrEvent.ExcludeDescriptor)
				.Where(PageEvent.m_AttrEvent.SearchDescriptor);
			var ninthSet = ((FamilyTreeData)CloneDistributedCreator()).People
				.Where(PageEvent.m_AttrEvent.SortDescriptor)
				.Where(PageEvent.m_AttrEvent.ManageDescriptor);

			var root = PushHelper(RunDistributedWatcher(169168), "", false, new ListenerPrototypeFilter[0]);

			// Every call receives the same root. The sets are passed as first, third, second, then
			// fourth through ninth, so the call order does not follow the declaration order.
			CheckHelper(ConnectDistributedCreator(SelectDistributedWatcher()), root, firstSet, (string)TestDistributedCreator(), true);
			CheckHelper(DisableDistributedCreator(SelectDistributedWatcher()), root, thirdSet, (string)CollectDistributedCreator(), true);
			CheckHelper(FlushDistributedCreator(SelectDistributedWatcher()), root, secondSet, (string)SortDistributedCreator(), true);
			CheckHelper(VisitDistributedCreator(SelectDistributedWatcher()), root, fourthSet, (string)GetDistributedCreator(), true);
			CheckHelper(SearchDistributedCreator(SelectDistributedWatcher()), root, fifthSet, (string)SetupDistributedCreator(), true);
			CheckHelper(ComputeDistributedCreator(SelectDistributedWatcher()), root, sixthSet, (string)PushDistributedCreator(), true);
			CheckHelper(RunDistributedCreator(SelectDistributedWatcher()), root, seventhSet, (string)FillDistributedCreator(), true);
			CheckHelper(PrintDistributedCreator(SelectDistributedWatcher()), root, eighthSet, (string)SelectDistributedCreator(), true);
			CheckHelper(LogoutDistributedCreator(SelectDistributedWatcher()), root, ninthSet, (string)SetDistributedCreator(), true);
			return root;
		}

		/// <summary>
		/// Takes the Notes of the current family's SpouseRelationship and wraps the resulting text
		/// in an element. A null family or relationship passes null to SearchDistributedVal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement ConcatAttribute()
		{
			var family = (Family)UpdateDistributedVal(exporterConnection);
			var marriage = family != null ? family.SpouseRelationship : null;
			var archive = (string)SearchDistributedVal(marriage != null ? marriage.Notes : null);

			var current = (Family)UpdateDistributedVal(exporterConnection);
			var spouse = current != null ? current.SpouseRelationship : null;
			// Returns null when ReflectDistributedVal rejects the relationship, even if a note
			// string was found.
			if (!ReflectDistributedVal(spouse)) { return null; }

			// Returns null when StartDistributedCreator is true for the text; otherwise the text
			// becomes the element's content.
			return StartDistributedCreator(archive) ? null : PushHelper(RunDistributedWatcher(169462), archive, false, new ListenerPrototypeFilter[0]);
		}

		/// <summary>
		/// Same pattern as ConcatAttribute, but for the current person, with the same element name
		/// value 169462.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement InvokeAttribute()
		{
			var person = (Person)PopDistributedVal(exporterConnection);
			if (!CalcDistributedVal(person)) { return null; }

			var text = (string)NewDistributedCreator(ResolveDistributedCreator(person));
			return ReadDistributedCreator(text) ? null : PushHelper(RunDistributedWatcher(169462), text, false, new ListenerPrototypeFilter[0]);
		}

		/// <summary>
		/// Builds a person facts report and an all-facts report, then adds four nodes to container
		/// c for each report that is not null: a heading, a LogoutDistributedVal node, the report,
		/// and another LogoutDistributedVal node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement EnableAttribute()
		{
			var rating = ReportTwin().BuildPersonFactsReport();
			var map = ReportTwin().BuildAllFactsReport();
			var c = PushHelper(RunDistributedWatcher(169168), "", false, new ListenerPrototypeFilter[0]);

			if (rating != null)
			{
				// The heading text is built from the current person in exporterConnection. The
				// second block differs only by using RevertDistributedCreator instead of
				// InvokeDistributedCreator.
				var d = PushHelper(RunDistributedWatcher(169214), (string)RegisterDistributedCreator(RunDistributedWatcher(29816), InvokeDistributedCreator(), CountDistributedCreator(InsertDistributedVal(PopDistributedVal(exporterConnection)))), false, new ListenerPrototypeFilter[0]);
				InitDistributedVal(c, d);
				InitDistributedVal(c, LogoutDistributedVal());
				InitDistributedVal(c, rating);
				InitDistributedVal(c, LogoutDistributedVal());
			}

			if (map != null)
			{
				var e = PushHelper(RunDistributedWatcher(169214), (string)RegisterDistributedCreator(RunDistributedWatcher(29816), RevertDistributedCreator(), CountDistributedCreator(InsertDistributedVal(PopDistributedVal(exporterConnection)))), false, new ListenerPrototypeFilter[0]);
				InitDistributedVal(c, e);
				InitDistributedVal(c, LogoutDistributedVal());
				InitDistributedVal(c, map);
				InitDistributedVal(c, LogoutDistributedVal());
			}

			// Unlike the other methods, c is returned even when both reports are null.
			return c;
		}
	}
}
