/*
 * Builds person, spouse and parent-child links inside a DataCollection from records held in static
 * schema fields, and manages the static reader state those records come from. RegisterFilter turns
 * the current line's value into an LDSTempleCode through the alias and name tables, falling back
 * to BLANK. PublishFilter makes a first pass over the family entries in repositorySchema to pair
 * partners, then a second pass over taskSchema to attach children to those families' parents.
 * SortFilter clears the shared collections and flags. ManageFilter and GetFilter share
 * m_SystemService: GetFilter can clear it, and the next ManageFilter call then skips one pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.Authentication;
using Telvozo.Dispatcher;
using Telvozo.MyFamilyTree;

namespace Telvozo.Watchers
{
    partial class MethodCodeWatcher
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static LDSTempleCode RegisterFilter()
        {
            CustomerPublisherStub taskUpdaterGetter = new CustomerPublisherStub();
            // The lookup key comes from m_ObjectSchema, so this reads whatever line is current
            // when the method is called.
            taskUpdaterGetter.m_DefinitionGetter = (string)(OrderSupportedMessage(ValidateSupportedPool(CreateSupportedPool(m_ObjectSchema))));

            // An exact alias match wins before any other rule is tried.
            if (FamilySearchTempleCodes.GetTempleAliases().ContainsKey(taskUpdaterGetter.m_DefinitionGetter))
            {
                return (FamilySearchTempleCodes.GetTempleAliases())[taskUpdaterGetter.m_DefinitionGetter];
            }

            // When ResolveSupportedPool gives 5 or less for the value, VerifyFilter is called and
            // no name or partial alias search is attempted.
            if (ResolveSupportedPool(taskUpdaterGetter.m_DefinitionGetter) <= 5)
            {
                VerifyFilter("", default(Nullable<long>));
                return LDSTempleCode.BLANK;
            }

            // Takes the first name key accepted by the AssetBase predicate of the stub; temple is
            // null when none matches, and it is used only when RunSupportedPool reports false for
            // it.
            string temple = FamilySearchTempleCodes.GetTempleCodesByName().Keys.FirstOrDefault<string>(taskUpdaterGetter.AssetBase);
            if (!RunSupportedPool(temple))
            {
                return (FamilySearchTempleCodes.GetTempleCodesByName())[temple];
            }

            // The alias search is the last fallback; when RunSupportedPool accepts its result, the
            // method gives BLANK instead of indexing with it.
            string org = FamilySearchTempleCodes.GetTempleAliases().Keys.FirstOrDefault<string>(taskUpdaterGetter.SelectBase);
            if (RunSupportedPool(org))
            {
                VerifyFilter("", default(Nullable<long>));
                return LDSTempleCode.BLANK;
            }

            return (FamilySearchTempleCodes.GetTempleAliases())[org];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishFilter(object instance)
        {
            foreach (StructGetter current in repositorySchema)
            {
                // Holds the current family entry so later helpers can read it through
                // m_DecoratorGetter; RemoveFilter takes this object by ref and may replace it.
                InterceptorPublisherStub errorStructLayoutGetter = new InterceptorPublisherStub();
                errorStructLayoutGetter.m_DecoratorGetter = current;

                Person husband = null;
                // The ?? string.Empty keeps a null id out of ContainsKey, and a partner is looked
                // up only when testsSchema knows the id.
                if (testsSchema.ContainsKey((string)(CancelSupportedMessage(errorStructLayoutGetter.m_DecoratorGetter) ?? string.Empty))
                    && !RunSupportedPool(CancelSupportedMessage(errorStructLayoutGetter.m_DecoratorGetter)))
                {
                    husband = ((DataCollection)instance).PeopleCollection.Find(testsSchema[(string)CancelSupportedMessage(errorStructLayoutGetter.m_DecoratorGetter)], null);
                }

                Person wife = null;
                if (testsSchema.ContainsKey((string)(CloneSupportedMessage(errorStructLayoutGetter.m_DecoratorGetter) ?? string.Empty))
                    && !RunSupportedPool(CloneSupportedMessage(errorStructLayoutGetter.m_DecoratorGetter)))
                {
                    wife = ((DataCollection)instance).PeopleCollection.Find(testsSchema[(string)CloneSupportedMessage(errorStructLayoutGetter.m_DecoratorGetter)], null);
                }

                // A missing partner is created, with empty names and a fixed gender, only when
                // RemoveFilter agrees; otherwise the entry may be skipped below.
                if (husband == null && RemoveFilter(errorStructLayoutGetter.m_DecoratorGetter, ref errorStructLayoutGetter))
                {
                    husband = new Person(string.Empty, string.Empty);
                    ForgotSupportedExporter(InstantiateSupportedExporter(husband), Gender.Male);
                    ((DataCollection)instance).PeopleCollection.Add(husband);
                }

                if (wife == null && RemoveFilter(errorStructLayoutGetter.m_DecoratorGetter, ref errorStructLayoutGetter))
                {
                    wife = new Person(string.Empty, string.Empty);
                    ForgotSupportedExporter(InstantiateSupportedExporter(wife), Gender.Female);
                    ((DataCollection)instance).PeopleCollection.Add(wife);
                }

                // Families without both partners produce no spouse relationship.
                if (husband == null || wife == null)
                {
                    continue;
                }

                // The starting value is Separated or Married; fact checks below can override it,
                // and an entry with no facts becomes Unmarried even if it started as Separated.
                SpouseModifier spouseModifier = EnableSupportedMessage(errorStructLayoutGetter.m_DecoratorGetter) ? SpouseModifier.Separated : SpouseModifier.Married;
                if (((IEnumerable<Fact>)ReflectSupportedPool(errorStructLayoutGetter.m_DecoratorGetter)).Any())
                {
                    // Order matters: a CompareBase fact gives Divorced even when LogoutBase facts
                    // are also present, and Engaged needs every fact to pass CreateBase.
                    if (((IEnumerable<Fact>)ReflectSupportedPool(errorStructLayoutGetter.m_DecoratorGetter)).Any(RoleCodeWatcher._AdapterGetter.CompareBase))
                    {
                        spouseModifier = SpouseModifier.Divorced;
                    }
                    else if (((IEnumerable<Fact>)ReflectSupportedPool(errorStructLayoutGetter.m_DecoratorGetter)).Any(RoleCodeWatcher._AdapterGetter.LogoutBase))
                    {
                        spouseModifier = SpouseModifier.Annulled;
                    }
                    else if (((IEnumerable<Fact>)ReflectSupportedPool(errorStructLayoutGetter.m_DecoratorGetter)).All(RoleCodeWatcher._AdapterGetter.CreateBase))
                    {
                        spouseModifier = SpouseModifier.Engaged;
                    }
                }
                else
                {
                    spouseModifier = SpouseModifier.Unmarried;
                }

                // Called once for each direction with swapped partners, so each person receives
                // the link, each with its own MapSupportedExporter argument.
                RestartSupportedMessage(husband, wife, errorStructLayoutGetter.m_DecoratorGetter, spouseModifier, MapSupportedExporter(53702));
                RestartSupportedMessage(wife, husband, errorStructLayoutGetter.m_DecoratorGetter, spouseModifier, MapSupportedExporter(53714));
            }

            foreach (KeyValuePair<string, SerializerParamWorker> pair in taskSchema)
            {
                IssuerSchemaDeSerializer sqlCommandParamDeSerializer = new IssuerSchemaDeSerializer();
                sqlCommandParamDeSerializer.producerGetter = pair;
                // The family for a child entry is found with the StopBase predicate; node is null
                // when none matches, and string.Empty then reaches ContainsKey.
                StructGetter node = repositorySchema.Find(new Predicate<StructGetter>(sqlCommandParamDeSerializer.StopBase));

                Person father = null;
                if (testsSchema.ContainsKey((node == null ? null : node.CalculateBase()) ?? string.Empty)
                    && !RunSupportedPool(node == null ? null : node.CalculateBase()))
                {
                    father = ((DataCollection)instance).PeopleCollection.Find(testsSchema[(string)CancelSupportedMessage(node)], null);
                }

                Person mother = null;
                if (testsSchema.ContainsKey((node == null ? null : node.InstantiateBase()) ?? string.Empty)
                    && !RunSupportedPool(node == null ? null : node.InstantiateBase()))
                {
                    mother = ((DataCollection)instance).PeopleCollection.Find(testsSchema[(string)CloneSupportedMessage(node)], null);
                }

                // The child may be null if its id is not in PeopleCollection; the calls below
                // receive it as found.
                Person child = ((DataCollection)instance).PeopleCollection.Find((string)StopSupportedPool(sqlCommandParamDeSerializer.producerGetter.Value), null);
                // Adoption is decided separately for each parent, by AwakeSupportedMessage for the
                // father and ListSupportedMessage for the mother.
                MoveSupportedMessage(father, child, AwakeSupportedMessage(sqlCommandParamDeSerializer.producerGetter.Value) ? ParentChildModifier.Adopted : ParentChildModifier.Natural);
                MoveSupportedMessage(mother, child, ListSupportedMessage(sqlCommandParamDeSerializer.producerGetter.Value) ? ParentChildModifier.Adopted : ParentChildModifier.Natural);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExcludeFilter(object person, object spouse, object source, SpouseModifier modifier, object reference)
        {
            PolicyGetter taskModifierGetter = new PolicyGetter();
            // Stores the reference on the object whose ResetBase predicate is used below, so that
            // predicate can compare against it.
            taskModifierGetter.registryGetter = (string)reference;

            // Only facts passing DestroyBase are visited, and the enumerator is driven by hand so
            // the finally block can hand it to CustomizeSupportedMessage even if the loop throws.
            IEnumerator<Fact> baseFactEnumWrapper = ((IEnumerable<Fact>)ReflectSupportedPool(source)).Where(RoleCodeWatcher._AdapterGetter.DestroyBase).GetEnumerator();
            try
            {
                while (ExcludeSupportedMessage(baseFactEnumWrapper))
                {
                    Fact factElem = baseFactEnumWrapper.Current;
                    AgeAtEvent age = factElem.Ages.FirstOrDefault<AgeAtEvent>(taskModifierGetter.ResetBase);
                    // An existing matching age entry is updated in place; otherwise a new
                    // AgeAtEvent is appended, so each visited fact ends with an age value for this
                    // person.
                    if (age != null && ManageSupportedExporter(DestroySupportedMessage(age), taskModifierGetter.registryGetter))
                    {
                        PopSupportedMessage(age, LogoutSupportedExporter(person));
                    }
                    else
                    {
                        ObservableCollectionBase<AgeAtEvent> ages = factElem.Ages;
                        AgeAtEvent newAge = new AgeAtEvent();
                        PopSupportedMessage(newAge, LogoutSupportedExporter(person));
                        ages.Add(newAge);
                    }
                }
            }
            finally
            {
                if (baseFactEnumWrapper != null)
                {
                    CustomizeSupportedMessage(baseFactEnumWrapper);
                }
            }

            // The age updates above always run, but when ViewSupportedMessage finds an existing
            // link no second relationship is added.
            if (ViewSupportedMessage(person, spouse) != null)
            {
                return;
            }

            // The relationship is added to person only; the spouse side needs its own call with
            // the arguments swapped.
            SpouseRelationship relationship = new SpouseRelationship((Person)spouse, modifier);
            ((Person)person).Relationships.Add(relationship);
            // The new relationship gets the facts from UpdateSupportedPool and
            // ReflectSupportedPool, plus the source notes.
            Telvozo.Mocks.CollectionHelpers.AddItems<Fact>((ICollection<Fact>)InitSupportedMessage(relationship), (IEnumerable<Fact>)UpdateSupportedPool(source));
            Telvozo.Mocks.CollectionHelpers.AddItems<Fact>((ICollection<Fact>)FindSupportedMessage(relationship), (IEnumerable<Fact>)ReflectSupportedPool(source));
            Telvozo.Mocks.CollectionHelpers.AddItems<Note>(((NoteCollection)CancelSupportedPool(relationship)).Notes, ((NoteCollection)CancelSupportedPool(source)).Notes);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SearchFilter(object item, object second, ParentChildModifier res)
        {
            // Null ends and self-links are ignored, so a missing parent or child from
            // PublishFilter adds nothing.
            if (item == null || second == null || item == second)
            {
                return;
            }

            ((Person)item).Relationships.Add(new ChildRelationship((Person)second, res));
            ((Person)second).Relationships.Add(new ParentRelationship((Person)item, res));
        }

        /// <summary>
        /// Links both ways with the same modifier: item gets a ChildRelationship to second and
        /// second gets a ParentRelationship to item, so item is the parent; nothing here checks for
        /// an existing link.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SortFilter()
        {
            UpdateSupportedMessage(testsSchema);
            ValidateSupportedMessage(taskSchema);
            ReflectSupportedMessage(m_ExceptionSchema);
            ResetSupportedMessage(repositorySchema);
            fieldService = 0;
            // Set to true so that the first ManageFilter call after a reset reads instead of
            // skipping.
            m_SystemService = true;
            m_InitializerService = string.Empty;
            publisherService = null;
            schemaService = string.Empty;
            m_ErrorService = false;
            annotationService = 0;
            stubService = 0;
            IncludeSupportedMessage(paramService);
            // resolverSchema may be null, so it is passed on only when present.
            if (resolverSchema != null)
            {
                QuerySupportedMessage(resolverSchema);
            }
            ConnectSupportedMessage();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ManageFilter()
        {
            // A false flag, set by GetFilter, makes this call skip reading once and restore the
            // flag.
            if (!m_SystemService)
            {
                m_SystemService = true;
                return;
            }

            while (true)
            {
                // A value pushed back onto paramService is read before any new value from
                // descriptorSchema.
                string buildId = paramService.Any() ? paramService.Pop() : (string)TestSupportedMessage(descriptorSchema);
                DisableSupportedMessage(buildId);

                while (ResolveSupportedExporter())
                {
                    string patchId = (string)TestSupportedMessage(descriptorSchema);
                    CollectSupportedMessage(m_ProcSchema, patchId);
                    // When RunSupportedPool rejects the collected continuation, the value goes
                    // back on the stack for the next pass instead of being lost.
                    if (!RunSupportedPool(ReadSupportedExporter(m_ProcSchema)))
                    {
                        paramService.Push(patchId);
                        break;
                    }
                    // Each accepted continuation is merged into buildId through AssetSupportedPool
                    // before the next one is read.
                    buildId = (string)AssetSupportedPool(buildId, patchId);
                    DisableSupportedMessage(buildId);
                }

                // Stops only when RunSupportedPool rejects both the built value and the current
                // object's value; otherwise VerifyFilter runs and the loop repeats while more
                // input is available.
                if (!RunSupportedPool(buildId) && !RunSupportedPool(ReadSupportedExporter(m_ObjectSchema)))
                {
                    return;
                }

                VerifyFilter("", default(Nullable<long>));
                if (!ResolveSupportedExporter())
                {
                    return;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool GetFilter(Nullable<int> reference)
        {
            // A null reference makes this lifted comparison false, so the method returns false;
            // for example, Level 2 with reference 1 gives false.
            if (((GedcomLineBase)m_ObjectSchema).Level <= reference)
            {
                // Level 0 within range sets codeService; a nonzero level within range, such as
                // Level 1 with reference 1, clears m_SystemService so the next ManageFilter call
                // skips.
                if (((GedcomLineBase)m_ObjectSchema).Level == 0)
                {
                    codeService = true;
                }
                if (((GedcomLineBase)m_ObjectSchema).Level != 0)
                {
                    m_SystemService = false;
                }
                return true;
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool CustomizeFilter()
        {
            // Gives the negation of FlushSupportedMessage on descriptorSchema.
            return !FlushSupportedMessage(descriptorSchema);
        }
    }
}
