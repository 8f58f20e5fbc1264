using System;
using System.Collections.Generic;
using Core;
using Core.Contexts;
using Gedcom2;

namespace FamilyTreeExport
{
  internal partial class RecordReader : GedcomImporter<SpacedTextParser>
  {
    /// <summary>
    /// The lambdas of the reader, each made into a delegate once and kept in its field.
    /// </summary>
    [Serializable]
    private sealed partial class CachedDelegates
    {
      public static readonly CachedDelegates Instance = new CachedDelegates();
      public static Func<KeyValuePair<string, Gedcom5.Individual>, string> IndividualKeySelector;
      public static Func<KeyValuePair<string, Gedcom5.Individual>, List<Gedcom5.ObjectLink>> IndividualChildrenSelector;
      public static Func<KeyValuePair<string, Gedcom5.Source2>, string> SourceKeySelector;
      public static Func<KeyValuePair<string, Gedcom5.Source2>, List<Gedcom5.ObjectLink>> SourceChildrenSelector;
      public static Func<KeyValuePair<string, Gedcom5.Family2>, string> FamilyKeySelector;
      public static Func<KeyValuePair<string, Gedcom5.Family2>, List<Gedcom5.ObjectLink>> FamilyChildrenSelector;
      public static Func<KeyValuePair<string, Gedcom5.Repository2>, string> RepositoryKeySelector;
      public static Func<KeyValuePair<string, Gedcom5.Repository2>, List<Gedcom5.ObjectLink>> RepositoryChildrenSelector;
      public static Func<KeyValuePair<string, Gedcom5.Submitter>, string> SubmitterKeySelector;
      public static Func<KeyValuePair<string, Gedcom5.Submitter>, List<Gedcom5.ObjectLink>> SubmitterChildrenSelector;
      public static Func<KeyValuePair<string, Gedcom5.ResearchTask>, string> TaskKeySelector;
      public static Func<KeyValuePair<string, Gedcom5.ResearchTask>, List<Gedcom5.ObjectLink>> TaskChildrenSelector;
      public static Func<Gedcom5.MultimediaRecord, bool> IsNamedKey;
      public static Func<Gedcom5.MultimediaRecord, bool> IsNamedKeyAlternate;
      public static Func<Gedcom5.MultimediaRecord, bool> IsNamedKeyPresent;
      public static Func<Gedcom5.Note, string> NoteTextSelector;

      internal string GetIndividualKey(KeyValuePair<string, Gedcom5.Individual> x) { return x.Key; }
      internal List<Gedcom5.ObjectLink> GetIndividualChildren(KeyValuePair<string, Gedcom5.Individual> x) { return x.Value.GetObjectLinks(); }
      internal string GetSourceKey(KeyValuePair<string, Gedcom5.Source2> x) { return x.Key; }
      internal List<Gedcom5.ObjectLink> GetSourceChildren(KeyValuePair<string, Gedcom5.Source2> x) { return x.Value.GetObjectLinks(); }
      internal string GetFamilyKey(KeyValuePair<string, Gedcom5.Family2> x) { return x.Key; }
      internal List<Gedcom5.ObjectLink> GetFamilyChildren(KeyValuePair<string, Gedcom5.Family2> x) { return x.Value.GetObjectLinks(); }
      internal string GetRepositoryKey(KeyValuePair<string, Gedcom5.Repository2> x) { return x.Key; }
      internal List<Gedcom5.ObjectLink> GetRepositoryChildren(KeyValuePair<string, Gedcom5.Repository2> x) { return x.Value.GetObjectLinks(); }
      internal string GetSubmitterKey(KeyValuePair<string, Gedcom5.Submitter> x) { return x.Key; }
      internal List<Gedcom5.ObjectLink> GetSubmitterChildren(KeyValuePair<string, Gedcom5.Submitter> x) { return x.Value.GetObjectLinks(); }
      internal string GetTaskKey(KeyValuePair<string, Gedcom5.ResearchTask> x) { return x.Key; }
      internal List<Gedcom5.ObjectLink> GetTaskChildren(KeyValuePair<string, Gedcom5.ResearchTask> x) { return x.Value.GetObjectLinks(); }
      internal string GetNoteText(Gedcom5.Note n) { return n.Text; }

      // A Quality value lies in 0 to 1 and a Rating value in 0 to 5, both ends included.
      internal bool IsZeroToOne(double v) { return v >= 0 && v <= 1; }
      internal bool IsZeroToOneChecked(double v) { return v >= 0 && v <= 1; }
      internal bool IsZeroToFive(double v) { return v >= 0 && v <= 5; }
      internal bool IsZeroToFiveChecked(double v) { return v >= 0 && v <= 5; }

      /// <summary>A media record that carries BLOB text.</summary>
      internal bool IsNotBlankKey(Gedcom5.MultimediaRecord r) { return !IsBlankText(r.GetFileKind()); }

      /// <summary>A media record that points to no further BLOB record: the end of a chain.</summary>
      internal bool HasBlankKey(Gedcom5.MultimediaRecord r) { return IsBlankText(r.GetMediaKind()); }

      /// <summary>A media record that points to the BLOB record that follows it.</summary>
      internal bool IsNotBlankValue(Gedcom5.MultimediaRecord r) { return !IsBlankText(r.GetMediaKind()); }

      internal bool IsUniqueIdLink(Gedcom5.ObjectLink link) { return link.Kind == (string)CreateFromIndex(43368); }
    }
  }
}
