/*
 * Declares database-mapped record types nested in RecordTypes: each property carries a DbField
 * attribute naming its column, and each getter and setter passes a backing field through
 * unchanged. Most types also hold a static object cache, with one method testing it for null and
 * another casting it to the type. Every constructor shown calls Startup.Bootstrapper.cwdq() first,
 * either directly or through a static helper. Several column names recur across types, namely
 * IDSR, IDAR, IDTL and FilingRef.
 */
using System;
using App.Values;
using Telvozo.MyFamilyTree;

namespace Genealogy10
{
	internal partial class RecordTypes
	{
		internal partial class PlaceRecord
		{
			/// <summary>
			/// Stored and returned as given with no range check, so values outside -90 to 90,
			/// infinities or NaN pass straight through to the mapped column.
			/// </summary>
			[DbField("Latitude")]
			public double Latitude
			{
				get
				{
					return latitude;
				}
				set
				{
					latitude = value;
				}
			}

			[DbField("Longitude")]
			public double Longitude
			{
				get
				{
					return longitude;
				}
				set
				{
					longitude = value;
				}
			}

			/// <summary>
			/// Runs cwdq through InitializeShared on every construction; with an object initializer
			/// this call happens before any property is assigned.
			/// </summary>
			public PlaceRecord()
			{
				InitializeShared();
			}

			internal static bool IsCacheEmpty()
			{
				return cache == null;
			}

			/// <summary>
			/// A cast of null yields null, so this returns null while IsCacheEmpty is true; a cache
			/// holding any other type throws InvalidCastException.
			/// </summary>
			internal static PlaceRecord GetCached()
			{
				return (PlaceRecord)cache;
			}

			/// <summary>
			/// Internal static, so callers can make the same call the constructor makes without
			/// creating a PlaceRecord.
			/// </summary>
			internal static void InitializeShared()
			{
				Startup.Bootstrapper.cwdq();
			}
		}

		/// <summary>
		/// Maps an int column to a role name; Role is a plain string, unlike the TextValue text
		/// columns in the other records.
		/// </summary>
		internal class RoleRecord
		{
			private int participantId;
			private string role;
			/// <summary>
			/// Private static, so only RoleRecord's own code can assign it, and every instance
			/// shares the one value.
			/// </summary>
			private static object participantCache;

			[DbField("IDRO")]
			public int ParticipantId
			{
				get
				{
					return participantId;
				}
				set
				{
					participantId = value;
				}
			}

			[DbField("Role")]
			public string Role
			{
				get
				{
					return role;
				}
				set
				{
					role = value;
				}
			}

			/// <summary>
			/// Calls cwdq directly, so unlike the other records there is no static helper that
			/// repeats this step outside construction.
			/// </summary>
			public RoleRecord()
			{
				Startup.Bootstrapper.cwdq();
			}

			internal static bool IsParticipantCacheEmpty()
			{
				return participantCache == null;
			}

			/// <summary>
			/// Returns null while IsParticipantCacheEmpty is true and throws InvalidCastException
			/// if the cache holds a different type.
			/// </summary>
			internal static RoleRecord GetParticipant()
			{
				return (RoleRecord)participantCache;
			}
		}

		internal class SourceRecord
		{
			private int sourceId;
			private TextValue srcName;
			private TextValue srcAuthor;
			private TextValue srcPublisher;
			private TextValue srcText;
			private TextValue srcNote;
			private int archiveId;
			private TextValue filingRef;
			private TextValue srcCallNumber;
			private TextValue contents;
			/// <summary>
			/// Internal static, so any code in the assembly can fill it; IsSourceCacheEmpty and
			/// GetSource only read it.
			/// </summary>
			internal static object sharedCache;

			/// <summary>
			/// Column IDSR is also the column of CitationRecord.SourceRef, so both types map to the
			/// same column name.
			/// </summary>
			[DbField("IDSR")]
			public int SourceId
			{
				get
				{
					return sourceId;
				}
				set
				{
					sourceId = value;
				}
			}

			[DbField("SrcName")]
			public TextValue SrcName
			{
				get
				{
					return srcName;
				}
				set
				{
					srcName = value;
				}
			}

			[DbField("SrcAuthor")]
			public TextValue SrcAuthor
			{
				get
				{
					return srcAuthor;
				}
				set
				{
					srcAuthor = value;
				}
			}

			[DbField("SrcPubl")]
			public TextValue SrcPublisher
			{
				get
				{
					return srcPublisher;
				}
				set
				{
					srcPublisher = value;
				}
			}

			[DbField("SrcText")]
			public TextValue SrcText
			{
				get
				{
					return srcText;
				}
				set
				{
					srcText = value;
				}
			}

			[DbField("SrcNote")]
			public TextValue SrcNote
			{
				get
				{
					return srcNote;
				}
				set
				{
					srcNote = value;
				}
			}

