/*
 * Implements the Unicode Bidirectional Algorithm over a UTF-16 string, classifying each code unit
 * through a table built once from an embedded resource. ReorderText runs the passes in a fixed
 * order: paragraph level, explicit embeddings and isolates, level runs grouped into isolating run
 * sequences, then weak, neutral and implicit resolution per sequence, and finally per-line
 * reordering and mirroring. The paragraph-wide classes and levels arrays are shared state.
 * ResolveExplicitLevels writes overrides into classes, each TextRun works on its own copies, and
 * WriteBack scatters the results back by index. FindIsolatePairs must run first, because the
 * paragraph level, explicit levels and sequence building all follow its matching tables.
 */
using System;
using System.Collections.Generic;

namespace Bidi
{
	internal static partial class BidiAlgorithm
	{
		/// <summary>
		/// One entry per UTF-16 code unit, indexed directly by the char value; built once in the
		/// static constructor and only read afterwards.
		/// </summary>
		private static readonly CharInfo[] charTable;
		/// <summary>
		/// Class set passed to FindLimit so it stops at the end of a run of European terminators.
		/// </summary>
		private static readonly BidiClass[] terminatorClasses;
		/// <summary>
		/// Class set for FindLimit that spans a maximal run of neutrals and isolate formatting
		/// characters; it must match the isNeutral test in ResolveNeutralTypes.
		/// </summary>
		private static readonly BidiClass[] neutralClasses;

		static BidiAlgorithm()
		{
			// The table must exist before any call, since ClassifyText indexes it for every
			// character.
			charTable = (CharInfo[])CreateCharTable();
			terminatorClasses = new BidiClass[]
			{
				BidiClass.ET
			};
			neutralClasses = new BidiClass[]
			{
				BidiClass.B, BidiClass.S, BidiClass.WS,
				BidiClass.ON, BidiClass.LRI, BidiClass.RLI,
				BidiClass.FSI, BidiClass.PDI
			};
		}

		/// <summary>
		/// Decodes the packed resource sequentially, so every record must be read to reach the next
		/// one. Each record starts with a flag byte: bits 0-4 hold the class, bits 5-6 the bracket
		/// kind, and bit 7 says a two-byte mirror character follows. For example, flags 0xB2 give
		/// class 18 (ON), bracket 1 (Open) and a mirror, so the offset advances by 3.
		/// </summary>
		private static CharInfo[] BuildCharTable()
		{
			// Covers code units 0 through 65534.
			CharInfo[] table = new CharInfo[65535];
			byte[] data = (byte[])LoadUnicodeData();
			int offset = 0;
			for (int code = 0; code < 65535; code++)
			{
				byte flags = data[offset];
				bool hasMirror = flags >> 7 == 1;
				table[code] = new CharInfo
				{
					CodePoint = (ushort)code,
					Category = (BidiClass)(flags & 31),
					Bracket = (BracketKind)((flags & 96) >> 5),
					HasMirror = hasMirror,
					MirrorChar = hasMirror ? BitConverter.ToUInt16(data, offset + 1) : (ushort)0
				};
				// Records have variable length, so the offset depends on the mirror bit just read.
				offset += hasMirror ? 3 : 1;
			}

			return table;
		}

		/// <summary>
		/// Returns true when the first strong character outside isolates is L, or when there is
		/// none, because GetParagraphLevel then reports level 0.
		/// </summary>
		internal static bool IsLeftToRightText(object text)
		{
			byte[] classes = new byte[GetTextLength(text)];
			CharInfo[] infos = new CharInfo[((string)text).Length];
			ClassifyText(text, ref classes, ref infos);
			int[] matchingPdi;
			int[] matchingInitiator;
			// Isolate matching is needed so GetParagraphLevel can skip the contents of isolates.
			FindIsolatePairs(classes, out matchingPdi, out matchingInitiator);
			return GetParagraphLevel(classes, matchingPdi, -1, -1) == 0;
		}

		/// <summary>
		/// Returns the text in visual order, with mirrored glyphs substituted. paragraphLevel
		/// overrides automatic detection. Each lineBreaks entry is the exclusive end offset of a
		/// line; entries must ascend and the last must equal the text length, or later positions
		/// are left out of the order.
		/// </summary>
		internal static string ReorderText(object text,
		byte? paragraphLevel = default,
		int[] lineBreaks = null)
		{
			int length = ((string)text).Length;
			byte[] classes = new byte[((string)text).Length];
			byte[] levels = new byte[((string)text).Length];
			CharInfo[] infos = new CharInfo[((string)text).Length];
			ClassifyText(text, ref classes, ref infos);
			// Taken before ResolveExplicitLevels overwrites classes with override directions,
			// because the trailing-level reset needs the classes as they appeared in the text.
			byte[] originalClasses = (byte[])classes.Clone();
			int[] matchingPdi, matchingInitiator;
			FindIsolatePairs(classes, out matchingPdi, out matchingInitiator);
			byte? requested = paragraphLevel;
			byte baseLevel = requested.HasValue ? requested.GetValueOrDefault() : GetParagraphLevel(classes,
			matchingPdi, -1, -1);
			Fill(levels, baseLevel);
			ResolveExplicitLevels(baseLevel, classes, ref levels, matchingPdi);
			// Embedding and override codes become BN instead of being removed, so every array
			// stays aligned with the text positions.
			RemoveEmbeddingCodes(ref classes);
			List<List<int>> runs = SplitLevelRuns(levels);
			// Lets BuildIsolatingSequences jump from a matching PDI position straight to the level
			// run that holds it.
			int[] runIndexes = MapRunIndexes(runs, length);
			foreach (TextRun run in BuildIsolatingSequences(baseLevel,
			classes, levels, infos, runs, matchingInitiator, matchingPdi, runIndexes))
			{
				ResolveWeakTypes(run);
				ResolveNeutralTypes(run);
				ResolveImplicitLevels(run);
				// Each sequence works on copies, so its resolved types and levels only reach the
				// shared arrays here.
				WriteBack(run, ref classes, ref levels);
			}

			// Without explicit breaks, the whole text is treated as a single line.
			int[] breaks = lineBreaks ?? new int[] { classes.Length };
			int[] order = GetVisualOrder(baseLevel, originalClasses, levels, breaks);
			BidiClass mirrorClass = BidiClass.R;
			// For a right-to-left paragraph, the computed order is reversed as a whole. The
			// mirroring test then flips to L, because characters resolved as L end up in the
			// reversed context.
			if (baseLevel == 1)
			{
				Array.Reverse(order);
				mirrorClass = BidiClass.L;
			}

			char[] result = new char[((string)text).Length];
			for (int i = 0; i < order.Length; i++)
			{
				// Reads the resolved classes from WriteBack, so mirroring follows the final
				// direction and not the original class.
				result[i] = GetDisplayChar(text, classes, infos, order[i], mirrorClass);
			}

			return new string(result);
		}

