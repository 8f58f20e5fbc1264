/*
 * Sends one result object, passed in untyped as res, to at most one handler, chosen first by the
 * runtime type of the item it carries and then by its property name. Story items are dealt with
 * first, before any cast, by a single property test and a call that gets res itself. For every
 * other item, the class name and the item are read out of res, and the property name is tested
 * against a fixed list of StopDistributedRules keys through GetDistributedStrategy. The first key
 * that passes picks the handler, which receives the typed item and the class name. Null items,
 * unlisted item types and property names that pass no key run no handler.
 */
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Factories;

internal static partial class FindReplaceEngine
{
    /// <summary>
    /// NoInlining stops the JIT from folding this method into its callers, so it stays a separate
    /// call frame.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ReplaceInItem(object res)
    {
        // The Story test runs on the raw object before the ObjectBase cast below, so a Story is
        // handled here whatever its base type. A null item fails the is test and falls through to
        // the null check further down.
        if (DestroyDistributedPrototype(res) is Story)
        {
            // Story has a single property key; when GetDistributedStrategy rejects the name, no
            // handler runs but the method still leaves at the return below, so a Story never
            // reaches the type switch.
            if (GetDistributedStrategy((string)ReflectDistributedPrototype(res), StopDistributedRules(8824)))
            {
                // Unlike every handler in the switch, this one receives res itself rather than the
                // typed item, and no class name.
                ResetDistributedPrototype(res);
            }
            return;
        }
        // The class name is read before the null check, so IncludeDistributedPrototype runs even
        // for a result whose item turns out to be null. Every handler below receives this same
        // string as its second argument.
        string className = (string)IncludeDistributedPrototype(res);
        // The item is fetched again rather than reused from the Story test. The cast needs
        // DestroyDistributedPrototype to return null or an ObjectBase for non-Story results; any
        // other object throws InvalidCastException here.
        ObjectBase item = (ObjectBase)DestroyDistributedPrototype(res);
        // Casting null to ObjectBase succeeds and yields null, so a missing item ends the call
        // here without an exception and without running a handler.
        if (item == null)
        {
            return;
        }
        // Declared once and assigned only inside a matching case, so an item of an unlisted type
        // never calls ReflectDistributedPrototype.
        string propertyName;
        // Type patterns are tried top to bottom, and the first match wins. If a listed type
        // derived from one listed above it, its case would be unreachable and the compiler would
        // reject it, so a new derived type must go above its base. With no default branch, an
        // ObjectBase of any other type passes through untouched.
        switch (item)
        {
            case MtDNASNP mtDNASNP:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Only one key is tested for MtDNASNP, so any other property name leaves the item
                // as it is.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(51154)))
                {
                    QueryDistributedPrototype(mtDNASNP, className);
                }
                break;
            case YDNASNP ySNP:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Each else-if chain stops at the first key that GetDistributedStrategy accepts,
                // so at most one handler runs per call. If two keys could accept the same name,
                // the earlier branch shadows the later one. Example: a name that the 51014 key
                // accepts calls ConnectDistributedPrototype, and the 50922 and 50942 tests are
                // never evaluated.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(51014)))
                {
                    ConnectDistributedPrototype(ySNP, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(50922)))
                {
                    TestDistributedPrototype(ySNP, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(50942)))
                {
                    DisableDistributedPrototype(ySNP, className);
                }
                break;
            case AtDNASNP atSNP:
                propertyName = (string)ReflectDistributedPrototype(res);
                // AtDNASNP reuses the 51014, 50922 and 50942 keys of the YDNASNP case in the same
                // relative order and puts 50898 second. Its handlers are separate from the YDNASNP
                // ones.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(51014)))
                {
                    CollectDistributedPrototype(atSNP, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(50898)))
                {
                    FlushDistributedPrototype(atSNP, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(50922)))
                {
                    SortDistributedPrototype(atSNP, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(50942)))
                {
                    VisitDistributedPrototype(atSNP, className);
                }
                break;
            case YDNASTR ySTR:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Both STR types test the same pair of keys, 51014 then 50996, and each type has
                // its own pair of handlers.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(51014)))
                {
                    GetDistributedPrototype(ySTR, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(50996)))
                {
                    SearchDistributedPrototype(ySTR, className);
                }
                break;
            case AtDNASTR atSTR:
                propertyName = (string)ReflectDistributedPrototype(res);
                if (GetDistributedStrategy(propertyName, StopDistributedRules(51014)))
                {
                    SetupDistributedPrototype(atSTR, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(50996)))
                {
                    ComputeDistributedPrototype(atSTR, className);
                }
                break;
            case MtDNA mtDNA:
                propertyName = (string)ReflectDistributedPrototype(res);
                // MtDNA, YDNA and AtDNA all test the 51030 and 37186 keys first and call
                // PushDistributedPrototype and RunDistributedPrototype with their own typed item.
                // Only MtDNA goes on to the 51094 and 51042 keys.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(51030)))
                {
                    PushDistributedPrototype(mtDNA, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(37186)))
                {
                    RunDistributedPrototype(mtDNA, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(51070)))
                {
                    FillDistributedPrototype(mtDNA, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(51094)))
                {
                    PrintDistributedPrototype(mtDNA, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(51042)))
                {
                    SelectDistributedPrototype(mtDNA, className);
                }
                break;
            case YDNA yDNA:
                propertyName = (string)ReflectDistributedPrototype(res);
                if (GetDistributedStrategy(propertyName, StopDistributedRules(51030)))
                {
                    PushDistributedPrototype(yDNA, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(37186)))
                {
                    RunDistributedPrototype(yDNA, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(51070)))
                {
                    // The 51070 key reaches LogoutDistributedPrototype for YDNA but
                    // FillDistributedPrototype for MtDNA, so the same key can lead to different
                    // handlers depending on the item type.
                    LogoutDistributedPrototype(yDNA, className);
                }
                break;
            case AtDNA atDNA:
                propertyName = (string)ReflectDistributedPrototype(res);
                if (GetDistributedStrategy(propertyName, StopDistributedRules(51030)))
                {
                    PushDistributedPrototype(atDNA, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(37186)))
                {
                    RunDistributedPrototype(atDNA, className);
                }
                break;
            case Author author:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Author shares the 51030 key with the DNA types but reaches
                // SetDistributedPrototype instead of PushDistributedPrototype.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(51030)))
                {
                    SetDistributedPrototype(author, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134668)))
                {
                    StartDistributedPrototype(author, className);
                }
                break;
            case Place place:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Place tests its own two keys before the shared 37186 key, so 37186 is reached
                // only when both of them fail.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(141084)))
                {
                    ResolveDistributedPrototype(place, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(141104)))
                {
                    NewDistributedPrototype(place, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(37186)))
                {
                    ReadDistributedPrototype(place, className);
                }
                break;
            case Association association:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Association has a single key; any other name leaves it unchanged.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(51314)))
                {
                    MapDistributedPrototype(association, className);
                }
                break;
            case Address address:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Address has the longest chain, twelve keys tested in turn. A name that none of
                // them accepts costs twelve StopDistributedRules and GetDistributedStrategy call
                // pairs before the switch exits.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(134856)))
                {
                    InstantiateDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(141172)))
                {
                    InvokeDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(141196)))
                {
                    RegisterDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134842)))
                {
                    RateDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(141158)))
                {
                    CountDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(141182)))
                {
                    CalculateDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(55288)))
                {
                    ForgotDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134762)))
                {
                    RemoveDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134830)))
                {
                    CheckDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134816)))
                {
                    WriteDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134802)))
                {
                    LoginDistributedPrototype(address, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134788)))
                {
                    VerifyDistributedPrototype(address, className);
                }
                break;
            case FamilyProperties familyProperties:
                propertyName = (string)ReflectDistributedPrototype(res);
                // FamilyProperties tests the 37172 and 37186 keys, which other types share, before
                // its own two keys.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(37172)))
                {
                    RevertDistributedPrototype(familyProperties, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(37186)))
                {
                    AssetDistributedException(familyProperties, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134708)))
                {
                    PrepareDistributedException(familyProperties, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134730)))
                {
                    ChangeDistributedException(familyProperties, className);
                }
                break;
            case Name name:
                propertyName = (string)ReflectDistributedPrototype(res);
                // The six Name keys are tried in the listed order, and the first one that passes
                // decides the handler.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(134938)))
                {
                    DefineDistributedException(name, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134952)))
                {
                    DeleteDistributedException(name, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(51368)))
                {
                    PatchDistributedException(name, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(8660)))
                {
                    StopDistributedException(name, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134972)))
                {
                    ConcatDistributedException(name, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134990)))
                {
                    PostDistributedException(name, className);
                }
                break;
            case Note note:
                propertyName = (string)ReflectDistributedPrototype(res);
                // The 22538 key also appears in the Citation chain, where it is tested last, and
                // in the Source chain, where it is tested fourth.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(22538)))
                {
                    CompareDistributedException(note, className);
                }
                break;
            case Citation citation:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Citation tests its own two keys before the shared 22538 key.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(135096)))
                {
                    CallDistributedException(citation, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(135072)))
                {
                    CreateDistributedException(citation, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(22538)))
                {
                    InterruptDistributedException(citation, className);
                }
                break;
            case SourceDataEvent sourceDataEvent:
                propertyName = (string)ReflectDistributedPrototype(res);
                // The 134924 key is also the first test in the PackagedFile case, where it leads
                // to CustomizeDistributedException.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(134924)))
                {
                    PublishDistributedException(sourceDataEvent, className);
                }
                break;
            case CallNumber callNumber:
                propertyName = (string)ReflectDistributedPrototype(res);
                // CallNumber has a single key; any other name leaves it unchanged.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(52850)))
                {
                    AddDistributedException(callNumber, className);
                }
                break;
            case Source source:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Source mixes its own three keys with the 22538 and 37172 keys that other types
                // share. The order matters only if one name could pass more than one key.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(134874)))
                {
                    InsertDistributedException(source, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(82084)))
                {
                    CalcDistributedException(source, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(134902)))
                {
                    OrderDistributedException(source, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(22538)))
                {
                    CancelDistributedException(source, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(37172)))
                {
                    CloneDistributedException(source, className);
                }
                break;
            case Fact fact:
                propertyName = (string)ReflectDistributedPrototype(res);
                // A name that the 90454 key accepts commits to this branch even when the inner
                // test below fails. In that case no handler runs, and the 90584, 90396, 90502 and
                // 90540 keys are never tried.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(90454)))
                {
                    // The && binds tighter than ||, so this reads (FlushDistributedStrategy(fact)
                    // == 0 and VisitDistributedStrategy(...)) or GetDistributedStrategy(...).
                    // Short-circuiting means VisitDistributedStrategy runs only when
                    // FlushDistributedStrategy returns 0, and the GetDistributedStrategy test runs
                    // only when that first pair fails. Example: if FlushDistributedStrategy
                    // returns 2, the left side is false without calling VisitDistributedStrategy,
                    // and EnableDistributedException runs only if the 29286 test on
                    // SortDistributedStrategy(fact) passes. SortDistributedStrategy(fact) may
                    // therefore be evaluated twice.
                    if (FlushDistributedStrategy(fact) == 0 && VisitDistributedStrategy(SortDistributedStrategy(fact), StopDistributedRules(58756))
                        || GetDistributedStrategy(SortDistributedStrategy(fact), StopDistributedRules(29286)))
                    {
                        EnableDistributedException(fact, className);
                    }
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(90584)))
                {
                    RestartDistributedException(fact, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(90396)))
                {
                    AwakeDistributedException(fact, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(90502)))
                {
                    MoveDistributedException(fact, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(90540)))
                {
                    ListDistributedException(fact, className);
                }
                break;
            case Repository repository:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Repository has a single key, 37172, which is also tested by FamilyProperties,
                // Source and PackagedFile.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(37172)))
                {
                    DestroyDistributedException(repository, className);
                }
                break;
            case Task task:
                propertyName = (string)ReflectDistributedPrototype(res);
                // Task tests the shared 37186 key before its own 35198 key.
                if (GetDistributedStrategy(propertyName, StopDistributedRules(37186)))
                {
                    PopDistributedException(task, className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(35198)))
                {
                    ExcludeDistributedException(task, className);
                }
                break;
            case PackagedFile file:
                propertyName = (string)ReflectDistributedPrototype(res);
                if (GetDistributedStrategy(propertyName, StopDistributedRules(134924)))
                {
                    // PackagedFile handlers receive VerifyDistributedStrategy(file) in place of
                    // the file itself. It is evaluated once, inside whichever branch matched, and
                    // not at all when no key passes.
                    CustomizeDistributedException(VerifyDistributedStrategy(file), className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(37172)))
                {
                    ViewDistributedException(VerifyDistributedStrategy(file), className);
                }
                else if (GetDistributedStrategy(propertyName, StopDistributedRules(37186)))
                {
                    InitDistributedException(VerifyDistributedStrategy(file), className);
                }
                break;
        }
    }
}
