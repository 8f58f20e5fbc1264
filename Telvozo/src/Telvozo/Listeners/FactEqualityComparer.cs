/*
 * Decides whether two genealogy Fact objects carry the same data and computes a matching hash code
 * for them. Equals first requires both facts to share a FactType. It then walks a short-circuiting
 * chain of shared fields, and finally branches on the type to compare an individual age, a
 * family's list of ages, or the LDS temple and ordinance date status. GetHashCode folds a seed and
 * most of the same fields through FnvHashFolding in a fixed order. The constructor builds every
 * sub-comparer into fields once, and both methods reuse them; the static helpers each cast an
 * object argument and then read one property or call one comparer.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using System.Runtime.CompilerServices;

namespace Telvozo.Listeners
{
    internal partial class FactEqualityComparer : ObjectBaseComparer<Fact>
    {
        /// <summary>
        /// Compares and hashes the Citations list inside each fact's CitationCollection, with a
        /// CitationEqualityComparer set as its element comparer in the constructor.
        /// </summary>
        private ObjectCollectionComparer<Citation> m_ParamPredicate;
        /// <summary>
        /// Compares and hashes each fact's Witnesses list, with a FactWitnessEqualityComparer as
        /// its element comparer.
        /// </summary>
        private ObjectCollectionComparer<FactWitness> m_BridgePredicate;
        /// <summary>
        /// Compares and hashes the Ages list of a Family fact; it is read only in the Family
        /// branches of Equals and GetHashCode.
        /// </summary>
        private ObjectCollectionComparer<AgeAtEvent> _SchemaPredicate;
        /// <summary>
        /// The object-typed fields are cast back at each use: _ServicePredicate to
        /// StringCollectionComparer, _ErrorPredicate to ObjectBaseComparer&lt;Address&gt;,
        /// prototypePredicate to PlaceEqualityComparer, _InvocationPredicate to
        /// PrivacyEqualityComparer, processPredicate to ObjectBaseComparer&lt;AgeAtEvent&gt; and
        /// accountPredicate to ObjectBaseComparer&lt;CustomDate&gt;. Whatever the constructor
        /// stores must support that cast, or the first Equals or GetHashCode call that reaches it
        /// throws InvalidCastException.
        /// </summary>
        private object _ServicePredicate;
        private object _ErrorPredicate;
        private object prototypePredicate;
        /// <summary>
        /// Compares and hashes the Notes list inside each fact's NoteCollection, using the
        /// ServicePrototype set as its Comparer in the constructor.
        /// </summary>
        private ObjectCollectionComparer<Note> predicatePredicate;
        private object _InvocationPredicate;
        private object processPredicate;
        private object accountPredicate;

        /// <summary>
        /// Returns true only when both facts are non-null, share a FactType, agree on every shared
        /// field and then agree on the fields of that FactType. Any difference returns false at
        /// once, so no later comparer runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Fact value, Fact pol)
        {
            // Null on either side gives false, so two null facts are not equal under this
            // comparer, and none of the property reads below ever receives null.
            if (value == null || pol == null)
            {
                return false;
            }

            // Checking the type first means the switch below can read the type from value alone,
            // because both sides are known to share it by then.
            if (InvokeSupportedStatus(value) != InvokeSupportedStatus(pol))
            {
                return false;
            }

            // The && chain stops at the first mismatch, so each later comparer runs only when
            // every earlier field agrees. Reordering the terms changes which comparers run, but
            // not the result, unless one of them throws. The chain expects every fact to hold
            // non-null Notes and Citations collections, because their .Notes and .Citations are
            // read directly. The string fields all go through TextExtensions.AreEqual with the
            // same false argument.
            bool same = IsIdEqual(value, pol)
                && global::MyFamilyTree.Licensing.EnumerableExtensions.MultisetEquals<string>(value.Multimedia, pol.Multimedia)
                && global::MyFamilyTree.Messages.TextExtensions.AreEqual(CountSupportedStatus(value), CountSupportedStatus(pol), false)
                && global::MyFamilyTree.Messages.TextExtensions.AreEqual(RegisterSupportedStatus(value), RegisterSupportedStatus(pol), false)
                && global::MyFamilyTree.Messages.TextExtensions.AreEqual(RevertSupportedStatus(value), RevertSupportedStatus(pol), false)
                && global::MyFamilyTree.Messages.TextExtensions.AreEqual(AssetSupportedInfo(value), AssetSupportedInfo(pol), false)
                && global::MyFamilyTree.Messages.TextExtensions.AreEqual(PrepareSupportedInfo(value), PrepareSupportedInfo(pol), false)
                && global::MyFamilyTree.Messages.TextExtensions.AreEqual(ChangeSupportedInfo(value), ChangeSupportedInfo(pol), false)
                && ((ObjectBaseComparer<CustomDate>)accountPredicate).Equals((CustomDate)DefineSupportedInfo(value), (CustomDate)DefineSupportedInfo(pol))
                && predicatePredicate.Equals(((NoteCollection)DeleteSupportedInfo(value)).Notes, ((NoteCollection)DeleteSupportedInfo(pol)).Notes)
                && m_ParamPredicate.Equals(((CitationCollection)PatchSupportedInfo(value)).Citations, ((CitationCollection)PatchSupportedInfo(pol)).Citations)
                && ConcatSupportedInfo(prototypePredicate, StopSupportedInfo(value), StopSupportedInfo(pol))
                && m_BridgePredicate.Equals(value.Witnesses, pol.Witnesses)
                && ((ObjectBaseComparer<Address>)_ErrorPredicate).Equals((Address)PostSupportedInfo(value), (Address)PostSupportedInfo(pol))
                && CallSupportedInfo(_InvocationPredicate, CompareSupportedInfo(value), CompareSupportedInfo(pol))
                && CreateSupportedInfo(value) == CreateSupportedInfo(pol);

            if (!same)
            {
                return false;
            }

            // Both facts share a FactType here, so switching on value's type alone decides which
            // extra fields are compared for both.
            switch (InvokeSupportedStatus(value))
            {
                // Both sides must be LDSFact objects with the same TempleCode. The ordinance flags
                // are then tried in a fixed order: child sealing, baptism, endowment and spouse
                // sealing. The first flag set on both facts picks the date status that decides the
                // result. For example, two baptism facts at the same temple whose
                // BaptismDateStatus values differ return false, even when every shared field
                // matches.
                case FactType.LDS:
                case FactType.FamilyLDS:
                    {
                        // The as cast gives null for a fact whose FactType says LDS but whose
                        // class is not LDSFact, and that case returns false instead of throwing.
                        LDSFact srcLDS = value as LDSFact;
                        if (srcLDS == null)
                        {
                            return false;
                        }

                        LDSFact dstLDS = pol as LDSFact;
                        if (dstLDS == null)
                        {
                            return false;
                        }

                        if (InterruptSupportedInfo(srcLDS) != InterruptSupportedInfo(dstLDS))
                        {
                            return false;
                        }

                        // Child sealing is checked first, so a pair that has the child sealing
                        // flag set on both sides is decided here, even if other flags are also set
                        // on both.
                        if (PublishSupportedInfo(srcLDS) && PublishSupportedInfo(dstLDS))
                        {
                            // A set flag does not prove the class, so each side is cast again, and
                            // a failed cast returns false.
                            LDSChildSealingFact dstLDSCSF = pol as LDSChildSealingFact;
                            if (dstLDSCSF == null)
                            {
                                return false;
                            }

                            LDSChildSealingFact srcLDSCSF = value as LDSChildSealingFact;
                            if (srcLDSCSF == null)
                            {
                                return false;
                            }

                            return AddSupportedInfo(srcLDSCSF) == AddSupportedInfo(dstLDSCSF);
                        }

                        if (InsertSupportedInfo(srcLDS) && InsertSupportedInfo(dstLDS))
                        {
                            LDSBaptismFact dstLDSBF = pol as LDSBaptismFact;
                            if (dstLDSBF == null)
                            {
                                return false;
                            }

                            LDSBaptismFact srcLDSBF = value as LDSBaptismFact;
                            if (srcLDSBF == null)
                            {
                                return false;
                            }

                            return CalcSupportedInfo(srcLDSBF) == CalcSupportedInfo(dstLDSBF);
                        }

                        if (OrderSupportedInfo(srcLDS) && OrderSupportedInfo(dstLDS))
                        {
                            LDSEndowmentFact dstLDSEF = pol as LDSEndowmentFact;
                            if (dstLDSEF == null)
                            {
                                return false;
                            }

                            LDSEndowmentFact srcLDSEF = value as LDSEndowmentFact;
                            if (srcLDSEF == null)
                            {
                                return false;
                            }

                            return CancelSupportedInfo(srcLDSEF) == CancelSupportedInfo(dstLDSEF);
                        }

                        if (CloneSupportedInfo(srcLDS) && CloneSupportedInfo(dstLDS))
                        {
                            LDSSpouseSealingFact dstLDSSSF = pol as LDSSpouseSealingFact;
                            if (dstLDSSSF == null)
                            {
                                return false;
                            }

                            LDSSpouseSealingFact srcLDSSSF = value as LDSSpouseSealingFact;
                            if (srcLDSSSF == null)
                            {
                                return false;
                            }

                            return EnableSupportedInfo(srcLDSSSF) == EnableSupportedInfo(dstLDSSSF);
                        }

                        // Reached when no ordinance flag is set on both facts, such as a baptism
                        // compared with an endowment, or when all four flags are false.
                        return false;
                    }

                // An individual fact compares a single age, while a family fact compares a
                // collection of ages. Both use an AgeAtEventEqualityComparer comparer, set up in the
                // constructor.
                case FactType.Individual:
                    return ((ObjectBaseComparer<AgeAtEvent>)processPredicate).Equals((AgeAtEvent)RestartSupportedInfo(value), (AgeAtEvent)RestartSupportedInfo(pol));

                case FactType.Family:
                    return _SchemaPredicate.Equals(value.Ages, pol.Ages);

                // Attribute facts have no type-specific fields here, so agreement on the shared
                // chain above is enough.
                case FactType.Attribute:
                    return true;

                // Any other FactType value compares as unequal even when every field matches, so
                // for such a fact Equals(x, x) also returns false.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds the hash by folding a fixed sequence of field hashes into one int. A null task
        /// throws NullReferenceException as soon as its first property is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Fact task)
        {
            // AwakeSupportedInfo casts each of these five field values to string. Null and empty
            // both contribute 0, so GetHashCode is never called on a null string, and a null field
            // hashes the same as an empty one.
            int causeHash = AwakeSupportedInfo(RegisterSupportedStatus(task)) ? 0 : RegisterSupportedStatus(task).GetHashCode();
            int tagHash = AwakeSupportedInfo(RevertSupportedStatus(task)) ? 0 : RevertSupportedStatus(task).GetHashCode();
            int customTagHash = AwakeSupportedInfo(AssetSupportedInfo(task)) ? 0 : AssetSupportedInfo(task).GetHashCode();
            int agencyHash = AwakeSupportedInfo(PrepareSupportedInfo(task)) ? 0 : PrepareSupportedInfo(task).GetHashCode();
            int religionHash = AwakeSupportedInfo(ChangeSupportedInfo(task)) ? 0 : ChangeSupportedInfo(task).GetHashCode();

            // The seed comes from a shared static Offset. Each FoldIn call folds one value
            // into the running hash, so reordering these calls changes every stored hash value.
            int statefulHashCode = MoveSupportedInfo();
            // GetIdHashCode folds the Id into the seed through the ref parameter before any field
            // is added.
            GetIdHashCode(task, ref statefulHashCode);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, causeHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, tagHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, customTagHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, agencyHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, religionHash);
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, CreateSupportedInfo(task).GetHashCode());
            // Date, notes, citations, witnesses, address, place and privacy are hashed by the same
            // comparer instances that Equals uses for those fields.
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, ((ObjectBaseComparer<CustomDate>)accountPredicate).GetHashCode((CustomDate)DefineSupportedInfo(task)));
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, predicatePredicate.GetHashCode(((NoteCollection)DeleteSupportedInfo(task)).Notes));
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, m_ParamPredicate.GetHashCode(((CitationCollection)PatchSupportedInfo(task)).Citations));
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, m_BridgePredicate.GetHashCode(task.Witnesses));
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, ((ObjectBaseComparer<Address>)_ErrorPredicate).GetHashCode((Address)PostSupportedInfo(task)));
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, ListSupportedInfo(prototypePredicate, StopSupportedInfo(task)));
            // Multimedia is hashed through the StringCollectionComparer held in _ServicePredicate,
            // which is the only place that field is read.
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, ((StringCollectionComparer)_ServicePredicate).GetHashCode(task.Multimedia));
            Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, DestroySupportedInfo(_InvocationPredicate, CompareSupportedInfo(task)));

            // Only the Individual, Family and LDS types add more values to the hash. Attribute and
            // every other type keep the hash built from the shared fields.
            switch (InvokeSupportedStatus(task))
            {
                case FactType.Individual:
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, ((ObjectBaseComparer<AgeAtEvent>)processPredicate).GetHashCode((AgeAtEvent)RestartSupportedInfo(task)));
                    break;

                case FactType.Family:
                    Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, _SchemaPredicate.GetHashCode(task.Ages));
                    break;

                case FactType.LDS:
                case FactType.FamilyLDS:
                    {
                        // A fact typed as LDS whose class is not LDSFact keeps the shared-field
                        // hash unchanged.
                        LDSFact ldsFact = task as LDSFact;
                        if (ldsFact == null)
                        {
                            break;
                        }

                        // Unlike Equals, which stops at the first flag set on both sides, this
                        // folds in the status for every flag that is set. A status is added only
                        // when the matching class cast also succeeds, so a flag set without its
                        // class adds nothing.
                        Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, InterruptSupportedInfo(ldsFact).GetHashCode());

                        if (PublishSupportedInfo(ldsFact))
                        {
                            var ldsChildSealingFact = task as LDSChildSealingFact;
                            if (ldsChildSealingFact != null)
                            {
                                Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, AddSupportedInfo(ldsChildSealingFact).GetHashCode());
                            }
                        }

                        if (InsertSupportedInfo(ldsFact))
                        {
                            var ldsBaptismFact = task as LDSBaptismFact;
                            if (ldsBaptismFact != null)
                            {
                                Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, CalcSupportedInfo(ldsBaptismFact).GetHashCode());
                            }
                        }

                        if (OrderSupportedInfo(ldsFact))
                        {
                            var ldsEndowmentFact = task as LDSEndowmentFact;
                            if (ldsEndowmentFact != null)
                            {
                                Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, CancelSupportedInfo(ldsEndowmentFact).GetHashCode());
                            }
                        }

                        if (CloneSupportedInfo(ldsFact))
                        {
                            var ldsSpouseSealingFact = task as LDSSpouseSealingFact;
                            if (ldsSpouseSealingFact != null)
                            {
                                Telvozo.Mocks.FnvHashFolding.FoldIn(ref statefulHashCode, EnableSupportedInfo(ldsSpouseSealingFact).GetHashCode());
                            }
                        }

                        break;
                    }
            }

            return statefulHashCode;
        }

        /// <summary>
        /// Creates each sub-comparer once so that every later Equals and GetHashCode call reuses
        /// it. PopSupportedInfo runs before any field is assigned, and ExcludeSupportedInfo
        /// receives the instance after all fields are set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FactEqualityComparer()
        {
            PopSupportedInfo();
            this._ServicePredicate = new Telvozo.MyFamilyTree.StringCollectionComparer();
            this._ErrorPredicate = new Telvozo.States.ThreadInvocation();
            this.prototypePredicate = new Telvozo.Watchers.PlaceEqualityComparer();
            // Each collection comparer gets its element comparer through the Comparer initializer.
            // It is therefore in place before either method reads the field.
            this.predicatePredicate = new Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.Note>(){Comparer = new ServicePrototype()};
            this._InvocationPredicate = new global::MyFamilyTree.Factories.PrivacyEqualityComparer();
            // processPredicate and _SchemaPredicate both use AgeAtEventEqualityComparer. That keeps age
            // matching the same for a single individual age and for a family's list of ages.
            this.processPredicate = new Telvozo.States.AgeAtEventEqualityComparer();
            this.accountPredicate = new global::MyFamilyTree.Licensing.CustomDateEqualityComparer();
            this.m_ParamPredicate = new Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.Citation>(){Comparer = new global::MyFamilyTree.Classes.CitationEqualityComparer()};
            this.m_BridgePredicate = new Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.FactWitness>(){Comparer = new global::MyFamilyTree.Exceptions.FactWitnessEqualityComparer()};
            this._SchemaPredicate = new Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.AgeAtEvent>(){Comparer = new Telvozo.States.AgeAtEventEqualityComparer()};
            ExcludeSupportedInfo(this);
        }

        internal static void ExcludeSupportedInfo(object instance)
        {
        }

        /// <summary>
        /// The one-line helpers below take object and cast it to Fact, or to LDSFact and its
        /// subclasses for the ordinance helpers. An argument of the wrong type throws
        /// InvalidCastException, and null throws NullReferenceException when the property is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FactType InvokeSupportedStatus(object a)
        {
            return ((Fact)a).FactType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountSupportedStatus(object a)
        {
            return ((Fact)a).Details;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterSupportedStatus(object a)
        {
            return ((Fact)a).Cause;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertSupportedStatus(object a)
        {
            return ((Fact)a).Tag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetSupportedInfo(object a)
        {
            return ((Fact)a).CustomFactTag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareSupportedInfo(object a)
        {
            return ((Fact)a).ResponsibleAgency;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeSupportedInfo(object a)
        {
            return ((Fact)a).ReligiousAffiliation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineSupportedInfo(object a)
        {
            return ((Fact)a).FactDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteSupportedInfo(object a)
        {
            // Casts to ObjectBaseWithNote rather than Fact, so it reads Notes from any object of
            // that type. Both callers then cast the result to NoteCollection.
            return ((ObjectBaseWithNote)a).Notes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchSupportedInfo(object a)
        {
            return ((Fact)a).Citations;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopSupportedInfo(object a)
        {
            return ((Fact)a).PlaceDetails;
        }

        /// <summary>
        /// Casts its first argument to PlaceEqualityComparer and the other two to Place. Equals
        /// passes it prototypePredicate and the two PlaceDetails values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConcatSupportedInfo(object a, object b, object c)
        {
            return ((Telvozo.Watchers.PlaceEqualityComparer)a).Equals((Telvozo.MyFamilyTree.Place)b, (Telvozo.MyFamilyTree.Place)c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostSupportedInfo(object a)
        {
            return ((Fact)a).FullAddress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareSupportedInfo(object a)
        {
            return ((Fact)a).Privacy;
        }

        /// <summary>
        /// Casts its first argument to PrivacyEqualityComparer and the other two to Privacy. Equals
        /// passes it _InvocationPredicate and the two Privacy values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallSupportedInfo(object a, object b, object c)
        {
            return ((global::MyFamilyTree.Factories.PrivacyEqualityComparer)a).Equals((Telvozo.MyFamilyTree.Privacy)b, (Telvozo.MyFamilyTree.Privacy)c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CreateSupportedInfo(object a)
        {
            return ((Fact)a).IsPrimary;
        }

        /// <summary>
        /// The temple code must match in Equals before any ordinance status is looked at, and
        /// GetHashCode folds it in first for LDS facts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.LDSTempleCode InterruptSupportedInfo(object a)
        {
            return ((LDSFact)a).TempleCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PublishSupportedInfo(object a)
        {
            return ((LDSFact)a).IsChildSealingFact;
        }

        /// <summary>
        /// The argument must already be an LDSChildSealingFact. Both callers check this with an as
        /// cast before calling, and the other three status helpers follow the same rule for their
        /// own subclasses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.LDSChildSealingDateStatus AddSupportedInfo(object a)
        {
            return ((LDSChildSealingFact)a).ChildSealingDateStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InsertSupportedInfo(object a)
        {
            return ((LDSFact)a).IsBaptismFact;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.LDSBaptismDateStatus CalcSupportedInfo(object a)
        {
            return ((LDSBaptismFact)a).BaptismDateStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool OrderSupportedInfo(object a)
        {
            return ((LDSFact)a).IsEndowmentFact;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.LDSEndowmentDateStatus CancelSupportedInfo(object a)
        {
            return ((LDSEndowmentFact)a).EndowmentDateStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CloneSupportedInfo(object a)
        {
            return ((LDSFact)a).IsSpouseSealingFact;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.LDSSpouseSealingDateStatus EnableSupportedInfo(object a)
        {
            return ((LDSSpouseSealingFact)a).SpouseSealingDateStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartSupportedInfo(object a)
        {
            return ((Fact)a).AgeAtEvent;
        }

        /// <summary>
        /// Casts to string, so a field value that is not a string throws InvalidCastException. Only
        /// GetHashCode calls this helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AwakeSupportedInfo(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        /// <summary>
        /// Reads FnvHashFolding.Offset on every call, so each hash starts from its current value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MoveSupportedInfo()
        {
            return Telvozo.Mocks.FnvHashFolding.Offset;
        }

        /// <summary>
        /// Returns the place hash from the PlaceEqualityComparer passed as its first argument,
        /// which is the same instance ConcatSupportedInfo uses for equality.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ListSupportedInfo(object a, object b)
        {
            return ((Telvozo.Watchers.PlaceEqualityComparer)a).GetHashCode((Telvozo.MyFamilyTree.Place)b);
        }

        /// <summary>
        /// Returns the privacy hash from the PrivacyEqualityComparer passed as its first argument,
        /// which is the same instance CallSupportedInfo uses for equality.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DestroySupportedInfo(object a, object b)
        {
            return ((global::MyFamilyTree.Factories.PrivacyEqualityComparer)a).GetHashCode((Telvozo.MyFamilyTree.Privacy)b);
        }

        /// <summary>
        /// The constructor calls this first, before any comparer field exists, and it forwards
        /// directly to ContextPublisherStub.VerifyFailureUtils.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedInfo()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