		/// <summary>
		/// Both arrays must already be at least as long as the text. Each code unit is looked up on
		/// its own, so the two halves of a surrogate pair are classified separately.
		/// </summary>
		private static void ClassifyText(object text,
		ref byte[] classes,
		ref CharInfo[] infos)
		{
			for (int i = 0; i < GetTextLength(text); i++)
			{
				classes[i] = (byte)charTable[((string)text)[i]].Category;
				infos[i] = charTable[GetCharAt(text, i)];
			}
		}

		/// <summary>
		/// Scans positions from start up to, but not including, end; -1 means the whole array. The
		/// first L gives 0 and the first R or AL gives 1. For an isolate initiator, the loop jumps
		/// to its matching PDI and resumes after it. An unmatched initiator maps to the array
		/// length, which ends the scan. For example, classes [WS, RLI, L, PDI, R] skip to index 3
		/// and return 1 at index 4.
		/// </summary>
		private static byte GetParagraphLevel(object classes,
		object matchingPdi,
		int start = -1,
		int end = -1)
		{
			byte[] types = (byte[])classes;
			int first = start != -1 ? start : 0;
			int limit = end != -1 ? end : ((Array)classes).Length;
			for (int i = first; i < limit; i++)
			{
				BidiClass type = (BidiClass)types[i];
				if (type == BidiClass.L)
				{
					return 0;
				}

				if (type == BidiClass.AL || type == BidiClass.R)
				{
					return 1;
				}

				if (type == BidiClass.LRI || type == BidiClass.RLI || type == BidiClass.FSI)
				{
					i = ((int[])matchingPdi)[i];
				}
			}

			return 0;
		}

		/// <summary>
		/// Assigns embedding levels by walking the classes with a directional status stack. Isolate
		/// entries are marked so that PDI can pop back through any embeddings opened inside them.
		/// Because types is the caller's classes array, override directions are written into it in
		/// place.
		/// </summary>
		private static void ResolveExplicitLevels(byte paragraphLevel,
		object classes,
		ref byte[] levels,
		object matchingPdi)
		{
			byte[] types = (byte[])classes;
			// The stack starts with the paragraph entry, which has no override. B resets it to
			// that entry, and PDF never pops it.
			Stack<EmbeddingEntry> stack = new Stack<EmbeddingEntry>(127);
			EmbeddingEntry initial = default(EmbeddingEntry);
			initial.Level = paragraphLevel;
			initial.OverrideStatus = (byte)BidiClass.ON;
			initial.IsIsolate = false;
			stack.Push(initial);
			// The counters track initiators that were refused because the depth limit was reached,
			// so their matching PDF or PDI can be ignored instead of popping a valid entry.
			int overflowIsolateCount = 0;
			int overflowEmbeddingCount = 0;
			int validIsolateCount = 0;
			for (int i = 0; i < ((Array)classes).Length; i++)
			{
				BidiClass type = (BidiClass)types[i];
				switch (type)
				{
					case BidiClass.LRE:
					case BidiClass.LRO:
					case BidiClass.RLE:
					case BidiClass.RLO:
					case BidiClass.LRI:
					case BidiClass.RLI:
					case BidiClass.FSI:
						{
							bool isIsolate = type == BidiClass.RLI || type == BidiClass.LRI || type == BidiClass.FSI;
							if (isIsolate)
							{
								// An isolate initiator takes the level outside the isolate, so its
								// level is set before the new entry is pushed.
								levels[i] = stack.Peek().Level;
							}

							if (type == BidiClass.FSI)
							{
								// FSI takes its direction from the text between it and its
								// matching PDI; an R or AL found first turns it into RLI, and
								// anything else turns it into LRI.
								type = GetParagraphLevel(classes, matchingPdi, i + 1,
								((int[])matchingPdi)[i]) == 1 ? BidiClass.RLI : BidiClass.LRI;
							}

							byte newLevel;
							if (type == BidiClass.RLE || type == BidiClass.RLO || type == BidiClass.RLI)
							{
								// Right-to-left codes take the least odd level above the current
								// one. For example, 0 becomes 1 and 2 becomes 3.
								newLevel = (byte)GetNextEvenLevel(stack.Peek().Level);
							}
							else
							{
								// Left-to-right codes take the least even level above the current
								// one. For example, 0 becomes 2 and 1 becomes 2.
								newLevel = (byte)GetNextOddLevel(stack.Peek().Level);
							}

							// A new entry is pushed only below the depth limit and when no earlier
							// initiator overflowed; otherwise it is counted as overflow.
							if (newLevel <= 125 && overflowIsolateCount == 0 && overflowEmbeddingCount == 0)
							{
								if (isIsolate)
								{
									validIsolateCount++;
								}

								byte overrideStatus;
								if (type == BidiClass.RLO)
								{
									overrideStatus = (byte)BidiClass.R;
								}
								else if (type == BidiClass.LRO)
								{
									overrideStatus = (byte)BidiClass.L;
								}
								else
								{
									overrideStatus = (byte)BidiClass.ON;
								}

								EmbeddingEntry entry = default(EmbeddingEntry);
								entry.Level = newLevel;
								entry.OverrideStatus = overrideStatus;
								entry.IsIsolate = isIsolate;
								stack.Push(entry);
							}
							else if (overflowIsolateCount == 0)
							{
								overflowEmbeddingCount++;
							}

							break;
						}
					case BidiClass.PDF:
						// A PDF inside an overflowed isolate is ignored.
						if (overflowIsolateCount > 0)
						{
						}
						else if (overflowEmbeddingCount > 0)
						{
							overflowEmbeddingCount--;
						}
						else if (!stack.Peek().IsIsolate && CountStackEntries(stack) > 1)
						{
							stack.Pop();
						}

						break;
					case BidiClass.PDI:
						if (overflowIsolateCount > 0)
						{
							overflowIsolateCount--;
						}
						else if (validIsolateCount != 0)
						{
							// Closing a valid isolate also cancels any embedding overflow inside
							// it and pops every embedding opened within it, down to and including
							// the isolate entry.
							overflowEmbeddingCount = 0;
							while (!stack.Peek().IsIsolate)
							{
								stack.Pop();
							}

							stack.Pop();
							validIsolateCount--;
						}

						// Set after popping, so a PDI gets the same level as its initiator.
						levels[i] = stack.Peek().Level;
						break;
					case BidiClass.B:
						// A paragraph separator ends all embeddings and isolates and restores the
						// initial state.
						overflowEmbeddingCount = 0;
						overflowIsolateCount = 0;
						validIsolateCount = 0;
						stack.Clear();
						stack.Push(initial);
						levels[i] = paragraphLevel;
						break;
					default:
						levels[i] = stack.Peek().Level;
						if (stack.Peek().OverrideStatus != (byte)BidiClass.ON)
						{
							// Under an override, the character's class becomes L or R, which the
							// later passes then treat as strong.
							types[i] = stack.Peek().OverrideStatus;
						}

						break;
				}
			}
		}

