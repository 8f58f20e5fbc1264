/*
 * Defines the record shapes that FamilyTreeLoader2 fills in as it reads a family tree: events,
 * families, changes, names, addresses, a second event form and fact entries. Each type is a
 * mutable holder whose fields are exposed as properties or as Get/Set method pairs, with no
 * checks, so any int, date, Guid or string is stored exactly as given, including zero, negative
 * values or null. The EventRecord and FamilyRecord constructors create their DateValue members up
 * front. The string fields in the other types start as null and their ints as zero until a caller
 * sets them. Instances share no state, and no call order is needed beyond construction.
 */
using System;

#nullable disable
namespace Genealogy11;

internal partial class FamilyTreeLoader2
{
  private partial class EventRecord
  {
    /// <summary>
    /// Event reads and writes the additionalValue field rather than a field of its own name, so
    /// code that uses either name sees the same value.
    /// </summary>
    public int Event
    {
      get => this.additionalValue;
      set => this.additionalValue = value;
    }

    /// <summary>
    /// The date getters and setters map onto createdAt and modifiedAt: GetDateValue returns
    /// createdAt and GetRecordedDate returns modifiedAt.
    /// </summary>
    public DateTime GetDateValue() => this.createdAt;

    public void SetDateValue(DateTime value) => this.createdAt = value;

    public DateTime GetRecordedDate() => this.modifiedAt;

    public void SetRecordedDate(DateTime value) => this.modifiedAt = value;

    /// <summary>
    /// Each of the six DateValue fields gets its own fresh instance, so they can be read right
    /// after construction without a null check and no two fields alias one object.
    /// </summary>
    public EventRecord()
    {
      this.birthDate = new DateValue();
      this.birthPlaceRecord = new DateValue();
      this.deathDate = new DateValue();
      this.deathPlaceRecord = new DateValue();
      this.burialRecord = new DateValue();
      this.burialPlaceRecord = new DateValue();
    }
  }

  /// <summary>
  /// Holds one family: husband and wife numbers, an event code, marriage and note details, citation
  /// and note numbers, and a divorce flag with its text.
  /// </summary>
  private class FamilyRecord
  {
    private DateTime eventDate;
    private int husbandNumber;
    private int wifeNumber;
    private int firstNumber;
    private int secondNumber;
    private int thirdNumber;
    private int eventCode;
    /// <summary>
    /// The key is never generated here, so it holds the default Guid until SetRecordKey is called.
    /// </summary>
    private Guid recordKey;
    private DateValue marriageDetail;
    private int marriagePlaceCode;
    private int citationCode;
    private int fourthNumber;
    private DateValue noteDetail;
    private int noteCode;
    private int noteNumber;
    private int citationNumber;
    /// <summary>
    /// The divorced flag and the Divorced text are stored separately, and nothing keeps them
    /// consistent: setting one leaves the other unchanged.
    /// </summary>
    private bool divorcedFlag;
    private string divorcedText;

    public DateTime GetEventDate() => this.eventDate;

    public void SetEventDate(DateTime value) => this.eventDate = value;

    public int Husband
    {
      get => this.husbandNumber;
      set => this.husbandNumber = value;
    }

    public int Wife
    {
      get => this.wifeNumber;
      set => this.wifeNumber = value;
    }

    public int GetFirstNumber() => this.firstNumber;

    public void SetFirstNumber(int value) => this.firstNumber = value;

    public int GetSecondNumber() => this.secondNumber;

    public void SetSecondNumber(int value) => this.secondNumber = value;

    public int GetThirdNumber() => this.thirdNumber;

    public void SetThirdNumber(int value) => this.thirdNumber = value;

    public int Event
    {
      get => this.eventCode;
      set => this.eventCode = value;
    }

    public Guid GetRecordKey() => this.recordKey;

    public void SetRecordKey(Guid value) => this.recordKey = value;

    /// <summary>
    /// The setter accepts any value, null included, so the non-null instance made by the
    /// constructor can be replaced.
    /// </summary>
    public DateValue MarriageDate
    {
      get => this.marriageDetail;
      set => this.marriageDetail = value;
    }

    public int MarriagePlace
    {
      get => this.marriagePlaceCode;
      set => this.marriagePlaceCode = value;
    }

    public int GetCitationCode() => this.citationCode;

    public void SetCitationCode(int value) => this.citationCode = value;

    public int GetFourthNumber() => this.fourthNumber;

    public void SetFourthNumber(int value) => this.fourthNumber = value;

    /// <summary>
    /// GetNoteDetail hands back the stored DateValue object itself, so changes the caller makes to
    /// it show up in this record.
    /// </summary>
    public DateValue GetNoteDetail() => this.noteDetail;

