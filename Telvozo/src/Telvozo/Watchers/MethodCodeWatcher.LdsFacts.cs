/*
 * Reads a nested block of lines from the shared reader state in m_ObjectSchema and turns it into
 * objects. PrepareFilter checks the current line's tag and builds one of the LDS fact types. It
 * fills that fact's members through cached dynamic call sites, then walks the child lines one
 * level deeper to add more values. DefineFilter walks child lines the same way to fill a
 * SerializerParamWorker. Both loops stop when ResolveSupportedExporter returns false, when
 * codeService is set, or when GetFilter reports that the block has ended, so both must be called
 * with m_ObjectSchema on the block's opening line.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Telvozo.Watchers
{
    partial class MethodCodeWatcher
    {
        /// <summary>
        /// Builds a fact from the block at the current line. The opening line's tag picks the
        /// concrete type, and asset picks between the two sealing types. The child lines then add
        /// more values, and the result is converted to LDSFact on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Telvozo.MyFamilyTree.LDSFact PrepareFilter(Telvozo.MyFamilyTree.FactType asset)
        {
            // Held as object so that all the different fact types can have members set by name
            // through the same dynamic call sites.
            object result;
            // The tag of the opening line, read before the walk moves the reader, decides which
            // fact type is built.
            string str = (string) ReadSupportedExporter(m_ObjectSchema);

            if (ManageSupportedExporter(str, MapSupportedExporter(70788)))
            {
                result = new Telvozo.MyFamilyTree.LDSBaptismFact((string) ReadSupportedExporter(m_ObjectSchema));
                // Each call site is created on the first pass through this branch and kept in a
                // static field, so later calls skip binding setup.
                if (AuthenticationSchemaDeSerializer.authenticationGetter == null)
                {
                    // The second argument is flagged Constant because a fixed value is passed at
                    // the Target call.
                    AuthenticationSchemaDeSerializer.authenticationGetter = CallSite<Func<CallSite, object, string, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(45534), typeof(MethodCodeWatcher)
                        , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                }
                // Sets the member named by MapSupportedExporter(45534) to a fixed value. The same
                // value is used by the fallback branch.
                AuthenticationSchemaDeSerializer.authenticationGetter.Target(AuthenticationSchemaDeSerializer.authenticationGetter, result, (string) MapSupportedExporter(59140));
            }
            else if (ManageSupportedExporter(str, MapSupportedExporter(70776)))
            {
                result = new Telvozo.MyFamilyTree.LDSEndowmentFact((string) ReadSupportedExporter(m_ObjectSchema));
                if (AuthenticationSchemaDeSerializer._IssuerGetter == null)
                {
                    AuthenticationSchemaDeSerializer._IssuerGetter = CallSite<Func<CallSite, object, string, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(45534), typeof(MethodCodeWatcher)
                        , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                }
                // Endowment facts set the same member as baptism but with their own value.
                AuthenticationSchemaDeSerializer._IssuerGetter.Target(AuthenticationSchemaDeSerializer._IssuerGetter, result, (string) MapSupportedExporter(59184));
            }
            else if (ManageSupportedExporter(str, MapSupportedExporter(70764)))
            {
                // One sealing tag yields two types: FamilyLDS builds a spouse sealing, and any
                // other asset builds a child sealing.
                if (asset == Telvozo.MyFamilyTree.FactType.FamilyLDS)
                {
                    result = new Telvozo.MyFamilyTree.LDSSpouseSealingFact((string) ReadSupportedExporter(m_ObjectSchema));
                }
                else
                {
                    result = new Telvozo.MyFamilyTree.LDSChildSealingFact((string) ReadSupportedExporter(m_ObjectSchema));
                }
                if (AuthenticationSchemaDeSerializer.m_GetterGetter == null)
                {
                    // Constant is left out here because the value passed below is chosen at run
                    // time by the asset check.
                    AuthenticationSchemaDeSerializer.m_GetterGetter = CallSite<Func<CallSite, object, string, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(45534), typeof(MethodCodeWatcher)
                        , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                }
                // The value follows the same asset test as the type choice above, so a spouse
                // sealing always gets the FamilyLDS value.
                AuthenticationSchemaDeSerializer.m_GetterGetter.Target(AuthenticationSchemaDeSerializer.m_GetterGetter, result, (string) ((asset == Telvozo.MyFamilyTree.FactType.FamilyLDS) ? MapSupportedExporter(29274) : MapSupportedExporter(59196)));
            }
            else
            {
                // An unmatched tag still yields a baptism fact with the same member value as the
                // first branch, so the method never returns without a fact.
                result = new Telvozo.MyFamilyTree.LDSBaptismFact((string) ReadSupportedExporter(m_ObjectSchema));
                if (AuthenticationSchemaDeSerializer._FactoryGetter == null)
                {
                    AuthenticationSchemaDeSerializer._FactoryGetter = CallSite<Func<CallSite, object, string, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(45534), typeof(MethodCodeWatcher)
                        , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                }
                AuthenticationSchemaDeSerializer._FactoryGetter.Target(AuthenticationSchemaDeSerializer._FactoryGetter, result, (string) MapSupportedExporter(59140));
            }

            // Whatever fact was built records the asset that was passed in.
            if (AuthenticationSchemaDeSerializer.m_AlgoGetter == null)
            {
                AuthenticationSchemaDeSerializer.m_AlgoGetter = CallSite<Func<CallSite, object, Telvozo.MyFamilyTree.FactType, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(59152), typeof(MethodCodeWatcher)
                    , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
            }
            AuthenticationSchemaDeSerializer.m_AlgoGetter.Target(AuthenticationSchemaDeSerializer.m_AlgoGetter, result, asset);

            // The opening line's level bounds the walk. Only lines at exactly level + 1 are read
            // as fields. If level is null, level + 1 is null and compares unequal to any non-null
            // Level, so those lines are skipped.
            int? level = ((Telvozo.Authentication.GedcomLineBase) m_ObjectSchema).Level;
            // codeService lets other code stop the walk early, even when more lines are available.
            while (ResolveSupportedExporter() && !codeService)
            {
                // Advances first, so the opening line itself is never read as a child.
                NewSupportedExporter();
                // GetFilter decides when the block that started at level has ended, and the loop
                // then leaves the reader on that line.
                if (GetFilter(level))
                {
                    break;
                }
                // Lines nested deeper than one level are passed to VerifyFilter and not read, so
                // grandchild tags cannot set this fact's members.
                if (level + 1 != ((Telvozo.Authentication.GedcomLineBase) m_ObjectSchema).Level)
                {
                    // The loop continues rather than breaking, because deeper lines can be
                    // followed by more direct children.
                    VerifyFilter("", default(long?));
                    continue;
                }

                str = (string) ReadSupportedExporter(m_ObjectSchema);
                if (ManageSupportedExporter(str, MapSupportedExporter(54042)))
                {
                    if (AuthenticationSchemaDeSerializer.m_DispatcherGetter == null)
                    {
                        AuthenticationSchemaDeSerializer.m_DispatcherGetter = CallSite<Func<CallSite, object, Telvozo.MyFamilyTree.CustomDate, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(59224), typeof(MethodCodeWatcher)
                            , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }
                    // Stores the date built by ChangeSupportedMessage in the member named by
                    // 59224.
                    AuthenticationSchemaDeSerializer.m_DispatcherGetter.Target(AuthenticationSchemaDeSerializer.m_DispatcherGetter, result, (Telvozo.MyFamilyTree.CustomDate) ChangeSupportedMessage());
                }
                else if (ManageSupportedExporter(str, MapSupportedExporter(55618)))
                {
                    if (AuthenticationSchemaDeSerializer.m_ExpressionGetter == null)
                    {
                        AuthenticationSchemaDeSerializer.m_ExpressionGetter = CallSite<Func<CallSite, object, DateTime?, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(34340), typeof(MethodCodeWatcher)
                            , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }
                    if (AuthenticationSchemaDeSerializer._IteratorGetter == null)
                    {
                        AuthenticationSchemaDeSerializer._IteratorGetter = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(59224), typeof(MethodCodeWatcher)
                            , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null) }));
                    }
                    // Reads the member named by 59224, the one set in the branch above, back from
                    // the fact. It then sets a member on that object to the DateTime? from
                    // RestartFilter. This assumes the member already holds an object, since
                    // setting a member on null fails at run time.
                    AuthenticationSchemaDeSerializer.m_ExpressionGetter.Target(AuthenticationSchemaDeSerializer.m_ExpressionGetter, AuthenticationSchemaDeSerializer._IteratorGetter.Target(AuthenticationSchemaDeSerializer._IteratorGetter, result), RestartFilter());
                }
                else if (ManageSupportedExporter(str, MapSupportedExporter(71544)))
                {
                    if (AuthenticationSchemaDeSerializer.m_RecordGetter == null)
                    {
                        AuthenticationSchemaDeSerializer.m_RecordGetter = CallSite<Func<CallSite, object, string, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(37186), typeof(MethodCodeWatcher)
                            , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }
                    if (AuthenticationSchemaDeSerializer._ProccesorGetter == null)
                    {
                        AuthenticationSchemaDeSerializer._ProccesorGetter = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(59244), typeof(MethodCodeWatcher)
                            , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null) }));
                    }
                    // Same pattern: reads the member named by 59244 from the fact, then sets a
                    // string member on it from CreateSupportedPool for the current line.
                    AuthenticationSchemaDeSerializer.m_RecordGetter.Target(AuthenticationSchemaDeSerializer.m_RecordGetter, AuthenticationSchemaDeSerializer._ProccesorGetter.Target(AuthenticationSchemaDeSerializer._ProccesorGetter, result), (string) CreateSupportedPool(m_ObjectSchema));
                }
                else if (ManageSupportedExporter(str, MapSupportedExporter(71556)))
                {
                    if (AuthenticationSchemaDeSerializer.m_TemplateGetter == null)
                    {
                        AuthenticationSchemaDeSerializer.m_TemplateGetter = CallSite<Func<CallSite, object, Telvozo.MyFamilyTree.LDSTempleCode, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, (string) MapSupportedExporter(59282), typeof(MethodCodeWatcher)
                            , new CSharpArgumentInfo[] { (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo) CreateSupportedMessage(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }
                    // Sets the temple code from InterruptSupportedMessage.
                    AuthenticationSchemaDeSerializer.m_TemplateGetter.Target(AuthenticationSchemaDeSerializer.m_TemplateGetter, result, InterruptSupportedMessage());
                }
                else
                {
                    // Child tags this method does not recognise go to VerifyFilter, the same as
                    // lines that are too deep.
                    VerifyFilter("", default(long?));
                }
            }

            if (AuthenticationSchemaDeSerializer.m_ObserverGetter == null)
            {
                // The binder from PublishSupportedMessage targets LDSFact, so this site converts
                // the dynamic result to that type.
                AuthenticationSchemaDeSerializer.m_ObserverGetter = CallSite<Func<CallSite, object, Telvozo.MyFamilyTree.LDSFact>>.Create((CallSiteBinder) PublishSupportedMessage(CSharpBinderFlags.None, typeof(Telvozo.MyFamilyTree.LDSFact), typeof(MethodCodeWatcher)));
            }
            return AuthenticationSchemaDeSerializer.m_ObserverGetter.Target(AuthenticationSchemaDeSerializer.m_ObserverGetter, result);
        }

        /// <summary>
        /// Collects the direct children of the block at the current line into a new
        /// SerializerParamWorker. If the block has no children, a newly created worker is returned
        /// as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static SerializerParamWorker DefineFilter()
        {
            SerializerParamWorker worker = new SerializerParamWorker();
            // Uses the same level bound as PrepareFilter: only lines at level + 1 are read, and
            // GetFilter ends the walk.
            int? level = ((Telvozo.Authentication.GedcomLineBase) m_ObjectSchema).Level;
            while (ResolveSupportedExporter() && !codeService)
            {
                NewSupportedExporter();
                if (GetFilter(level))
                {
                    break;
                }
                // Deeper lines are skipped here without a call to VerifyFilter, unlike in
                // PrepareFilter.
                if (level + 1 != ((Telvozo.Authentication.GedcomLineBase) m_ObjectSchema).Level)
                {
                    continue;
                }

                string workerCode = (string) ReadSupportedExporter(m_ObjectSchema);
                if (ManageSupportedExporter(workerCode, MapSupportedExporter(70800)))
                {
                    // One tag adds a value taken from the line by RevertSupportedExporter. Each
                    // matching child adds its own value, so repeated tags add more than once.
                    AddSupportedMessage(worker, RevertSupportedExporter(m_ObjectSchema));
                }
                else if (ManageSupportedExporter(workerCode, MapSupportedExporter(71568)) || ManageSupportedExporter(workerCode, MapSupportedExporter(71580)))
                {
                    // Either of two tags turns this setting on. No tag here turns it off, so it
                    // stays at its starting value unless one of them appears.
                    InsertSupportedMessage(worker, true);
                }
                else if (ManageSupportedExporter(workerCode, MapSupportedExporter(71592)) || ManageSupportedExporter(workerCode, MapSupportedExporter(71604)))
                {
                    // Also accepts either of two tags, and likewise only sets the flag to true.
                    CalcSupportedMessage(worker, true);
                }
                else
                {
                    VerifyFilter("", default(long?));
                }
            }
            // The worker is returned even when the loop stopped because of codeService or because
            // the input ran out.
            return worker;
        }
    }
}
