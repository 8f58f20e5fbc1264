namespace Telvozo.Dispatcher
{
    using Authentication;
    using MyFamilyTree;

    internal partial class Gedcom5Reader
    {
        /// <summary>
        /// Reads one source record: starts at the reader's current level and consumes child lines
        /// until the level drops back to that start level or below, then adds the filled source to
        /// the collection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RateRules(object item)
        {
            Source a;

            System.Nullable<int> b;
            string c;
            System.Nullable<int> d, f;
            int e;
            string g;
            uint i;

            a = new Source();
            // Starting level of the record; any later line at this level or shallower ends the
            // loop.
            b = ((GedcomLineBase)_WorkerThread).Level;
            // Stays empty until a reference id line is seen, so later lookups in _DatabaseThread
            // use the empty key if no id appeared first.
            c = string.Empty;

            while (ReadDistributedParser())
            {
                // An external stop flag ends reading early, but the partly filled source is still
                // added after the loop.
                if (m_ComposerThread)
                {
                    break;
                }

                // Only a level-zero line of this kind carries the reference id; deeper lines fall
                // through to the field handling below.
                if (LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(54674)))
                {
                    d = ((GedcomLineBase)_WorkerThread).Level;
                    e = 0;
                    if (d == e)
                    {
                        c = (string)CustomizeDistributedExporter(_WorkerThread);
                        // A reference id already seen is applied to this source instead of
                        // registered again, so duplicate ids never throw from Add.
                        if (_DatabaseThread.ContainsKey(c))
                        {
                            ViewDistributedExporter(a, _DatabaseThread[c]);
                        }
                        else
                        {
                            _DatabaseThread.Add(c, (string)SearchDistributedParser(a));
                        }
                    }
                }

                // Advances before the level test, so the checks below look at the next line, not
                // the one just handled.
                MapDistributedParser();
                d = ((GedcomLineBase)_WorkerThread).Level;
                f = b;
                // A line at or above the record's own level belongs to the next record, so it is
                // left unread for the caller.
                if (d <= f)
                {
                    break;
                }

                f = ((GedcomLineBase)_WorkerThread).Level;
                e = 1;
                // Only direct children of level one are dispatched by tag; deeper lines are
                // skipped here.
                if (f != e)
                {
                    ViewSetter("", default(System.Nullable<long>));
                    continue;
                }

                g = (string)ManageDistributedParser(_WorkerThread);
                // The tag is hashed once and switched on; each case still compares the full tag,
                // so a hash collision falls through to the skip below instead of filling the wrong
                // field.
                i = RemoveDistributedParser(g);

                switch (i)
                {
                    case 272542468u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(70810)))
                        {
                            ResolveDistributedExporter(a, ConcatDistributedExporter(_WorkerThread));
                            // Handled lines continue without the skip call at the bottom, since
                            // their helpers have already consumed the line.
                            continue;
                        }
                        break;
                    case 695908696u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(156196)))
                        {
                            CountDistributedExporter(a, ChangeDistributedExporter());
                            continue;
                        }
                        break;
                    case 1034406998u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(58982)))
                        {
                            InstantiateDistributedExporter(a, ChangeDistributedExporter());
                            continue;
                        }
                        break;
                    case 1387956774u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(53988)))
                        {
                            InstantiateDistributedExporter(a, ChangeDistributedExporter());
                            continue;
                        }
                        break;
                    case 1470642895u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(156172)))
                        {
                            RateDistributedExporter(a, ChangeDistributedExporter());
                            continue;
                        }
                        break;
                    case 1516233250u:
                        // This tag is accepted and ignored; continue avoids the skip below.
                        if (LoginDistributedParser(g, VerifyDistributedParser(159812)))
                        {
                            continue;
                        }
                        break;
                    case 2163098750u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(57588)))
                        {
                            RegisterDistributedExporter(a, ChangeDistributedExporter());
                            continue;
                        }
                        break;
                    case 2535144765u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(55426)))
                        {
                            DisableDistributedExporter(item, a);
                            continue;
                        }
                        break;
                    case 2577663348u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(156396)))
                        {
                            StartDistributedExporter(a, ConcatDistributedExporter(_WorkerThread));
                            // Rewrites the stored value under the current reference id so the map
                            // tracks this field; it uses c as set earlier, or the empty key if
                            // none was seen.
                            _DatabaseThread[c] = (string)SearchDistributedParser(a);
                            continue;
                        }
                        break;
                    case 2601758782u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(156184)))
                        {
                            ForgotDistributedExporter(a, ChangeDistributedExporter());
                            continue;
                        }
                        break;
                    case 2658099034u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(156232)))
                        {
                            // Custom tags take a value, a tag name and a level-derived part, and
                            // are appended in file order, so duplicates are kept.
                            System.Collections.ObjectModel.ObservableCollection<CustomTag> o = a.CustomTags;
                            CustomTag p = new CustomTag();
                            AssetDistributedPool(p, ConcatDistributedExporter(_WorkerThread));
                            PrepareDistributedPool(p, ManageDistributedParser(_WorkerThread));
                            DeleteDistributedPool(p, DefineDistributedPool(ChangeDistributedPool(_WorkerThread)));
                            o.Add(p);
                            continue;
                        }
                        break;
                    case 2732175806u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(159830)))
                        {
                            continue;
                        }
                        break;
                    case 2845797545u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(157482)))
                        {
                            GetSetter(a);
                            continue;
                        }
                        break;
                    case 2940424643u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(156208)))
                        {
                            // Call numbers attach to the first repository citation only; with no
                            // repository yet, the call number line is consumed and dropped.
                            SourceRepositoryCitation s = System.Linq.Enumerable.FirstOrDefault(a.Repositories);
                            if (s != null)
                            {
                                System.Collections.ObjectModel.ObservableCollection<CallNumber> t = s.CallNumbers;
                                CallNumber u = new CallNumber();
                                InvokeDistributedExporter(u, ChangeDistributedExporter());
                                t.Add(u);
                            }
                            continue;
                        }
                        break;
                    case 3288857317u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(57600)))
                        {
                            RevertDistributedExporter(item, a);
                            continue;
                        }
                        break;
                    case 3454869902u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(156266)))
                        {
                            SetDistributedExporter(a, ConcatDistributedExporter(_WorkerThread));
                            continue;
                        }
                        break;
                    case 3472481741u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(156072)))
                        {
                            CollectDistributedExporter(item, a);
                            continue;
                        }
                        break;
                    case 3506974173u:
                        if (LoginDistributedParser(g, VerifyDistributedParser(156060)))
                        {
                            CalculateDistributedExporter(item, a);
                            continue;
                        }
                        break;
                }

                // Any tag not matched above, or matched by hash but not by text, is skipped
                // together with its sub-lines.
                ViewSetter("", default(System.Nullable<long>));
            }

            ((DataCollection)item).SourceCollection.Add(a);
        }
    }
}
