/*
 * Plain data records map named database columns to C# properties through the DbField attribute.
 * Each property does nothing but read or write its own private field, with no checks or
 * conversions, so a record holds exactly what was last assigned. Several records share column
 * names: IDNR links SurnameRecord and NameRecord, IDGR links GivenNameRecord and NameRecord, IDCS
 * links ChildRecord and EventEntry, and IDWS links Contact and AreaRecord. Integer keys start at 0
 * and string or TextValue fields start at null until they are set.
 */
using App.Values;
using Telvozo.MyFamilyTree;

namespace Genealogy10
{
	internal partial class RecordTypes
	{
		internal partial class PictureRelationRecord
		{
			/// <summary>
			/// IsPrimary is stored in the PicPref column. Its property name, column name and
			/// backing field name all differ, so a search by column has to use the attribute text.
			/// </summary>
			[DbField("PicPref")]
			public bool IsPrimary
			{
				get
				{
					return this.isEnabled;
				}
				set
				{
					this.isEnabled = value;
				}
			}

			/// <summary>
			/// FilingRef reads and writes extraText directly, so any other code that assigns
			/// extraText changes the value stored for this column.
			/// </summary>
			[DbField("FilingRef")]
			public TextValue FilingRef
			{
				get
				{
					return this.extraText;
				}
				set
				{
					this.extraText = value;
				}
			}
		}
		/// <summary>
		/// ClassRecord is private, so only code inside RecordTypes can create or read it. It holds
		/// two raw strings under the columns Item and Setting.
		/// </summary>
		private class ClassRecord
		{
			[DbField("Item")]
			public string Item
			{
				get
				{
					return this.item;
				}
				set
				{
					this.item = value;
				}
			}

			[DbField("Setting")]
			public string Setting
			{
				get
				{
					return this.setting;
				}
				set
				{
					this.setting = value;
				}
			}

			private string item;

			private string setting;
		}
		/// <summary>
		/// IDCS here has the same column name as EventEntry.IDCS. ChildStatus is a plain string
		/// with no restriction on its values.
		/// </summary>
		internal class ChildRecord
		{
			[DbField("IDCS")]
			public int IDCS
			{
				get
				{
					return this.idcs;
				}
				set
				{
					this.idcs = value;
				}
			}

			[DbField("ChildStatus")]
			public string ChildStatus
			{
				get
				{
					return this.childStatus;
				}
				set
				{
					this.childStatus = value;
				}
			}

			private int idcs;

			private string childStatus;
		}
		/// <summary>
		/// EventEntry holds seven integer keys plus a date string, a note and a byte. A key that
		/// was never assigned stays 0, so 0 cannot be told apart from an explicit 0.
		/// </summary>
		internal class EventEntry
		{
			[DbField("IDCR")]
			public int IDCR
			{
				get
				{
					return this.idcr;
				}
				set
				{
					this.idcr = value;
				}
			}

			[DbField("IDMR")]
			public int IDMR
			{
				get
				{
					return this.idmr;
				}
				set
				{
					this.idmr = value;
				}
			}

			[DbField("IDIR")]
			public int IDIR
			{
				get
				{
					return this.idir;
				}
				set
				{
					this.idir = value;
				}
			}

			[DbField("IDCS")]
			public int IDCS
			{
				get
				{
					return this.idcs;
				}
				set
				{
					this.idcs = value;
				}
			}

			[DbField("IDCPDad")]
			public int IDCPDad
			{
				get
				{
					return this.idcpDad;
				}
				set
				{
					this.idcpDad = value;
				}
			}

			[DbField("IDCPMom")]
			public int IDCPMom
			{
				get
				{
					return this.idcpMom;
				}
				set
				{
					this.idcpMom = value;
				}
			}

			/// <summary>
			/// ParSealD is kept as a string and is never parsed, so any date format is left to the
			/// code that fills or reads it.
			/// </summary>
			[DbField("ParSealD")]
			public string ParSealD
			{
				get
				{
					return this.parSealD;
				}
				set
				{
					this.parSealD = value;
				}
			}

			[DbField("IDTRParSeal")]
			public int IDTRParSeal
			{
				get
				{
					return this.idtrParSeal;
				}
				set
				{
					this.idtrParSeal = value;
				}
			}

			[DbField("ParSealNote")]
			public TextValue ParSealNote
			{
				get
				{
					return this.parSealNote;
				}
				set
				{
					this.parSealNote = value;
				}
			}

			/// <summary>
			/// LDSP is a byte, so it can hold only 0 to 255. An int value outside that range can be
			/// assigned only through an explicit cast.
			/// </summary>
			[DbField("LDSP")]
			public byte LDSP
			{
				get
				{
					return this.ldsp;
				}
				set
				{
					this.ldsp = value;
				}
			}

			private int idcr;

			private int idmr;

			private int idir;

			private int idcs;

			private int idcpDad;

			private int idcpMom;

			private string parSealD;

			private int idtrParSeal;

			private TextValue parSealNote;

			private byte ldsp;
		}
		/// <summary>
		/// This record only pairs a surname text with its IDNR key.
		/// NameRecord.IDNR refers to that key.
		/// </summary>
		internal class SurnameRecord
		{
			[DbField("IDNR")]
			public int IDNR
			{
				get
				{
					return this.idnr;
				}
				set
				{
					this.idnr = value;
				}
			}

			[DbField("Surname")]
			public TextValue Surname
			{
				get
				{
					return this.surname;
				}
				set
				{
					this.surname = value;
				}
			}

			private int idnr;