		/// <summary>
		/// Resolves the weak classes of one isolating sequence in place, in separate passes whose
		/// order matters: each pass sees what the earlier ones wrote. run.Types and the array from
		/// GetLevelArray are the same array.
		/// </summary>
		private static void ResolveWeakTypes(TextRun run)
		{
			byte[] types = (byte[])GetLevelArray(run);
			for (int i = 0; i < GetNodeLength(run); i++)
			{
				byte current = types[i];
				// At the start of the sequence, the start-of-sequence direction stands in for the
				// previous type.
				BidiClass previous = (BidiClass)(i == 0 ? (byte)GetRunSos(run) : types[i - 1]);
				if (current == (byte)BidiClass.NSM)
				{
					bool afterIsolate = previous == BidiClass.LRI || previous == BidiClass.RLI
					|| previous == BidiClass.FSI || previous == BidiClass.PDI;
					// The scan moves forward and writes in place, so a chain of NSMs all take the
					// type of the character before the chain.
					types[i] = (byte)(afterIsolate ? BidiClass.ON : previous);
				}
			}

			for (int i = 0; i < run.Length; i++)
			{
				if (types[i] != (byte)BidiClass.EN)
				{
					continue;
				}

				// Searches back for the nearest strong type; only an AL found there turns the EN
				// into AN.
				for (int j = i - 1; j >= 0; j--)
				{
					BidiClass strong = (BidiClass)run.Types[j];
					if (strong == BidiClass.R || strong == BidiClass.AL || strong == BidiClass.L)
					{
						if (strong == BidiClass.AL)
						{
							types[i] = (byte)BidiClass.AN;
						}

						break;
					}
				}
			}

			for (int i = 0; i < GetNodeLength(run); i++)
			{
				if (types[i] == (byte)BidiClass.AL)
				{
					// Runs after the EN search above, because that search needs AL still present.
					run.Types[i] = (byte)BidiClass.R;
				}
			}

			// Only a single separator between two numbers is changed. For example, [EN, CS, EN]
			// gives [EN, EN, EN], while [EN, ES, AN] keeps its ES.
			for (int i = 1; i < GetNodeLength(run) - 1; i++)
			{
				BidiClass current = (BidiClass)types[i];
				BidiClass before = (BidiClass)types[i - 1];
				BidiClass after = (BidiClass)types[i + 1];
				if (current == BidiClass.ES && before == BidiClass.EN && after == BidiClass.EN)
				{
					types[i] = (byte)BidiClass.EN;
				}
				else if (current == BidiClass.CS
				&& ((before == BidiClass.EN && after == BidiClass.EN)
				|| (before == BidiClass.AN && after == BidiClass.AN)))
				{
					types[i] = (byte)before;
				}
			}

			for (int i = 0; i < GetNodeLength(run); i++)
			{
				if (types[i] != (byte)BidiClass.ET)
				{
					continue;
				}

				int start = i;
				// end is the first position after the run of ET characters.
				int end = ScanForClassFrom(run, start, GetNodeLength(run), terminatorClasses);
				BidiClass adjacent = start > 0 ? (BidiClass)types[start - 1] : GetRunSos(run);
				if (adjacent != BidiClass.EN)
				{
					// The run becomes EN if a European number sits either directly before it or
					// directly after it, with the sequence start and end directions used at the
					// edges.
					adjacent = end < run.Length ? (BidiClass)types[end] : run.Eos;
				}

				if (adjacent == BidiClass.EN)
				{
					FillTypeRange(run, start, end, BidiClass.EN);
				}

				// Skips the rest of the ET run. The loop increment also passes position end, which
				// is not an ET.
				i = end;
			}

			for (int i = 0; i < GetNodeLength(run); i++)
			{
				BidiClass type = (BidiClass)types[i];
				if (type == BidiClass.ET || type == BidiClass.ES || type == BidiClass.CS)
				{
					types[i] = (byte)BidiClass.ON;
				}
			}

			for (int i = 0; i < run.Length; i++)
			{
				if (types[i] != (byte)BidiClass.EN)
				{
					continue;
				}

				// A European number whose nearest strong type before it, or the start direction if
				// there is none, is L becomes L.
				BidiClass previousStrong = run.Sos;
				for (int j = i - 1; j >= 0; j--)
				{
					BidiClass type = (BidiClass)types[j];
					if (type == BidiClass.R || type == BidiClass.L || type == BidiClass.AL)
					{
						previousStrong = type;
						break;
					}
				}

				if (previousStrong == BidiClass.L)
				{
					run.Types[i] = (byte)BidiClass.L;
				}
			}
		}

