using System.Collections.Generic;
using System.Linq;
using Telvozo.Authentication;
using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using GedcomValueParser = global::MyFamilyTree.Messages.GedcomValueParser;
using CustomerCustomer = global::MyFamilyTree.Workers.CustomerCustomer;

namespace Telvozo.Dispatcher
{
	internal partial class Gedcom5Reader
	{
		#region Source

		private static void InitSetter(object init, object cust)
		{
			// The level is taken before the loop so later lines can be tested against it. The loop
			// stops without handling a line once CreateSetter returns true or m_ComposerThread is
			// set.
			int? level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
			CustomUniqueId cid = new CustomUniqueId();
			RemoveDistributedPool(cid, cust);
			string tag = (string)ManageDistributedParser(_WorkerThread);
			if (LoginDistributedParser(tag, VerifyDistributedParser(159702)))
			{
				VerifyDistributedPool(cid, VerifyDistributedParser(159916));
			}
			while (ReadDistributedParser() && !m_ComposerThread)
			{
				MapDistributedParser();
				if (CreateSetter(level))
				{
					break;
				}
				tag = (string)ManageDistributedParser(_WorkerThread);
				if (LoginDistributedParser(tag, VerifyDistributedParser(58006)))
				{
					VerifyDistributedPool(cid, ConcatDistributedExporter(_WorkerThread));
				}
				else
				{
					ViewSetter("", null);
				}
			}
			((ObjectBase)init).CustomIds.Add(cid);
		}

		private static void AwakeSetter(object value, object second)
		{
			int? level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
			Source source = new Source();
			while (ReadDistributedParser() && !m_ComposerThread)
			{
				MapDistributedParser();
				if (CreateSetter(level))
				{
					break;
				}
				int? current = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
				// Only lines at level 2 are handled. Deeper or unknown lines are skipped.
				if (current == 2)
				{
					string tag = (string)ManageDistributedParser(_WorkerThread);
					if (LoginDistributedParser(tag, VerifyDistributedParser(29286)))
					{
						PrintSetter(((Source)second).DataEvents);
					}
					else if (LoginDistributedParser(tag, VerifyDistributedParser(156160)))
					{
						LoginDistributedPool(second, ChangeDistributedExporter());
					}
					else if (LoginDistributedParser(tag, VerifyDistributedParser(55426)))
					{
						DisableDistributedExporter(value, source);
					}
					else
					{
						ViewSetter("", null);
					}
				}
				else
				{
					ViewSetter("", null);
				}
			}
			CollectionHelpers.AddItems<Note>(
				((NoteCollection)WriteDistributedPool(second)).Notes,
				((NoteCollection)IncludeDistributedPool(source)).Notes);
		}
		#endregion


		private static void RunSetter(object reference, object ord)
		{
			int? level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
			SourceRepositoryCitation citation = new SourceRepositoryCitation();
			// Repositories are cached in _ConfigThread by the key read here. The first time a key
			// is seen, a new Repository is created and its value is stored. Later citations with
			// the same key reuse the stored value, so they all point to that one repository.
			if (_ConfigThread.ContainsKey((string)AddDistributedExporter(_WorkerThread)))
			{
				CheckDistributedPool(
					citation,
					_ConfigThread[(string)AddDistributedExporter(_WorkerThread)]);
			}
			else
			{
				Repository repository = new Repository();
				_ConfigThread.Add((string)AddDistributedExporter(_WorkerThread),
					(string)SearchDistributedParser(repository));
				CheckDistributedPool(
					citation,
					SearchDistributedParser(repository));
			}
			while (ReadDistributedParser() && !m_ComposerThread)
			{
				MapDistributedParser();
				if (CreateSetter(level))
				{
					break;
				}
				int? current = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
				if (current == 2)
				{
					string tag = (string)ManageDistributedParser(_WorkerThread);
					if (LoginDistributedParser(tag, VerifyDistributedParser(55426)))
					{
						DisableDistributedExporter(reference, citation);
					}
					else if (LoginDistributedParser(tag, VerifyDistributedParser(156208)))
					{
						string number = (string)ChangeDistributedExporter();
						// Blank is the medium when no media type line follows, and it is also the
						// fallback passed to SortSetter.
						SourceMediaType medium = SourceMediaType.Blank;
						// This reads one line ahead to look for a media type under the call
						// number. If that line is not a media type, m_SpecificationThread is
						// cleared instead of handling the line here.
						MapDistributedParser();
						if (LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(156220)))
						{
							medium = SortSetter<SourceMediaType>(ChangeDistributedExporter(), SourceMediaType.Blank);
						}
						else
						{
							m_SpecificationThread = false;
						}
						CallNumber c = new CallNumber();
						InvokeDistributedExporter(c, number);
						RateDistributedPool(c, medium);
						citation.CallNumbers.Add(c);
					}
					else
					{
						ViewSetter("", null);
					}
				}
				else
				{
					ViewSetter("", null);
				}
			}
			((Source)ord).Repositories.Add(citation);
		}

