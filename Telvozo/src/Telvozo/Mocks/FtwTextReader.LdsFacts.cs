using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Telvozo.MyFamilyTree;
using Telvozo.Authentication;

namespace Telvozo.Mocks
{
	internal partial class FtwTextReader
	{
		/// <summary>
		/// Builds one ordinance fact from the current entry and consumes its sub-lines. Only direct
		/// children (one level deeper than the entry) are read; any other line inside the block is
		/// skipped whole by ChangeAdapter, so the reader stays aligned with the entry's structure.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static LDSFact UpdateAdapter(object context, object counter)
		{
			object fact;
			string factTag = (string)DeleteSupportedRecord(_WorkerSchema);
			// Two tag variants map to the same baptism fact here, and the next branch also builds
			// a baptism fact. The status branch further down repeats all four tags, so a new
			// baptism tag must be added in both places.
			if (ConcatSupportedRecord(factTag, StopSupportedRecord(56546)) || ConcatSupportedRecord(factTag, StopSupportedRecord(56572)))
			{
				// Each branch binds its own cached SetMember call site, created once on first use
				// and reused on later calls. Because the sites are static, this caching is shared
				// across all calls to the method.
				fact = new LDSBaptismFact((string)StopSupportedRecord(59140));
				if (ExpressionPrototypeFilter._MapperIssuer == null)
				{
					ExpressionPrototypeFilter._MapperIssuer = CallSite<Func<CallSite, object, FactType, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59152), typeof(FtwTextReader), new CSharpArgumentInfo[]
					{
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
					}));
				}
				ExpressionPrototypeFilter._MapperIssuer.Target(ExpressionPrototypeFilter._MapperIssuer, fact, FactType.LDS);
			}
			else if (ConcatSupportedRecord(factTag, StopSupportedRecord(56598)) || ConcatSupportedRecord(factTag, StopSupportedRecord(56630)))
			{
				fact = new LDSBaptismFact((string)StopSupportedRecord(59172));
				if (ExpressionPrototypeFilter.tagIssuer == null)
				{
					ExpressionPrototypeFilter.tagIssuer = CallSite<Func<CallSite, object, FactType, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59152), typeof(FtwTextReader), new CSharpArgumentInfo[]
					{
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
					}));
				}
				ExpressionPrototypeFilter.tagIssuer.Target(ExpressionPrototypeFilter.tagIssuer, fact, FactType.LDS);
			}
			else if (ConcatSupportedRecord(factTag, StopSupportedRecord(57860)))
			{
				// The spouse sealing is the only branch typed FamilyLDS; every other ordinance,
				// including the fallback, is typed LDS.
				fact = new LDSSpouseSealingFact((string)StopSupportedRecord(29274));
				if (ExpressionPrototypeFilter._ContainerIssuer == null)
				{
					ExpressionPrototypeFilter._ContainerIssuer = CallSite<Func<CallSite, object, FactType, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59152), typeof(FtwTextReader), new CSharpArgumentInfo[]
					{
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
					}));
				}
				ExpressionPrototypeFilter._ContainerIssuer.Target(ExpressionPrototypeFilter._ContainerIssuer, fact, FactType.FamilyLDS);
			}
			else if (ConcatSupportedRecord(factTag, StopSupportedRecord(56666)))
			{
				fact = new LDSEndowmentFact((string)StopSupportedRecord(59184));
				if (ExpressionPrototypeFilter.contextIssuer == null)
				{
					ExpressionPrototypeFilter.contextIssuer = CallSite<Func<CallSite, object, FactType, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59152), typeof(FtwTextReader), new CSharpArgumentInfo[]
					{
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
					}));
				}
				ExpressionPrototypeFilter.contextIssuer.Target(ExpressionPrototypeFilter.contextIssuer, fact, FactType.LDS);
			}
			else if (ConcatSupportedRecord(factTag, StopSupportedRecord(56688)))
			{
				fact = new LDSChildSealingFact((string)StopSupportedRecord(59196));
				if (ExpressionPrototypeFilter._ExporterIssuer == null)
				{
					ExpressionPrototypeFilter._ExporterIssuer = CallSite<Func<CallSite, object, FactType, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59152), typeof(FtwTextReader), new CSharpArgumentInfo[]
					{
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
					}));
				}
				ExpressionPrototypeFilter._ExporterIssuer.Target(ExpressionPrototypeFilter._ExporterIssuer, fact, FactType.LDS);
			}
			else
			{
				// An unrecognised entry tag still produces a baptism fact, named after the raw
				// tag, so the caller always gets a fact back and the sub-lines are still read.
				fact = new LDSBaptismFact((string)DeleteSupportedRecord(_WorkerSchema));
				if (ExpressionPrototypeFilter.pageIssuer == null)
				{
					ExpressionPrototypeFilter.pageIssuer = CallSite<Func<CallSite, object, FactType, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59152), typeof(FtwTextReader), new CSharpArgumentInfo[]
					{
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
						(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
					}));
				}
				ExpressionPrototypeFilter.pageIssuer.Target(ExpressionPrototypeFilter.pageIssuer, fact, FactType.LDS);
			}

			// The entry's level is captured before the loop because _WorkerSchema moves on to each
			// child line, and all level checks compare against this starting value.
			int? level = ((GedcomLineBase)_WorkerSchema).Level;
			// Runs until there are no more lines or m_ComposerSchema is set. VisitAdapter decides,
			// from the captured level, when the block has ended.
			while (ChangeSupportedRecord() && !m_ComposerSchema)
			{
				DefineSupportedRecord();
				if (VisitAdapter(level))
				{
					break;
				}
				// Only lines exactly one level deeper are handled. A deeper line that was not
				// consumed with its parent is skipped whole. If level is null, level + 1 is null,
				// the comparison is always true, and every child is skipped.
				if (((GedcomLineBase)_WorkerSchema).Level != level + 1)
				{
					ChangeAdapter(string.Empty, null);
					continue;
				}

				// The child tag is read again for each line. Handling then depends on both this
				// tag and the outer factTag.
				string tag = (string)DeleteSupportedRecord(_WorkerSchema);
				if (ConcatSupportedRecord(tag, StopSupportedRecord(55426)))
				{
					PrintSupportedRecord(context, fact as Fact);
				}
				else if (ConcatSupportedRecord(tag, StopSupportedRecord(59208)))
				{
					// Each status setter is cached on its own call site because the enum type
					// differs per ordinance. The value falls back to Blank when PushAdapter cannot
					// map the text.
					if (ConcatSupportedRecord(factTag, StopSupportedRecord(56546)) || ConcatSupportedRecord(factTag, StopSupportedRecord(56598)) || ConcatSupportedRecord(factTag, StopSupportedRecord(56630)) || ConcatSupportedRecord(factTag, StopSupportedRecord(56572)))
					{
						if (ExpressionPrototypeFilter.advisorIssuer == null)
						{
							ExpressionPrototypeFilter.advisorIssuer = CallSite<Func<CallSite, object, LDSBaptismDateStatus, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59306), typeof(FtwTextReader), new CSharpArgumentInfo[]
							{
								(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
								(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType, null)
							}));
						}
						ExpressionPrototypeFilter.advisorIssuer.Target(ExpressionPrototypeFilter.advisorIssuer, fact, PushAdapter<LDSBaptismDateStatus>(ListSupportedRecord(_WorkerSchema), LDSBaptismDateStatus.Blank));
					}
					else if (ConcatSupportedRecord(factTag, StopSupportedRecord(57860)))
					{
						if (ExpressionPrototypeFilter._ConfigIssuer == null)
						{
							ExpressionPrototypeFilter._ConfigIssuer = CallSite<Func<CallSite, object, LDSSpouseSealingDateStatus, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59386), typeof(FtwTextReader), new CSharpArgumentInfo[]
							{
								(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
								(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType, null)
							}));
						}
						ExpressionPrototypeFilter._ConfigIssuer.Target(ExpressionPrototypeFilter._ConfigIssuer, fact, PushAdapter<LDSSpouseSealingDateStatus>(ListSupportedRecord(_WorkerSchema), LDSSpouseSealingDateStatus.Blank));
					}
					else if (ConcatSupportedRecord(factTag, StopSupportedRecord(56666)))
					{
						if (ExpressionPrototypeFilter._MockIssuer == null)
						{
							ExpressionPrototypeFilter._MockIssuer = CallSite<Func<CallSite, object, LDSEndowmentDateStatus, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59344), typeof(FtwTextReader), new CSharpArgumentInfo[]
							{
								(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
								(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType, null)
							}));
						}
						ExpressionPrototypeFilter._MockIssuer.Target(ExpressionPrototypeFilter._MockIssuer, fact, PushAdapter<LDSEndowmentDateStatus>(ListSupportedRecord(_WorkerSchema), LDSEndowmentDateStatus.Blank));
					}
					else if (ConcatSupportedRecord(factTag, StopSupportedRecord(56688)))
					{
						if (ExpressionPrototypeFilter.baseIssuer == null)
						{
							ExpressionPrototypeFilter.baseIssuer = CallSite<Func<CallSite, object, LDSChildSealingDateStatus, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59436), typeof(FtwTextReader), new CSharpArgumentInfo[]
							{
								(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
								(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType, null)
							}));
						}
						ExpressionPrototypeFilter.baseIssuer.Target(ExpressionPrototypeFilter.baseIssuer, fact, PushAdapter<LDSChildSealingDateStatus>(ListSupportedRecord(_WorkerSchema), LDSChildSealingDateStatus.Blank));
					}

					// Looks one line ahead for a date sub-line two levels below the entry. When
					// present, that date line is skipped whole. When absent, _SpecificationSchema
					// is cleared, which appears to make the loop re-read the line just peeked
					// instead of losing it.
					DefineSupportedRecord();
					if (ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(54042)) && ((GedcomLineBase)_WorkerSchema).Level == level + 2)
					{
						ChangeAdapter(string.Empty, null);
					}
					else
					{
						_SpecificationSchema = false;
					}
				}
				else if (ConcatSupportedRecord(tag, StopSupportedRecord(56104)))
				{
					// This sub-tag carries meaning only for a child sealing and is passed to
					// DisableSupportedDescriptor with the counter. Under any other ordinance it is
					// skipped.
					if (ConcatSupportedRecord(factTag, StopSupportedRecord(56688)))
					{
						DisableSupportedDescriptor(fact as Fact, counter);
					}
					else
					{
						ChangeAdapter(string.Empty, null);
					}
				}
				else if (ConcatSupportedRecord(tag, StopSupportedRecord(54000)))
				{
					if (ExpressionPrototypeFilter.m_ServerIssuer == null)
					{
						ExpressionPrototypeFilter.m_ServerIssuer = CallSite<Action<CallSite, object, Citation>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, (string)StopSupportedRecord(59272), null, typeof(FtwTextReader), new CSharpArgumentInfo[]
						{
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
					}
					if (ExpressionPrototypeFilter._IdentifierIssuer == null)
					{
						ExpressionPrototypeFilter._IdentifierIssuer = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(51226), typeof(FtwTextReader), new CSharpArgumentInfo[]
						{
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null)
						}));
					}
					if (ExpressionPrototypeFilter.infoIssuer == null)
					{
						ExpressionPrototypeFilter.infoIssuer = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(51226), typeof(FtwTextReader), new CSharpArgumentInfo[]
						{
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null)
						}));
					}
					// The citation built from the current line is added to a collection fetched
					// through two member reads on the fact. The InvokeMember site discards the
					// result.
					ExpressionPrototypeFilter.m_ServerIssuer.Target(ExpressionPrototypeFilter.m_ServerIssuer, ExpressionPrototypeFilter._IdentifierIssuer.Target(ExpressionPrototypeFilter._IdentifierIssuer, ExpressionPrototypeFilter.infoIssuer.Target(ExpressionPrototypeFilter.infoIssuer, fact)), (Citation)VerifySupportedRecord(context));
				}
				else if (ConcatSupportedRecord(tag, StopSupportedRecord(54042)))
				{
					if (ExpressionPrototypeFilter.attrIssuer == null)
					{
						ExpressionPrototypeFilter.attrIssuer = CallSite<Func<CallSite, object, CustomDate, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59224), typeof(FtwTextReader), new CSharpArgumentInfo[]
						{
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
					}
					// Sets the fact's date from the line value through a CustomDate conversion.
					// This is a direct child date, separate from the date nested under a status
					// line.
					ExpressionPrototypeFilter.attrIssuer.Target(ExpressionPrototypeFilter.attrIssuer, fact, (CustomDate)DestroySupportedRecord(ListSupportedRecord(_WorkerSchema)));
				}
				else if (ConcatSupportedRecord(tag, StopSupportedRecord(55646)))
				{
					if (ExpressionPrototypeFilter.refIssuer == null)
					{
						ExpressionPrototypeFilter.refIssuer = CallSite<Func<CallSite, object, Privacy, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59484), typeof(FtwTextReader), new CSharpArgumentInfo[]
						{
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
					}
					ExpressionPrototypeFilter.refIssuer.Target(ExpressionPrototypeFilter.refIssuer, fact, (Privacy)FlushSupportedRecord(ListSupportedRecord(_WorkerSchema)));
				}
				else if (ConcatSupportedRecord(tag, StopSupportedRecord(55596)))
				{
					if (ExpressionPrototypeFilter.interpreterIssuer == null)
					{
						ExpressionPrototypeFilter.interpreterIssuer = CallSite<Func<CallSite, object, string, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(37186), typeof(FtwTextReader), new CSharpArgumentInfo[]
						{
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
					}
					if (ExpressionPrototypeFilter.callbackIssuer == null)
					{
						ExpressionPrototypeFilter.callbackIssuer = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59244), typeof(FtwTextReader), new CSharpArgumentInfo[]
						{
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null)
						}));
					}
					// The text from CloneSupportedRecord is assigned to a member of an object read
					// from the fact, not to the fact itself.
					ExpressionPrototypeFilter.interpreterIssuer.Target(ExpressionPrototypeFilter.interpreterIssuer, ExpressionPrototypeFilter.callbackIssuer.Target(ExpressionPrototypeFilter.callbackIssuer, fact), (string)CloneSupportedRecord());
				}
				else if (ConcatSupportedRecord(tag, StopSupportedRecord(58036)))
				{
					if (ExpressionPrototypeFilter.m_DatabaseIssuer == null)
					{
						ExpressionPrototypeFilter.m_DatabaseIssuer = CallSite<Func<CallSite, object, LDSTempleCode, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string)StopSupportedRecord(59282), typeof(FtwTextReader), new CSharpArgumentInfo[]
						{
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.None, null),
							(CSharpArgumentInfo)SetSupportedDescriptor(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
					}
					// The temple code comes from StartSupportedDescriptor, which reads the current
					// line's value itself rather than taking it from ListSupportedRecord.
					ExpressionPrototypeFilter.m_DatabaseIssuer.Target(ExpressionPrototypeFilter.m_DatabaseIssuer, fact, StartSupportedDescriptor());
				}
				else
				{
					// Unknown child tags are skipped with their whole subtree, so one unexpected
					// line cannot break the rest of the entry.
					ChangeAdapter(string.Empty, null);
				}
			}

			// The dynamic fact is turned back into LDSFact through a cached conversion call site.
			// Every branch above creates an LDS fact subclass, so the conversion has a concrete
			// type to work from.
			if (ExpressionPrototypeFilter.m_FacadeIssuer == null)
			{
				ExpressionPrototypeFilter.m_FacadeIssuer = CallSite<Func<CallSite, object, LDSFact>>.Create((CallSiteBinder)ResolveSupportedDescriptor(CSharpBinderFlags.None, typeof(Telvozo.MyFamilyTree.LDSFact), typeof(FtwTextReader)));
			}
			return ExpressionPrototypeFilter.m_FacadeIssuer.Target(ExpressionPrototypeFilter.m_FacadeIssuer, fact);
		}
	}
}