		/// <summary>
		/// Pairs brackets among characters still classed as ON. openers works as a stack with the
		/// newest entry at index 0, and each entry holds the closing character the opener expects,
		/// taken from its mirror. A close bracket searches from the newest opener; on a match it
		/// records the pair and removes that opener and every newer one. Close brackets with no
		/// match are skipped.
		/// </summary>
		private static List<IndexRange> FindBracketPairs(TextRun run)
		{
			List<BracketEntry> openers = new List<BracketEntry>();
			List<IndexRange> pairs = new List<IndexRange>();
			for (int i = 0; i < run.Length; i++)
			{
				BidiClass type = (BidiClass)run.Types[i];
				BracketKind kind = run.Chars[i].Bracket;
				if (type == BidiClass.ON && kind == BracketKind.Open)
				{
					// When a 64th opener would be stacked, pairing stops and an empty list is
					// returned, so no bracket in the sequence is paired.
					if (openers.Count < 63)
					{
						ushort pairChar = run.Chars[i].MirrorChar;
						openers.Insert(0, new BracketEntry(pairChar, i));
					}
					else
					{
						openers.Clear();
						pairs.Clear();
						return pairs;
					}
				}
				else if (type == BidiClass.ON && kind == BracketKind.Close)
				{
					ushort code = run.Chars[i].CodePoint;
					for (int j = 0; j < openers.Count; j++)
					{
						BracketEntry opener = openers[j];
						if (opener.PairChar == code)
						{
							pairs.Add(new IndexRange(opener.Position, i));
							// The test runs before the decrement, so j+1 entries are removed: the
							// matched opener and every opener newer than it.
							while (j-- >= 0)
							{
								openers.RemoveAt(0);
							}
							break;
						}
					}
				}
			}

			// Sorting by opener position, through IndexRange.CompareTo, makes pairs resolve in
			// text order.
			pairs.Sort();
			return pairs;
		}

		/// <summary>
		/// Resolves bracket pairs first, then every other run of neutrals from its surroundings.
		/// Writes go into the same array the loops read, so later pairs and neutrals see the
		/// results of earlier ones.
		/// </summary>
		private static void ResolveNeutralTypes(TextRun run)
		{
			byte[] types = (byte[])GetLevelArray(run);
			List<IndexRange> pairs = FindBracketPairs(run);
			BidiClass embeddingDirection = GetLevelDirection(GetNodeLevel(run));
			foreach (IndexRange pair in pairs)
			{
				BidiClass found = BidiClass.ON;
				for (int i = pair.Start + 1; i < pair.End; i++)
				{
					// ToStrongDirection maps EN and AN to R and reports anything without a strong
					// direction as ON.
					BidiClass strong = GetStrongDirection(types[i]);
					if (strong == BidiClass.ON)
					{
						continue;
					}

					found = strong;
					// A strong type matching the embedding direction wins at once; otherwise the
					// last opposite strong type inside the brackets is kept.
					if (strong == embeddingDirection)
					{
						break;
					}
				}

				// Brackets with no strong type inside are left for the neutral pass below.
				if (found == BidiClass.ON)
				{
					continue;
				}

				if (found != embeddingDirection)
				{
					// With only the opposite direction inside, the nearest strong type before the
					// opener decides. An opposite context keeps the opposite direction, and an
					// embedding-direction context yields the embedding direction.
					found = GetRunSos(run);
					for (int i = pair.Start - 1; i >= 0; i--)
					{
						BidiClass strong = GetStrongDirection(types[i]);
						if (strong != BidiClass.ON)
						{
							found = strong;
							break;
						}
					}
				}

				SetTypeAt(run, pair.Start, found);
				SetTypeAt(run, pair.End, found);
				for (int i = pair.Start + 1; i < pair.End; i++)
				{
					if (types[i] != (byte)BidiClass.NSM)
					{
						break;
					}

					SetTypeAt(run, i, found);
				}

				// Only a contiguous run of NSM-classed characters right after each bracket takes
				// the bracket's new type.
				for (int i = pair.End + 1; i < run.Length; i++)
				{
					if (types[i] != (byte)BidiClass.NSM)
					{
						break;
					}

					SetType(run, i, found);
				}
			}

			for (int i = 0; i < run.Length; i++)
			{
				BidiClass type = (BidiClass)types[i];
				bool isNeutral = type == BidiClass.B || type == BidiClass.S
				|| type == BidiClass.WS || type == BidiClass.ON
				|| type == BidiClass.LRI || type == BidiClass.RLI
				|| type == BidiClass.FSI || type == BidiClass.PDI;
				if (!isNeutral)
				{
					continue;
				}

				int start = i;
				// end is the first position after the maximal run of neutrals.
				int end = ScanForClassFrom(run, start, run.Length, neutralClasses);
				BidiClass before;
				if (start != 0)
				{
					before = (BidiClass)types[start - 1];
					// Numbers count as R when deciding the direction of neutrals.
					if (before == BidiClass.AN || before == BidiClass.EN)
					{
						before = BidiClass.R;
					}
				}
				else
				{
					before = GetRunSos(run);
				}

				BidiClass after;
				if (end != GetNodeLength(run))
				{
					after = (BidiClass)types[end];
					if (after == BidiClass.AN || after == BidiClass.EN)
					{
						after = BidiClass.R;
					}
				}
				else
				{
					after = GetRunEos(run);
				}

				// Neutrals between matching directions take that direction; otherwise they take
				// the embedding direction. For example, at level 0, [R, WS, EN] makes the WS R,
				// while [L, WS, R] makes it L.
				if (before == after)
				{
					FillTypes(run, start, end, before);
				}
				else
				{
					FillTypes(run, start, end, GetLevelDirection(GetNodeLevel(run)));
				}

				// The loop increment then moves past position end, which is not neutral.
				i = end;
			}
		}