		/// <summary>
		/// This consumes and discards every line that belongs to the current record.
		/// </summary>
		private static void ReflectSetter()
		{
			int? level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
			while (ReadDistributedParser() && !m_ComposerThread)
			{
				MapDistributedParser();
				if (CreateSetter(level))
				{
					break;
				}
			}
		}

		private static void PostSetter(
			object item, object col)
		{
			int? level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
			// The record's own value is stored before any sub-line is read.
			InstantiateDistributedPool(col, ChangeDistributedExporter());
			while (ReadDistributedParser() && !m_ComposerThread)
			{
				MapDistributedParser();
				if (CreateSetter(level))
				{
					break;
				}
				int? current = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
				// Lines at levels 2 to 4 are handled here, so nested parts are read in the same
				// loop.
				if (current == 2 || current == 3 || current == 4)
				{
					string tag = (string)ManageDistributedParser(_WorkerThread);
					if (LoginDistributedParser(tag, VerifyDistributedParser(58190)))
					{
						// This tag is passed over without calling ViewSetter.
						continue;
					}
					if (LoginDistributedParser(tag, VerifyDistributedParser(55426)))
					{
						DisableDistributedExporter(item, col);
					}
					else if (LoginDistributedParser(tag, VerifyDistributedParser(157306)))
					{
						ForgotDistributedPool(col, ConcatDistributedExporter(_WorkerThread));
					}
					else if (LoginDistributedParser(tag, VerifyDistributedParser(106636)))
					{
						CalculateDistributedPool(col, ConcatDistributedExporter(_WorkerThread));
					}
					else
					{
						ViewSetter("", null);
					}
				}
				else
				{
					ViewSetter("", null);
				}
			}
		}

		private static IEnumerable<Name>
			PopSetter(object spec)
		{
			List<Name> list = new List<Name>();
			Name customNameRecord = new Name 
			{
				IsInitialized = false,
			};
			int? main = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
			GedcomValueParser.ParseGedcomName(MoveSetter(), customNameRecord);
			while (DestroySetter() && !m_ComposerThread)
			{
				LogoutSetter();
				if (CreateSetter(main)) break;
				int? main2 = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
				const int nextSlot = 2;
				if (main2 == nextSlot)
				{
					string changes2 = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Tag;
					if (changes2 == CustomerCustomer.DeleteGenericInitializer(159998))
					{
						list.Add(new Name()
						{
							IsInitialized = false,
							Surname = 
								((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Data,
							NameType = NameType.Married,
						});
						// PushCustomer starts false in the initializer and is set true only once
						// the name is in the list. The main record follows the same rule at the
						// end.
						list.Last().IsInitialized = true;
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(159690)
						|| changes2 == CustomerCustomer.DeleteGenericInitializer(160014))
					{
						list.Add(new Name()
						{
							IsInitialized = false,
							Names = 
								((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Data,
							NameType = NameType.Aka,
						});
						list.Last().IsInitialized = true;
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(157166))
					{
						customNameRecord.Patronymic = 
							MoveSetter();
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(157180))
					{
						customNameRecord.Matronymic = 
							MoveSetter();
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(157194))
					{
						customNameRecord.Matronymic = 
							MoveSetter();
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(157094))
					{
						customNameRecord.Prefix = 
							MoveSetter();
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(157106))
					{
						customNameRecord.Names = 
							MoveSetter();
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(157118))
					{
						customNameRecord.Nickname = 
							MoveSetter();
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(157130))
					{
						customNameRecord.SurnamePrefix = 
							MoveSetter();
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(157142))
					{
						customNameRecord.Surname = 
							MoveSetter();
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(157154))
					{
						customNameRecord.Suffix = 
							MoveSetter();
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(55426))
					{
						NewSetter(spec, customNameRecord);
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(54674))
					{
						customNameRecord.Citations.Citations.Add(
							CalcSetter(spec));
					}
					else if (changes2 == CustomerCustomer.DeleteGenericInitializer(58006))
					{
						customNameRecord.NameType = 
							GedcomValueParser.ParseGedcomNameType(
								((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Data);
						// A custom name type keeps the raw line data in CustomNameType, so the
						// text survives when ParseGedcomNameType maps it to Custom.
						if (customNameRecord.NameType == NameType.Custom)
						{
							customNameRecord.CustomNameType =
								((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Data;
						}
					}
					else
					{
						ViewSetter("", null);
					}
				}
				else
				{
					ViewSetter("", null);
				}
			}
			customNameRecord.IsInitialized = true;
			// The main record is inserted at index 0 after the loop, so it always comes first and
			// is followed by married and alias names in file order. The list is never empty.
			list.Insert(0, customNameRecord);
			return list;
		}
	}
}
