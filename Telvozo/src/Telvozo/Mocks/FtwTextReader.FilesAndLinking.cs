using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.Services;
using Telvozo.Watchers;
using LiteDB;

namespace Telvozo.Mocks
{
	internal partial class FtwTextReader
	{
		#region Methods

		/// <summary>
		/// Attaches one imported media record to the collection as a photo, audio/video file or
		/// attachment. When cust is non-null the file is linked to it; otherwise its id is mapped
		/// to the template's id. Failures are reported through ChangeAdapter and end the method
		/// early.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void LogoutAdapter(object item, object cust, object template)
		{
			/* Check that the source file exists */

			if(!DeleteSupportedParser(DefineSupportedParser(template)))
			{
				// A missing source file ends the import of this record after the message; nothing
				// is added.
				ChangeAdapter((string)StopSupportedParser(PatchSupportedParser(), DefineSupportedParser(template)), null);
				return;
			}

			string fileName;

			// fileName is only usable when AddComparator succeeds; on failure the record is
			// skipped after the message.
			if(!PackagedFileHelpers.PackagedFileUtil.FilePathExists(DefineSupportedParser(template), out fileName, new[] { instanceSchema }, false))
			{
				ChangeAdapter((string)StopSupportedParser(ConcatSupportedParser(), DefineSupportedParser(template)), null);
				return;
			}

			// The three checks are evaluated up front; the first true one in the chain below
			// decides the type.
			var isPhoto = PostSupportedParser(fileName);
			var isAudioVideo = CompareSupportedParser(fileName);
			var isAttachment = DeleteSupportedParser(fileName);
			// Stays null when no type matches or a constructor throws, which ends the method
			// below.
			PackagedFile packagedFile = null;

			// A failed construction or Add is reported, not rethrown, so one bad file does not
			// stop the import.
			try
			{
				if(isPhoto)
				{
					packagedFile = new Photo(fileName, (DataCollection)item);
				}
				else if(isAudioVideo)
				{
					packagedFile = new AudioVideo(fileName, (DataCollection)item);
				}
				else if(isAttachment)
				{
					packagedFile = new Attachment(fileName, (DataCollection)item);
				}
				((DataCollection)item).PackagedFileCollection.Add(packagedFile);
			}
			catch
			{
				/* Display error message */
				ChangeAdapter((string)StopSupportedParser(ConcatSupportedParser(), DefineSupportedParser(template)), null);
			}

			// Nothing was attached, so there is nothing to name, date or link.
			if(packagedFile == null)
			{
				return;
			}

			/* Give the file a name that is unique within the data collection */

			if(!NewSupportedRecord(CustomizeSupportedProcess(template)))
			{
				// nameHolder carries the candidate name that FindConfig compares against files
				// already in the collection.
				var nameHolder = new MapperInitializerAuth();
				nameHolder.valIssuer = (string)CustomizeSupportedProcess(template);
				var suffix = (string)CallSupportedParser(CustomizeSupportedProcess(template));
				var stem = (string)CreateSupportedParser(nameHolder.valIssuer);
				var counter = 1;

				// Builds names from stem, counter and suffix until none collides, counter starting
				// at 1. If the first two candidates are taken, the loop ends on counter 3. It
				// always ends, since counter grows each pass and the collection is finite.
				while(((IEnumerable<PackagedFile>)((DataCollection)item).PackagedFileCollection).Any(nameHolder.FindConfig))
				{
					nameHolder.valIssuer = (string)InterruptSupportedParser(InterruptSupportedProcess(), StopSupportedRecord(59578), new object[] { stem, counter, suffix });
					counter++;
				}

				PublishSupportedParser(packagedFile, nameHolder.valIssuer);
			}

			/* Copy file properties */

			((PackagedFileProperties)AddSupportedParser(packagedFile)).DateTaken = ((GedcomMediaObject)template).Date;
			// Property copies run after renaming, so they apply to the file under its final name.
			InsertSupportedParser(AddSupportedParser(packagedFile), ListSupportedProcess(template));
			OrderSupportedParser(AddSupportedParser(packagedFile), CalcSupportedParser(template));
			CloneSupportedParser(AddSupportedParser(packagedFile), CancelSupportedParser(template));
			ExcludeSupportedProcess(packagedFile, PopSupportedProcess(template));
			((PackagedFileProperties)AddSupportedParser(packagedFile)).Rating = ((GedcomMediaObject)template).Rating;

			// Each citation of the template is added to the new file's list one by one.
			foreach(Citation citation in ((CitationCollection)RestartSupportedProcess(template)).Citations)
			{
				AwakeSupportedProcess(EnableSupportedParser(packagedFile), citation);
			}

			foreach(Note note in ((NoteCollection)InitSupportedProcess(template)).Notes)
			{
				RestartSupportedParser(InitSupportedProcess(packagedFile), note);
			}

			// A file linked to an owner gets a tag and a multimedia reference on that owner. It
			// returns before the association map, so _FacadeSchema only holds files without an
			// owner.
			if(cust != null)
			{
				((PackagedFileProperties)AddSupportedParser(packagedFile)).Tags.Add((string)CalculateSupportedFacade(cust));
				((ObjectWithMultimediaItemBase)cust).Multimedia.Add((string)CalculateSupportedFacade(packagedFile));
				return;
			}

			/* Create data association */

			if(!_FacadeSchema.ContainsKey((string)CalculateSupportedFacade(packagedFile)))
			{
				// The ContainsKey guard keeps a repeated id from throwing; the first mapping is
				// kept.
				_FacadeSchema.Add((string)CalculateSupportedFacade(packagedFile), (string)CalculateSupportedFacade(template));
			}
		}

