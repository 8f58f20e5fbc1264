/*
 * Converts raw values from Paf5Reader's record tables into model objects: LDS status enums, temple
 * codes, addresses, dates, citations, notes and multimedia links. Record tables are indexed
 * one-based, so lookups subtract one and treat values below one as no record. Citations, notes and
 * multimedia are stored as chains, walked by reading each record's next index until it drops below
 * one. StartItem builds each citation through ConcatItem, QueryItem and ValidateItem, and
 * ConcatItem builds every note's text in the shared _RegService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Properties
{
	internal partial class Paf5Reader
	{
		/// <summary>
		/// Picks a status string for next_v from a fixed set of codes, then parses it as the enum
		/// type of reg's runtime value. Codes not in the switch, such as 6 or 12, leave status
		/// empty. A reg that is none of the four LDS status types yields
		/// LDSBaptismDateStatus.Blank.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Enum ResetItem(int next_v, object reg)
		{
			string status = string.Empty;
			switch (next_v)
			{
				case 1:
					status = (string)InterruptSupportedComposer(73154);
					break;
				case 2:
					status = (string)InterruptSupportedComposer(71488);
					break;
				case 3:
					status = (string)InterruptSupportedComposer(29332);
					break;
				case 4:
					status = (string)InterruptSupportedComposer(71388);
					break;
				case 5:
					status = (string)InterruptSupportedComposer(71344);
					break;
				case 9:
					status = (string)InterruptSupportedComposer(73164);
					break;
				case 10:
					status = (string)InterruptSupportedComposer(73174);
					break;
				case 11:
					status = (string)InterruptSupportedComposer(71450);
					break;
				case 13:
					status = (string)InterruptSupportedComposer(73192);
					break;
				case 14:
					status = (string)InterruptSupportedComposer(71466);
					break;
				case 15:
					status = (string)InterruptSupportedComposer(71510);
					break;
				case 16:
					status = (string)InterruptSupportedComposer(71366);
					break;
			}

			// reg only selects the target enum type; its value is never read.
			if (reg is LDSBaptismDateStatus)
				return LoginItem<LDSBaptismDateStatus>(status, LDSBaptismDateStatus.Blank);
			if (reg is LDSEndowmentDateStatus)
				return LoginItem<LDSEndowmentDateStatus>(status, LDSEndowmentDateStatus.Blank);
			if (reg is LDSChildSealingDateStatus)
				return LoginItem<LDSChildSealingDateStatus>(status, LDSChildSealingDateStatus.Blank);
			if (reg is LDSSpouseSealingDateStatus)
				return LoginItem<LDSSpouseSealingDateStatus>(status, LDSSpouseSealingDateStatus.Blank);
			return LDSBaptismDateStatus.Blank;
		}

		/// <summary>
		/// Parses def case-insensitively as enum T and returns cont when the parse fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static T LoginItem<T>(object def, T cont) where T : struct
		{
			T alpha;
			if (Enum.TryParse<T>((string)def, true, out alpha))
				return alpha;
			else
				return cont;
		}

		/// <summary>
		/// Resolves a temple code in stages. It tries an exact alias match on the processed text
		/// first. If that fails, text whose ExcludeSupportedTest value is 5 or less becomes BLANK.
		/// Otherwise the first temple name accepted by lookup.MoveVal decides the code.
		/// FirstOrDefault yields null when no name matches, and the ForgotSupportedModel check
		/// guards the dictionary index that follows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static LDSTempleCode PatchItem(object reference)
		{
			// The text is stored in lookup so that its MoveVal predicate can test each name key
			// against it.
			Paf5Reader.ProcFactory lookup = new Paf5Reader.ProcFactory();
			lookup.fieldAlgo = (string)PopSupportedTest(DestroySupportedTest(reference));
			if (Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases().ContainsKey(lookup.fieldAlgo))
				return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases()[lookup.fieldAlgo];
			if (ExcludeSupportedTest(lookup.fieldAlgo) <= 5)
				return LDSTempleCode.BLANK;
			string key = Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName().Keys.FirstOrDefault(lookup.MoveVal);
			if (ForgotSupportedModel(key))
				return LDSTempleCode.BLANK;
			return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName()[key];
		}

		/// <summary>
		/// Builds an Address from the one-based m_EventService record; an index below 1 returns an
		/// empty Address. Ten record fields are copied across first. The field read by
		/// FlushSupportedTest is then split with the m_SingletonService separators, but only when
		/// it passes SortSupportedTest for either of two strings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Address VisitItem(int spec_Low)
		{
			Address address = new Address();
			if (spec_Low < 1)
				return address;

			Paf5Reader.FactorySchemaDeSerializer record = m_EventService[spec_Low - 1];
			ViewSupportedTest(address, CustomizeSupportedTest(record));
			VisitSupportedModel(address, InitSupportedTest(record));
			SearchSupportedModel(address, FindSupportedTest(record));
			RunSupportedModel(address, UpdateSupportedTest(record));
			ReflectSupportedTest(address, ValidateSupportedTest(record));
			PrintSupportedModel(address, ResetSupportedTest(record));
			QuerySupportedTest(address, IncludeSupportedTest(record));
			StartSupportedModel(address, ConnectSupportedTest(record));
			LogoutSupportedModel(address, TestSupportedTest(record));
			CollectSupportedTest(address, DisableSupportedTest(record));

			// When the field passes neither test, the address is returned exactly as copied.
			if (!SortSupportedTest(FlushSupportedTest(address), InterruptSupportedComposer(29346))
				&& !SortSupportedTest(FlushSupportedTest(address), InterruptSupportedComposer(58618)))
				return address;

			string[] parts = (string[])VisitSupportedTest(FlushSupportedTest(address), m_SingletonService, StringSplitOptions.RemoveEmptyEntries);
			// The first two parts are written only when ForgotSupportedModel holds for
			// GetSupportedTest's field. A missing part becomes an empty string, so a one-part
			// split still sets both fields.
			if (ForgotSupportedModel(GetSupportedTest(address)))
			{
				SearchSupportedModel(address, parts.Length != 0 ? parts[0] : string.Empty);
				ComputeSupportedModel(address, parts.Length > 1 ? parts[1] : string.Empty);
			}
			if (parts.Length <= 2)
				return address;

			// Parts from index 2 onward are appended to the third line, so nothing is appended
			// when there are two parts or fewer.
			for (int index = 2; index < parts.Length; index++)
			{
				// Example: with 4 parts the loop runs for index 2 and 3. Each pass joins the
				// current GetSupportedTest value, the separator string and the part, then writes
				// the result back, so both parts accumulate in order.
				ComputeSupportedModel(address, SearchSupportedTest(GetSupportedTest(address), InterruptSupportedComposer(35294), parts[index]));
			}
			return address;
		}

		/// <summary>
		/// Dispatches on the kind read by UpdateSupportedModel(config). Kind 34 gives text only, 83
		/// merges two dates into text, 84 gives a span and 1 gives fixed text. Kind 18 gives one
		/// date with a qualifier. Any other kind returns a new, unset CustomDate.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static CustomDate ValidateItem(object config)
		{
			CustomDate result = new CustomDate();
			int kind = UpdateSupportedModel(config);

			if (kind > 18)
			{
				if (kind == 34)
				{
					// Branches 34, 83 and 84 call MoveSupportedModel(config, 0) before reading the
					// date values; branch 18 calls it after.
					MoveSupportedModel(config, 0);
					ComputeSupportedTest(result, DateDescriptor.TextOnly);
					PushSupportedTest(result, RunSupportedTest(config));
					return result;
				}
				if (kind == 83)
				{
					MoveSupportedModel(config, 0);
					CustomDate first = (CustomDate)SelectSupportedTest(FillSupportedTest(config), PrintSupportedTest(config));
					CustomDate second = (CustomDate)SelectSupportedTest(LogoutSupportedTest(config), SetSupportedTest(config));
					// A suffix string is attached to a year only when StartSupportedTest returns 0
					// for that date.
					string firstSuffix = StartSupportedTest(first) == 0 ? (string)InterruptSupportedComposer(73260) : string.Empty;
					string secondSuffix = StartSupportedTest(second) == 0 ? (string)InterruptSupportedComposer(73260) : string.Empty;

					// Example: if both start years are 1900, one year is formatted with
					// firstSuffix. If the years differ, both years and both suffixes go through a
					// four-value format.
					string yearText = first.StartYear == second.StartYear
						? (string)NewSupportedTest(InterruptSupportedComposer(27000), first.StartYear, firstSuffix)
						: (string)ResolveSupportedTest(InterruptSupportedComposer(73274), new object[] { first.StartYear, firstSuffix, second.StartYear, secondSuffix });
					string dayText = first.StartDay == second.StartDay
						? (string)ReadSupportedTest(InterruptSupportedComposer(25482), first.StartDay)
						: (string)NewSupportedTest(InterruptSupportedComposer(71658), first.StartDay, second.StartDay);
					// _RuleService is an object array indexed by MapSupportedTest. Equal indexes
					// give one entry; different indexes go through the same two-value format used
					// for days.
					string statusText = MapSupportedTest(first) == MapSupportedTest(second)
						? (string)((object[])_RuleService)[MapSupportedTest(first)]
						: (string)NewSupportedTest(InterruptSupportedComposer(71658), ((object[])_RuleService)[MapSupportedTest(first)], ((object[])_RuleService)[MapSupportedTest(second)]);

					// The pieces are joined in the order day, status, year, keeping only those
					// accepted by RunVal.
					PushSupportedTest(first, string.Join((string)InterruptSupportedComposer(35294), new[] { dayText, statusText, yearText }.Where(Paf5Reader.WriterSystemListener._ProductFactory.RunVal)));
					// The day and year are cleared and 0 and 1 are passed to the setters, so the
					// merged date carries only its text and the TextOnly descriptor.
					first.StartDay = null;
					ManageSupportedTest(first, 0);
					first.StartYear = null;
					RemoveSupportedTest(first, 1);
					ComputeSupportedTest(first, DateDescriptor.TextOnly);
					return first;
				}
				if (kind == 84)
				{
					MoveSupportedModel(config, 0);
					CustomDate span = (CustomDate)SelectSupportedTest(FillSupportedTest(config), PrintSupportedTest(config));
					ComputeSupportedTest(span, DateDescriptor.Span);
					// When the second value is 0, no end date is built and the span keeps only its
					// start.
					if (LogoutSupportedTest(config) == 0d)
						return span;
					// The end date is converted on its own, and its start components are copied
					// into the span's end fields.
					CustomDate end = (CustomDate)SelectSupportedTest(LogoutSupportedTest(config), SetSupportedTest(config));
					span.EndDay = end.StartDay;
					LoginSupportedTest(span, MapSupportedTest(end));
					span.EndYear = end.StartYear;
					WriteSupportedTest(span, StartSupportedTest(end));
					return span;
				}
				return result;
			}

			if (kind == 1)
			{
				// Codes other than 6, 7, 8 and 12 leave result unset.
				switch (SetupSupportedTest(config))
				{
					case 6:
						ComputeSupportedTest(result, DateDescriptor.TextOnly);
						PushSupportedTest(result, InterruptSupportedComposer(73210));
						break;
					case 7:
						ComputeSupportedTest(result, DateDescriptor.TextOnly);
						PushSupportedTest(result, InterruptSupportedComposer(71272));
						break;
					case 8:
						ComputeSupportedTest(result, DateDescriptor.TextOnly);
						PushSupportedTest(result, InterruptSupportedComposer(73222));
						break;
					case 12:
						ComputeSupportedTest(result, DateDescriptor.TextOnly);
						PushSupportedTest(result, InterruptSupportedComposer(73234));
						break;
				}
				return result;
			}

			if (kind == 18)
			{
				CustomDate single = (CustomDate)SelectSupportedTest(FillSupportedTest(config), PrintSupportedTest(config));
				// Codes outside 0 to 5 keep the descriptor produced by SelectSupportedTest.
				switch (SetupSupportedTest(config))
				{
					case 0:
						ComputeSupportedTest(single, DateDescriptor.Exact);
						break;
					case 1:
						ComputeSupportedTest(single, DateDescriptor.About);
						break;
					case 2:
						ComputeSupportedTest(single, DateDescriptor.After);
						break;
					case 3:
						ComputeSupportedTest(single, DateDescriptor.Before);
						break;
					case 4:
						ComputeSupportedTest(single, DateDescriptor.Estimated);
						break;
					case 5:
						ComputeSupportedTest(single, DateDescriptor.Calculated);
						break;
				}
				MoveSupportedModel(config, 0);
				return single;
			}

			return result;
		}

		/// <summary>
		/// Converts param to a Gregorian CustomDate after subtracting one of two offsets, chosen by
		/// result_start. Cases 1 and 3 clear the day, case 4 clears the year and case 5 clears
		/// both. Any code not listed, for example 2, returns the full date.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static CustomDate ChangeItem(double param, int result_start)
		{
			CustomDate date;
			switch (result_start)
			{
				case 1:
					date = (CustomDate)CheckSupportedTest(CalendarDescriptor.GregorianCalendar, param - 1721425);
					date.StartDay = null;
					return date;
				case 3:
					date = (CustomDate)CheckSupportedTest(CalendarDescriptor.GregorianCalendar, param - 1721425);
					date.StartDay = null;
					ManageSupportedTest(date, 0);
					return date;
				case 4:
					date = (CustomDate)CheckSupportedTest(CalendarDescriptor.GregorianCalendar, param - 673);
					date.StartYear = null;
					RemoveSupportedTest(date, 1);
					return date;
				case 5:
					date = (CustomDate)CheckSupportedTest(CalendarDescriptor.GregorianCalendar, param - 673);
					date.StartDay = null;
					date.StartYear = null;
					RemoveSupportedTest(date, 1);
					return date;
				default:
					return (CustomDate)CheckSupportedTest(CalendarDescriptor.GregorianCalendar, param - 1721425);
			}
		}

		/// <summary>
		/// Follows the citation chain from positionv, where each record's PostManager gives the
		/// next one-based index. A start below 1 returns an empty list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static IEnumerable<Citation> StartItem(int positionv)
		{
			var citations = new List<Citation>();
			while (positionv >= 1)
			{
				Paf5Reader.RegistryProcessException record = m_DefinitionService[positionv - 1];
				Citation citation = new Citation();
				citation.Text = ConcatItem(record.RateProduct()).Text;
				citation.Page = record.CloneProduct();
				// A source key missing from poolService leaves the citation's Source unset.
				if (poolService.ContainsKey(record.Source))
				{
					citation.Source = poolService[record.Source];
				}
				QueryItem(record.Multimedia, citation);
				citation.Notes.Add(ConcatItem(record.OrderManager()));
				citation.Date = ValidateItem(record.Date);
				citations.Add(citation);
				positionv = record.PostManager();
			}
			return citations;
		}

		/// <summary>
		/// Walks the clientService chain from ID_asset through RateSupportedTest; IDs absent from
		/// _ListenerService are skipped. A found item is added to pol's Multimedia. The tag from
		/// MapSupportedModel(pol) then goes on the first packaged file accepted by PrepareVal.
		/// First throws InvalidOperationException when no file matches. pol must be an
		/// ObjectWithMultimediaItemBase.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void QueryItem(int ID_asset, object pol)
		{
			while (ID_asset >= 1)
			{
				var item = clientService[ID_asset - 1];
				if (_ListenerService.ContainsKey(ID_asset))
				{
					var match = new Paf5Reader.SystemAlgo();
					match._InitializerAlgo = _ListenerService[ID_asset];
					((ObjectWithMultimediaItemBase)pol).Multimedia.Add(match._InitializerAlgo);
					((PackagedFileProperties)EnableSupportedTest(((DataCollection)m_RulesService).PackagedFileCollection.First(match.PrepareVal))).Tags.Add((string)MapSupportedModel(pol));
				}
				ID_asset = RateSupportedTest(item);
			}
		}

		/// <summary>
		/// Concatenates the text of a chain of recordService records into a single Note. All notes
		/// share the _RegService builder, so OrderSupportedIterator is called on it before
		/// appending. The next index is read before each append. A start below 1 appends nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Note ConcatItem(int setup_start)
		{
			OrderSupportedIterator(_RegService);
			while (setup_start >= 1)
			{
				Paf5Reader.PrototypeFactory record = recordService[setup_start - 1];
				setup_start = InstantiateSupportedTest(record);
				CalculateSupportedTest(_RegService, ForgotSupportedTest(record));
			}
			Note note = new Note();
			InvokeSupportedTest(note, _RegService.ToString());
			return note;
		}

		/// <summary>
		/// Returns true when ForgotSupportedModel(cust) is false or FillSupportedTest(info) is
		/// positive, and false otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static bool InvokeItem(object info, object cust, int statelow)
		{
			if (!ForgotSupportedModel(cust))
			{
				return true;
			}
			if (FillSupportedTest(info) > 0d)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Paf5Reader()
		{
			CountSupportedTest();
			RegisterSupportedTest(this);
		}

		internal static void RegisterSupportedTest(object instance)
		{
		}
	}
}