			[DbField("IDAR")]
			public int ArchiveId
			{
				get
				{
					return archiveId;
				}
				set
				{
					archiveId = value;
				}
			}

			[DbField("FilingRef")]
			public TextValue FilingRef
			{
				get
				{
					return filingRef;
				}
				set
				{
					filingRef = value;
				}
			}

			[DbField("SrcCallNum")]
			public TextValue SrcCallNumber
			{
				get
				{
					return srcCallNumber;
				}
				set
				{
					srcCallNumber = value;
				}
			}

			[DbField("Contents")]
			public TextValue Contents
			{
				get
				{
					return contents;
				}
				set
				{
					contents = value;
				}
			}

			public SourceRecord()
			{
				InitializeSourceShared();
			}

			internal static bool IsSourceCacheEmpty()
			{
				return sharedCache == null;
			}

			/// <summary>
			/// Returns null while the cache is empty and throws if it holds anything other than a
			/// SourceRecord.
			/// </summary>
			internal static SourceRecord GetSource()
			{
				return (SourceRecord)sharedCache;
			}

			internal static void InitializeSourceShared()
			{
				Startup.Bootstrapper.cwdq();
			}
		}

		/// <summary>
		/// Private nested type, so only code inside RecordTypes can create citation records or
		/// reach the internal detailCache.
		/// </summary>
		private class CitationRecord
		{
			private int detailId;
			private int sourceRef;
			private int imeId;
			private byte type;
			private TextValue page;
			private byte quality;
			private TextValue actualText;
			private TextValue note;
			private string enteredDate;
			private TextValue filingRef;
			private TextValue content;
			internal static object detailCache;

			[DbField("IDSX")]
			public int DetailId
			{
				get
				{
					return detailId;
				}
				set
				{
					detailId = value;
				}
			}

			/// <summary>
			/// Same IDSR column name as SourceRecord.SourceId.
			/// </summary>
			[DbField("IDSR")]
			public int SourceRef
			{
				get
				{
					return sourceRef;
				}
				set
				{
					sourceRef = value;
				}
			}

			[DbField("IDIME")]
			public int ImeId
			{
				get
				{
					return imeId;
				}
				set
				{
					imeId = value;
				}
			}

			/// <summary>
			/// A byte, so only 0 to 255 fit; any value in that range is accepted without checking.
			/// </summary>
			[DbField("Type")]
			public byte Type
			{
				get
				{
					return type;
				}
				set
				{
					type = value;
				}
			}

			[DbField("SrcDetail")]
			public TextValue Page
			{
				get
				{
					return page;
				}
				set
				{
					page = value;
				}
			}

			/// <summary>
			/// Also a byte with no validation; 255 is the highest value it can carry.
			/// </summary>
			[DbField("SrcSurety")]
			public byte Quality
			{
				get
				{
					return quality;
				}
				set
				{
					quality = value;
				}
			}

			[DbField("SrcDetText")]
			public TextValue ActualText
			{
				get
				{
					return actualText;
				}
				set
				{
					actualText = value;
				}
			}

			[DbField("SrcDetNote")]
			public TextValue Note
			{
				get
				{
					return note;
				}
				set
				{
					note = value;
				}
			}

			/// <summary>
			/// Kept as text; nothing here parses or checks the date format.
			/// </summary>
			[DbField("EnteredD")]
			public string EnteredDate
			{
				get
				{
					return enteredDate;
				}
				set
				{
					enteredDate = value;
				}
			}

			[DbField("FilingRef")]
			public TextValue FilingRef
			{
				get
				{
					return filingRef;
				}
				set
				{
					filingRef = value;
				}
			}

			[DbField("Content")]
			public TextValue Content
			{
				get
				{
					return content;
				}
				set
				{
					content = value;
				}
			}

			public CitationRecord()
			{
				InitializeDetailShared();
			}

			internal static bool IsDetailCacheEmpty()
			{
				return detailCache == null;
			}

			/// <summary>
			/// Returns null while IsDetailCacheEmpty is true; a cached object of another type makes
			/// the cast throw.
			/// </summary>
			internal static CitationRecord GetDetail()
			{
				return (CitationRecord)detailCache;
			}

			internal static void InitializeDetailShared()
			{
				Startup.Bootstrapper.cwdq();
			}
		}

		/// <summary>
		/// Maps a task row with three date columns held as strings, plus byte status and priority
		/// codes limited to 0 to 255.
		/// </summary>
		internal class ToDoRecord
		{
			private int toDoId;
			private byte toDoType;
			private int itemRecordId;
			private int taskCategoryId;
			private int taskLinkId;
			private TextValue toDoName;
			private string openedDate;
			private string reminderDate;
			private string closedDate;
			private int archiveRefId;
			private byte status;
			private byte priority;
			private TextValue description;
			private TextValue results;
			private TextValue filingRef;
			internal static object toDoCache;