		/// <summary>
		/// Each source record follows a chain of matching candidates, then moves its file to a
		/// built destination. On success it is attached through FindSupportedProcess; otherwise a
		/// message names the target.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void CreateAdapter(object instance)
		{
			/* Create lists */

			var sources = configSchema.Where(StatusIssuer._WorkerIssuer.CreateConfig).Select(StatusIssuer._WorkerIssuer.DestroyConfig);
			// ToList keeps candidates fixed while the loop searches them many times; sources is
			// re-enumerated lazily.
			var candidates = configSchema.Where(StatusIssuer._WorkerIssuer.ViewConfig).Select(StatusIssuer._WorkerIssuer.AssetConfig).ToList();

			foreach(var source in sources)
			{
				var matcher = new TagInitializerAuth();
				matcher.m_TokenIssuer = (string)CalculateSupportedFacade(source);
				GedcomMediaObject match;

				// Each match becomes the next key. The chain goes on while any candidate still
				// matches the current key, so a cycle among candidates would not end.
				do
				{
					match = candidates.FirstOrDefault(matcher.CompareConfig);

					if(match != null)
					{
						OrderSupportedProcess(source, AwakeSupportedRecord(DefineSupportedParser(match), DefineSupportedParser(source)));
						matcher.m_TokenIssuer = (string)CalculateSupportedFacade(match);
					}
				}
				while(candidates.Any(matcher.LogoutConfig));

				var target = source;
				// match keeps the last value from the loop, which may be null when the final
				// search found nothing.
				var matchId = match != null ? match.Id : null;

				// A match with a non-empty id takes over as target and receives the source path.
				if(!NewSupportedRecord(matchId))
				{
					target = match;
					OrderSupportedProcess(target, DefineSupportedParser(source));
				}

				var destination = (string)EnableSupportedRecord(AwakeSupportedParser(StopSupportedRecord(59604)), StopSupportedRecord(16402), MoveSupportedParser(target));

				// The path is changed to destination only when ListSupportedParser reports
				// success.
				if(ListSupportedParser(DefineSupportedParser(target), destination))
				{
					OrderSupportedProcess(target, destination);
					FindSupportedProcess(instance, null, target);
				}
				else
				{
					ChangeAdapter((string)DestroySupportedParser(), PopSupportedParser(target));
				}
			}
		}