			private TextValue surname;
		}
		/// <summary>
		/// GivenNameRecord pairs an IDGR key with its text in the same way SurnameRecord pairs IDNR
		/// with a surname.
		/// </summary>
		internal class GivenNameRecord
		{
			[DbField("IDGR")]
			public int IDGR
			{
				get
				{
					return this.idgr;
				}
				set
				{
					this.idgr = value;
				}
			}

			[DbField("GivenName")]
			public TextValue GivenName
			{
				get
				{
					return this.givenName;
				}
				set
				{
					this.givenName = value;
				}
			}

			private int idgr;

			private TextValue givenName;
		}
		/// <summary>
		/// NameRecord holds the IDNR and IDGR keys and also its own Surname and GivenName text.
		/// Nothing here keeps the text in step with the keyed records.
		/// </summary>
		internal class NameRecord
		{
			[DbField("IDNX")]
			public int IDNX
			{
				get
				{
					return this.idnx;
				}
				set
				{
					this.idnx = value;
				}
			}

			[DbField("IDNR")]
			public int IDNR
			{
				get
				{
					return this.idnr;
				}
				set
				{
					this.idnr = value;
				}
			}

			[DbField("IDIR")]
			public int IDIR
			{
				get
				{
					return this.idir;
				}
				set
				{
					this.idir = value;
				}
			}

			[DbField("IDGR")]
			public int IDGR
			{
				get
				{
					return this.idgr;
				}
				set
				{
					this.idgr = value;
				}
			}

			/// <summary>
			/// Order is a short, so it is limited to -32768 through 32767.
			/// </summary>
			[DbField("Order")]
			public short Order
			{
				get
				{
					return this.order;
				}
				set
				{
					this.order = value;
				}
			}

			[DbField("Prefix")]
			public TextValue Prefix
			{
				get
				{
					return this.prefix;
				}
				set
				{
					this.prefix = value;
				}
			}

			/// <summary>
			/// Suffix is bound to the Title column, not a Suffix column, so the property name does
			/// not match the stored column.
			/// </summary>
			[DbField("Title")]
			public TextValue Suffix
			{
				get
				{
					return this.suffix;
				}
				set
				{
					this.suffix = value;
				}
			}

			[DbField("Surname")]
			public TextValue Surname
			{
				get
				{
					return this.surname;
				}
				set
				{
					this.surname = value;
				}
			}

			[DbField("GivenName")]
			public TextValue GivenName
			{
				get
				{
					return this.givenName;
				}
				set
				{
					this.givenName = value;
				}
			}

			/// <summary>
			/// Note is bound to the AKANote column, so code that reads or writes that column goes
			/// through this property.
			/// </summary>
			[DbField("AKANote")]
			public TextValue Note
			{
				get
				{
					return this.note;
				}
				set
				{
					this.note = value;
				}
			}

			private int idnx;

			private int idnr;

			private int idir;

			private int idgr;

			private short order;

			private TextValue prefix;

			private TextValue suffix;

			private TextValue surname;

			private TextValue givenName;

			private TextValue note;
		}
		/// <summary>
		/// CategoryRecord pairs an IDTC key with Category text, following the same key-and-text
		/// shape as the surname and given name records.
		/// </summary>
		internal class CategoryRecord
		{
			[DbField("IDTC")]
			public int IDTC
			{
				get
				{
					return this.idtc;
				}
				set
				{
					this.idtc = value;
				}
			}

			[DbField("Category")]
			public TextValue Category
			{
				get
				{
					return this.category;
				}
				set
				{
					this.category = value;
				}
			}

			private int idtc;

			private TextValue category;
		}
		/// <summary>
		/// Contact holds an IDWS key, a story title, a story date kept as an unparsed string, an
		/// IDLRStory key and the story text.
		/// </summary>
		internal class Contact
		{
			[DbField("IDWS")]
			public int IDWS
			{
				get
				{
					return this.idws;
				}
				set
				{
					this.idws = value;
				}
			}

			[DbField("StoryTitle")]
			public TextValue StoryTitle
			{
				get
				{
					return this.storyTitle;
				}
				set
				{
					this.storyTitle = value;
				}
			}

			[DbField("StoryD")]
			public string StoryD
			{
				get
				{
					return this.storyD;
				}
				set
				{
					this.storyD = value;
				}
			}

			[DbField("IDLRStory")]
			public int IDLRStory
			{
				get
				{
					return this.idlrStory;
				}
				set
				{
					this.idlrStory = value;
				}
			}

			[DbField("Story")]
			public TextValue Story
			{
				get
				{
					return this.story;
				}
				set
				{
					this.story = value;
				}
			}

			private int idws;

			private TextValue storyTitle;

			private string storyD;

			private int idlrStory;

			private TextValue story;
		}
		/// <summary>
		/// AreaRecord holds three integers: its own IDWX, an IDWS with the same column name as
		/// Contact.IDWS, and IndiID.
		/// </summary>
		internal class AreaRecord
		{
			[DbField("IDWX")]
			public int IDWX
			{
				get
				{
					return this.idwx;
				}
				set
				{
					this.idwx = value;
				}
			}

			[DbField("IDWS")]
			public int IDWS
			{
				get
				{
					return this.idws;
				}
				set
				{
					this.idws = value;
				}
			}

			[DbField("IndiID")]
			public int IndiID
			{
				get
				{
					return this.indiId;
				}
				set
				{
					this.indiId = value;
				}
			}

			private int idwx;

			private int idws;

			private int indiId;
		}
	}
}