		/// <summary>
		/// Raises each character's level from the sequence level by its resolved type, into a fresh
		/// Levels buffer that WriteBack later copies out. On an even level, R gains 1 and AN or EN
		/// gain 2; on an odd level, L, AN and EN gain 1. For example, EN at level 0 becomes 2.
		/// </summary>
		private static void ResolveImplicitLevels(TextRun run)
		{
			byte level = GetNodeLevel(run);
			SetNodeBuffer(run, new byte[GetNodeLength(run)]);
			FillNodeBytes(GetNodeBuffer(run), GetNodeLevel(run));
			byte[] levels = (byte[])GetNodeBuffer(run);
			for (int i = 0; i < run.Length; i++)
			{
				BidiClass type = (BidiClass)run.Types[i];
				if (!IsOddLevelValue(level))
				{
					if (type == BidiClass.R)
					{
						levels[i]++;
					}
					else if (type == BidiClass.AN || type == BidiClass.EN)
					{
						levels[i] += 2;
					}
				}
				else if (type == BidiClass.L || type == BidiClass.AN || type == BidiClass.EN)
				{
					levels[i]++;
				}
			}
		}

		/// <summary>
		/// Indexes maps each sequence position back to its position in the paragraph, so the
		/// sequence's characters can be scattered even when they are not contiguous.
		/// </summary>
		private static void WriteBack(TextRun run,
		ref byte[] classes,
		ref byte[] levels)
		{
			for (int i = 0; i < run.Length; i++)
			{
				int index = run.Indexes[i];
				classes[index] = ((byte[])GetLevelArray(run))[i];
				levels[index] = ((byte[])GetNodeBuffer(run))[i];
			}
		}

		/// <summary>
		/// Resets trailing levels, then reorders each line from the resulting levels.
		/// </summary>
		private static int[] GetVisualOrder(byte paragraphLevel,
		object classes,
		object levels,
		object lineBreaks)
		{
			return ReorderLines(ComputeLevelsFor(paragraphLevel,
			classes, levels, lineBreaks), lineBreaks);
		}

		/// <summary>
		/// matchingPdi holds, for each isolate initiator, the index of its matching PDI, or the
		/// text length when none exists; for any other position it holds -1. matchingInitiator
		/// holds, for each matched PDI, its initiator's index, and -1 everywhere else. For example,
		/// [RLI, LRI, PDI, PDI] gives matchingPdi[0]=3 and matchingPdi[1]=2.
		/// </summary>
		private static void FindIsolatePairs(object classes,
		out int[] matchingPdi,
		out int[] matchingInitiator)
		{
			byte[] types = (byte[])classes;
			int[] pdis = new int[((Array)classes).Length];
			int[] initiators = new int[((Array)classes).Length];
			for (int i = 0; i < initiators.Length; i++)
			{
				initiators[i] = -1;
			}

			for (int i = 0; i < ((Array)classes).Length; i++)
			{
				BidiClass type = (BidiClass)types[i];
				if (type == BidiClass.LRI || type == BidiClass.RLI || type == BidiClass.FSI)
				{
					// Nested initiators raise the depth, so only the PDI that brings it back to
					// zero matches.
					int depth = 1;
					bool found = false;
					for (int k = i + 1; k < ((Array)classes).Length; k++)
					{
						BidiClass next = (BidiClass)types[k];
						if (next == BidiClass.LRI || next == BidiClass.RLI || next == BidiClass.FSI)
						{
							depth++;
						}
						else if (next == BidiClass.PDI)
						{
							depth--;
							if (depth == 0)
							{
								found = true;
								pdis[i] = k;
								initiators[k] = i;
								break;
							}
						}
					}

					if (!found)
					{
						pdis[i] = ((Array)classes).Length;
					}
				}
				else
				{
					pdis[i] = -1;
				}
			}

			matchingPdi = pdis;
			matchingInitiator = initiators;
		}

		private static void RemoveEmbeddingCodes(ref byte[] classes)
		{
			for (int i = 0; i < classes.Length; i++)
			{
				BidiClass type = (BidiClass)classes[i];
				if (type == BidiClass.LRE || type == BidiClass.RLE
				|| type == BidiClass.LRO || type == BidiClass.RLO)
				{
					classes[i] = (byte)BidiClass.BN;
				}
			}
		}

		/// <summary>
		/// Splits positions into maximal runs of equal level, in text order. -1 is a level no
		/// position has, so the first position always starts a run. Empty input yields no runs.
		/// </summary>
		private static List<List<int>>
		SplitLevelRuns(object levels)
		{
			List<int> run = new List<int>();
			List<List<int>> runs = new List<List<int>>();
			sbyte currentLevel = -1;
			for (int i = 0; i < ((Array)levels).Length; i++)
			{
				if (((byte[])levels)[i] != currentLevel)
				{
					if (currentLevel >= 0)
					{
						runs.Add(run);
						run = new List<int>();
					}

					currentLevel = (sbyte)((byte[])levels)[i];
				}

				run.Add(i);
			}

			if (run.Count > 0)
			{
				runs.Add(run);
			}

			return runs;
		}

		private static int[] MapRunIndexes(List<List<int>> runs,
		int length)
		{
			int[] runIndexes = new int[length];
			for (int r = 0; r < runs.Count; r++)
			{
				for (int k = 0; k < runs[r].Count;
				k++)
				{
					int index = runs[r][k];
					runIndexes[index] = r;
				}
			}

			return runIndexes;
		}