		/// <summary>
		/// Rebuilds couples and parent–child links for each family, creating implied parents when
		/// the family requires them.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DestroyAdapter(object asset)
		{
			foreach(var family in m_StatusSchema)
			{
				var context = new InitializerGetter();
				context.m_PublisherGetter = family;

				/* Get primary person */

				Person primary_person = !_DatabaseSchema.ContainsKey((string)(ExcludeSupportedParser(context.m_PublisherGetter) ?? string.Empty)) || NewSupportedRecord(ExcludeSupportedParser(context.m_PublisherGetter)) ? null : ((DataCollection)asset).PeopleCollection.Find(_DatabaseSchema[(string)ExcludeSupportedParser(context.m_PublisherGetter)], null);

				/* Get spouse */

				Person spouse = !_DatabaseSchema.ContainsKey((string)(CustomizeSupportedParser(context.m_PublisherGetter) ?? string.Empty)) || NewSupportedRecord(CustomizeSupportedParser(context.m_PublisherGetter)) ? null : ((DataCollection)asset).PeopleCollection.Find(_DatabaseSchema[(string)CustomizeSupportedParser(context.m_PublisherGetter)], null);

				// An implied primary person gets blank names and Gender.Male; an implied spouse
				// gets Gender.Female.
				if(primary_person == null && ViewSupportedParser(context.m_PublisherGetter))
				{
					/* Create implied primary person */

					primary_person = new Person(string.Empty, string.Empty);

					/* Assign gender */

					QuerySupportedRecord(IncludeSupportedRecord(primary_person), Telvozo.MyFamilyTree.Gender.Male);

					/* Add primary person to collection */

					((DataCollection)asset).PeopleCollection.Add(primary_person);
				}

				if(spouse == null && ViewSupportedParser(context.m_PublisherGetter))
				{
					/* Create implied spouse */

					spouse = new Person(string.Empty, string.Empty);

					/* Assign gender */

					QuerySupportedRecord(IncludeSupportedRecord(spouse), Telvozo.MyFamilyTree.Gender.Female);

					/* Add spouse to collection */

					((DataCollection)asset).PeopleCollection.Add(spouse);
				}

				// A couple is linked only when both people exist, and each side is written with a
				// different role value.
				if(primary_person != null && spouse != null)
				{
					/* Generate spouse modifier enumeration */

					var spouseModifier = InitSupportedParser(context.m_PublisherGetter) ? Telvozo.MyFamilyTree.SpouseModifier.Married : Telvozo.MyFamilyTree.SpouseModifier.Unmarried;
					var facts = (IEnumerable<Fact>)CompareSupportedProcess(context.m_PublisherGetter);

					// No facts means Unmarried even when the flag said Married. Divorce outranks
					// annulment, and both outrank engagement.
					if(!facts.Any())
					{
						spouseModifier = Telvozo.MyFamilyTree.SpouseModifier.Unmarried;
					}
					else if(((IEnumerable<Fact>)CompareSupportedProcess(context.m_PublisherGetter)).Any(StatusIssuer._WorkerIssuer.SelectConfig))
					{
						spouseModifier = Telvozo.MyFamilyTree.SpouseModifier.Divorced;
					}
					else if(((IEnumerable<Fact>)CompareSupportedProcess(context.m_PublisherGetter)).Any(StatusIssuer._WorkerIssuer.StopConfig))
					{
						spouseModifier = Telvozo.MyFamilyTree.SpouseModifier.Annulled;
					}
					else if(((IEnumerable<Fact>)CompareSupportedProcess(context.m_PublisherGetter)).All(StatusIssuer._WorkerIssuer.ResetConfig))
					{
						spouseModifier = Telvozo.MyFamilyTree.SpouseModifier.Engaged;
					}

					// The relationship is written in both directions so each person records the
					// other.
					FindSupportedParser(primary_person, spouse, context.m_PublisherGetter, asset, spouseModifier, StopSupportedRecord(53702));
					FindSupportedParser(spouse, primary_person, context.m_PublisherGetter, asset, spouseModifier, StopSupportedRecord(53714));
				}

				// Children with no id mapping, or whose mapped person is missing, are skipped.
				foreach(ParserInitializerAuth child in context.m_PublisherGetter.Children)
				{
					if(!_DatabaseSchema.ContainsKey((string)ForgotSupportedDescriptor(child)))
					{
						continue;
					}

					var child_person = ((DataCollection)asset).PeopleCollection.Find(_DatabaseSchema[(string)ForgotSupportedDescriptor(child)], null);

					if(child_person == null)
					{
						continue;
					}

					/* Assign parents to the child's facts */

					foreach(var entry in m_ValSchema.Where(context.ReflectBase))
					{
						var factMatcher = new MappingParamWorker();
						factMatcher.m_AnnotationGetter = entry;
						// Only the first matching fact per entry gets the parent ids; null ids are
						// passed for missing parents.
						var fact = child_person.AllIndividualFacts.FirstOrDefault(factMatcher.PostBase);

						if(fact == null)
						{
							continue;
						}

						UpdateSupportedParser(fact, primary_person != null ? primary_person.Id : null);
						ValidateSupportedParser(fact, spouse != null ? spouse.Id : null);
					}

					var familyKey = (string)ReflectSupportedParser(context.m_PublisherGetter);
					var childKey = (string)CalculateSupportedFacade(child_person);
					var relation = _WatcherSchema.ContainsKey((string)AwakeSupportedRecord(childKey, familyKey)) ? _WatcherSchema[(string)AwakeSupportedRecord(childKey, familyKey)] : null;
					// With no relation record, notes, status and pedigree fall back to empty
					// values, leaving Blank certainty.
					var notes = (NoteCollection)(relation != null ? InitSupportedProcess(relation) : new NoteCollection());
					var status = (string)(relation != null ? ResetSupportedParser(relation) : string.Empty);
					var pedigree = (string)(relation != null ? IncludeSupportedParser(relation) : string.Empty);

					// Each flag is set by a keyed entry in m_ValSchema or a pedigree match,
					// checked in the order natural, birth, guardian, foster.
					var isNatural = m_ValSchema.ContainsKey((string)EnableSupportedRecord(childKey, StopSupportedRecord(53536), familyKey)) || QuerySupportedParser(child) || ConcatSupportedRecord(pedigree, StopSupportedRecord(59616));
					var isBirth = m_ValSchema.ContainsKey((string)EnableSupportedRecord(childKey, StopSupportedRecord(45636), familyKey)) || ConcatSupportedRecord(pedigree, StopSupportedRecord(55682));
					var isGuardian = m_ValSchema.ContainsKey((string)EnableSupportedRecord(childKey, StopSupportedRecord(59196), familyKey)) || ConcatSupportedRecord(pedigree, StopSupportedRecord(59634));
					var isFoster = ConcatSupportedRecord(pedigree, StopSupportedRecord(59652));

					var spouseRelation = Telvozo.MyFamilyTree.ParentChildModifier.Natural;
					var primaryRelation = Telvozo.MyFamilyTree.ParentChildModifier.Natural;

					if(isNatural)
					{
						// Without an entry a fixed default decides. Only the spouse, only the
						// primary, or else both parents are marked Adopted.
						var adoptedBy = (string)(m_ValSchema.ContainsKey((string)EnableSupportedRecord(childKey, StopSupportedRecord(53536), familyKey)) ? ConnectSupportedParser(m_ValSchema[(string)EnableSupportedRecord(childKey, StopSupportedRecord(53536), familyKey)]) : StopSupportedRecord(59668));

						if(ConcatSupportedRecord(adoptedBy, StopSupportedRecord(53714)))
						{
							spouseRelation = Telvozo.MyFamilyTree.ParentChildModifier.Adopted;
						}
						else if(ConcatSupportedRecord(adoptedBy, StopSupportedRecord(53702)))
						{
							primaryRelation = Telvozo.MyFamilyTree.ParentChildModifier.Adopted;
						}
						else
						{
							spouseRelation = Telvozo.MyFamilyTree.ParentChildModifier.Adopted;
							primaryRelation = Telvozo.MyFamilyTree.ParentChildModifier.Adopted;
						}
					}
					else if(isBirth)
					{
						spouseRelation = Telvozo.MyFamilyTree.ParentChildModifier.Natural;
						primaryRelation = Telvozo.MyFamilyTree.ParentChildModifier.Natural;
					}
					else if(isGuardian)
					{
						spouseRelation = Telvozo.MyFamilyTree.ParentChildModifier.Guardian;
						primaryRelation = Telvozo.MyFamilyTree.ParentChildModifier.Guardian;
					}
					else if(isFoster)
					{
						spouseRelation = Telvozo.MyFamilyTree.ParentChildModifier.Foster;
						primaryRelation = Telvozo.MyFamilyTree.ParentChildModifier.Foster;
					}
					else
					{
						// When no flag is set, each parent's modifier comes from the child record
						// itself.
						primaryRelation = DisableSupportedParser(TestSupportedParser(child));
						spouseRelation = DisableSupportedParser(CollectSupportedParser(child));
					}

					/* Populate certainty modifier's enumeration */

					var certainty = Telvozo.MyFamilyTree.ParentChildStatus.Blank;

					// Status matches are tried in order; the first one wins, and no match leaves
					// Blank.
					if(ConcatSupportedRecord(status, StopSupportedRecord(59680)))
					{
						certainty = Telvozo.MyFamilyTree.ParentChildStatus.Challenged;
					}
					else if(ConcatSupportedRecord(status, StopSupportedRecord(59704)))
					{
						certainty = Telvozo.MyFamilyTree.ParentChildStatus.Disproven;
					}
					else if(ConcatSupportedRecord(status, StopSupportedRecord(59726)))
					{
						certainty = Telvozo.MyFamilyTree.ParentChildStatus.Proven;
					}

					// Both parents share the same certainty and notes, but each gets its own
					// relation value.
					if(spouse != null)
					{
						FlushSupportedParser(spouse, child_person, spouseRelation, context.m_PublisherGetter, certainty, notes);
					}

					if(primary_person != null)
					{
						FlushSupportedParser(primary_person, child_person, primaryRelation, context.m_PublisherGetter, certainty, notes);
					}
				}
			}
		}

		#endregion
	}
}
