namespace Telvozo.Mocks
{
  #region

  using System;
  using System.Globalization;
  using System.Runtime.CompilerServices;
  using MyFamilyTree;

  #endregion

  internal partial class FtwTextReader
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void
      IncludeAdapter(object last)
    {
      string t;
      int result, ageYear, ageMonth;

      #region Age at event type

      t = (string)VisitSupportedProcess(ListSupportedRecord(_WorkerSchema));

      // The checks run in order and the first match wins, so Stillborn, Child and Infant each
      // return before any prefix or number is read.
      if(ConcatSupportedRecord(t, StopSupportedRecord(59010)))
      {
        SortSupportedDescriptor(last, AgeAtEventType.Stillborn);
        return;
      }

      if(ConcatSupportedRecord(t, StopSupportedRecord(57630)))
      {
        SortSupportedDescriptor(last, AgeAtEventType.Child);
        SelectSupportedFacade();
        if(!PrintSupportedFacade())
        {
          // A child age is zeroed only when the facade check fails; otherwise the existing value
          // is kept.
          PrintSupportedDescriptor(last, 0);
        }

        return;
      }

      if(ConcatSupportedRecord(t, StopSupportedRecord(59032)))
      {
        SortSupportedDescriptor(last, AgeAtEventType.Infant);
        return;
      }

      // Calculated is set before the checks below, so every early return from here on leaves the
      // event typed as Calculated.
      SortSupportedDescriptor(last, AgeAtEventType.Calculated);
      if((int)VisitSupportedDescriptor(last) != 0)
      {
        return;
      }

      if(!PrintSupportedFacade())
      {
        return;
      }

      // When the text does not match, the custom-age state is reset and the type stays Calculated.
      if(!GetSupportedDescriptor(m_StateSchema,
        ListSupportedRecord(_WorkerSchema)))
      {
        ChangeAdapter(string.Empty, null);
        return;
      }

      SortSupportedDescriptor(last, AgeAtEventType.Custom);

      #endregion

      #region Age at event prefix

      // Less-than is tested before greater-than, and with neither the prefix is Blank.
      if(AddSupportedDescriptor(ListSupportedRecord(_WorkerSchema),
        StopSupportedRecord(53794)))
      {
        SearchSupportedDescriptor(last, AgeAtEventPrefix.LessThan);
      }
      else if(AddSupportedDescriptor(ListSupportedRecord(_WorkerSchema),
        StopSupportedRecord(53800)))
      {
        SearchSupportedDescriptor(last, AgeAtEventPrefix.GreaterThan);
      }
      else
      {
        SearchSupportedDescriptor(last, AgeAtEventPrefix.Blank);
      }

      #endregion

      #region Age values

      // The three parts are parsed with NumberStyles.None, so signs, spaces and separators fail
      // the parse; a failed or empty part leaves the value at zero rather than stopping the
      // method.
      int.TryParse((string)PushSupportedDescriptor(
          ComputeSupportedDescriptor(SetupSupportedDescriptor(
            ListSupportedRecord(_WorkerSchema), StopSupportedRecord(59048))),
          StopSupportedRecord(45660), string.Empty), NumberStyles.None,
        (IFormatProvider)InterruptSupportedProcess(),
        out ageYear);
      int.TryParse((string)PushSupportedDescriptor(
          ComputeSupportedDescriptor(SetupSupportedDescriptor(
            ListSupportedRecord(_WorkerSchema), StopSupportedRecord(59072))),
          StopSupportedRecord(59096), string.Empty), NumberStyles.None,
        (IFormatProvider)InterruptSupportedProcess(),
        out ageMonth);
      int.TryParse((string)PushSupportedDescriptor(
          ComputeSupportedDescriptor(SetupSupportedDescriptor(
            ListSupportedRecord(_WorkerSchema), StopSupportedRecord(59102))),
          StopSupportedRecord(45736), string.Empty), NumberStyles.None,
        (IFormatProvider)InterruptSupportedProcess(),
        out result);

      // Year, month and the third part are stored only after all three parses have run.
      RunSupportedDescriptor(last, ageYear);
      FillSupportedDescriptor(last, ageMonth);
      PrintSupportedDescriptor(last, result);

      #endregion
    }
  }
}
