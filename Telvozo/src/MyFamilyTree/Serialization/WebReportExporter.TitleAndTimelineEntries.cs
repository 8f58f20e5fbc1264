/*
 * Builds the XElement fragments of a web report: an entry for a calendar item, a header block, a
 * closing block, a generation-by-generation ancestor table and person lists. Each method creates a
 * parent element with PushHelper or new XElement and hands each child to InitDistributedVal or
 * ListDistributedIdentifier together with that parent, so the order of those calls is the order of
 * the children. The methods read report state through the shared exporterConnection field and the
 * flags returned by SelectDistributedWatcher(). The three list builders differ only in which
 * collection of people they pass to PostHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telvozo.Authentication;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Serialization
{
	internal partial class WebReportExporter
	{
		#region Control
		private XElement DisableAttribute( WebReportExporter.CalendarItem instance, double cust )
		{
			// All three stay empty when kind matches neither branch below, and the element is then
			// built from empty strings.
			string cancel = string.Empty, beat = string.Empty, comment = string.Empty;
			string kind = (string)InterruptDistributedIdentifier( instance );

			// Both branches compute beat the same way, from the age between the instance's date
			// and cust. The second branch also combines two converted values into cancel.
			if( PublishDistributedIdentifier( kind, RunDistributedWatcher( 45636 ) ) ) {
				beat = (string)CalcDistributedIdentifier( RunDistributedWatcher( 169588 ),
										InsertDistributedIdentifier( Telvozo.Shared.AgeCalculations.CalculateAgeBetweenDates( IncludeDistributedCreator( exporterConnection ), AddDistributedIdentifier( instance ), cust ) ) );
				cancel = (string)CancelDistributedIdentifier( InsertDistributedVal( OrderDistributedIdentifier( instance ) ) );
				comment = (string)CloneDistributedIdentifier( RunDistributedWatcher( 137864 ) );
			} else if( PublishDistributedIdentifier( kind, RunDistributedWatcher( 52838 ) ) ) {
				beat = (string)CalcDistributedIdentifier( RunDistributedWatcher( 169588 ),
										InsertDistributedIdentifier( Telvozo.Shared.AgeCalculations.CalculateAgeBetweenDates( IncludeDistributedCreator( exporterConnection ), AddDistributedIdentifier( instance ), cust ) ) );
				cancel = (string)RegisterDistributedCreator( RunDistributedWatcher( 169604 ),
										CancelDistributedIdentifier( InsertDistributedVal( OrderDistributedIdentifier( instance ) ) ),
										CancelDistributedIdentifier( InsertDistributedVal( EnableDistributedIdentifier( instance ) ) ) );
				comment = (string)CloneDistributedIdentifier( RunDistributedWatcher( 137830 ) );
			}

			XElement data = new XElement( (XName)RestartDistributedIdentifier( RunDistributedWatcher( 169314 ) ),
										RegisterDistributedCreator( RunDistributedWatcher( 27000 ), cancel, beat ) );

			string prefix = (string)AwakeDistributedIdentifier( ManageDistributedWatcher( exporterConnection ) );
			string suffix = (string)MoveDistributedIdentifier( ManageDistributedWatcher( exporterConnection ) );
			// When either test holds, the element is returned without the comment child.
			if( ReadDistributedCreator( prefix ) )
				return data;
			if( StartDistributedCreator( suffix ) )
				return data;

			// The comment is wrapped in the prefix and suffix only after both early-return tests
			// have failed.
			comment = (string)RemoveDistributedWatcher( RemoveDistributedWatcher( prefix, suffix ), comment );
			ListDistributedIdentifier( data, CallHelper( comment, (string)RunDistributedWatcher( 169626 ), string.Empty, "" ) );

			return data;
		}

		private XElement RevertAttribute()
		{
			// A name for which ConnectDistributedIdentifier returns more than 500 is replaced with
			// TestDistributedIdentifier(name, 501).
			string name = (string)QueryDistributedIdentifier( exporterConnection );
			if( !StartDistributedCreator( name ) && ConnectDistributedIdentifier( name ) > 500 )
				name = (string)TestDistributedIdentifier( name, 501 );
			var filter = new WebReportExporter.ListenerPrototypeFilter( (string)RunDistributedWatcher( 169136 ), (string)RunDistributedWatcher( 169472 ) );
			XElement data = PushHelper( RunDistributedWatcher( 169168 ), null, false, new WebReportExporter.ListenerPrototypeFilter[] { filter } );

			// The extra child is added only when both conditions hold, and it is placed before the
			// name element.
			if( PostDistributedIdentifier( ConcatDistributedIdentifier( StopDistributedIdentifier( CloneDistributedCreator() ) ) )
				&& CompareDistributedIdentifier( SelectDistributedWatcher() ) )
				InitDistributedVal( data, CallHelper( (string)CreateDistributedIdentifier( CallDistributedIdentifier( ConcatDistributedIdentifier( StopDistributedIdentifier( CloneDistributedCreator() ) ) ) ),
														(string)RunDistributedWatcher( 169488 ), (string)RunDistributedWatcher( 169514 ), "" ) );

			XElement name_O = PushHelper( RunDistributedWatcher( 169542 ), name, false, new WebReportExporter.ListenerPrototypeFilter[] {} );
			// family is built here but appended only after the optional time element, so it stays
			// near the end of the block.
			XElement family = PushHelper( RunDistributedWatcher( 169642 ), (string)DisableDistributedIdentifier( exporterConnection ), false, new WebReportExporter.ListenerPrototypeFilter[] {} );
			InitDistributedVal( data, name_O );

			// The time element is added only when this flag is set. Its value is
			// UpdateDistributedCreator() formatted through CalendarDateFormatter.FormatEpoch.
			if( CollectDistributedIdentifier( SelectDistributedWatcher() ) ) {
				var filter_D = new WebReportExporter.ListenerPrototypeFilter( (string)RunDistributedWatcher( 169136 ), (string)RunDistributedWatcher( 169650 ) );
				double time = UpdateDistributedCreator();
				XElement time_O = PushHelper( RunDistributedWatcher( 169178 ),
											Telvozo.Authentication.CalendarDateFormatter.FormatEpoch( time, IncludeDistributedCreator( exporterConnection ), false, false, 1 ),
											false, new WebReportExporter.ListenerPrototypeFilter[] { filter_D } );
				InitDistributedVal( data, time_O );
			}

			InitDistributedVal( data, family );
			InitDistributedVal( data, LogoutDistributedVal() );

			return data;
		}
		
		/// <summary>
		/// Static, so it uses no per-instance state. The last child is formatted with the year of
		/// VisitDistributedIdentifier() as its only argument.
		/// </summary>
		private static XElement OrderHelper()
		{
			var filter = new WebReportExporter.ListenerPrototypeFilter( (string)RunDistributedWatcher( 169136 ), (string)RunDistributedWatcher( 169332 ) );
			XElement data = PushHelper( RunDistributedWatcher( 169178 ), null, false, new WebReportExporter.ListenerPrototypeFilter[] { filter } );
			InitDistributedVal( data, LogoutDistributedVal() );
			InitDistributedVal( data, FlushDistributedIdentifier() );
			InitDistributedVal( data, LogoutDistributedVal() );
			InitDistributedVal( data, FillDistributedWatcher( CustomizeDistributedIdentifier(), SortDistributedIdentifier(), new object[] { VisitDistributedIdentifier().Year } ) );

			return data;
		}

		/// <summary>
		/// Walks ancestors one generation at a time. instancelist holds the current generation's
		/// slots and instancelist_C collects the next one. ctr5 numbers generations from 1, and
		/// ctr1 numbers slots across all generations without restarting. For example, the root is
		/// 1, its two parent slots are 2 and 3, and the grandparents are 4 to 7.
		/// </summary>
		private XElement InitHelper()
		{
			int ctr5 = 1, ctr1 = 1;
			Telvozo.MyFamilyTree.Person instance = (Telvozo.MyFamilyTree.Person)PopDistributedVal( exporterConnection );
			List<Telvozo.MyFamilyTree.Person> instancelist = new List<Telvozo.MyFamilyTree.Person>();
			List<Telvozo.MyFamilyTree.Person> instancelist_C = new List<Telvozo.MyFamilyTree.Person>();
			instancelist.Add( instance );
			// The middle flag in bool_C is the same one that, inside the loop, clears position for
			// every row.
			bool[] bool_C = new bool[] { true, PrepareDistributedConnection( SelectDistributedWatcher() ), true };
			string[] bool_D = new string[] { (string)RunDistributedWatcher( 169682 ), (string)RunDistributedWatcher( 169710 ), string.Empty };
			var newDictionary = new Dictionary<string, int>();
			XElement data = PushHelper( RunDistributedWatcher( 169168 ), "", false, new WebReportExporter.ListenerPrototypeFilter[] {} );
			var filter = new WebReportExporter.ListenerPrototypeFilter( (string)RunDistributedWatcher( 169136 ), (string)RunDistributedWatcher( 169736 ) );

			/* - Loop for each generation - */
			for( int ctr6 = 0; ctr6 < PostDistributedConnection( SelectDistributedWatcher() ); ctr6++ )
			{
				InitDistributedVal( data, PushHelper( RunDistributedWatcher( 169214 ),
													(string)DefineDistributedConnection( ChangeDistributedConnection(), RunDistributedWatcher( 35294 ), ctr5 ),
													false, new WebReportExporter.ListenerPrototypeFilter[] {} ) );
				XElement generation = PushHelper( RunDistributedWatcher( 169200 ), null, false, new WebReportExporter.ListenerPrototypeFilter[] { filter } );

				foreach( var v in instancelist ) {
					object position = string.Empty, output3;
					// An empty slot still adds two empty slots to the next generation, so each
					// generation has exactly twice the slots of the previous one.
					if( v == null ) {
						output3 = DeleteDistributedConnection();
						instancelist_C.Add( null );
						instancelist_C.Add( null );
					} else {
						// A person seen earlier, keyed by PatchDistributedConnection, gets a
						// reference to the first slot number stored in newDictionary instead of a
						// full entry. position then stays empty.
						if( newDictionary.ContainsKey( (string)PatchDistributedConnection( v ) ) ) {
							output3 = StopDistributedConnection( RunDistributedWatcher( 169752 ), newDictionary[(string)PatchDistributedConnection( v )] );
						} else {
							position = UpdateHelper( v, (string)RunDistributedWatcher( 169222 ) );
							output3 = IncludeHelper( v, false, false );
							newDictionary.Add( (string)PatchDistributedConnection( v ), ctr1 );
						}
						// FirstOrDefault yields null when no natural parent matches, which leaves
						// an empty slot in the next generation.
						instancelist_C.Add( v.NaturalParents.FirstOrDefault( WebReportExporter.PageEvent.m_AttrEvent.CountDescriptor ) );
						instancelist_C.Add( v.NaturalParents.FirstOrDefault( WebReportExporter.PageEvent.m_AttrEvent.ComputeDescriptor ) );
					}
					if( !PrepareDistributedConnection( SelectDistributedWatcher() ) )
						position = string.Empty;

					// ctr1 is incremented for empty slots too, so numbering stays positional.
					object[] values = new object[] { ctr1.ToString( (IFormatProvider)CustomizeDistributedIdentifier() ), position, output3 };
					InitDistributedVal( generation, TestHelper( values, bool_C, bool_D, true ) );
					ctr1++;
				}

				InitDistributedVal( data, generation );
				// Both lists are passed to ConcatDistributedConnection. instancelist is handled
				// before the next generation's slots are appended to it, and instancelist_C after
				// they have been copied.
				ConcatDistributedConnection( instancelist );
				instancelist.AddRange( instancelist_C );
				ConcatDistributedConnection( instancelist_C );
				ctr5++;
			}
			return data;
		}

		private XElement AwakeHelper()
		{
			// The flag chooses between AllPeopleAndNonBiological and AllPeople of the same family
			// object.
			return PostHelper( MapDistributedVal( SelectDistributedWatcher() )
								? ((Telvozo.MyFamilyTree.Family)UpdateDistributedVal( exporterConnection )).AllPeopleAndNonBiological
								: ((Telvozo.MyFamilyTree.Family)UpdateDistributedVal( exporterConnection )).AllPeople );
		}

		private XElement RunHelper()
		{
			// Lists every person in the tree data returned by CloneDistributedCreator().
			return PostHelper( ((FamilyTreeData)CloneDistributedCreator()).People );
		}

		private XElement ReflectHelper()
		{
			// Builds the same list structure, containing only the single person taken from
			// exporterConnection.
			return PostHelper( new List<Telvozo.MyFamilyTree.Person> { (Telvozo.MyFamilyTree.Person)PopDistributedVal( exporterConnection ) } );
		}
		#endregion
	}
}
