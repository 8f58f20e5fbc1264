namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Imports people and families from GEDCOM files
    /// </summary>
    internal partial class GedcomImport
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void ImportFactWitnessAssociation(object FactWitnessObject)
        {
            // A pointer to a person not read yet is given an id now, as associations are, and
            // that person's record takes it up when it is read.
            if (!aero.ContainsKey(((GedcomLine)aesc).XRefPointer))
                aero.Add(((GedcomLine)aesc).XRefPointer, GuidEncoder.Encode(System.Guid.NewGuid()));

            FactWitness ThisWitness = new FactWitness();
            ThisWitness.PersonId = aero[((GedcomLine)aesc).XRefPointer];

            int? ParentDepth = ((GedcomLine)aesc).Level;
            string ParentTag = null;
            AlwaysTrue();
            bool CheckTag = AlwaysFalse();

            while (true)
            {
                if (!CheckTag)
                {
                    if (!HasMoreLines()) break;
                    if (aesl) break;

                    MoveToNextLine();
                    if (AlwaysTrue())
                    {
                        if (LevelAtMost(ParentDepth)) break;

                        int? LineDepth = ((GedcomLine)aesc).Level;
                        // Only lines at level 3 are read as the witness's own sub-records; other
                        // levels are passed to WriteLog and the loop goes on.
                        int DepthTarget = 3;
                        if (LineDepth != DepthTarget)
                        {
                            WriteLog("", null);
                            continue;
                        }
                        ParentTag = ((GedcomLine)aesc).Tag;
                    }
                }
                // After the first pass every line is fetched afresh at the top of the loop rather
                // than reusing the already checked one.
                CheckTag = false;

                // An unreadable role value falls back to Witness.
                if (aevn(ParentTag, aevm(150214)))
                    ThisWitness.Type = ParseEnum<FactWitnessType>(((GedcomLine)aesc).Data, FactWitnessType.Witness);
                else
                    WriteLog("", null);
            }

            ((Fact)FactWitnessObject).Witnesses.Add(ThisWitness);
        }
    }
}
