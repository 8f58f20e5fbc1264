/*
 * Declares plain row-holder classes nested in RecordTypes, each pairing a private backing field
 * with a public property whose DbField attribute names the column or columns it binds to. No
 * property validates or converts anything, so null text, zero or negative ids and any byte value
 * are stored and returned exactly as assigned. The classes relate only through shared column
 * names: CodeRecord.EventType and EffectRecord.Id both name IDET, and CodeRecord.Address and
 * AddressRecord.Id both name IDAR. PictureRelationRecord.PictureId and SoundId carry
 * ImagePathRecord Id values. Fields can be set in any order, and the only state shared between
 * instances is PictureRelationRecord's static current field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using OpenMcdf;
using System.Data.SQLite;
using LiteDB;
using System.IO;
using System.Security.Cryptography;
using FileT = System.IO.File;

using Telvozo.MyFamilyTree;

namespace Genealogy10
{
	internal partial class RecordTypes
	{
		internal partial class Address3
		{
#region Properties
			/// <summary>
			/// Reads and writes the addressId field under the IDTR column, so in an Address3 any
			/// other member using addressId sees the same value, and setting one overwrites the
			/// other.
			/// </summary>
			[DbField(new string[] { "IDTR" })]
			public int TempleId {
				get {
					return this.addressId;
				}
				set {
					this.addressId = value;
				}
			}
			/// <summary>
			/// Binds the Temple column to the addressText field, so a search by the field name
			/// finds this accessor even though the property name differs.
			/// </summary>
			[DbField(new string[] { "Temple" })]
			public string Temple {
				get {
					return this.addressText;
				}
				set {
					this.addressText = value;
				}
			}
#endregion Properties
		}

		/// <summary>
		/// Holds one row keyed by IDER, with int columns for event type, owner, place and address,
		/// plus text for date, note, description and tag.
		/// </summary>
		internal class CodeRecord	//GEDBEvent
		{
			private int eventId;
			private int eventTypeId;
			private byte typeCode;
			private int ownerId;
			/// <summary>
			/// Kept as a string rather than a DateTime, so the column text comes back unparsed; any
			/// sorting or validity check has to happen outside this class.
			/// </summary>
			private string date;
			private int placeId;
			private App.Values.TextValue note;
			private App.Values.TextValue description;
			private int addressId;
			private string gedTag;

#region Properties
			[DbField(new string[] { "IDER" })]
			public int Id {
				get {
					return this.eventId;
				}
				set {
					this.eventId = value;
				}
			}
			[DbField(new string[] { "IDET" })]
			public int EventType {
				get {
					return this.eventTypeId;
				}
				set {
					this.eventTypeId = value;
				}
			}
			[DbField(new string[] { "IDType" })]
			public byte TypeCode {
				get {
					return this.typeCode;
				}
				set {
					this.typeCode = value;
				}
			}
			/// <summary>
			/// Lists two column names, IDIDOwner then IDIR, where the other properties list one;
			/// which name applies to a given row source is decided by the code that reads DbField.
			/// IDIR is also the column PictureRelationRecord.OwnerId binds to.
			/// </summary>
			[DbField(new string[] { "IDIDOwner", "IDIR" })]
			public int OwnerId {
				get {
					return this.ownerId;
				}
				set {
					this.ownerId = value;
				}
			}
			[DbField(new string[] { "EventD" })]
			public string Date {
				get {
					return this.date;
				}
				set {
					this.date = value;
				}
			}
			[DbField(new string[] { "IDLREvent" })]
			public int Place {
				get {
					return this.placeId;
				}
				set {
					this.placeId = value;
				}
			}
			/// <summary>
			/// Note binds to Desc while Description below binds to Description, so map these by the
			/// attribute and not by the property name.
			/// </summary>
			[DbField(new string[] { "Desc" })]
			public App.Values.TextValue Note {
				get {
					return this.note;
				}
				set {
					this.note = value;
				}
			}
			[DbField(new string[] { "Description" })]
			public App.Values.TextValue Description {
				get {
					return this.description;
				}
				set {
					this.description = value;
				}
			}
			/// <summary>
			/// Binds IDAR, the same column name as AddressRecord.Id, so this value is compared
			/// against that class's ids; 0 is stored like any other number.
			/// </summary>
			[DbField(new string[] { "IDAR" })]
			public int Address {
				get {
					return this.addressId;
				}
				set {
					this.addressId = value;
				}
			}
			[DbField(new string[] { "GEDTag" })]
			public string GedTag {
				get {
					return this.gedTag;
				}
				set {
					this.gedTag = value;
				}
			}
#endregion Properties
		}

		/// <summary>
		/// Id binds IDET, the column CodeRecord.EventType also uses. The names cross over, though:
		/// here EventType is the text name, while on CodeRecord EventType is the int id.
		/// </summary>
		internal class EffectRecord
		{
			private int id;
			private string eventTypeName;
			/// <summary>
			/// Stored as a raw byte with no mapping to bool, so any value from 0 to 255 round-trips
			/// unchanged.
			/// </summary>
			private byte privateFlag;

#region Properties
			[DbField(new string[] { "IDET" })]
			public int Id {
				get {
					return this.id;
				}
				set {
					this.id = value;
				}
			}
			[DbField(new string[] { "EventType" })]
			public string EventType {
				get {
					return this.eventTypeName;
				}
				set {
					this.eventTypeName = value;
				}
			}
			[DbField(new string[] { "Private" })]
			public byte Private {
				get {
					return this.privateFlag;
				}
				set {
					this.privateFlag = value;
				}
			}
#endregion Properties
		}

		/// <summary>
		/// Every column except the int id is held as a TextValue, and empty or null values are kept
		/// exactly as given.
		/// </summary>
		internal class AddressRecord	//GEDBAddress
		{
			private int id;
			private App.Values.TextValue name;
			private App.Values.TextValue address1;
			private App.Values.TextValue address2;
			private App.Values.TextValue city;
			private App.Values.TextValue state;
			private App.Values.TextValue zipCode;
			private App.Values.TextValue country;
			private App.Values.TextValue phone1;
			private App.Values.TextValue phone2;
			private App.Values.TextValue email;
			private App.Values.TextValue homePage;
			private App.Values.TextValue notes;

#region Properties
			[DbField(new string[] { "IDAR" })]
			public int Id {
				get {
					return this.id;
				}
				set {
					this.id = value;
				}
			}
			[DbField(new string[] { "AddrName" })]
			public App.Values.TextValue Name {
				get {
					return this.name;
				}
				set {
					this.name = value;
				}
			}
			[DbField(new string[] { "Address1" })]
			public App.Values.TextValue Address1 {
				get {
					return this.address1;
				}
				set {
					this.address1 = value;
				}
			}
			[DbField(new string[] { "Address2" })]
			public App.Values.TextValue Address2 {
				get {
					return this.address2;
				}
				set {
					this.address2 = value;
				}
			}
			[DbField(new string[] { "City" })]
			public App.Values.TextValue City {
				get {
					return this.city;
				}
				set {
					this.city = value;
				}
			}
			[DbField(new string[] { "State" })]
			public App.Values.TextValue State {
				get {
					return this.state;
				}
				set {
					this.state = value;
				}
			}
			[DbField(new string[] { "ZipCode" })]
			public App.Values.TextValue ZipCode {
				get {
					return this.zipCode;
				}
				set {
					this.zipCode = value;
				}
			}
			[DbField(new string[] { "Country" })]
			public App.Values.TextValue Country {
				get {
					return this.country;
				}
				set {
					this.country = value;
				}
			}
			[DbField(new string[] { "Phone1" })]
			public App.Values.TextValue Phone1 {
				get {
					return this.phone1;
				}
				set {
					this.phone1 = value;
				}
			}
			[DbField(new string[] { "Phone2" })]
			public App.Values.TextValue Phone2 {
				get {
					return this.phone2;
				}
				set {
					this.phone2 = value;
				}
			}
			[DbField(new string[] { "Email" })]
			public App.Values.TextValue Email {
				get {
					return this.email;
				}
				set {
					this.email = value;
				}
			}
			[DbField(new string[] { "HomePage" })]
			public App.Values.TextValue HomePage {
				get {
					return this.homePage;
				}
				set {
					this.homePage = value;
				}
			}
			/// <summary>
			/// The property is named Notes2, but it binds AddrNotes over the notes field, so none
			/// of the three names match each other.
			/// </summary>
			[DbField(new string[] { "AddrNotes" })]
			public App.Values.TextValue Notes2 {
				get {
					return this.notes;
				}
				set {
					this.notes = value;
				}
			}
#endregion Properties
		}

		/// <summary>
		/// Pairs an id with a path string; the path is returned as stored, and it is neither
		/// combined with anything nor checked against the file system here.
		/// </summary>
		internal class ImagePathRecord	//GEDBImagePath
		{
			private int id;
			private string path;

#region Properties
			/// <summary>
			/// The key used by PictureRelationRecord.PictureId, which binds to the IDBPPic column.
			/// </summary>
			[DbField(new string[] { "IDBP" })]
			public int Id {
				get {
					return this.id;
				}
				set {
					this.id = value;
				}
			}
			[DbField(new string[] { "PicPath" })]
			public string Path {
				get {
					return this.path;
				}
				set {
					this.path = value;
				}
			}
#endregion Properties
		}

		/// <summary>
		/// Carries only an IDCP id and its CPRelation text.
		/// </summary>
		internal class PersonCategoryRecord	//GEDBCategoryPRelation
		{
			private int id;
			private string relation;

#region Properties
			[DbField(new string[] { "IDCP" })]
			public int Id {
				get {
					return this.id;
				}
				set {
					this.id = value;
				}
			}
			[DbField(new string[] { "CPRelation" })]
			public string Relation {
				get {
					return this.relation;
				}
				set {
					this.relation = value;
				}
			}
#endregion Properties
		}

		internal partial class PictureRelationRecord		//GEDBPictureRelation
		{
			private int id;
			private int ownerId;
			/// <summary>
			/// Binds IDType, the same column name CodeRecord.TypeCode uses, and is also kept as a
			/// raw byte.
			/// </summary>
			private byte typeCode;
			/// <summary>
			/// Holds only a file name; the folder it lives in comes from the ImagePathRecord named
			/// by PictureId.
			/// </summary>
			private string fileName;
			private int pictureId;
			private App.Values.TextValue caption;
			private string date;
			private App.Values.TextValue description;
			private string soundName;
			private int soundId;
			private bool isEnabled;
			private App.Values.TextValue extraText;
			/// <summary>
			/// Static, so one value is shared by every PictureRelationRecord instance rather than held per
			/// row.
			/// </summary>
			internal static object current;

#region Properties
			/// <summary>
			/// IDBR is this row's own key and is separate from PictureId, which points at a path
			/// row instead of another picture relation.
			/// </summary>
			[DbField(new string[] { "IDBR" })]
			public int Id {
				get {
					return this.id;
				}
				set {
					this.id = value;
				}
			}
			[DbField(new string[] { "IDIR" })]
			public int OwnerId {
				get {
					return this.ownerId;
				}
				set {
					this.ownerId = value;
				}
			}
			[DbField(new string[] { "IDType" })]
			public byte TypeCode {
				get {
					return this.typeCode;
				}
				set {
					this.typeCode = value;
				}
			}
			[DbField(new string[] { "PicName" })]
			public string FileName {
				get {
					return this.fileName;
				}
				set {
					this.fileName = value;
				}
			}
			/// <summary>
			/// Refers to a ImagePathRecord Id, the folder the file named by FileName is looked up in.
			/// </summary>
			[DbField(new string[] { "IDBPPic" })]
			public int PictureId {
				get {
					return this.pictureId;
				}
				set {
					this.pictureId = value;
				}
			}
			[DbField(new string[] { "PicCaption" })]
			public App.Values.TextValue Caption {
				get {
					return this.caption;
				}
				set {
					this.caption = value;
				}
			}
			/// <summary>
			/// Like CodeRecord.Date, the date is an unparsed string.
			/// </summary>
			[DbField(new string[] { "PicDate" })]
			public string Date {
				get {
					return this.date;
				}
				set {
					this.date = value;
				}
			}
			[DbField(new string[] { "PicDesc" })]
			public App.Values.TextValue Description {
				get {
					return this.description;
				}
				set {
					this.description = value;
				}
			}
			/// <summary>
			/// A bare file name that is paired with SoundId in the same way that FileName is paired
			/// with PictureId.
			/// </summary>
			[DbField(new string[] { "PicSoundName" })]
			public string SoundName {
				get {
					return this.soundName;
				}
				set {
					this.soundName = value;
				}
			}
			/// <summary>
			/// Refers to a ImagePathRecord Id as well, the folder for the file named by SoundName.
			/// </summary>
			[DbField(new string[] { "IDBPSound" })]
			public int SoundId {
				get {
					return this.soundId;
				}
				set {
					this.soundId = value;
				}
			}
#endregion Properties
		}
	}
}
