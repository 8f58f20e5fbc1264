namespace Telvozo.Dispatcher
{
	internal partial class Gedcom5Reader
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ViewSetter(string init = "", long? connection = null)
		{
			// The log is off, so nothing is written and the header flag stays unset.
			if (!_MethodThread)
			{
				return;
			}

			// The flag ensures the localized title, a blank line and the column header appear
			// exactly once per log, and only when there is at least one row to write.
			if (!m_ConfigurationThread)
			{
				m_ConfigurationThread = true;
				((System.IO.TextWriter)identifierThread)?.WriteLine(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_UnsupportedLines);
				((System.IO.TextWriter)identifierThread)?.WriteLine();
				((System.IO.TextWriter)identifierThread)?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742), new object[] {Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Line, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Level, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Tag, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Data, (object)'\t'});
			}

			// A caller-supplied line number wins even when the text is empty. The row then holds
			// the number, two placeholder columns and the text.
			if (connection.HasValue)
			{
				((System.IO.TextWriter)identifierThread)?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742), new object[] {(object)connection, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), init, (object)'\t'});
			}
			else if (!string.IsNullOrWhiteSpace(init))
			{
				((System.IO.TextWriter)identifierThread)?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742), new object[] {global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), init, (object)'\t'});
			}
			else
			{
				// A record without a tag could not be split into level, tag and data. It is logged
				// by its running line number with the localized invalid-line message instead of
				// its fields.
				if (string.IsNullOrWhiteSpace(((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Tag))
				{
					((System.IO.TextWriter)identifierThread)?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742), new object[] {(object)_SerializerThread, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_InvalidLine, (object)'\t'});
				}
				else
				{
					((System.IO.TextWriter)identifierThread)?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742), new object[] {(object)_SerializerThread, (object)((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level, ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Tag, ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Data, (object)'\t'});
				}
			}
		}

		/// <summary>
		/// Finishes logging for the current import. Does nothing while the log is off.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void AssetSetter()
		{
			if (!_MethodThread)
			{
				return;
			}

			// The header flag is still unset here, which means no row was ever written. The writer
			// is handled first, then the log path is passed on, so an empty log is not treated
			// like one with rows.
			if (!m_ConfigurationThread)
			{
				if (identifierThread != null)
				{
					FlushDistributedMapping(identifierThread);
				}

				SortDistributedMapping(m_UtilsThread);
			}

			// This runs again on the path where no rows were written, after the writer was already
			// handled above. It depends on the writer reference and on FlushDistributedMapping
			// tolerating a second call.
			if (identifierThread != null)
			{
				FlushDistributedMapping(identifierThread);
			}
		}

		/// <summary>
		/// Opens the log for a new import and writes its preamble. The steps run in this order: the
		/// title, the date and time, a separator, a second heading, the encoding line and the final
		/// line, then a closing separator.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SelectSetter(object fileInfo)
		{
			if (!_MethodThread)
			{
				return;
			}

			// The second argument, false, overwrites any log left at m_UtilsThread, so each import
			// starts a fresh file.
			identifierThread = new System.IO.StreamWriter((string)m_UtilsThread, false, (System.Text.Encoding)VisitDistributedMapping());

			if (identifierThread != null)
			{
				SearchDistributedMapping(identifierThread, GetDistributedMapping());
			}

			if (identifierThread != null)
			{
				// The date and time come from two separate reads of DateTime.Now. A call that
				// lands on midnight can pair one day's date with the next day's time.
				SearchDistributedMapping(identifierThread, DefineDistributedExporter(CallDistributedExporter().ToShortDateString(), VerifyDistributedParser(35294), CallDistributedExporter().ToShortTimeString()));
			}

			if (identifierThread != null)
			{
				SetupDistributedMapping(identifierThread);
			}

			if (identifierThread != null)
			{
				SearchDistributedMapping(identifierThread, ComputeDistributedMapping());
			}

			if (identifierThread != null)
			{
				FillDistributedMapping(identifierThread, VerifyDistributedParser(59810), PushDistributedMapping(), RunDistributedMapping(fileInfo));
			}

			if (identifierThread != null)
			{
				// The optional suffix is added only when LogoutDistributedMapping holds for this
				// file. Otherwise an empty string is passed, so the format argument count stays
				// the same either way.
				StartDistributedMapping(identifierThread, VerifyDistributedParser(59836), PrintDistributedMapping(), SelectDistributedMapping(IncludeDistributedParser(fileInfo)), LogoutDistributedMapping(fileInfo) ? AwakeDistributedExporter(VerifyDistributedParser(59868), SetDistributedMapping()) : string.Empty);
			}

			if (identifierThread != null)
			{
				FillDistributedMapping(identifierThread, VerifyDistributedParser(59810), ResolveDistributedMapping(), NewDistributedMapping(fileInfo));
			}

			if (identifierThread != null)
			{
				SetupDistributedMapping(identifierThread);
			}
		}

		/// <summary>
		/// ReadDistributedMapping runs before the instance is registered, the same first step the
		/// static constructor takes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Gedcom5Reader()
		{
			ReadDistributedMapping();
			MapDistributedMapping(this);
		}

		internal static void MapDistributedMapping(object instance)
		{
		}


		// The import's shared state. The lookups are made by the static constructor below; the
		// rest are set as the import reads the file.
		private static global::Telvozo.Authentication.GedcomLineBase _WorkerThread;
		private static global::Telvozo.Authentication.GedcomLineBase _MappingThread;
		private static global::Telvozo.MyFamilyTree.GedcomByteReader m_InfoThread;
		private static System.IO.Stream interpreterThread;
		private static System.IO.TextWriter identifierThread;
		private static System.Collections.Generic.Dictionary<string, string> m_ServerThread;
		private static System.Collections.Generic.Dictionary<string, string> _DatabaseThread;
		private static System.Collections.Generic.Dictionary<string, global::Telvozo.MyFamilyTree.Note> _AdvisorThread;
		private static System.Collections.Generic.Dictionary<string, global::Telvozo.Watchers.GedcomMediaObject> _MockThread;
		private static System.Collections.Generic.Dictionary<string, string> _ConfigThread;
		private static System.Collections.Generic.Dictionary<string, string> baseThread;
		private static System.Collections.Generic.Dictionary<string, string> m_RefThread;
		private static System.Collections.Generic.Dictionary<string, string> m_FacadeThread;
		private static System.Collections.Generic.Dictionary<string, WrapperPolicy> productThread;
		private static System.Collections.Generic.Dictionary<string, ConfigInvocationClass> managerThread;
		private static System.Collections.Generic.Dictionary<string, ConfigInvocationClass> watcherThread;
		private static System.Collections.Generic.Dictionary<string, string> m_ValThread;
		private static System.Collections.Generic.List<CandidatePolicy> _StatusThread;
		private static System.Collections.Generic.Stack<string> _CandidateThread;
		private static char[] m_QueueThread;
		private static System.Text.RegularExpressions.Regex m_StateThread;
		private static System.Text.StringBuilder paramsThread;
		private static bool m_SpecificationThread;
		private static bool m_ComposerThread;
		private static bool m_ConfigurationThread;
		private static bool _MethodThread;
		private static long _SerializerThread;
		private static long m_WrapperThread;
		private static long m_RequestThread;
		private static string m_UtilsThread;
		private static string m_InstanceThread;
		private static string _TokenThread;
		private static string _ModelThread;
		private static string _GlobalThread;

		/// <summary>
		/// Creates every shared lookup before any static member is used. Each import fills these
		/// maps, so they must exist before the first parse call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static Gedcom5Reader()
		{
			ReadDistributedMapping();
			m_ServerThread = new System.Collections.Generic.Dictionary<string, string>();
			_DatabaseThread = new System.Collections.Generic.Dictionary<string, string>();
			_AdvisorThread = new System.Collections.Generic.Dictionary<string, Telvozo.MyFamilyTree.Note>();
			// Starts with capacity 200 so early inserts in a typical import do not force a resize.
			// The value is only a starting size, not a limit.
			_MockThread = new System.Collections.Generic.Dictionary<string, Telvozo.Watchers.GedcomMediaObject>(200);
			_ConfigThread = new System.Collections.Generic.Dictionary<string, string>();
			baseThread = new System.Collections.Generic.Dictionary<string, string>(200);
			m_RefThread = new System.Collections.Generic.Dictionary<string, string>();
			m_FacadeThread = new System.Collections.Generic.Dictionary<string, string>();
			productThread = new System.Collections.Generic.Dictionary<string, WrapperPolicy>();
			managerThread = new System.Collections.Generic.Dictionary<string, ConfigInvocationClass>();
			watcherThread = new System.Collections.Generic.Dictionary<string, ConfigInvocationClass>();
			m_ValThread = new System.Collections.Generic.Dictionary<string, string>();
			_StatusThread = new System.Collections.Generic.List<CandidatePolicy>();
			m_SpecificationThread = true;
			_CandidateThread = new System.Collections.Generic.Stack<string>();
			// Starts as an empty path. It is set before SelectSetter opens the writer with it.
			m_UtilsThread = string.Empty;
			// Both CR and LF are kept, so splitting on them handles Windows and Unix line endings.
			m_QueueThread = new[] {'\r', '\n'};
			// The pattern is matched case-insensitively.
			m_StateThread = new System.Text.RegularExpressions.Regex((string)VerifyDistributedParser(59884), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			paramsThread = new System.Text.StringBuilder();
		}

		/// <summary>
		/// Returns true as soon as one kind of content is found. The checks run in order: facts
		/// from two sources, notes, two further checks on the same inner value, multimedia, number
		/// of children, authors, then citations. Later getters are not evaluated once an earlier
		/// check succeeds.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool StopSetter(object config)
		{
			if (System.Linq.Enumerable.Any((System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Fact>)InterruptDistributedPool(config)))
			{
				return true;
			}

			if (System.Linq.Enumerable.Any((System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Fact>)PublishDistributedPool(config)))
			{
				return true;
			}

			if (System.Linq.Enumerable.Any(((Telvozo.MyFamilyTree.NoteCollection)IncludeDistributedPool(config)).Notes))
			{
				return true;
			}

			if (CalcDistributedMapping(InsertDistributedMapping(config)))
			{
				return true;
			}

			if (CancelDistributedMapping(InsertDistributedMapping(config)))
			{
				return true;
			}

			if (System.Linq.Enumerable.Any(((Telvozo.MyFamilyTree.ObjectWithMultimediaItemBase)config).Multimedia))
			{
				return true;
			}

			// The check tests HasValue, not the count, so a recorded number of children of 0 still
			// counts as content.
			if (((CandidatePolicy)config).NumberOfChildren.HasValue)
			{
				return true;
			}

			if (System.Linq.Enumerable.Any(((CandidatePolicy)config).Authors))
			{
				return true;
			}

			// If every earlier check fails, the result is whether any citations exist. An empty
			// citation list gives false.
			return System.Linq.Enumerable.Any(((Telvozo.MyFamilyTree.CitationCollection)AddDistributedPool(config)).Citations);
		}

		/// <summary>
		/// Advances the parser by one record and logs the raw text it consumed when that text is
		/// not empty.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ResetSetter(object first)
		{
			string str = null;
			DisableDistributedMapping(_WorkerThread, first);
			// Counts records so that rows logged without their own number can still report a
			// position.
			_SerializerThread++;
			// The step size is the current position minus the last recorded position. Adding it
			// back keeps m_RequestThread equal to the current position. For example, a previous
			// position of 120 and a current position of 135 give a step of 15, and the recorded
			// position becomes 135.
			m_WrapperThread = ManageDistributedMapping(m_InfoThread) - m_RequestThread;
			m_RequestThread += m_WrapperThread;
			str = (string)RemoveDistributedMapping(m_WrapperThread);
			// An empty or null string skips logging. Whitespace-only text is still logged, because
			// this uses IsNullOrEmpty.
			if (!PrepareDistributedExporter(str))
			{
				ViewSetter(str, new System.Nullable<long>(_SerializerThread));
			}
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void UpdateDistributedParser()
		{
			CompareSetter();
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ValidateDistributedParser(object value)
		{
			return global::MyFamilyTree.Factories.MockServiceFactory.SearchValue(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ReflectDistributedParser(object fileInfo)
		{
			SelectSetter(fileInfo);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ResetDistributedParser(object fileInfo)
		{
			return ((global::Telvozo.MyFamilyTree.GedcomFileInfo)fileInfo).GetFilePath();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object IncludeDistributedParser(object fileInfo)
		{
			return ((global::Telvozo.MyFamilyTree.GedcomFileInfo)fileInfo).Encoding;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void QueryDistributedParser(object target, object value)
		{
			GedcomEncodingChecker.OpenWithEncoding(target, value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ConnectDistributedParser(object value)
		{
			InvokeRules(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void TestDistributedParser(object value)
		{
			FindSetter(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DisableDistributedParser(object value)
		{
			UpdateSetter(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CollectDistributedParser(object value)
		{
			CallSetter(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void FlushDistributedParser(object value)
		{
			DeleteSetter(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SortDistributedParser(object value)
		{
			ListSetter(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object VisitDistributedParser(object person)
		{
			return ((Telvozo.MyFamilyTree.Person)person).PrimaryImageId;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool GetDistributedParser(object text)
		{
			// Whitespace-only text counts as blank here, unlike PrepareDistributedExporter, which
			// accepts it as content.
			return string.IsNullOrWhiteSpace((global::System.String)text);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object SearchDistributedParser(object item)
		{
			return ((Telvozo.MyFamilyTree.ObjectBase)item).Id;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetupDistributedParser(object person, object imageId)
		{
			((Telvozo.MyFamilyTree.Person)person).PrimaryImageId = (string)imageId;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ComputeDistributedParser(object enumerator)
		{
			return ((System.Collections.IEnumerator)enumerator).MoveNext();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PushDistributedParser(object disposable)
		{
			((System.IDisposable)disposable).Dispose();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int RunDistributedParser(object persons)
		{
			return ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Person>)persons).Count;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FillDistributedParser(object data)
		{
			return ((Telvozo.MyFamilyTree.DataCollection)data).FamilyProperties;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PrintDistributedParser(object properties, object personId)
		{
			((Telvozo.MyFamilyTree.FamilyProperties)properties).HomePersonId = (string)personId;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int SelectDistributedParser(object sources)
		{
			return ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Source>)sources).Count;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void LogoutDistributedParser()
		{
			Telvozo.States.BridgeCodeState.DisableDic();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetDistributedParser()
		{
			AssetSetter();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool InitDistributedParser()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool FindDistributedParser()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object StartDistributedParser()
		{
			return Telvozo.MyFamilyTree.Properties.Settings.Default;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ResolveDistributedParser(object settings)
		{
			return ((global::Telvozo.MyFamilyTree.Properties.Settings)settings).FixContinuationSpacing;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void NewDistributedParser(object target, bool compareitem)
		{
			((global::Telvozo.Mocks.GedcomLineParser)target).ForgotSetter(compareitem);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ReadDistributedParser()
		{
			return DestroySetter();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void MapDistributedParser()
		{
			LogoutSetter();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ManageDistributedParser(object code)
		{
			return ((global::Telvozo.Authentication.GedcomLineBase)code).Tag;
		}

		/// <summary>
		/// 32-bit FNV-1a hash over the UTF-16 code units. Each character is XORed in, then the hash
		/// is multiplied by the FNV prime with 32-bit wraparound.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static uint RemoveDistributedParser(object value)
		{
			string text = (string)value;
			uint hash = 0;
			// Null hashes to 0. An empty string returns the offset basis 2166136261, so null and
			// empty never collide.
			if (text != null)
			{
				hash = 2166136261u;
				for (int i = 0; i < text.Length; i++)
				{
					// uint arithmetic wraps on overflow in the default unchecked context.
					// Compiling with checked arithmetic would make this line throw.
					hash = (text[i] ^ hash) * 16777619u;
				}
			}
			return hash;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object VerifyDistributedParser(int info_Y)
		{
			return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool LoginDistributedParser(object left, object right)
		{
			// This uses string equality, which is ordinal and case-sensitive. Two nulls compare
			// equal.
			return (global::System.String)left == (global::System.String)right;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void WriteDistributedParser(object value)
		{
			EnableRules(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CheckDistributedParser(object value)
		{
			MapRules(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RateDistributedParser(object value)
		{
			RateRules(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InstantiateDistributedParser(object value)
		{
			WriteRules(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ForgotDistributedParser(object value)
		{
			CloneRules(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CalculateDistributedParser(object value)
		{
			DisableRules(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeDistributedParser(object value)
		{
			CountRules(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CountDistributedParser(object value)
		{
			ComputeRules(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RegisterDistributedParser(object value)
		{
			RevertRules(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RevertDistributedParser(object value)
		{
			OrderSetter(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object AssetDistributedExporter(object properties)
		{
			return ((Telvozo.MyFamilyTree.FamilyProperties)properties).Description;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool PrepareDistributedExporter(object text)
		{
			// Only null or "" count as empty. Whitespace counts as text.
			return string.IsNullOrEmpty((string)text);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ChangeDistributedExporter()
		{
			return MoveSetter();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object DefineDistributedExporter(object first, object second, object third)
		{
			// Null parts are treated as empty by string.Concat, so no part can throw here.
			return string.Concat((string)first, (string)second, (string)third);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DeleteDistributedExporter(object properties, object description)
		{
			((Telvozo.MyFamilyTree.FamilyProperties)properties).Description = (string)description;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PatchDistributedExporter(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void StopDistributedExporter(object properties, object copyright)
		{
			((Telvozo.MyFamilyTree.FamilyProperties)properties).Copyright = (string)copyright;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ConcatDistributedExporter(object code)
		{
			return ((global::Telvozo.Authentication.GedcomLineBase)code).Data;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PostDistributedExporter(object data)
		{
			return global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomDate(data);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CompareDistributedExporter(object data)
		{
			return ((Telvozo.MyFamilyTree.DataCollection)data).FileProperties;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static global::System.DateTime CallDistributedExporter()
		{
			// Local time, so the logged date and time follow the machine's time zone.
			return System.DateTime.Now;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int CreateDistributedExporter(object date)
		{
			return ((Telvozo.MyFamilyTree.CustomDate)date).StartMonth;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InterruptDistributedExporter(object properties, System.DateTime instance)
		{
			((Telvozo.MyFamilyTree.FileProperties)properties).CreationDate = instance;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static global::System.DateTime PublishDistributedExporter(object properties)
		{
			return ((Telvozo.MyFamilyTree.FileProperties)properties).CreationDate;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object AddDistributedExporter(object code)
		{
			return ((global::Telvozo.Authentication.GedcomLineBase)code).ManageSchema();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object InsertDistributedExporter()
		{
			return PoolOrderDispatcher.TestList();
		}
	}
}