		/// <summary>
		/// Builds one TextRun per isolating run sequence. A level run that starts with a matched
		/// PDI is skipped, because it is appended to the sequence of its initiator. A sequence
		/// ending in a matched isolate initiator keeps adding the level run that holds its PDI
		/// until it ends some other way.
		/// </summary>
		private static List<TextRun> BuildIsolatingSequences(byte paragraphLevel,
		object classes,
		object levels,
		object infos,
		List<List<int>> runs,
		object matchingInitiator,
		object matchingPdi,
		object runIndexes)
		{
			List<TextRun> sequences = new List<TextRun>(runs.Count);
			foreach (List<int> run in runs)
			{
				int first = run[0];
				if (((byte[])classes)[first] != (byte)BidiClass.PDI ||
				((int[])matchingInitiator)[first] == -1)
				{
					List<int> indexes = new List<int>(run);
					int last = indexes[indexes.Count - 1];
					BidiClass lastType = (BidiClass)((byte[])classes)[last];
					bool endsWithInitiator = lastType == BidiClass.RLI || lastType == BidiClass.LRI
					|| lastType == BidiClass.FSI;
					int pdi = ((int[])matchingPdi)[last];
					// An initiator without a match points at the text length, which ends the
					// chaining.
					while (endsWithInitiator && pdi != ((Array)classes).Length)
					{
						int runIndex = ((int[])runIndexes)[pdi];
						List<int> nextRun = runs[runIndex];
						indexes.AddRange(nextRun);
						last = nextRun[nextRun.Count - 1];
						lastType = (BidiClass)((byte[])classes)[last];
						endsWithInitiator = lastType == BidiClass.RLI || lastType == BidiClass.LRI
						|| lastType == BidiClass.FSI;
						pdi = ((int[])matchingPdi)[last];
					}

					sequences.Add(new TextRun(paragraphLevel, indexes, (byte[])classes,
					(byte[])levels, (CharInfo[])infos));
				}
			}

			return sequences;
		}

		/// <summary>
		/// Copies the sequence's classes and character data out of the paragraph arrays. The level
		/// comes from its first position. The start direction is taken from the higher of that
		/// level and the level of the preceding character, or the paragraph level at the start of
		/// the text. For example, level 1 after a character at level 2 gives max 2, so the start
		/// direction is L.
		/// </summary>
		private static void InitializeRun(TextRun run,
		byte paragraphLevel,
		List<int> indexes,
		object classes,
		object levels,
		object infos)
		{
			run.Length = indexes.Count;
			run.Indexes = indexes.ToArray();
			run.Types = new byte[indexes.Count];
			for (int i = 0; i < run.Length; i++)
			{
				run.Types[i] = ((byte[])classes)[indexes[i]];
			}

			run.Chars = new CharInfo[indexes.Count];
			for (int i = 0; i < run.Length; i++)
			{
				run.Chars[i] = ((CharInfo[])infos)[indexes[i]];
			}

			byte level = ((byte[])levels)[indexes[0]];
			run.Level = level;
			int previous = indexes[0] - 1;
			byte previousLevel = previous >= 0 ? ((byte[])levels)[previous] : paragraphLevel;
			run.Sos = DirectionOfLevel(Math.Max(level, previousLevel));
			BidiClass lastType = (BidiClass)run.Types[run.Length - 1];
			int last = indexes[run.Length - 1];
			byte lastLevel = ((byte[])levels)[last];
			// After the last character, or after a trailing isolate initiator, the paragraph level
			// stands in for the next level.
			byte nextLevel = indexes[run.Length - 1] + 1 < ((Array)classes).Length
			&& lastType != BidiClass.LRI && lastType != BidiClass.RLI
			&& lastType != BidiClass.FSI ? ((byte[])levels)[last + 1] : paragraphLevel;
			// The higher of the two levels decides, just as it does for the start direction.
			run.Eos = DirectionOfLevel(Math.Max(lastLevel, nextLevel));
		}

		private static void Fill(object array,
		byte value)
		{
			for (int i = 0; i < ((Array)array).Length; i++)
			{
				((byte[])array)[i] = value;
			}
		}

		/// <summary>
		/// Returns the first index from start whose run type is not in classSet, or end when every
		/// type up to end is in the set.
		/// </summary>
		private static int FindLimit(object run,
		int start,
		int end,
		object classSet)
		{
			BidiClass[] set = (BidiClass[])classSet;
			for (; start < end; start++)
			{
				BidiClass type = (BidiClass)((byte[])GetLevelArray(run))[start];
				bool inSet = false;
				for (int i = 0; i < set.Length; i++)
				{
					if (type == set[i])
					{
						inSet = true;
						break;
					}
				}

				if (!inSet)
				{
					return start;
				}
			}

			return end;
		}

		private static void FillTypeRange(object run,
		int start,
		int end,
		BidiClass type)
		{
			for (int i = start; i < end; i++)
			{
				((byte[])GetLevelArray(run))[i] = (byte)type;
			}
		}

		private static void SetType(object run,
		int index,
		BidiClass type)
		{
			((byte[])GetLevelArray(run))[index] = (byte)type;
		}

		/// <summary>
		/// 0 gives 1, 1 gives 3 and 2 gives 3.
		/// </summary>
		private static int LeastGreaterOdd(int level)
		{
			return IsOdd(level) ? level + 2 : level + 1;
		}

		/// <summary>
		/// 0 gives 2, 1 gives 2 and 2 gives 4.
		/// </summary>
		private static int LeastGreaterEven(int level)
		{
			return IsOddLevelValue(level) ? level + 1 : level + 2;
		}

		private static bool IsOdd(int level)
		{
			return (level & 1) == 1;
		}

