namespace Telvozo.Dispatcher
{
	internal partial class Gedcom5Reader
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void RestartSetter(object spec)
		{
			int? level;
			string name;
			uint hash;

			// If the first check on the value built from spec fails, ViewSetter runs once with
			// _SerializerThread before the loop starts.
			if (!GetDistributedParser(PublishDistributedMessage(spec)))
				ViewSetter((string)AddDistributedMessage(), new long?(_SerializerThread));
			// The level is read once, before the loop, so every pass of CreateSetter below sees
			// the same value.
			level = ((global::Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;

			// The loop also stops when m_ComposerThread is set, even if ReadDistributedParser
			// still returns true.
			while (ReadDistributedParser() && !m_ComposerThread)
			{
				// The method returns only when all eleven checks on the current entry succeed and
				// CreateSetter accepts the level. One failed check lets the entry fall through to
				// normal dispatch.
				if (InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(70916))
					&& InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159720))
					&& InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(55278))
					&& InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159734))
					&& InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(57246))
					&& InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159746))
					&& InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(55288))
					&& InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159758))
					&& InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(55264))
					&& InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159770))
					&& InsertDistributedMessage(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(159786))
					&& CreateSetter(level))
					return;

				name = (string)ManageDistributedParser(_WorkerThread);
				hash = RemoveDistributedParser(name);

				// A value of -1 marks a name that matched nothing in the switch.
				int action = -1;
				// The hash only narrows the candidates. LoginDistributedParser then confirms the
				// exact name, because different names can share a hash. Several names map to the
				// same action.
				switch (hash)
				{
					case 902989328u:
						if (LoginDistributedParser(name, VerifyDistributedParser(55278)))
							action = 2;
						break;
					case 1853257177u:
						if (LoginDistributedParser(name, VerifyDistributedParser(159734)))
							action = 2;
						break;
					case 3198725201u:
						if (LoginDistributedParser(name, VerifyDistributedParser(159786)))
							action = 0;
						break;
					case 1082585511u:
						if (LoginDistributedParser(name, VerifyDistributedParser(55264)))
							action = 0;
						break;
					case 2337398010u:
						if (LoginDistributedParser(name, VerifyDistributedParser(159770)))
							action = 0;
						break;
					case 1966043856u:
						if (LoginDistributedParser(name, VerifyDistributedParser(70916)))
							action = 1;
						break;
					case 449416271u:
						if (LoginDistributedParser(name, VerifyDistributedParser(159720)))
							action = 1;
						break;
					case 1424549900u:
						if (LoginDistributedParser(name, VerifyDistributedParser(55288)))
							action = 3;
						break;
					case 868170591u:
						if (LoginDistributedParser(name, VerifyDistributedParser(159746)))
							action = 3;
						break;
					case 1969840958u:
						if (LoginDistributedParser(name, VerifyDistributedParser(57246)))
							action = 3;
						break;
					case 1675503913u:
						if (LoginDistributedParser(name, VerifyDistributedParser(159758)))
							action = 3;
						break;
				}

				if (action < 0)
				{
					// Unknown names get an empty string and a null value rather than being skipped
					// silently.
					ViewSetter("", default(long?));
				}
				else if (!PrepareDistributedExporter(ConcatDistributedExporter(_WorkerThread)))
				{
					switch (action)
					{
						case 0:
							// When this check fails, the value passed on is built by
							// DefineDistributedExporter from the handler's own value, id 29346 and
							// the current entry.
							if (PrepareDistributedExporter(EnableDistributedMessage(spec)))
								RestartDistributedMessage(spec, ConcatDistributedExporter(_WorkerThread));
							else
								RestartDistributedMessage(spec, DefineDistributedExporter(EnableDistributedMessage(spec), VerifyDistributedParser(29346), ConcatDistributedExporter(_WorkerThread)));
							break;
						case 1:
							if (PrepareDistributedExporter(CalcDistributedMessage(spec)))
								OrderDistributedMessage(spec, ConcatDistributedExporter(_WorkerThread));
							else
								OrderDistributedMessage(spec, DefineDistributedExporter(CalcDistributedMessage(spec), VerifyDistributedParser(29346), ConcatDistributedExporter(_WorkerThread)));
							break;
						case 2:
							if (PrepareDistributedExporter(CancelDistributedMessage(spec)))
								CloneDistributedMessage(spec, ConcatDistributedExporter(_WorkerThread));
							else
								CloneDistributedMessage(spec, DefineDistributedExporter(CancelDistributedMessage(spec), VerifyDistributedParser(29346), ConcatDistributedExporter(_WorkerThread)));
							break;
						case 3:
							if (PrepareDistributedExporter(AwakeDistributedMessage(spec)))
								MoveDistributedMessage(spec, ConcatDistributedExporter(_WorkerThread));
							else
								MoveDistributedMessage(spec, DefineDistributedExporter(AwakeDistributedMessage(spec), VerifyDistributedParser(29346), ConcatDistributedExporter(_WorkerThread)));
							break;
					}
				}

				// This runs on every pass, including unknown names and passes with no handler
				// call, so the loop always moves on to the next entry.
				MapDistributedParser();
			}
		}
	}
}
