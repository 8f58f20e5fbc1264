using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using static Data2.FamilyTreeRoot;
using Localization3;
using MFT = Telvozo.MyFamilyTree;

namespace App.FamilyImport
{
	/// <summary>
	/// Converts imported family tree records into MyFamilyTree objects.
	/// </summary>
	internal partial class FactMapper
	{
		/// <summary>
		/// This method converts name data, and records a name fact for the person if one is given.
		/// </summary>
		private static void ImportNameFacts(object a, object b, MFT.Person c = null)
		{
			Name n = (Name)a;

			string nt = string.Empty;
			// Each name part is dispatched on its participant count; a later record with the same
			// count overwrites the earlier value, so the last one read wins.
			foreach (IdentifierRecord s in PersonEventRecords.Where(d => d.B == n.XRef).ToList())
			{
				if (ValueRecords.TryGetValue(GetOrderRecordUnitA(s), out TagValue t)
					&& ParticipantRecords.TryGetValue(GetOrderRecordUnitB(s), out TypedValue f))
				{
					switch (GetCountRecordUnit(f))
					{
						case 1:
							// The name fact text is only kept when a person is given; calls for
							// association names pass null and collect no fact.
							if (null != c)
								nt = (string)GetValueRecordValue(t);
							break;
						case 2:
							SetNamePrefix(b, GetValueRecordValue(t));
							break;
						case 3:
							((MFT.Name)b).Names = (string)GetValueRecordValue(t);
							break;
						case 4:
							// Unlike the other parts, the surname prefix takes the raw tag value
							// rather than the converted record value.
							SetNameSurnamePrefix(b, t.Value);
							break;
						case 5:
							SetNameSurname(b, GetValueRecordValue(t));
							break;
						case 6:
							SetNameSuffix(b, GetValueRecordValue(t));
							break;
						case 7:
							SetNameNickname(b, GetValueRecordValue(t));
							break;
					}
				}
			}

			// The unit flag is set even when no part record matched, so an empty name still counts
			// as converted.
			SetNameUnitFlag(b, true);
			ForwardTwoValues(GetNameNote(n), b);

			// nt should have the final value of the name by now.
			if (!IsBlankText(nt) && null != c)
			{
				var nf = new MFT.Fact();
				SetFactTag(nf, StringTable.cwao(39646));
				SetFactDetails(nf, nt);
				nf.FactDate = ConvertDate(GetNameDate(n));

				((Collection<MFT.Fact>)GetPersonFacts(c)).Add(nf);
			}

			ForwardNameValues(GetNameUnitA(n), b, GetNameCitations(b));
			SetObjectLastSaved(b, n.LastEdited);
		}

		/// <summary>
		/// This method converts notes to a collection of MyFamilyTree notes.
		/// </summary>
		private static void ImportNotes(object a, List<MFT.Note> b)
		{
			if (!string.IsNullOrWhiteSpace((string)a))
			{
				foreach (string nt in SplitFields(a, 0, StringTable.cwao(135448)))
				{
					if (!string.IsNullOrWhiteSpace(nt))
						b.Add(new MFT.Note { Text = nt });
				}
			}
		}

		/// <summary>
		/// This method converts notes to MyFamilyTree notes and adds them to the note collection of the target.
		/// </summary>
		private static void ImportNoteCollection(object a, object b)
		{
			if (!IsBlankText(a))
			{
				var ln = new List<MFT.Note>();
				ImportNotes(a, ln);

				((MFT.NoteCollection)GetNoteCollectionNotes(b)).AddRange(ln);
			}
		}

		/// <summary>
		/// This method converts notes to MyFamilyTree flat notes.
		/// </summary>
		private static void ImportFlatNotes(object a, List<MFT.FlatNote> b)
		{
			if (!string.IsNullOrWhiteSpace((string)a))
			{
				foreach (string nt in SplitFields(a, 0, StringTable.cwao(135448)))
				{
					if (!string.IsNullOrWhiteSpace(nt))
						b.Add(new MFT.FlatNote { Text = nt });
				}
			}
		}

		/// <summary>
		/// This method converts the life events to MyFamilyTree, and stores them in an MFT facts collection.
		/// </summary>
		private static void CollectEventFacts(int a, List<MFT.Fact> b)
		{
			foreach (var s in EventRecords.Where(d => d.Key == a))
			{
				var f = ConvertEvent(s.Value, StringTable.cwao(75790));
				if (null != f)
					b.Add(f);
			}
		}