			[DbField("IDTD")]
			public int ToDoId
			{
				get
				{
					return toDoId;
				}
				set
				{
					toDoId = value;
				}
			}

			[DbField("ToDoType")]
			public byte ToDoType
			{
				get
				{
					return toDoType;
				}
				set
				{
					toDoType = value;
				}
			}

			[DbField("IDIR")]
			public int ItemRecordId
			{
				get
				{
					return itemRecordId;
				}
				set
				{
					itemRecordId = value;
				}
			}

			[DbField("IDTC")]
			public int TaskCategoryId
			{
				get
				{
					return taskCategoryId;
				}
				set
				{
					taskCategoryId = value;
				}
			}

			/// <summary>
			/// Column IDTL is also LocalityRecord.LinkId, so both types map to the same column
			/// name.
			/// </summary>
			[DbField("IDTL")]
			public int TaskLinkId
			{
				get
				{
					return taskLinkId;
				}
				set
				{
					taskLinkId = value;
				}
			}

			[DbField("ToDoName")]
			public TextValue ToDoName
			{
				get
				{
					return toDoName;
				}
				set
				{
					toDoName = value;
				}
			}

			/// <summary>
			/// OpenedDate, ReminderDate and ClosedDate are stored as given; no ordering between
			/// them is enforced here.
			/// </summary>
			[DbField("OpenedD")]
			public string OpenedDate
			{
				get
				{
					return openedDate;
				}
				set
				{
					openedDate = value;
				}
			}

			[DbField("ReminderD")]
			public string ReminderDate
			{
				get
				{
					return reminderDate;
				}
				set
				{
					reminderDate = value;
				}
			}

			[DbField("ClosedD")]
			public string ClosedDate
			{
				get
				{
					return closedDate;
				}
				set
				{
					closedDate = value;
				}
			}

			[DbField("IDAR")]
			public int ArchiveRefId
			{
				get
				{
					return archiveRefId;
				}
				set
				{
					archiveRefId = value;
				}
			}

			[DbField("Status")]
			public byte Status
			{
				get
				{
					return status;
				}
				set
				{
					status = value;
				}
			}

			[DbField("Priority")]
			public byte Priority
			{
				get
				{
					return priority;
				}
				set
				{
					priority = value;
				}
			}

			[DbField("Desc")]
			public TextValue Description
			{
				get
				{
					return description;
				}
				set
				{
					description = value;
				}
			}

			[DbField("Results")]
			public TextValue Results
			{
				get
				{
					return results;
				}
				set
				{
					results = value;
				}
			}

			[DbField("FilingRef")]
			public TextValue FilingRef
			{
				get
				{
					return filingRef;
				}
				set
				{
					filingRef = value;
				}
			}

			public ToDoRecord()
			{
				InitializeToDoShared();
			}

			internal static bool IsToDoCacheEmpty()
			{
				return toDoCache == null;
			}

			internal static ToDoRecord GetToDo()
			{
				return (ToDoRecord)toDoCache;
			}

			internal static void InitializeToDoShared()
			{
				Startup.Bootstrapper.cwdq();
			}
		}

		/// <summary>
		/// Pairs the IDTL link column with a locality text; constructor and cache follow the same
		/// pattern as RoleRecord.
		/// </summary>
		internal class LocalityRecord
		{
			private int linkId;
			private TextValue locality;
			/// <summary>
			/// Private static, so only LocalityRecord itself can assign it; shared across
			/// instances.
			/// </summary>
			private static object localityCache;

			[DbField("IDTL")]
			public int LinkId
			{
				get
				{
					return linkId;
				}
				set
				{
					linkId = value;
				}
			}

			[DbField("Locality")]
			public TextValue Locality
			{
				get
				{
					return locality;
				}
				set
				{
					locality = value;
				}
			}

			/// <summary>
			/// Calls cwdq directly, like RoleRecord, with no static helper repeating it.
			/// </summary>
			public LocalityRecord()
			{
				Startup.Bootstrapper.cwdq();
			}

			internal static bool IsLocalityCacheEmpty()
			{
				return localityCache == null;
			}

			/// <summary>
			/// Returns null while IsLocalityCacheEmpty is true and throws InvalidCastException for
			/// any other cached type.
			/// </summary>
			internal static LocalityRecord GetLocality()
			{
				return (LocalityRecord)localityCache;
			}
		}

		internal partial class Address3
		{
			private int addressId;
			private string addressText;
			/// <summary>
			/// Internal static and shared by every Address3 instance; other code in the assembly
			/// can set or read it.
			/// </summary>
			internal static object addressCache;
		}
	}
}