    public void SetNoteDetail(DateValue value) => this.noteDetail = value;

    public int GetNoteCode() => this.noteCode;

    public void SetNoteCode(int value) => this.noteCode = value;

    public int Note
    {
      get => this.noteNumber;
      set => this.noteNumber = value;
    }

    public int Citation
    {
      get => this.citationNumber;
      set => this.citationNumber = value;
    }

    public bool GetDivorcedFlag() => this.divorcedFlag;

    public void SetDivorcedFlag(bool value) => this.divorcedFlag = value;

    public string Divorced
    {
      get => this.divorcedText;
      set => this.divorcedText = value;
    }

    /// <summary>
    /// Only the two DateValue fields are created here. The string Divorced stays null until it is
    /// assigned.
    /// </summary>
    public FamilyRecord()
    {
      this.marriageDetail = new DateValue();
      this.noteDetail = new DateValue();
    }
  }

  /// <summary>
  /// Groups a source number, page number, link number, source text and link type, all stored as
  /// given.
  /// </summary>
  private class ChangeRecord
  {
    private int sourceNumber;
    private int pageNumber;
    private int linkNumber;
    private string sourceText;
    private string linkType;

    public int GetSourceNumber() => this.sourceNumber;

    public void SetSourceNumber(int value) => this.sourceNumber = value;

    public int GetPageNumber() => this.pageNumber;

    public void SetPageNumber(int value) => this.pageNumber = value;

    public int Link
    {
      get => this.linkNumber;
      set => this.linkNumber = value;
    }

    public string GetSourceText() => this.sourceText;

    public void SetSourceText(string value) => this.sourceText = value;

    public string LinkType
    {
      get => this.linkType;
      set => this.linkType = value;
    }
  }

  /// <summary>
  /// Ties a name string to a person number, with a type code and an offset kept alongside it.
  /// </summary>
  private class NameRecord
  {
    private int typeCode;
    private int personNumber;
    private int offsetValue;
    private string nameText;

    public int Type
    {
      get => this.typeCode;
      set => this.typeCode = value;
    }

    public int Person
    {
      get => this.personNumber;
      set => this.personNumber = value;
    }

    public int Offset
    {
      get => this.offsetValue;
      set => this.offsetValue = value;
    }

    public string Name
    {
      get => this.nameText;
      set => this.nameText = value;
    }
  }

  /// <summary>
  /// Holds an address text with an offset, a start index and two codes, none of which are checked
  /// against the text.
  /// </summary>
  private class AddressRecord
  {
    private int offsetValue;
    private int startIndex;
    private int codeOne;
    private int codeTwo;
    private string textValue;

    public int Offset
    {
      get => this.offsetValue;
      set => this.offsetValue = value;
    }

    public int GetStartIndex() => this.startIndex;

    public void SetStartIndex(int value) => this.startIndex = value;

    public int GetCodeOne() => this.codeOne;

    public void SetCodeOne(int value) => this.codeOne = value;

    public int GetCodeTwo() => this.codeTwo;

    public void SetCodeTwo(int value) => this.codeTwo = value;

    public string Text
    {
      get => this.textValue;
      set => this.textValue = value;
    }
  }

  /// <summary>
  /// Holds a text with an offset, level, sequence, index and type code, all independent plain
  /// values.
  /// </summary>
  private class EventRecord2
  {
    private int offsetValue;
    private int levelValue;
    private int sequenceValue;
    private int indexValue;
    private int typeCode;
    private string textValue;

    public int Offset
    {
      get => this.offsetValue;
      set => this.offsetValue = value;
    }

    public int GetLevelValue() => this.levelValue;

    public void SetLevelValue(int value) => this.levelValue = value;

    public int GetSequenceValue() => this.sequenceValue;

    public void SetSequenceValue(int value) => this.sequenceValue = value;

    public int GetIndexValue() => this.indexValue;

    public void SetIndexValue(int value) => this.indexValue = value;

    public int Type
    {
      get => this.typeCode;
      set => this.typeCode = value;
    }

    public string Text
    {
      get => this.textValue;
      set => this.textValue = value;
    }
  }

  private partial class FactEntry
  {
    /// <summary>
    /// The start and end values are not compared, so an end that is less than the start is stored
    /// unchanged.
    /// </summary>
    private int offsetValue;
    private int startValue;
    private int endValue;

    public int Offset
    {
      get => this.offsetValue;
      set => this.offsetValue = value;
    }

    public int GetStartValue() => this.startValue;

    public void SetStartValue(int value) => this.startValue = value;

    public int GetEndValue() => this.endValue;

    public void SetEndValue(int value) => this.endValue = value;
  }
}
