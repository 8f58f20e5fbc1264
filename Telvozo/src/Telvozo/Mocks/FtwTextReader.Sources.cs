using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using LiteDB;
using System.Linq;
using System.Printing;
using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.Mocks
{
    partial class FtwTextReader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PrintAdapter(object key)
        {
            // Built up over the whole loop and added to the family data only after the loop ends,
            // so a half-read source is never visible.
            Source adapterSchema = new Source();
            // Level of the line that opened this record; the loop stops at the first line whose
            // level is at or above it.
            int? levelCode = ((GedcomLineBase)_WorkerSchema).Level;
            while (ChangeSupportedRecord() && !m_ComposerSchema)
            {
                int? currentLevel;
                // A level-zero line of this kind holds shared note text: a key already in
                // advisorSchema is reused, otherwise the text is registered under that key.
                if (ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(54000)))
                {
                    currentLevel = ((GedcomLineBase)_WorkerSchema).Level;
                    if (currentLevel == 0)
                    {
                        string advisorCode = (string)DisableSupportedRecord(_WorkerSchema);
                        if (advisorSchema.ContainsKey(advisorCode))
                            CollectSupportedRecord(adapterSchema, advisorSchema[advisorCode]);
                        else
                            advisorSchema.Add(advisorCode, (string)CalculateSupportedFacade(adapterSchema));
                    }
                }
                // Move to the next line before reading its level; the checks below all look at the
                // new current line.
                DefineSupportedRecord();
                currentLevel = ((GedcomLineBase)_WorkerSchema).Level;
                // A null level on either side makes this comparison false, so the loop carries on
                // instead of breaking.
                if (currentLevel <= levelCode)
                    break;
                int? rewriteCode = ((GedcomLineBase)_WorkerSchema).Level;
                // Only direct children of the record are interpreted; deeper lines are passed to
                // ChangeAdapter with empty arguments, the same path taken by unknown tags.
                if (rewriteCode != 1)
                {
                    ChangeAdapter("", default(long?));
                    continue;
                }
                string flagCode = (string)DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(flagCode, StopSupportedRecord(57536)))
                {
                    // A call number attaches only to the first repository citation; with no
                    // repository it is read past and dropped.
                    SourceRepositoryCitation repository = adapterSchema.Repositories.FirstOrDefault();
                    if (repository != null)
                    {
                        CallNumber callNumber = new CallNumber();
                        RegisterSupportedRecord(callNumber, ListSupportedRecord(_WorkerSchema));
                        repository.CallNumbers.Add(callNumber);
                    }
                }
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(55438)))
                    SelectSupportedRecord(key, adapterSchema);
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(56476)) || ConcatSupportedRecord(flagCode, StopSupportedRecord(53988)))
                    CalculateSupportedRecord(adapterSchema, CloneSupportedRecord());
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(57588)))
                    AssetSupportedProcess(adapterSchema, CloneSupportedRecord());
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(55454)))
                    CountSupportedRecord(key, adapterSchema);
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(57562)))
                    RevertSupportedRecord(adapterSchema, CloneSupportedRecord());
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(55426)))
                    PrintSupportedRecord(key, adapterSchema);
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(56860)) || ConcatSupportedRecord(flagCode, StopSupportedRecord(56838)))
                    ManageSupportedRecord(adapterSchema, ListSupportedRecord(_WorkerSchema));
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(57600)))
                    PrepareSupportedProcess(key, adapterSchema);
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(56802)) || ConcatSupportedRecord(flagCode, StopSupportedRecord(56772)))
                    MapSupportedRecord(adapterSchema, ListSupportedRecord(_WorkerSchema));
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(57492)))
                    ForgotSupportedRecord(adapterSchema, CloneSupportedRecord());
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(57508)))
                    InvokeSupportedRecord(adapterSchema, CloneSupportedRecord());
                else if (ConcatSupportedRecord(flagCode, StopSupportedRecord(56718)))
                    TestAdapter(adapterSchema);
                else
                    ChangeAdapter("", default(long?));
            }
            ((DataCollection)key).SourceCollection.Add(adapterSchema);
        }
    }
}