		/// <summary>
		/// This method converts the participants of an event to associations of the fact.
		/// </summary>
		private static void ImportAssociations(object a, object b, object c)
		{
			foreach (var s in AssociationRecords.Where(d => d.P == ((Event)a).XRef).ToList())
			{
				MFT.Association e = new MFT.Association();
				bool found = false;
				var etype = StringTable.cwao(153236);

				if (!string.IsNullOrWhiteSpace((string)GetAssociationUnitA(s)))
				{
					// This collection keeps track of aliases for association roles
					var fm = new Dictionary<string, string>();

					// Witness sentence entries are parsed into a role-to-label map; a repeated
					// role keeps the last label seen. A null sentence is matched as empty text and
					// yields no entries.
					foreach (Match z in (IEnumerable)MatchRegexPattern(ayam, s.WitnessSentence ?? string.Empty))
					{
						var atype = (string)GetCaptureValue(z.Groups[(string)LookupCodeName(153394)]);
						var avalue = (string)GetCaptureValue(GetGroupByName(z.Groups, LookupCodeName(135058)));
						fm[atype] = avalue;
					}

					if (!IsBlankText(GetAssociationRole(s)) && fm.TryGetValue((string)GetAssociationRole(s), out string y))
					{
						etype = y;
						found = true;
					}
				}

				// The event-type role table is consulted only when the sentence gave no label for
				// the role.
				if (!found && !IsBlankText(GetAssociationRole(s))
					&& RoleLabels.TryGetValue(GetEventTypeKind(c), out var rm)
					&& rm.TryGetValue(s.Role, out string s_))
				{
					etype = s_;
				}

				// An empty, null or default label becomes a plain witness; any other label is
				// stored as a custom role.
				if (AreStringsEqual(etype, "") || etype == null || etype == (string)LookupCodeName(153236))
				{
					e.Role = MFT.Role.Witness;
				}
				else
				{
					SetAssociationRole(e, MFT.Role.Custom);
					SetAssociationCustomRole(e, etype);
				}

				// The association links to a known person when one exists, directly or through the
				// person of its name record. Otherwise only a full name built from a non-primary
				// temporary name is stored.
				if (EventTypeNames.TryGetValue(GetAssociationPersonId(s), out string pid))
				{
					SetAssociationPersonId(e, pid);
				}
				else if (NameEntries.TryGetValue(s.NameRecord, out Name xK))
				{
					if (EventTypeNames.TryGetValue(GetNamePersonId(xK), out string nid))
					{
						SetAssociationPersonId(e, nid);
					}
					else
					{
						MFT.Name v = new MFT.Name();
						SetNameIsPrimary(v, false);
						// Passing null keeps this temporary name from adding a name fact to any
						// person.
						ImportNameFacts(xK, v, null);
						SetAssociationPersonName(e, GetNameFullName(v));
					}
				}

				ForwardTwoValues(s.Note, e);

				((MFT.Fact)b).Associations.Add(e);
			}
		}

		/// <summary>
		/// This method converts citations.
		/// </summary>
		private static void ImportCitations(int a, object b, object c)
		{
			// The list is materialised before the loop so the records are read only once.
			var ct = CitationRecords.Where(d => d.A == a).ToList();

			foreach (var s in ct)
			{
				var cf = (MFT.Citation)ResolveAssociationValue(s);
				AddCitationToCollection(c, cf);
			}
		}

		/// <summary>
		/// This method converts multimedia references.
		/// </summary>
		private static void ImportMultimedia(int a, object b, object c)
		{
			var mt = MultimediaRecords.Values.Where(d => d.A == a).ToList();
			foreach (var s in mt)
			{
				if (MediaTypeNames.TryGetValue(GetMultimediaUnitI(s), out string id))
				{
					((MFT.IMultimedia)c).Multimedia.Add(id);

					// First throws when no packaged file carries this id, so each mapped media id
					// must already exist in the data collection.
					MFT.PackagedFile pf = ((MFT.DataCollection)dataCollection).PackagedFileCollection.First(e => e.Id == id);

					// A primary image is set only on persons and only for photos; a later primary
					// photo replaces an earlier one.
					if (IsMultimediaPrimary(s) && c is MFT.Person cx && pf is MFT.Photo)
						SetPersonPrimaryImageId(cx, id);
				}
			}
		}

		/// <summary>
		/// This method converts source repository citations to MyFamilyTree source repository citations.
		/// </summary>
		private static void ImportRepositoryCitations(int a, object b)
		{
			var rct = ayac.Where(d => d.B == a).ToList();
			foreach (var s in rct)
			{
				// Links whose repository has no mapped name are skipped without a citation.
				if (RepositoryNames.TryGetValue(GetRepositoryLinkId(s), out string x))
				{
					var src = new MFT.SourceRepositoryCitation();
					SetSourceRepositoryCitationRepository(src, x);
					src.CallNumber = s.CallNumber;
					((MFT.Source)b).Repositories.Add(src);
				}
			}
		}
	}
}
