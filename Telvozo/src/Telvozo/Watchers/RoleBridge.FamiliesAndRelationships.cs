/*
 * Turns loaded source records into family-tree relationships, and supplies static helpers that
 * build places, addresses, dates and joined text from lookup maps. IncludeProxy walks the records
 * in _TaskBridge and builds up to two Family facts for each one. It hands those facts to
 * UpdateProxy, which links the two people found for the record as spouses. It then groups the
 * testsBridge records by a two-id key and links the people for those ids to each person in the
 * group through UpdateSupportedEvent. Every person lookup goes through m_StubSchema into the
 * PeopleCollection of m_ParamSchema, so those must be filled before IncludeProxy runs.
 */
namespace Telvozo.Watchers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telvozo.Mocks;
    using Telvozo.Listeners;
    using Telvozo.MyFamilyTree;
    using global::MyFamilyTree.Workers;

    internal partial class RoleBridge
    {
        /// <summary>
        /// The two fact blocks share the locals status and type, so when both pass their PushProxy
        /// check, the second block's match decides the SpouseModifier used for the link.
        /// </summary>
        static void IncludeProxy()
        {
            foreach (MerchantAuthentication me in _TaskBridge.Values)
            {
                Person p1 = null;
                Person p2 = null;
                string status;

                // An id of 0, or one absent from m_StubSchema, leaves the person null. UpdateProxy
                // then does nothing for this record, although both facts are still built.
                if (m_StubSchema.ContainsKey(MoveSupportedEvent(me)) && MoveSupportedEvent(me) != 0)
                    p1 = ((DataCollection)m_ParamSchema).PeopleCollection.Find(m_StubSchema[MoveSupportedEvent(me)], null);

                // This is the same lookup as for p1 with the test negated, so the outcome is the
                // same.
                if (!m_StubSchema.ContainsKey(ListSupportedEvent(me)) || ListSupportedEvent(me) == 0)
                    p2 = null;
                else
                    p2 = ((DataCollection)m_ParamSchema).PeopleCollection.Find(m_StubSchema[ListSupportedEvent(me)], null);

                // Only facts whose status branch keeps them are collected, so the list may hold
                // zero, one or two facts.
                var list = new List<Fact>();
                // The type stays Current when neither PushProxy check passes.
                SpouseModifier type = SpouseModifier.Current;

                // The first fact is typed Family and given its default label. Its date comes from
                // DestroySupportedEvent and its place from DeleteProxy with ID_cust 0, all before
                // deciding whether to keep it.
                Fact fact = new Fact();
                ComputeSupportedProducer(fact, FactType.Family);
                PushSupportedProducer(fact, RemoveSupportedInstance(52838));
                RunSupportedProducer(fact, true);
                CustomizeSupportedProducer(fact, ExcludeSupportedProducer(DestroySupportedEvent(me)));
                IncludeSupportedProducer(fact, DeleteProxy(PopSupportedEvent(me), 0));
                if (PushProxy(DestroySupportedEvent(me),
                    (string)ConnectSupportedProducer(StopSupportedEvent(fact)),
                    (string)ExcludeSupportedEvent(me)))
                {
                    // The status is matched against fixed strings in order. The Unmarried branch
                    // sets the type but drops the fact. The Engaged branch relabels the fact, and
                    // the first match and the fallback keep it as Current.
                    status = (string)ChangeSupportedEvent(CustomizeSupportedEvent(ExcludeSupportedEvent(me)));
                    if (AwakeSupportedProducer(status, RemoveSupportedInstance(53572)))
                    {
                        type = SpouseModifier.Current;
                        PushSupportedProducer(fact, RemoveSupportedInstance(52838));
                        list.Add(fact);
                    }
                    else if (AwakeSupportedProducer(status, RemoveSupportedInstance(53590)))
                    {
                        type = SpouseModifier.Unmarried;
                    }
                    else if (AwakeSupportedProducer(status, RemoveSupportedInstance(53380)))
                    {
                        type = SpouseModifier.Engaged;
                        PushSupportedProducer(fact, RemoveSupportedInstance(29298));
                        list.Add(fact);
                    }
                    else
                    {
                        type = SpouseModifier.Current;
                        PushSupportedProducer(fact, RemoveSupportedInstance(52838));
                        list.Add(fact);
                    }
                }

                // The second fact mirrors the first but uses the View and Init parts of the
                // record. It calls DeleteProxy with ID_cust 1, so its place comes from the linked
                // entry.
                Fact _fact = new Fact();
                ComputeSupportedProducer(_fact, FactType.Family);
                PushSupportedProducer(_fact, RemoveSupportedInstance(29310));
                RunSupportedProducer(_fact, true);
                CustomizeSupportedProducer(_fact, ExcludeSupportedProducer(ViewSupportedEvent(me)));
                IncludeSupportedProducer(_fact, DeleteProxy(PopSupportedEvent(me), 1));
                if (PushProxy(ViewSupportedEvent(me),
                    (string)ConnectSupportedProducer(StopSupportedEvent(_fact)),
                    (string)InitSupportedEvent(me)))
                {
                    // Here any of three strings gives Deceased without keeping the fact. An
                    // unmatched status is treated like the first match, Divorced. For example, if
                    // the first block ends Engaged and this one passes with an unmatched status,
                    // the type becomes Divorced.
                    status = (string)ChangeSupportedEvent(CustomizeSupportedEvent(InitSupportedEvent(me)));
                    if (AwakeSupportedProducer(status, RemoveSupportedInstance(53612)))
                    {
                        type = SpouseModifier.Divorced;
                        PushSupportedProducer(_fact, RemoveSupportedInstance(29310));
                        list.Add(_fact);
                    }
                    else if (AwakeSupportedProducer(status, RemoveSupportedInstance(53632)) ||
                        AwakeSupportedProducer(status, RemoveSupportedInstance(53654)) ||
                        AwakeSupportedProducer(status, RemoveSupportedInstance(53334)))
                    {
                        type = SpouseModifier.Deceased;
                    }
                    else if (AwakeSupportedProducer(status, RemoveSupportedInstance(53682)))
                    {
                        type = SpouseModifier.Annulled;
                        PushSupportedProducer(_fact, RemoveSupportedInstance(29320));
                        list.Add(_fact);
                    }
                    else
                    {
                        type = SpouseModifier.Divorced;
                        PushSupportedProducer(_fact, RemoveSupportedInstance(29310));
                        list.Add(_fact);
                    }
                }

                // Swapping the persons gives each side its own SpouseRelationship. The same list
                // goes to both calls, each with a different string naming which AgeAtEvent entry
                // it takes over.
                UpdateProxy(p1, p2, list, type, RemoveSupportedInstance(53702));
                UpdateProxy(p2, p1, list, type, RemoveSupportedInstance(53714));
            }

            // The key selector is created on first use and cached in
            // PrinterOrderDispatcher.m_FilterIssuer, so later calls reuse it. Records with equal
            // Writer keys land in one group, so the two key ids are resolved once per group.
            foreach (IGrouping<Writer<int, int>, GetterAuthentication> item in testsBridge.Values.GroupBy(PrinterOrderDispatcher.m_FilterIssuer ?? (PrinterOrderDispatcher.m_FilterIssuer = PrinterOrderDispatcher.m_AdapterIssuer.CalculateMock)))
            {
                Person p1 = null;
                Person p2 = null;
                var key = item.Key;

                // A key id of 0 or a missing one leaves that side null, which skips it for every
                // record in the group.
                if (m_StubSchema.ContainsKey(key.SearchField()) &&
                    key.SearchField() != 0)
                    p1 = ((DataCollection)m_ParamSchema).PeopleCollection.Find(m_StubSchema[key.SearchField()], null);

                if (m_StubSchema.ContainsKey(key.ManageField()) &&
                    key.ManageField() != 0)
                    p2 = ((DataCollection)m_ParamSchema).PeopleCollection.Find(m_StubSchema[key.ManageField()], null);

                foreach (GetterAuthentication relatedItem in item)
                {
                    // Unlike p1 and p2, this lookup has no ContainsKey or zero test before
                    // indexing m_StubSchema.
                    Person p = ((DataCollection)m_ParamSchema).PeopleCollection.Find(m_StubSchema[InterruptSupportedProducer(relatedItem)], null);

                    // Each side gets Natural when its own flag on the record is set, and Unknown
                    // otherwise.
                    if (p1 != null)
                        UpdateSupportedEvent(p1,
                            p,
                            FindSupportedEvent(relatedItem) ? ParentChildModifier.Natural : ParentChildModifier.Unknown);

                    if (p2 != null)
                        UpdateSupportedEvent(p2,
                            p,
                            ValidateSupportedEvent(relatedItem) ? ParentChildModifier.Natural : ParentChildModifier.Unknown);
                }

            }

        }

        /// <summary>
        /// UpdateProxy makes item a spouse of cust and gives every fact an age entry for item. It
        /// acts only when both item and cust are non-null, and item3 is cast to the string that
        /// tags the age entry to take over.
        /// </summary>
        static void UpdateProxy(object item, object cust, IEnumerable<Fact> control, SpouseModifier value2, object item3)
        {
            var personId = (string)item3;
            if (item != null && cust != null)
            {
                // The facts are materialized once so they can be walked and then attached without
                // enumerating control twice. An array is used as it is.
                var arr = control as Fact[] ?? control.ToArray();
                foreach (Fact ev in arr)
                {
                    // The first age tagged with personId is retagged with item's Id. Without such
                    // an entry a new one is appended for item.
                    var age = ev.Ages.FirstOrDefault(e => e.PersonId == personId);
                    if (age != null && age.PersonId == personId)
                        age.PersonId = ((Person)item).Id;
                    else
                        ev.Ages.Add(new AgeAtEvent
                        {
                            PersonId = ((Person)item).Id
                        });
                }

                // A relationship is created only when none exists, so repeated calls do not
                // duplicate it. When one already exists, the ages above are still changed but the
                // facts are not attached.
                if (((Person)item).GetSpouseRelationship((Person)cust) == null)
                {
                    var stub = new SpouseRelationship((Person)cust, value2);
                    ((Person)item).Relationships.Add(stub);
                    stub.Facts.AddItems(arr);
                }

            }
        }

        /// <summary>
        /// CallProxy adds a reciprocal pair: ident gets a ChildRelationship to selection, and
        /// selection gets a ParentRelationship to ident, both with the same modifier. Null or
        /// identical arguments add nothing, and nothing stops the pair from being added again.
        /// </summary>
        static void CallProxy(object ident, object selection, ParentChildModifier control)
        {
            ParentRelationship relationship = null;
            if (ident != null && selection != null && ident != selection)
            {
                ((Person)ident).Relationships.Add(new ChildRelationship((Person)selection, control));

                relationship = new ParentRelationship((Person)ident, control);

                ((Person)selection).Relationships.Add(relationship);
            }
        }

        /// <summary>
        /// PushProxy returns true as soon as any string fails ResolveSupportedProducer. Only when
        /// all strings pass does it check spec, and then it returns true if any of its three
        /// numeric parts is positive. For example, all strings passing with all three parts at 0
        /// gives false, so the fact is dropped.
        /// </summary>
        static Boolean PushProxy(Object spec, params string[] places)
        {
            foreach (var place in places)
                if (!ResolveSupportedProducer(place))
                    return true;
            return IncludeSupportedEvent(spec) > 0 || QuerySupportedEvent(spec) > 0 || ConnectSupportedEvent(spec) > 0;
        }

        /// <summary>
        /// InsertProxy follows a chain of ids: each found item is added to role, and its
        /// CompareAdvisor value becomes the next id. The chain ends at null or 0, and a missing id
        /// ends it because item is then null.
        /// </summary>
        static void InsertProxy<T>(int? param, IDictionary<int?, T> reg, ICollection<DicPublisherStub> role) where T : DicPublisherStub
        {
            while (param != null && param != 0)
            {
                reg.TryGetValue(param, out T item);
                param = item?.CompareAdvisor();
                if (item != null)
                    role.Add(item);
            }
        }

        /// <summary>
        /// TestProxy follows the _ExceptionBridge chain and appends each entry's CancelDatabase
        /// text with leading whitespace trimmed. The separator string is inserted when the text so
        /// far ends with it or the next piece starts with it. Trailing whitespace is trimmed before
        /// each append.
        /// </summary>
        static string TestProxy(int? last)
        {
            string str = String.Empty;
            while (last != null && last != 0)
            {
                _ExceptionBridge.TryGetValue(last, out var place);
                last = place?.GetDatabase();
                bool flag = !str.EndsWith((string)CustomerCustomer.DeleteGenericInitializer(35294))
                    ? place?.CancelDatabase()?.StartsWith((string)CustomerCustomer.DeleteGenericInitializer(35294)) == true
                    : true;
                str = str.TrimEnd();
                if (flag) str += CustomerCustomer.DeleteGenericInitializer(35294);
                str += place?.CancelDatabase()?.TrimStart();
            }
            // One fixed substitution is applied across the whole joined text.
            return str.Replace((string)CustomerCustomer.DeleteGenericInitializer(53726), (string)CustomerCustomer.DeleteGenericInitializer(29346));
        }

        /// <summary>
        /// ListProxy treats a null asset as -1. An entry in m_ObjectBridge wins over one in
        /// m_RepositoryBridge. Only the m_ObjectBridge branch sets Country, and the other branch
        /// builds Phone from three parts through a format string. When neither entry exists, an
        /// empty Address is returned.
        /// </summary>
        static Address ListProxy(int? asset)
        {
            m_RepositoryBridge.TryGetValue(asset ?? -1, out var place1);
            m_ObjectBridge.TryGetValue(asset ?? -1, out var place2);

            if (place2 != null)
                return new Address
                {
                    Line1 = place2.ResolveAdvisor(),
                    Line2 = place2.AddAdvisor(),
                    City = place2.City,
                    State = place2.State,
                    Country = place2.Country,
                    PostalCode = place2.PostalCode,
                    Phone = place2.Phone
                };
            else if (place1 != null)
                return new Address
                {
                    Line1 = place1.PatchDatabase(),
                    Line2 = place1.ChangeDatabase(),
                    City = place1.City,
                    State = place1.State,
                    PostalCode = place1.PostalCode,
                    Phone = String.Format((string)CustomerCustomer.DeleteGenericInitializer(53732), place1.LogoutDatabase(), place1.ViewDatabase(), place1.StopDatabase())
                };
            else
                return new Address();
        }

        /// <summary>
        /// DeleteProxy prefers the fieldSchema entry over the procBridge one. ID_cust 0 takes the
        /// entry's own text, and any other value takes the linked or alternate text. When neither
        /// entry exists, an empty Place is returned.
        /// </summary>
        static Place DeleteProxy(int? last, int ID_cust = 0)
        {
            procBridge.TryGetValue(last ?? -1, out var place1);
            fieldSchema.TryGetValue(last ?? -1, out var place2);
            // place3 is the entry that place2 points to through IncludeAdvisor. If it is missing,
            // a nonzero ID_cust gives a null Description.
            fieldSchema.TryGetValue(place2?.IncludeAdvisor() ?? -1, out var place3);

            if (place2 != null)
                return new Place
                {
                    Description =
                     ID_cust == 0 ?
                    place2.Place :
                    place3?.Place
                };
            else if (place1 != null)
                return new Place
                {
                    Description =
                     ID_cust == 0 ?
                    place1.FlushAdvisor() :
                    place1.CancelAdvisor()
                };
            else
                return new Place();
        }

        /// <summary>
        /// FindProxy takes the start of the date from key and the end from pol. A year is kept only
        /// when it is from 1 to 9998, and a day only when it is positive. For example, year 0 or
        /// 9999 gives null, while 1850 stays 1850. The third part is passed to TestSupportedEvent
        /// for the start and DisableSupportedEvent for the end.
        /// </summary>
        static CustomDate FindProxy(object key, object pol)
        {
            var cd = new CustomDate
            {
                StartYear = QuerySupportedEvent(key) > 0 && QuerySupportedEvent(key) < 9999 ? QuerySupportedEvent(key) : (int?)null,
                StartDay = ConnectSupportedEvent(key) > 0 ? ConnectSupportedEvent(key) : (int?)null
            };
            TestSupportedEvent(cd, IncludeSupportedEvent(key));
            cd.EndYear = QuerySupportedEvent(pol) > 0 && QuerySupportedEvent(pol) < 9999 ? QuerySupportedEvent(pol) : (int?)null;
            cd.EndDay = ConnectSupportedEvent(pol) > 0 ? ConnectSupportedEvent(pol) : (int?)null;
            DisableSupportedEvent(cd, IncludeSupportedEvent(pol));

            return cd;
        }

        /// <summary>
        /// CompareProxy uses the same start-side rules as FindProxy and leaves the end fields
        /// unset.
        /// </summary>
        static CustomDate CompareProxy(object instance)
        {
            var cd = new CustomDate
            {
                StartYear = QuerySupportedEvent(instance) > 0 && QuerySupportedEvent(instance) < 9999 ? QuerySupportedEvent(instance) : (int?)null,
                StartDay = ConnectSupportedEvent(instance) > 0 ? ConnectSupportedEvent(instance) : (int?)null
            };
            TestSupportedEvent(cd, IncludeSupportedEvent(instance));

            return cd;
        }

        /// <summary>
        /// LogoutProxy returns the first match among five fixed strings. Anything unmatched falls
        /// back to Exact, the same result as the second match.
        /// </summary>
        static DateDescriptor LogoutProxy(object spec)
        {
            if (AwakeSupportedProducer(spec, RemoveSupportedInstance(51128)))
                return DateDescriptor.Estimated;
            else if (AwakeSupportedProducer(spec, RemoveSupportedInstance(35486)))
                return DateDescriptor.Exact;
            else if (AwakeSupportedProducer(spec, RemoveSupportedInstance(53788)))
                return DateDescriptor.About;
            else if (AwakeSupportedProducer(spec, RemoveSupportedInstance(53794)))
                return DateDescriptor.Before;
            else if (AwakeSupportedProducer(spec, RemoveSupportedInstance(53800)))
                return DateDescriptor.After;
            else
                return DateDescriptor.Exact;
        }
    }
}
