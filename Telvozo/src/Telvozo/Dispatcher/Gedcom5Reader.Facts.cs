using System;
using System.Windows;
using System.Windows.Controls;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;

namespace Telvozo.Dispatcher
{
  internal partial class Gedcom5Reader
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static Fact DefineSetter(object param, object b)
    {
      Fact fact = new Fact();
      // The starting level is captured before any reading, so child depth is measured against the
      // fact's own entry.
      int? level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
      // The entry name is stored first so the kind checks below can read it back through
      // SortDistributedMessage.
      CollectDistributedMessage(fact, ManageDistributedParser(_WorkerThread));
      string text = (string)SortDistributedMessage(fact);

      // Some kinds are mapped to a shared kind together with a fixed label; kinds matching no
      // branch keep the name stored above.
      if (LoginDistributedParser(text, VerifyDistributedParser(159590)) || LoginDistributedParser(text, VerifyDistributedParser(159604)))
      {
        CollectDistributedMessage(fact, VerifyDistributedParser(52950));
        GetDistributedMessage(fact, VerifyDistributedParser(53120));
      }
      else if (LoginDistributedParser(text, VerifyDistributedParser(159634)))
      {
        CollectDistributedMessage(fact, VerifyDistributedParser(52950));
        GetDistributedMessage(fact, VerifyDistributedParser(160126));
      }
      else if (LoginDistributedParser(text, VerifyDistributedParser(159524)))
      {
        CollectDistributedMessage(fact, VerifyDistributedParser(58756));
      }
      else if (LoginDistributedParser(text, VerifyDistributedParser(159564)) || LoginDistributedParser(text, VerifyDistributedParser(159576)))
      {
        CollectDistributedMessage(fact, VerifyDistributedParser(52950));
        GetDistributedMessage(fact, VerifyDistributedParser(53168));
      }
      else if (LoginDistributedParser(text, VerifyDistributedParser(159536)))
      {
        CollectDistributedMessage(fact, VerifyDistributedParser(52950));
      }
      else if (LoginDistributedParser(text, VerifyDistributedParser(159616)))
      {
        CollectDistributedMessage(fact, VerifyDistributedParser(52950));
        GetDistributedMessage(fact, VerifyDistributedParser(160142));
      }

      if (LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(58878))
        || LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(58888)))
      {
        int number;
        // The optional number must be plain digits with no sign, whitespace or separators, and
        // must fall in 0 to 999; for example "42" is kept, while "-3" and "1000" are reported as
        // warnings.
        if (int.TryParse((string)ConcatDistributedExporter(_WorkerThread), System.Globalization.NumberStyles.None, (IFormatProvider)InsertDistributedPool(), out number)
          && number >= 0 && number < 1000)
        {
          fact.NumberDetails = number;
        }
        else
        {
          // A rejected number only raises a warning; reading goes on and NumberDetails stays
          // unset.
          ViewSetter("", default(long?));
        }
      }
      else
      {
        // When the entry is not a number entry, its value is stored on the fact in place of a
        // number.
        VisitDistributedMessage(fact, ChangeDistributedExporter());
      }

      // Reads entries until the stream ends or m_ComposerThread is set; the loop can also stop
      // early when CreateSetter reports the end of this fact's block.
      while (ReadDistributedParser() && !m_ComposerThread)
      {
        MapDistributedParser();
        if (CreateSetter(level))
        {
          break;
        }
        // Only direct children, exactly one level below the fact's own level, are handled; deeper
        // entries are skipped here and left to the child readers.
        if (level + 1 != ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level)
        {
          continue;
        }

        text = (string)ManageDistributedParser(_WorkerThread);

        if (LoginDistributedParser(text, VerifyDistributedParser(156072)))
        {
          CollectDistributedExporter(param, fact);
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(55228)))
        {
          LoginDistributedExporter(StartDistributedMessage(fact));
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(58006)))
        {
          // If the value equals the label already set on the fact, an empty string is stored
          // instead, so the same label is not kept twice.
          GetDistributedMessage(fact, LoginDistributedParser(SortDistributedMessage(fact), ConcatDistributedExporter(_WorkerThread)) ? string.Empty : ConcatDistributedExporter(_WorkerThread));
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(156918)))
        {
          InterruptDistributedMessage(ConcatDistributedExporter(_WorkerThread), SetupDistributedMessage(fact));
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(54674)))
        {
          ((CitationCollection)SetDistributedMessage(fact)).Citations.Add((Citation)ReadDistributedExporter(param));
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(159474))
          || LoginDistributedParser(text, VerifyDistributedParser(157360))
          || LoginDistributedParser(text, VerifyDistributedParser(160082)))
        {
          RemoveDistributedMessage(fact, InitDistributedExporter(ConcatDistributedExporter(_WorkerThread)));
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(156160)))
        {
          SelectDistributedMessage(fact, ChangeDistributedExporter());
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(58848)))
        {
          NewDistributedMessage(ResolveDistributedMessage(fact));
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(55426)))
        {
          DisableDistributedExporter(param, fact);
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(157228)))
        {
          LogoutDistributedMessage(fact, ChangeDistributedExporter());
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(71544)))
        {
          PrintDistributedMessage(param, FillDistributedMessage(fact));
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(54042)))
        {
          SearchDistributedMessage(fact, PostDistributedExporter(ConcatDistributedExporter(_WorkerThread)));
          // A date that ComputeDistributedMessage accepts is marked as a span before the After and
          // Before checks run, so those checks see the span marking.
          if (ComputeDistributedMessage(SetupDistributedMessage(fact)))
          {
            PushDistributedMessage(SetupDistributedMessage(fact), DateDescriptor.Span);
          }
          // An open-ended date is narrowed to a one-sided range: After becomes FromOnly and Before
          // becomes ToOnly, so a date read as After ends up FromOnly.
          if (RunDistributedMessage(SetupDistributedMessage(fact)) == DateDescriptor.After)
          {
            PushDistributedMessage(SetupDistributedMessage(fact), DateDescriptor.FromOnly);
          }
          if (RunDistributedMessage(SetupDistributedMessage(fact)) == DateDescriptor.Before)
          {
            PushDistributedMessage(SetupDistributedMessage(fact), DateDescriptor.ToOnly);
          }
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(157240)))
        {
          ReadDistributedMessage(fact);
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(58960)))
        {
          VerifyDistributedMessage(fact, ChangeDistributedExporter());
        }
        else if (LoginDistributedParser(text, VerifyDistributedParser(159720))
          || LoginDistributedParser(text, VerifyDistributedParser(159746))
          || LoginDistributedParser(text, VerifyDistributedParser(55278))
          || LoginDistributedParser(text, VerifyDistributedParser(55264))
          || LoginDistributedParser(text, VerifyDistributedParser(55288))
          || LoginDistributedParser(text, VerifyDistributedParser(159758))
          || LoginDistributedParser(text, VerifyDistributedParser(159734))
          || LoginDistributedParser(text, VerifyDistributedParser(70916))
          || LoginDistributedParser(text, VerifyDistributedParser(57246))
          || LoginDistributedParser(text, VerifyDistributedParser(159770))
          || LoginDistributedParser(text, VerifyDistributedParser(159786)))
        {
          VerifyDistributedExporter(StartDistributedMessage(fact));
        }
        else
        {
          // Child entries of an unknown kind produce a warning and are otherwise ignored.
          ViewSetter("", default(long?));
        }
      }

      // The fact type is set last, after all children are read, and depends only on whether b is
      // non-null: Romanized when it is, Related otherwise.
      FlushDistributedMessage(fact, ((b != null) ? FactType.Romanized : FactType.Related));
      return fact;
    }
  }
}
