/*
 * Reads the lines that follow the current position of m_ObjectSchema into three kinds of object.
 * PostFilter fills a StructGetter with facts, notes and flags and adds it to repositorySchema.
 * CalcFilter builds and returns an Author, and ResolveFilter builds and returns an Address. Each
 * method first records the starting line's Level, then alternates NewSupportedExporter with
 * re-reading Level and the tag from ReadSupportedExporter, and compares tags with text that
 * MapSupportedExporter gives for numeric keys. Lines no branch accepts go to VerifyFilter, and all
 * three depend on the shared static state m_ObjectSchema and codeService, so they must start with
 * m_ObjectSchema on the line to be read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;

namespace Telvozo.Watchers
{
    partial class MethodCodeWatcher
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PostFilter()
        {
            // f collects everything read for this record; it reaches repositorySchema only through
            // the Add calls placed just before the two returns that store it.
            var f = new StructGetter();

            string instr;
            uint lresult;
            int? instr2;
            int? instr6;
            int? instr7;

            // PopSupportedPool and ExcludeSupportedPool each receive a new FactCollection, so no
            // record shares these collections with another.
            PopSupportedPool(f, new FactCollection());
            ExcludeSupportedPool(f, new FactCollection());
            // instr2 is the baseline: children are dispatched only while later lines have a Level
            // greater than this one.
            instr2 = ((GedcomLineBase)m_ObjectSchema).Level;
            AlwaysFalse();

            // find decides whether the first pass runs the find block, which it does only when
            // AlwaysTrue returns false; case 3314610300u sets it again so the block reruns on the
            // next pass.
            var find = !AlwaysTrue();

            while (true)
            {
                if (find)
                {
                    find = false;
                    // FindSupportedPool takes RevertSupportedExporter of the line current on
                    // entry, before NewSupportedExporter is called, so it sees the line that
                    // triggered the block.
                    FindSupportedPool(f, RevertSupportedExporter(m_ObjectSchema));
                    NewSupportedExporter();

                    // A matching value clears m_SystemService. If AlwaysFalse then
                    // reports true, the method returns without adding f to repositorySchema.
                    if (DefineSupportedPool(ReadSupportedExporter(m_ObjectSchema), MapSupportedExporter(70868)))
                    {
                        m_SystemService = false;

                        if (AlwaysFalse())
                            return;
                    }
                }

                // Child lines are handled only while ResolveSupportedExporter holds and
                // codeService is false; otherwise control falls through to the primary-fact
                // marking and the record is stored.
                if (ResolveSupportedExporter() && !codeService)
                {
                    // A line at Level 0 whose tag matches the 70624 or 70704 text hands
                    // CountSupportedExporter's value to CustomizeSupportedPool before
                    // NewSupportedExporter is called.
                    if (ManageSupportedExporter(ReadSupportedExporter(m_ObjectSchema), MapSupportedExporter(70624))
                        || ManageSupportedExporter(ReadSupportedExporter(m_ObjectSchema), MapSupportedExporter(70704)))
                    {
                        instr7 = ((GedcomLineBase)m_ObjectSchema).Level;

                        if (instr7 == 0)
                            CustomizeSupportedPool(f, CountSupportedExporter(m_ObjectSchema));
                    }

                    NewSupportedExporter();
                    instr7 = ((GedcomLineBase)m_ObjectSchema).Level;

                    // Level is nullable, so a null on either side makes the comparison false and
                    // the line is treated as a child. Example: baseline 0 and new Level 1 gives 1
                    // <= 0 false, so it is handled; a later Level 0 gives true and ends the loop.
                    if (!(instr7 <= instr2))
                    {
                        instr6 = ((GedcomLineBase)m_ObjectSchema).Level;

                        // Only Level-1 lines are dispatched by tag; deeper lines, and Level-1 tags
                        // no case accepts, fall through to VerifyFilter.
                        if (instr6 == 1)
                        {
                            instr = (string)ReadSupportedExporter(m_ObjectSchema);
                            // lresult is a number WriteSupportedExporter computes from the tag;
                            // the switch only narrows the choice, and each case confirms the tag
                            // text with ManageSupportedExporter, breaking to VerifyFilter when
                            // that check fails.
                            lresult = WriteSupportedExporter(instr);

                            switch (lresult)
                            {
                                // This case and 3311261791u have the same effect,
                                // ViewSupportedPool(f, true), for different tags.
                                case 300810153u:
                                    if (ManageSupportedExporter(instr, MapSupportedExporter(70832)))
                                    {
                                        ViewSupportedPool(f, true);
                                        continue;
                                    }

                                    AlwaysFalse();
                                    break;

                                case 763882085u:
                                    if (ManageSupportedExporter(instr, MapSupportedExporter(70856)))
                                    {
                                        // A Family fact is added under this tag only when the line
                                        // value from CreateSupportedPool, passed through
                                        // ValidateSupportedPool, matches the 51194 text; otherwise
                                        // the line is passed over without any change to f.
                                        if (ManageSupportedExporter(ValidateSupportedPool(CreateSupportedPool(m_ObjectSchema)), MapSupportedExporter(51194)))
                                        {
                                            ((Collection<Fact>)ReflectSupportedPool(f))
                                                .Add((Fact)AddSupportedPool(FactType.Family));
                                        }

                                        continue;
                                    }
                                    break;

                                case 1477574647u:
                                    if (ManageSupportedExporter(instr, MapSupportedExporter(53702)))
                                    {
                                        NewSupportedExporter();

                                        // If AlwaysFalse reports true, f is stored at
                                        // once and the primary-fact marking at 191 is skipped for
                                        // this record.
                                        if (AlwaysFalse())
                                        {
                                            repositorySchema.Add(f);
                                            return;
                                        }

                                        // InitSupportedPool takes RevertSupportedExporter of the
                                        // line reached after NewSupportedExporter; the next line
                                        // then gets the same 70868 check the find block makes.
                                        InitSupportedPool(f, RevertSupportedExporter(m_ObjectSchema));
                                        NewSupportedExporter();

                                        if (DefineSupportedPool(ReadSupportedExporter(m_ObjectSchema), MapSupportedExporter(70868)))
                                            m_SystemService = false;

                                        continue;
                                    }
                                    break;

                                case 2274078571u:
                                    var handled = false;

                                    // This loop repeats while the tag still matches and no
                                    // terminating value has been read. handled turns true either
                                    // when the value differs from the tag at 70880 or when
                                    // AlwaysTrue returns true.
                                    while (!handled && ManageSupportedExporter(instr, MapSupportedExporter(58440)))
                                    {
                                        NewSupportedExporter();
                                        handled = !DefineSupportedPool(ReadSupportedExporter(m_ObjectSchema), MapSupportedExporter(70880));

                                        if (!handled)
                                        {
                                            m_SystemService = false;
                                            handled = AlwaysTrue();
                                        }
                                    }

                                    // If the loop never ran, or ended without handling,
                                    // AlwaysFalse is called and the entry goes to
                                    // VerifyFilter like an unknown tag.
                                    if (handled)
                                        continue;

                                    AlwaysFalse();
                                    break;

                                case 2520800352u:
                                    // FamilyLDS facts are added through UpdateSupportedPool rather
                                    // than ReflectSupportedPool, the collection the PopFilter
                                    // calls below scan.
                                    if (ManageSupportedExporter(instr, MapSupportedExporter(70764)))
                                    {
                                        ((Collection<Fact>)UpdateSupportedPool(f))
                                            .Add((Fact)OrderSupportedPool(FactType.FamilyLDS));
                                        continue;
                                    }
                                    break;

                                case 2535144765u:
                                    // Same tag and same CloneSupportedPool call that CalcFilter
                                    // uses to add notes to an Author.
                                    if (ManageSupportedExporter(instr, MapSupportedExporter(55426)))
                                    {
                                        ((NoteCollection)CancelSupportedPool(f)).Notes.Add((Note)CloneSupportedPool());
                                        continue;
                                    }
                                    break;

                                case 3311261791u:
                                    if (ManageSupportedExporter(instr, MapSupportedExporter(70844)))
                                    {
                                        ViewSupportedPool(f, true);
                                        continue;
                                    }
                                    break;

                                case 3314610300u:
                                    if (ManageSupportedExporter(instr, MapSupportedExporter(53714)))
                                    {
                                        // NewSupportedExporter runs before find is set, so the
                                        // find block on the next pass starts from the line after
                                        // this tag.
                                        NewSupportedExporter();
                                        find = true;
                                        continue;
                                    }
                                    break;

                                case 3423609915u:
                                    if (ManageSupportedExporter(instr, MapSupportedExporter(52838)))
                                    {
                                        ((Collection<Fact>)ReflectSupportedPool(f))
                                            .Add((Fact)AddSupportedPool(FactType.Family));
                                        continue;
                                    }
                                    break;
                            }
                        }

                        // Unhandled children and deeper lines end here; VerifyFilter gets an empty
                        // string and a null long, and the loop then checks the reader again.
                        VerifyFilter("", default(long?));
                        continue;
                    }
                }

                // Primary marking runs once per stored record, in this order of tags; each call
                // flags at most one fact, so at most four facts can become primary.
                PopFilter((IEnumerable<Fact>)ReflectSupportedPool(f), MapSupportedExporter(52838));
                PopFilter((IEnumerable<Fact>)ReflectSupportedPool(f), MapSupportedExporter(29310));
                PopFilter((IEnumerable<Fact>)ReflectSupportedPool(f), MapSupportedExporter(29320));

                // If AlwaysFalse returns true here, reading starts again without storing
                // f. The last PopFilter and the store happen only when it returns false.
                if (AlwaysFalse())
                    continue;

                PopFilter((IEnumerable<Fact>)ReflectSupportedPool(f), MapSupportedExporter(29298));
                repositorySchema.Add(f);
                return;
            }
        }

        /// <summary>
        /// Marks as primary the first fact in reference that filter.ViewBase accepts once
        /// filter.tag holds reg, which must be a string because it is cast. An empty sequence or no
        /// match changes nothing, and later matching facts keep their IsPrimary value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PopFilter(IEnumerable<Fact> reference, object reg)
        {
            var filter = new TestInitializerAuth();
            filter.tag = (string)reg;
            var fact = reference.FirstOrDefault(filter.ViewBase);
            if (fact != null)
                fact.IsPrimary = true;
        }

        /// <summary>
        /// Builds an Author from the lines under the current one, after resetting it with
        /// ResetSupportedPool(timestamp, true). Each pass may read a new tag and then stores a
        /// field, adds a note or hands the line to VerifyFilter. The author is returned when
        /// codeService is set, when GetFilter accepts the baseline level, or when
        /// ResolveSupportedExporter stops the loop.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Author CalcFilter()
        {
            var timestamp = new Author();
            ResetSupportedPool(timestamp, true);

            // instr starts null and keeps the last tag read; when AlwaysTrue returns false at the
            // top of a pass, the branch chain below reuses that earlier tag.
            string instr = null;
            int? instr2 = ((GedcomLineBase)m_ObjectSchema).Level;
            int? instr6;

            while (ResolveSupportedExporter())
            {
                if (AlwaysTrue())
                {
                    if (codeService)
                        return timestamp;

                    NewSupportedExporter();

                    // GetFilter receives the baseline Level; a true result returns the author as
                    // built so far.
                    if (GetFilter(instr2))
                        return timestamp;

                    AlwaysTrue();
                    instr6 = ((GedcomLineBase)m_ObjectSchema).Level;

                    if (!AlwaysTrue())
                        continue;

                    // Only Level-2 lines supply a new tag; any other Level goes to VerifyFilter,
                    // and the pass ends without changing instr.
                    if (instr6 != 2)
                    {
                        VerifyFilter("", default(long?));
                        continue;
                    }

                    instr = (string)ReadSupportedExporter(m_ObjectSchema);
                }

                // Tags are tested in order: 53988 stores the line value through
                // IncludeSupportedPool, 55228 stores RestartSupportedPool's result, and 55426 or
                // 70892 adds a note.
                if (ManageSupportedExporter(instr, MapSupportedExporter(53988)))
                {
                    IncludeSupportedPool(timestamp, CreateSupportedPool(m_ObjectSchema));
                }
                else if (ManageSupportedExporter(instr, MapSupportedExporter(55228)))
                {
                    QuerySupportedPool(timestamp, RestartSupportedPool());
                }
                else if (ManageSupportedExporter(instr, MapSupportedExporter(55426))
                         || ManageSupportedExporter(instr, MapSupportedExporter(70892)))
                {
                    ((NoteCollection)CancelSupportedPool(timestamp)).Notes.Add((Note)CloneSupportedPool());
                }
                else
                {
                    VerifyFilter("", default(long?));

                    // When AlwaysFalse reports true, the author is reset and the level
                    // baseline is read again. The following entries are then measured from the new
                    // position.
                    if (AlwaysFalse())
                    {
                        ResetSupportedPool(timestamp, true);
                        instr2 = ((GedcomLineBase)m_ObjectSchema).Level;
                    }
                }
            }

            return timestamp;
        }

        /// <summary>
        /// Builds an Address from the current line and the lines below it. The current line's value
        /// is first stored through ConnectSupportedPool, then each child tag is routed to a setter
        /// on wm. After the loop, if the stored value passes SetupSupportedPool for the 29346 or
        /// 58618 text, ComputeSupportedPool turns it into pieces that are written back to several
        /// fields.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Address ResolveFilter()
        {
            var lt = default(string[]);

            var num = 0;

            uint ltest = 0;
            string code = null;
            int? dd;
            int? nn;

            AlwaysTrue();
            var wm = new Address();
            // nn is the address line's own Level; children are compared with it, and GetFilter
            // receives nn - 1, so nn = 1 passes 0 and a null nn passes null.
            nn = ((GedcomLineBase)m_ObjectSchema).Level;
            ConnectSupportedPool(wm, CreateSupportedPool(m_ObjectSchema));
            AlwaysTrue();

            if (AlwaysFalse())
                VerifyFilter("", default(long?));

            while (ResolveSupportedExporter())
            {
                // When AlwaysTrue returns false, no new line is read: ltest and code from the
                // previous pass decide, and only the 1270122242u and 58548 pair is acted on.
                // Anything else, including a first pass with ltest 0 and code null, goes to
                // VerifyFilter.
                if (!AlwaysTrue())
                {
                    if (ltest == 1270122242u && ManageSupportedExporter(code, MapSupportedExporter(58548)))
                        FlushSupportedPool(wm, CreateSupportedPool(m_ObjectSchema));
                    else
                        VerifyFilter("", default(long?));

                    continue;
                }

                if (codeService)
                    break;

                NewSupportedExporter();

                if (GetFilter(nn - 1))
                    break;

                dd = ((GedcomLineBase)m_ObjectSchema).Level;

                var verify = false;
                var finish = false;

                // The inner loop normally runs once and leaves by the break at its end; only the
                // continue taken when AlwaysFalse is true repeats it, and the repeat reads the
                // same line's tag again.
                while (true)
                {
                    // A line at the address line's own Level is checked against 70904 and then
                    // 70916; a 70916 match with AlwaysFalse false clears m_SystemService and ends
                    // the whole read. If AlwaysFalse is true after the 70904 match, code keeps its
                    // previous value.
                    if (dd == nn)
                    {
                        if (AlwaysFalse())
                        {
                            verify = true;
                            break;
                        }

                        if (!DefineSupportedPool(ReadSupportedExporter(m_ObjectSchema), MapSupportedExporter(70904)))
                        {
                            code = (string)ReadSupportedExporter(m_ObjectSchema);
                        }
                        else if (!AlwaysFalse())
                        {
                            if (DefineSupportedPool(ReadSupportedExporter(m_ObjectSchema), MapSupportedExporter(70916)))
                            {
                                m_SystemService = false;
                                finish = true;
                                break;
                            }

                            code = (string)ReadSupportedExporter(m_ObjectSchema);
                        }
                    }
                    else
                    {
                        code = (string)ReadSupportedExporter(m_ObjectSchema);
                    }

                    ltest = WriteSupportedExporter(code);

                    // Every case value except 275418139u is at least 529366836u, so a smaller
                    // number cannot match any case and skips the switch. For example ltest = 100
                    // goes straight to VerifyFilter or, when AlwaysFalse is true, reruns the inner
                    // loop.
                    if (ltest < 529366836u && ltest != 275418139u)
                    {
                        if (AlwaysFalse())
                            continue;

                        verify = true;
                        break;
                    }

                    switch (ltest)
                    {
                        case 275418139u:
                            if (ManageSupportedExporter(code, MapSupportedExporter(70976)))
                                GetSupportedPool(wm, CreateSupportedPool(m_ObjectSchema));
                            else
                                verify = true;
                            break;

                        case 529366836u:
                            if (ManageSupportedExporter(code, MapSupportedExporter(70952)))
                            {
                                SortSupportedPool(wm, CreateSupportedPool(m_ObjectSchema));

                                // When AlwaysTrue returns false after this field, the
                                // address is returned at once and the splitting at 464 is skipped.
                                if (!AlwaysTrue())
                                    return wm;
                            }
                            else
                            {
                                verify = true;
                            }
                            break;

                        case 731028269u:
                            // This field is merged into the stored value: DisableSupportedPool
                            // receives the current TestSupportedPool value, the 29346 text and the
                            // new line value, and ConnectSupportedPool stores the result.
                            if (ManageSupportedExporter(code, MapSupportedExporter(70904)))
                                ConnectSupportedPool(wm, DisableSupportedPool(TestSupportedPool(wm), MapSupportedExporter(29346), CreateSupportedPool(m_ObjectSchema)));
                            else
                                verify = true;
                            break;

                        case 1270122242u:
                            if (ManageSupportedExporter(code, MapSupportedExporter(58548)))
                                FlushSupportedPool(wm, CreateSupportedPool(m_ObjectSchema));
                            else
                                verify = true;
                            break;

                        case 1929554311u:
                            if (ManageSupportedExporter(code, MapSupportedExporter(70964)))
                            {
                                VisitSupportedPool(wm, CreateSupportedPool(m_ObjectSchema));

                                if (!AlwaysTrue())
                                {
                                    for (num = 4; num < lt.Length; num++)
                                        PrintSupportedPool(wm, DisableSupportedPool(FillSupportedPool(wm), MapSupportedExporter(35294), lt[num]));

                                    return wm;
                                }
                            }
                            else
                            {
                                verify = true;
                            }
                            break;

                        case 1966043856u:
                            if (ManageSupportedExporter(code, MapSupportedExporter(70916)))
                                SearchSupportedPool(wm, CreateSupportedPool(m_ObjectSchema));
                            else
                                verify = true;
                            break;

                        case 1972235172u:
                            if (ManageSupportedExporter(code, MapSupportedExporter(70940)))
                                CollectSupportedPool(wm, CreateSupportedPool(m_ObjectSchema));
                            else
                                verify = true;
                            break;

                        case 2022568029u:
                            if (ManageSupportedExporter(code, MapSupportedExporter(70928)))
                            {
                                ConnectSupportedPool(wm, CreateSupportedPool(m_ObjectSchema));
                                // After this field, VerifyFilter runs only when
                                // AlwaysFalse reports true.
                                verify = AlwaysFalse();
                            }
                            else
                            {
                                verify = true;
                            }
                            break;

                        default:
                            verify = true;
                            break;
                    }

                    break;
                }

                // finish leaves the outer loop without calling VerifyFilter, so the
                // post-processing below still runs on that path.
                if (finish)
                    break;

                if (verify)
                    VerifyFilter("", default(long?));
            }

            // wm is returned with its fields as read unless the TestSupportedPool value passes
            // SetupSupportedPool for the 29346 or the 58618 text.
            if (!SetupSupportedPool(TestSupportedPool(wm), MapSupportedExporter(29346))
                && !SetupSupportedPool(TestSupportedPool(wm), MapSupportedExporter(58618)))
                return wm;

            // ComputeSupportedPool receives the stored value, serviceService and
            // StringSplitOptions.RemoveEmptyEntries, and its result is cast to the string array
            // lt.
            lt = (string[])ComputeSupportedPool(TestSupportedPool(wm), serviceService, StringSplitOptions.RemoveEmptyEntries);

            // The first three pieces are written only when the PushSupportedPool and
            // FillSupportedPool values both pass RunSupportedPool, with string.Empty for any
            // missing piece. With two pieces, ConnectSupportedPool gets lt[0],
            // CollectSupportedPool gets lt[1] and PrintSupportedPool gets an empty string.
            if (RunSupportedPool(PushSupportedPool(wm)) && RunSupportedPool(FillSupportedPool(wm)))
            {
                ConnectSupportedPool(wm, lt.Length != 0 ? lt[0] : string.Empty);
                CollectSupportedPool(wm, lt.Length > 1 ? lt[1] : string.Empty);
                PrintSupportedPool(wm, lt.Length > 2 ? lt[2] : string.Empty);
            }

            // This step does not depend on the RunSupportedPool check above. With five pieces
            // lt[3] and then lt[4] are appended; with three or fewer nothing is.
            if (lt.Length > 3)
            {
                // Pieces from index 3 onward are appended one by one, in order, through
                // PrintSupportedPool.
                for (num = 3; num < lt.Length; num++)
                    PrintSupportedPool(wm, DisableSupportedPool(FillSupportedPool(wm), MapSupportedExporter(35294), lt[num]));
            }

            return wm;
        }
    }
}