		/// <summary>
		/// Even levels run left to right and odd levels right to left.
		/// </summary>
		private static BidiClass DirectionOfLevel(byte level)
		{
			return (level & 1) == 0 ? BidiClass.L : BidiClass.R;
		}

		/// <summary>
		/// Works on the original classes, before any override or resolution. A segment or paragraph
		/// separator goes back to the paragraph level, together with isolate initiators directly
		/// before it. Isolate initiators at the end of each line are reset as well. The levels
		/// array is changed in place and returned.
		/// </summary>
		private static byte[] ResetTrailingLevels(byte paragraphLevel,
		object classes,
		object lineLevels,
		object lineBreaks)
		{
			byte[] types = (byte[])classes;
			byte[] levels = (byte[])lineLevels;
			for (int i = 0; i < levels.Length; i++)
			{
				BidiClass type = (BidiClass)types[i];
				if (type == BidiClass.S || type == BidiClass.B)
				{
					levels[i] = paragraphLevel;

					for (int j = i - 1; j >= 0; j--)
					{
						BidiClass before = (BidiClass)types[j];
						if (before != BidiClass.LRI && before != BidiClass.RLI && before != BidiClass.FSI)
						{
							break;
						}

						levels[j] = paragraphLevel;
					}
				}
			}

			int lineStart = 0;
			for (int k = 0; k < ((Array)lineBreaks).Length; k++)
			{
				int lineEnd = ((int[])lineBreaks)[k];
				for (int m = lineEnd - 1; m >= lineStart; m--)
				{
					BidiClass type = (BidiClass)types[m];
					if (type != BidiClass.LRI && type != BidiClass.RLI && type != BidiClass.FSI)
					{
						break;
					}

					levels[m] = paragraphLevel;
				}

				lineStart = lineEnd;
			}

			return levels;
		}

		/// <summary>
		/// Reorders each line on its own from a copy of its levels, then shifts the line-relative
		/// indexes by the line's start so they refer to the whole text.
		/// </summary>
		private static int[]
		ReorderLines(object levels,
		object lineBreaks)
		{
			int[] order = new int[((Array)levels).Length];
			int lineStart = 0;
			for (int k = 0; k < ((Array)lineBreaks).Length; k++)
			{
				int lineEnd = ((int[])lineBreaks)[k];
				byte[] lineLevels = new byte[lineEnd - lineStart];
				Array.Copy((Array)levels,
				lineStart, lineLevels, 0, lineLevels.Length);
				int[] lineOrder = (int[])BuildReorderIndexFor(lineLevels);
				for (int j = 0; j < lineOrder.Length; j++)
				{
					order[lineStart + j] = lineOrder[j] + lineStart;
				}

				lineStart = lineEnd;
			}

			return order;
		}

		/// <summary>
		/// Reverses every maximal run at or above each level, starting from the highest level and
		/// going down to the lowest odd level. For example, levels [0,1,1,2] first reverse just
		/// index 3, then indexes 1 through 3, giving the order [0,3,2,1]. With no odd level,
		/// lowestOdd stays 127 and nothing is reversed.
		/// </summary>
		private static int[] ComputeReordering(object levels)
		{
			byte[] lineLevels = (byte[])levels;
			int length = ((Array)levels).Length;
			int[] order = new int[length];
			for (int i = 0; i < length; i++)
			{
				order[i] = i;
			}

			byte highest = 0;
			byte lowestOdd = 127;
			for (int i = 0; i < lineLevels.Length; i++)
			{
				byte level = lineLevels[i];
				if (level > highest)
				{
					highest = level;
				}

				if (IsOdd(level) && level < lowestOdd)
				{
					lowestOdd = level;
				}
			}

			for (int level = highest; level >= lowestOdd; level--)
			{
				for (int i = 0; i < length; i++)
				{
					if (lineLevels[i] < level)
					{
						continue;
					}

					int start = i;
					int limit = i + 1;
					while (limit < length && lineLevels[limit] >= level)
					{
						limit++;
					}

					for (int low = start, high = limit - 1; low < high; low++, high--)
					{
						int swap = order[low];
						order[low] = order[high];
						order[high] = swap;
					}

					i = limit;
				}
			}

			return order;
		}

		private static char GetDisplayChar(object text,
		object classes,
		object infos,
		int index,
		BidiClass mirrorClass)
		{
			byte type = ((byte[])classes)[index];
			ushort mirror = ((CharInfo[])infos)[index].MirrorChar;
			// A character is mirrored only when its table entry has a mirror character and its
			// resolved class equals the class ReorderText chose.
			if (type == (byte)mirrorClass && ((CharInfo[])infos)[index].HasMirror)
			{
				return (char)mirror;
			}

			return GetCharAt(text, index);
		}

		/// <summary>
		/// Collapses a class to a direction for bracket resolution: numbers count as R, and ON
		/// stands for having no strong direction.
		/// </summary>
		private static BidiClass ToStrongDirection(byte value)
		{
			BidiClass type = (BidiClass)value;
			switch (type)
			{
				case BidiClass.L:
					return BidiClass.L;
				case BidiClass.R:
				case BidiClass.AL:
				case BidiClass.EN:
				case BidiClass.AN:
					return BidiClass.R;
				default:
					return BidiClass.ON;
			}
		}

		/// <summary>
		/// Returns the packed class and mirror data that BuildCharTable decodes.
		/// </summary>
		internal static object LoadUnicodeData()
		{
			return Telvozo.MyFamilyTree.
			Properties.Resources.UnicodeData;
		}

		internal static int GetTextLength(object text)
		{
			return ((string)text).Length;
		}

		internal static char GetCharAt(object text, int index)
		{
			return ((string)text)[index];
		}

		/// <summary>
		/// Returns the least odd level above the given one; ResolveExplicitLevels uses it for RLE,
		/// RLO and RLI.
		/// </summary>
		internal static int GetNextEvenLevel(int level)
		{
			return LeastGreaterOdd(level);
		}

