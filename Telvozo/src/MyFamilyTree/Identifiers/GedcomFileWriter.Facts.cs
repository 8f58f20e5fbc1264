/*
 * Writes one fact of a person as a nested group of lines, through the writer's own output helpers.
 * InsertRules first puts the fact, the writer and the person into one ServiceServiceConfig object,
 * so the later checks and the age predicates read the same state. It then runs three passes over
 * the fact's key string: one that may stop the fact, one that may write a short one-line form, and
 * one that picks the value for the main line. Then it writes the main line, its child lines, the
 * ages, the witnesses, the citations and the notes, in that order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Identifiers
{
	internal partial class GedcomFileWriter : IDisposable
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InsertRules(Fact config, int attr_start, Person third, bool ispol2 = false)
		{
			GedcomFileWriter.ServiceServiceConfig onClick;
			string text;
			string a;
			bool flag4;
			string a2;
			int? admin_sess;
			int num2;
			FactType factType;
			AgeAtEvent ageAtEvent;
			AgeAtEvent ageAtEvent2;
			IEnumerator<FactWitness> enumerator;

			// This one object is handed to ViewDistributedDescriptor and gives the instance
			// methods WriteConsumer and EnableConsumer. It must be filled in before any check
			// below runs.
			onClick = new GedcomFileWriter.ServiceServiceConfig();
			onClick.productPolicy = config;
			onClick.managerPolicy = this;
			onClick.person = third;
			onClick.m_WatcherPolicy = ispol2;
			// Nothing is written when the fact-level check is false and the person-level check is
			// true. The rest of the method is reached only in the other three cases.
			if (!ExcludeDistributedDescriptor(onClick.productPolicy) && CustomizeDistributedDescriptor(onClick.person))
			{
				return;
			}
			text = string.Empty;
			a = string.Empty;
			// flag4 is worked out once and reused by each early-exit check and by the one-line
			// form below.
			flag4 = !ViewDistributedDescriptor(onClick);

			// The key is read again before each pass and compared through
			// InstantiateDistributedRecord, so each pass is a plain chain of string matches. A
			// null key skips both of the first two passes.
			a2 = (string)CompareDistributedDescriptor(onClick.productPolicy);
			if (a2 != null)
			{
				// Keys in this first set drop the whole fact when flag4 holds. Keys in the second
				// set drop it only when m_ParserThread is also false.
				if (InstantiateDistributedRecord(a2, CallDistributedRecord(58924))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(52962))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53108))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58756))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(73118))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58982))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(52950))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58972))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58878))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58888))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(29286))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58900))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58960)))
				{
					if (flag4)
					{
						return;
					}
				}
				else if (InstantiateDistributedRecord(a2, CallDistributedRecord(53488))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53560))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53500))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58768))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53524))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53536))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53548))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58636))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(29310))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(29320))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(29298))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58720))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(90020))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58624))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58732))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53512))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58696))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58660))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58708)))
				{
					// With m_ParserThread set, these keys go on to the next pass, which can write
					// them in one-line form.
					if (!this.m_ParserThread && flag4)
					{
						return;
					}
				}
			}

			a2 = (string)CompareDistributedDescriptor(onClick.productPolicy);
			if (a2 != null)
			{
				// The report flag picks the short form. Three keys always get it, a longer set
				// gets it only when m_ParserThread is set, and one more key only ends the method
				// when flag4 holds.
				bool report = false;
				if (InstantiateDistributedRecord(a2, CallDistributedRecord(53478))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(45648))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(52838)))
				{
					report = true;
				}
				else if (InstantiateDistributedRecord(a2, CallDistributedRecord(53488))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53560))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53500))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58768))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53524))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53536))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53548))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58636))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(29310))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(29320))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(29298))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58648))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58684))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58804))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58792))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58780))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58816))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(56044))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58744))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58720))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(90020))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58624))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58732))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(53512))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58696))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58660))
					|| InstantiateDistributedRecord(a2, CallDistributedRecord(58708)))
				{
					// The second set in this pass has more keys than the matching set in the first
					// pass. The extra keys can reach the short form, but they are never dropped by
					// the first pass.
					report = this.m_ParserThread;
				}
				else if (InstantiateDistributedRecord(a2, CallDistributedRecord(45636)))
				{
					if (flag4)
					{
						return;
					}
				}
				// The short form is a single line at attr_start that holds the key and a fixed
				// string. It returns at once, so no date, place, age, witness or note is written
				// for the fact.
				if (report && flag4)
				{
					VisitRules(attr_start, (string)CompareDistributedDescriptor(onClick.productPolicy), (string)CallDistributedRecord(51194), 255, false);
					return;
				}
			}

			// This pass only chooses the value for the main line. When no key here matches, text
			// stays empty, and the main line is then written with just the key.
			a2 = (string)CompareDistributedDescriptor(onClick.productPolicy);
			if (InstantiateDistributedRecord(a2, CallDistributedRecord(58924))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(52962))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(53108))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(73118))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(58982))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(52950))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(58972))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(58936))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(58948))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(58900))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(58960)))
			{
				text = (string)FindDistributedDescriptor(onClick.productPolicy);
			}
			else if (InstantiateDistributedRecord(a2, CallDistributedRecord(58878))
				|| InstantiateDistributedRecord(a2, CallDistributedRecord(58888)))
			{
				// NumberDetails is nullable. For example, a value of 3 is formatted with the given
				// format string and a culture created with useUserOverride false, so local user
				// settings cannot change the digits. A null value leaves text empty.
				admin_sess = onClick.productPolicy.NumberDetails;
				string number = null;
				if (admin_sess.HasValue)
				{
					num2 = admin_sess.GetValueOrDefault();
					number = num2.ToString((string)CallDistributedRecord(71532), new CultureInfo((string)CallDistributedRecord(148618), false));
				}
				text = number ?? string.Empty;
			}
			else if (InstantiateDistributedRecord(a2, CallDistributedRecord(29286)))
			{
				// For this key the fact type decides where the description goes. Type 3 puts it on
				// the main line. Type 1 puts it on the main line only when mapperThread is set,
				// and otherwise on the child line written with a. Any other type leaves both
				// strings empty.
				factType = UpdateDistributedDescriptor(onClick.productPolicy);
				num2 = (int)factType;
				if (num2 == 1)
				{
					if (this.mapperThread)
					{
						text = (string)FindDistributedDescriptor(onClick.productPolicy);
					}
					else
					{
						a = (string)FindDistributedDescriptor(onClick.productPolicy);
					}
				}
				else if (num2 == 3)
				{
					text = (string)FindDistributedDescriptor(onClick.productPolicy);
				}
			}

			// This key was already matched in the first set of the first pass. When it reaches
			// this point, its description goes to the child line and not to the main line.
			a2 = (string)CompareDistributedDescriptor(onClick.productPolicy);
			if (InstantiateDistributedRecord(a2, CallDistributedRecord(58756)))
			{
				a = (string)FindDistributedDescriptor(onClick.productPolicy);
			}
			// The main line must come before everything at attr_start + 1, since those lines are
			// written as its children.
			VisitRules(attr_start, (string)CompareDistributedDescriptor(onClick.productPolicy), text, 90, true);
			VisitRules(attr_start + 1, (string)CallDistributedRecord(157214), a, 255, false);
			VisitRules(attr_start + 1, (string)CallDistributedRecord(58006), (string)ValidateDistributedDescriptor(onClick.productPolicy), 90, false);
			// The date, place and address are written right after the first child lines, at the
			// same attr_start + 1.
			RemoveRules((CustomDate)ReflectDistributedDescriptor(onClick.productPolicy), attr_start + 1, true);
			ListRules((Place)ResetDistributedDescriptor(onClick.productPolicy), attr_start + 1);
			FindRules((Address)IncludeDistributedDescriptor(onClick.productPolicy), attr_start + 1, false);
			factType = UpdateDistributedDescriptor(onClick.productPolicy);
			// Family facts can carry more than one age. Each predicate on the shared object
			// selects at most one of them, and an age is written only when it exists and
			// QueryDistributedDescriptor gives a nonzero value. Each one gets its own child line
			// at attr_start + 1, with the age itself at attr_start + 2.
			if (factType == FactType.Family)
			{
				ageAtEvent = onClick.productPolicy.Ages.FirstOrDefault(new Func<AgeAtEvent, bool>(onClick.WriteConsumer));
				if (ageAtEvent != null && (int)QueryDistributedDescriptor(ageAtEvent) != 0)
				{
					ResetRules(attr_start + 1, (string)CallDistributedRecord(53702));
					TestRules(ageAtEvent, attr_start + 2);
				}
				ageAtEvent2 = onClick.productPolicy.Ages.FirstOrDefault(new Func<AgeAtEvent, bool>(onClick.EnableConsumer));
				if (ageAtEvent2 != null && (int)QueryDistributedDescriptor(ageAtEvent2) != 0)
				{
					ResetRules(attr_start + 1, (string)CallDistributedRecord(53714));
					TestRules(ageAtEvent2, attr_start + 2);
				}
			}
			else
			{
				// Any other fact type writes its single age directly at attr_start + 1, with no
				// wrapping line.
				TestRules((AgeAtEvent)ConnectDistributedDescriptor(onClick.productPolicy), attr_start + 1);
			}
			// These three optional text lines and the privacy value follow the ages and come
			// before the witnesses.
			VisitRules(attr_start + 1, (string)CallDistributedRecord(156160), (string)TestDistributedDescriptor(onClick.productPolicy), 120, false);
			VisitRules(attr_start + 1, (string)CallDistributedRecord(58960), (string)DisableDistributedDescriptor(onClick.productPolicy), 90, false);
			VisitRules(attr_start + 1, (string)CallDistributedRecord(157228), (string)CollectDistributedDescriptor(onClick.productPolicy), 90, false);
			DestroyRules((Privacy)FlushDistributedDescriptor(onClick.productPolicy), attr_start + 1);
			// The enumerator is moved and read through helper calls, and the finally block
			// releases it even if writing a witness throws.
			enumerator = onClick.productPolicy.Witnesses.GetEnumerator();
			try
			{
				while (RegisterDistributedFacade(enumerator))
				{
					FactWitness witness = enumerator.Current;
					// Each witness gives a line at attr_start + 1, whose value is looked up in
					// decoratorThread, and under it a child line at attr_start + 2 built from the
					// witness's other value.
					LoginRules(attr_start + 1, (string)CallDistributedRecord(157240), (string)CountDistributedFacade(this.decoratorThread, SortDistributedDescriptor(witness)));
					VisitRules(attr_start + 2, (string)CallDistributedRecord(157254), (string)AwakeDistributedRecord(VisitDistributedDescriptor(witness).ToString()), 255, false);
				}
			}
			finally
			{
				if (enumerator != null)
				{
					InstantiateDistributedFacade(enumerator);
				}
			}
			// Citations, then the data passed to CollectRules, then notes, close the fact. All of
			// them sit at attr_start + 1.
			CancelRules((CitationCollection)GetDistributedDescriptor(onClick.productPolicy), attr_start + 1);
			CollectRules(onClick.productPolicy, attr_start + 1);
			ViewRules((NoteCollection)SetupDistributedRecord(onClick.productPolicy), attr_start + 1);
		}
	}
}
