/*
 * Gives GedcomFileWriter small static helpers that take object parameters, cast each one to the
 * type it needs, and then read address, biology, privacy and note properties or call TextWriter,
 * StringBuilder and Encoding members. A wrong argument type throws InvalidCastException at the
 * cast. The file also holds the nested family model. FamilyUnitChild ties a child person to notes
 * and some string values. FamilyUnit pairs a husband and wife with their children, keyed by
 * string, and works out the latest save time across their relationships. FamilyUnitMap makes two
 * passes over a DataCollection's people: it first groups each person with their parents, then
 * pairs each person with every spouse.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace MyFamilyTree.Identifiers
{
  internal partial class GedcomFileWriter : IDisposable
  {
    /// <summary>
    /// Each address reader casts before it reads, so a null argument passes the cast and then
    /// throws NullReferenceException at the property access.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object RateDistributedDescriptor(object address)
    {
      return ((Address) address).PostalCode;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InstantiateDistributedDescriptor(object address)
    {
      return ((Address) address).Country;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ForgotDistributedDescriptor(object address)
    {
      return ((Address) address).ContactName;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CalculateDistributedDescriptor(object address)
    {
      return ((Address) address).Phone;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InvokeDistributedDescriptor(object address)
    {
      return ((Address) address).Email;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CountDistributedDescriptor(object address)
    {
      return ((Address) address).Fax;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object RegisterDistributedDescriptor(object address)
    {
      return ((Address) address).WWW;
    }
    /// <summary>
    /// Returns the Gender value itself, where the address readers return object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Gender RevertDistributedDescriptor(object biology)
    {
      return ((Biology) biology).Gender;
    }
    /// <summary>
    /// IsPrivateAndReadOnly is read as a property of its own; it is not built here from the
    /// IsPrivate and IsReadOnly readers below.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AssetDistributedParser(object privacy)
    {
      return ((Privacy) privacy).IsPrivateAndReadOnly;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PrepareDistributedParser(object privacy)
    {
      return ((Privacy) privacy).IsPrivate;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ChangeDistributedParser(object privacy)
    {
      return ((Privacy) privacy).IsReadOnly;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool DefineDistributedParser(object note)
    {
      return ((Note) note).IsChartNote;
    }
    /// <summary>
    /// True only when first is strictly later than second, so two equal times give false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool DeleteDistributedParser(DateTime first, DateTime second)
    {
      return first > second;
    }
    /// <summary>
    /// WriteLine adds the writer's NewLine sequence after the text.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PatchDistributedParser(object writer, object line)
    {
      ((TextWriter) writer).WriteLine((string) line);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object StopDistributedParser(object value)
    {
      return ValidateRules(value);
    }
    /// <summary>
    /// Replace changes the builder in place and returns that same builder; a null oldValue throws
    /// ArgumentNullException and an empty one throws ArgumentException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConcatDistributedParser(object builder, object oldValue, object newValue)
    {
      return ((StringBuilder) builder).Replace((string) oldValue, (string) newValue);
    }
    /// <summary>
    /// Counts the bytes the encoding would produce without encoding the text; under UTF-8 the
    /// single char "é" counts as 2 bytes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int PostDistributedParser(object encoding, object text)
    {
      return ((Encoding) encoding).GetByteCount((string) text);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int CompareDistributedParser(object builder)
    {
      return ((StringBuilder) builder).Length;
    }
    /// <summary>
    /// The destination array needs room for count chars from destinationIndex on, and sourceIndex
    /// plus count must not pass the builder Length, or CopyTo throws.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CallDistributedParser(object builder, int sourceIndex, object destination, int destinationIndex, int count)
    {
      ((StringBuilder) builder).CopyTo(sourceIndex, (char[]) destination, destinationIndex, count);
    }
    /// <summary>
    /// Char-array overload of the byte count, usable on an array filled by CallDistributedParser.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int CreateDistributedParser(object encoding, object chars)
    {
      return ((Encoding) encoding).GetByteCount((char[]) chars);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int InterruptDistributedParser(int first, int second)
    {
      return Math.Min(first, second);
    }
    /// <summary>
    /// string.Contains compares ordinally and is case-sensitive; a null value throws
    /// ArgumentNullException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PublishDistributedParser(object text, object value)
    {
      return ((string) text).Contains((string) value);
    }
    /// <summary>
    /// The index must lie from 0 to Length - 1, or the indexer throws IndexOutOfRangeException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static char AddDistributedParser(object text, int index)
    {
      return ((string) text)[index];
    }
    /// <summary>
    /// Append returns the same builder, so its result can be chained.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InsertDistributedParser(object builder, char value)
    {
      return ((StringBuilder) builder).Append(value);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int CalcDistributedParser(object text)
    {
      return ((string) text).Length;
    }
    /// <summary>
    /// The writer cannot be written to after this call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void OrderDistributedParser(object writer)
    {
      ((TextWriter) writer).Dispose();
    }
    /// <summary>
    /// Passes the flag on to the instance's Dispose(bool) overload.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CancelDistributedParser(object target, bool setreference)
    {
      ((GedcomFileWriter) target).Dispose(setreference);
    }
    /// <summary>
    /// Stops the runtime from running the object's finalizer, so the finalizer does not repeat
    /// cleanup that explicit disposal already did.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CloneDistributedParser(object target)
    {
      GC.SuppressFinalize(target);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void EnableDistributedParser()
    {
      ContextPublisherStub.VerifyFailureUtils();
    }
    internal partial class FamilyUnitChild
    {
      /// <summary>
      /// Backing fields, in order, for Child, the GetModifier/SetModifier pair, Status, the
      /// ConnectConsumer/RestartConsumer pair and Notes; only the notes are set by the constructor.
      /// </summary>
      private Person m_PoolPolicy;
      private string m_ValuePolicy;
      private string _DicPolicy;
      private string listenerPolicy;
      private NoteCollection customerPolicy;
      public Person Child
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return m_PoolPolicy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          m_PoolPolicy = value;
        }
      }

      /// <summary>
      /// GetModifier and SetModifier form a get/set method pair marked SpecialName with no checks;
      /// ConnectConsumer and RestartConsumer work the same way on their own field.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public string GetModifier()
      {
        return m_ValuePolicy;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public void SetModifier(string config)
      {
        m_ValuePolicy = config;
      }
      public string Status
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _DicPolicy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          _DicPolicy = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public string ConnectConsumer()
      {
        return listenerPolicy;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public void RestartConsumer(string setup)
      {
        listenerPolicy = setup;
      }
      public NoteCollection Notes
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return customerPolicy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          customerPolicy = value;
        }
      }
      /// <summary>
      /// LoginFailureParams returns false, so every new child link gets its own empty
      /// NoteCollection; the result of VerifyFailureParams is discarded.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public FamilyUnitChild()
      {
        VerifyFailureParams();
        if (!LoginFailureParams())
        {
          WriteFailureParams();
          customerPolicy = new NoteCollection();
        }
        CheckFailureParams(this);
      }

      /// <summary>
      /// Empty hook that receives the finished instance at the end of construction.
      /// </summary>
      internal static void CheckFailureParams(object instance)
      {
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool VerifyFailureParams()
      {
        return true;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool LoginFailureParams()
      {
        return false;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void WriteFailureParams()
      {
        ContextPublisherStub.VerifyFailureUtils();
      }
    }
    internal partial class FamilyUnit
    {
      /// <summary>
      /// The partners and the three collections are readonly, so a unit keeps the same husband,
      /// wife and collection instances for its whole life; only Id and Relationship can be
      /// replaced.
      /// </summary>
      private string _RulesPolicy;
      private readonly Person _SetterPolicy;
      private readonly Person _ComparatorPolicy;
      private SpouseRelationship _PrinterPolicy;
      private readonly Dictionary<string, FamilyUnitChild> _AttributePolicy;
      private readonly NoteCollection _HelperPolicy;
      private readonly NoteCollection m_RegPolicy;
      public string Id
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _RulesPolicy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          _RulesPolicy = value;
        }
      }
      public Person Husband
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _SetterPolicy;
        }
      }
      public Person Wife
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _ComparatorPolicy;
        }
      }
      public SpouseRelationship Relationship
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _PrinterPolicy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          _PrinterPolicy = value;
        }
      }
      /// <summary>
      /// Returns the live dictionary, so callers add and remove children on it directly; Add with a
      /// key that already exists throws ArgumentException.
      /// </summary>
      public Dictionary<string, FamilyUnitChild> Children
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _AttributePolicy;
        }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public NoteCollection GetHusbandsNotes()
      {
        return _HelperPolicy;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public NoteCollection GetWifesNotes()
      {
        return m_RegPolicy;
      }
      /// <summary>
      /// Returns the latest of these times: the spouse relationship's time, plus the time of the
      /// husband's and of the wife's child relationship for every child, with DateTime.MinValue
      /// used wherever a parent or relationship is missing.
      /// </summary>
      public DateTime LastSaved
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          // The list starts null and is created only inside the branch; RateFailureParams always
          // returns true, so the AddRange calls below always find a list.
          List<DateTime> source = default(List<DateTime>);
          InstantiateFailureParams();
          if (RateFailureParams())
          {
            source = new List<DateTime>();
            if (Relationship != null)
              source.Add(ForgotFailureParams(Relationship));
          }
          // Example: a unit with two children and no wife adds the husband's two relationship
          // times here and two MinValue entries on the next line.
          source.AddRange(Children.Select(MoveConsumer).Select(relationship => relationship?.LastSaved ?? DateTime.MinValue));
          source.AddRange(Children.Select(PrepareConsumer).Select(relationship => relationship?.LastSaved ?? DateTime.MinValue));
          // Sorting ascending and taking the last item gives the maximum; with no relationship and
          // no children, LastOrDefault returns default(DateTime), which equals DateTime.MinValue.
          return source.OrderBy(saved => saved).LastOrDefault();
        }
      }
      /// <summary>
      /// RateFailureParams returns true, so the children dictionary and both note collections are
      /// always created; item becomes Husband and ord becomes Wife.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public FamilyUnit(Person item, Person ord)
      {
        CalculateFailureParams();
        InstantiateFailureParams();
        if (RateFailureParams())
        {
          _AttributePolicy = new Dictionary<string, FamilyUnitChild>();
          _HelperPolicy = new NoteCollection();
          m_RegPolicy = new NoteCollection();
        }
        InvokeFailureParams(this);
        _SetterPolicy = item;
        _ComparatorPolicy = ord;
      }

      internal static void InvokeFailureParams(object instance)
      {
      }
      /// <summary>
      /// Yields null when there is no husband; def.Value must not be null, or reading Child throws.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private ChildRelationship MoveConsumer(KeyValuePair<string, FamilyUnitChild> def)
      {
        Person husband = Husband;
        return husband?.GetChildRelationship(def.Value.Child);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      private ChildRelationship PrepareConsumer(KeyValuePair<string, FamilyUnitChild> ident)
      {
        Person wife = Wife;
        return wife?.GetChildRelationship(ident.Value.Child);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool RateFailureParams()
      {
        return true;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool InstantiateFailureParams()
      {
        return false;
      }
      /// <summary>
      /// The relationship is read as ObjectBase, so it must derive from that type or the cast
      /// throws.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static DateTime ForgotFailureParams(object item)
      {
        return ((ObjectBase) item).LastSaved;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void CalculateFailureParams()
      {
        ContextPublisherStub.VerifyFailureUtils();
      }
    }
    private partial class FamilyUnitMap : Dictionary<string, FamilyUnit>
    {
      /// <summary>
      /// merchantPolicy is set to zero at the start of each Process call; _SingletonPolicy maps a
      /// Gender to an integer.
      /// </summary>
      private int merchantPolicy;
      private readonly Dictionary<Gender, int> _SingletonPolicy;
      /// <summary>
      /// The first pass registers every person with their parent groups through ProcessParents; the
      /// second pass then hands every person's spouses to ProcessSpouses.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Process(DataCollection setup)
      {
        RevertFailureParams(this);
        if (!RegisterFailureParams())
          merchantPolicy = 0;
        IEnumerator<Person> dct = setup.PeopleCollection.GetEnumerator();
        try
        {
          while (AssetFailureSystem(dct))
          {
            Person person = dct.Current;
            // For each parent, every spouse of that parent who also lists the person as a child
            // forms a two-parent group, and num counts those matches.
            foreach (Person mother in person.Parents)
            {
              int num = 0;
              foreach (Person list in mother.Spouses)
              {
                CountFailureParams();
                if (RegisterFailureParams() || list.Children.Contains(person))
                {
                  ProcessParents(person, new List<Person>()
                  {
                    mother,
                    list
                  });
                  ++num;
                }
              }
              // A parent none of whose spouses lists the child is passed alone. Example: a mother
              // with two spouses, one of them listing the child, gives one two-parent call; if
              // neither lists the child, there is one single-parent call. Two parents who are
              // spouses of each other are passed twice, in swapped order.
              if (num == 0)
                ProcessParents(person, new List<Person>()
                {
                  mother
                });
            }
          }
        }
        finally
        {
          // The finally block disposes the enumerator even when ProcessParents throws; the second
          // pass does the same.
          if (dct != null)
            PrepareFailureSystem(dct);
        }
        // A fresh enumerator is needed because the first one has run to its end and been disposed.
        dct = setup.PeopleCollection.GetEnumerator();
        try
        {
          while (AssetFailureSystem(dct))
          {
            Person pair = dct.Current;
            CountFailureParams();
            // RegisterFailureParams returns false, so ProcessSpouses runs for every person.
            if (!RegisterFailureParams())
              ProcessSpouses(pair, pair.Spouses);
          }
        }
        finally
        {
          if (dct != null)
            PrepareFailureSystem(dct);
        }
      }

      internal static void RevertFailureParams(object instance)
      {
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool RegisterFailureParams()
      {
        return false;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void CountFailureParams()
      {
        ContextPublisherStub.VerifyFailureUtils();
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool AssetFailureSystem(object enumerator)
      {
        return ((System.Collections.IEnumerator) enumerator).MoveNext();
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void PrepareFailureSystem(object enumerator)
      {
        ((IDisposable) enumerator).Dispose();
      }
      /// <summary>
      /// A couple is seen once from each partner, so ProcessCouple gets each couple twice; ordering
      /// by CheckConsumer passes the pair in the same order from both sides whenever the two keys
      /// differ.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private void ProcessSpouses(Person person, List<Person> selection)
      {
        // Returns early for a person with no spouses; selection must not be null, or Any throws
        // ArgumentNullException.
        if (!selection.Any())
          return;
        foreach (Person current in selection)
        {
          List<Person> list = new List<Person>()
          {
            person,
            current
          }.OrderBy(CheckConsumer).ToList();
          ProcessCouple(list[0], list[1], null);
        }
      }
    }
  }
}