		/// <summary>
		/// Returns the least even level above the given one; ResolveExplicitLevels uses it for LRE,
		/// LRO and LRI.
		/// </summary>
		internal static int GetNextOddLevel(int level)
		{
			return LeastGreaterEven(level);
		}

		internal static int CountStackEntries(object stack)
		{
			return ((Stack<EmbeddingEntry>)stack).Count;
		}

		/// <summary>
		/// Returns the run's type array, not its levels; the weak and neutral passes edit this
		/// array in place.
		/// </summary>
		internal static object GetLevelArray(object run)
		{
			return ((TextRun)run).Types;
		}

		private static BidiClass GetRunSos(object run)
		{
			return ((TextRun)run).Sos;
		}

		internal static int GetNodeLength(object run)
		{
			return ((TextRun)run).Length;
		}

		internal static int ScanForClassFrom(object run, int start, int end, object classSet)
		{
			return FindLimit(run, start, end, classSet);
		}

		internal static byte GetNodeLevel(object run)
		{
			return ((TextRun)run).Level;
		}

		private static BidiClass GetLevelDirection(byte level)
		{
			return DirectionOfLevel(level);
		}

		private static BidiClass GetStrongDirection(byte value)
		{
			return ToStrongDirection(value);
		}

		private static void SetTypeAt(object run,
		int index,
		BidiClass type)
		{
			SetType(run, index, type);
		}

		private static BidiClass GetRunEos(object run)
		{
			return ((TextRun)run).Eos;
		}

		private static void FillTypes(object run,
		int start,
		int end,
		BidiClass type)
		{
			FillTypeRange(run, start, end, type);
		}

		internal static void SetNodeBuffer(object run,
		object levels)
		{
			((TextRun)run).Levels = (byte[])levels;
		}

		internal static object GetNodeBuffer(object run)
		{
			return ((TextRun)run).Levels;
		}

		internal static void FillNodeBytes(object array,
		byte value)
		{
			Fill(array, value);
		}

		internal static bool IsOddLevelValue(int level)
		{
			return IsOdd(level);
		}

		internal static object ComputeLevelsFor(byte paragraphLevel, object classes,
		object lineLevels, object lineBreaks)
		{
			return ResetTrailingLevels(paragraphLevel, classes, lineLevels, lineBreaks);
		}

		internal static object BuildReorderIndexFor(object levels)
		{
			return ComputeReordering(levels);
		}

		internal static object CreateCharTable()
		{
			return BuildCharTable();
		}

		private readonly partial struct IndexRange : IComparable
		{
			/// <summary>
			/// Start is the opener position and End the closer position of a bracket pair.
			/// </summary>
			internal readonly int End;
			internal readonly int Start;
			internal IndexRange(int start, int end)
			{
				Start = start;
				End = end;
			}
			/// <summary>
			/// Orders pairs by opener position only. Null and non-IndexRange arguments throw, with
			/// messages looked up by numeric id.
			/// </summary>
			public int CompareTo(object obj)
			{
				if (obj == null)
				{
					throw new ArgumentNullException
					((string)LookupString(76408));
				}

				if (!(obj is IndexRange))
				{
					throw new ArgumentException
					((string)LookupString(324972));
				}

				IndexRange other = (IndexRange)obj;
				return Start.CompareTo(other.Start);
			}
			internal static object LookupString(int id)
			{
				return Localization3.StringTable.cwao(id);
			}
		}

		private readonly struct BracketEntry
		{
			/// <summary>
			/// The closing character that matches this opener, taken from the opener's mirror
			/// entry.
			/// </summary>
			internal readonly ushort PairChar;
			internal readonly int Position;
			internal BracketEntry(ushort pairChar, int position)
			{
				PairChar = pairChar;
				Position = position;
			}
		}

		/// <summary>
		/// One isolating run sequence. Indexes maps each local position to its paragraph position.
		/// Types is a local copy of the classes that the resolution passes rewrite. Levels stays
		/// null until ResolveImplicitLevels fills it.
		/// </summary>
		private class TextRun
		{
			internal byte Level { get; set; }
			internal BidiClass Sos { get; set; }
			internal BidiClass Eos { get; set; }
			internal int Length { get; set; }
			internal int[] Indexes { get; set; }
			internal byte[] Types { get; set; }
			internal CharInfo[] Chars { get; set; }
			internal byte[] Levels { get; set; }
			public TextRun(byte paragraphLevel,
			List<int> indexes,
			byte[] classes,
			byte[] levels,
			CharInfo[] infos)
			{
				InitializeRun(this, paragraphLevel,
				indexes, classes, levels, infos);
			}
		}

		/// <summary>
		/// Values come from bits 5-6 of each record. A character with neither value set is not a
		/// bracket.
		/// </summary>
		private enum BracketKind : byte
		{
			Open = 1,
			Close = 2
		}

		/// <summary>
		/// The numeric values must match the low five bits of each record, since BuildCharTable
		/// casts them directly.
		/// </summary>
		private enum BidiClass : byte
		{
			L = 0,
			LRE = 1,
			LRO = 2,
			R = 3,
			AL = 4,
			RLE = 5,
			RLO = 6,
			PDF = 7,
			EN = 8,
			ES = 9,
			ET = 10,
			AN = 11,
			CS = 12,
			NSM = 13,
			BN = 14,
			B = 15,
			S = 16,
			WS = 17,
			ON = 18,
			LRI = 19,
			RLI = 20,
			FSI = 21,
			PDI = 22
		}

		private struct EmbeddingEntry
		{
			internal byte Level;
			/// <summary>
			/// Holds a class value: ON means no override, while L or R forces that class on the
			/// characters the entry covers.
			/// </summary>
			internal byte OverrideStatus;
			internal bool IsIsolate;
		}

		private struct CharInfo
		{
			internal ushort CodePoint;
			internal ushort MirrorChar;
			internal BidiClass Category;
			internal BracketKind Bracket;
			internal bool HasMirror;
		}
	}
}
