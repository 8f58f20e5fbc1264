/*
 * Groups plain record classes inside FamilyTree2. Each keeps private fields behind getter and
 * setter pairs that store values as given, with no range, length or null checks. Members named
 * after other records, such as Husband, Wife, Source, Place, Marriage, Child or Attachments, are
 * plain uint values rather than object references. Several constructors preallocate fixed-length
 * arrays, which the setters can later replace with an array of any length. The only real logic is
 * RecordKey, which treats a ushort and a uint as one 48-bit value, moves its bits in a shift loop
 * and formats the result as a name; Media2.FileName feeds it Media2's own two key halves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using App.Hashing;
using Localization3;

namespace App.Genealogy
{
	/// <summary>
	/// Serves only as an enclosing scope for the nested record types and declares no fields or
	/// methods of its own.
	/// </summary>
	class FamilyTree2
	{
		/// <summary>
		/// Holds sixteen uint values, one ushort, a uint array and a byte array. Most are reached
		/// through Field/SetField method pairs, and a few through properties.
		/// </summary>
		internal class Repository2
		{
			private uint field1;

			private uint field2;

			private uint field3;

			private uint field4;

			private uint address;

			private uint attachments;

			private uint field7;

			private uint field8;

			private uint field9;

			private uint field10;

			private uint field11;

			private uint field12;

			private uint field13;

			private uint field14;

			private uint field15;

			private uint[] field16;

			private uint field17;

			private ushort field18;

			/// <summary>
			/// Raw bytes, not a string: no encoding is applied here, so turning it into text is up
			/// to the caller.
			/// </summary>
			private byte[] name;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			public uint Field4()
			{
				return this.field4;
			}

			public void SetField4(uint value)
			{
				this.field4 = value;
			}

			/// <summary>
			/// A uint number with the same name as the nested Address class below, which holds
			/// strings instead; the two are not connected by any code here.
			/// </summary>
			public uint Address
			{
				get
				{
					return this.address;
				}
				set
				{
					this.address = value;
				}
			}

			public uint Attachments
			{
				get
				{
					return this.attachments;
				}
				set
				{
					this.attachments = value;
				}
			}

			public uint Field7()
			{
				return this.field7;
			}

			public void SetField7(uint value)
			{
				this.field7 = value;
			}

			public uint Field8()
			{
				return this.field8;
			}

			public void SetField8(uint value)
			{
				this.field8 = value;
			}

			public uint Field9()
			{
				return this.field9;
			}

			public void SetField9(uint value)
			{
				this.field9 = value;
			}

			public uint Field10()
			{
				return this.field10;
			}

			public void SetField10(uint value)
			{
				this.field10 = value;
			}

			public uint Field11()
			{
				return this.field11;
			}

			public void SetField11(uint value)
			{
				this.field11 = value;
			}

			public uint Field12()
			{
				return this.field12;
			}

			public void SetField12(uint value)
			{
				this.field12 = value;
			}

			public uint Field13()
			{
				return this.field13;
			}

			public void SetField13(uint value)
			{
				this.field13 = value;
			}

			public uint Field14()
			{
				return this.field14;
			}

			public void SetField14(uint value)
			{
				this.field14 = value;
			}

			public uint Field15()
			{
				return this.field15;
			}

			public void SetField15(uint value)
			{
				this.field15 = value;
			}

			/// <summary>
			/// Returns the array itself, so writing into the result changes this record's stored
			/// values.
			/// </summary>
			public uint[] Field16()
			{
				return this.field16;
			}

			/// <summary>
			/// Keeps the caller's array reference. Null or an array of a length other than the four
			/// the constructor allocates is accepted, and later writes through either reference are
			/// shared.
			/// </summary>
			public void SetField16(uint[] value)
			{
				this.field16 = value;
			}

			public uint Field17()
			{
				return this.field17;
			}

			public void SetField17(uint value)
			{
				this.field17 = value;
			}

			public ushort Field18()
			{
				return this.field18;
			}

			public void SetField18(ushort value)
			{
				this.field18 = value;
			}

			public byte[] Name
			{
				get
				{
					return this.name;
				}
				set
				{
					this.name = value;
				}
			}

			/// <summary>
			/// Preallocates both arrays so a new record never returns null from them: field16 gets
			/// 4 zeroed uints and name gets 46 zero bytes.
			/// </summary>
			public Repository2()
			{
				this.field16 = new uint[4];
				this.name = new byte[46];
			}
		}

		/// <summary>
		/// Holds a 59-byte Data buffer plus one byte and one uint value.
		/// </summary>
		internal class Submitter
		{
			private byte[] data;

			private byte field2;

			private uint field3;

			/// <summary>
			/// Returns the live buffer, so writes through the returned reference change this
			/// Submitter.
			/// </summary>
			public byte[] Data
			{
				get
				{
					return this.data;
				}
				set
				{
					this.data = value;
				}
			}

			public byte Field2()
			{
				return this.field2;
			}

			public void SetField2(byte value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			/// <summary>
			/// Allocates 59 zero bytes; the byte and uint fields start at zero.
			/// </summary>
			public Submitter()
			{
				this.data = new byte[59];
			}
		}

		/// <summary>
		/// Holds two uint values and a 51-byte buffer that the constructor allocates.
		/// </summary>
		internal class Header2
		{
			private uint field1;

			private uint field2;

			private byte[] data;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public byte[] Data
			{
				get
				{
					return this.data;
				}
				set
				{
					this.data = value;
				}
			}

			public Header2()
			{
				this.data = new byte[51];
			}
		}

		/// <summary>
		/// Treats High as the upper 16 bits and Low as the lower 32 bits of one 48-bit value. It
		/// compares and hashes on both parts and turns the value into a formatted name. Instances
		/// are mutable, and Reversed rewrites the instance it runs on.
		/// </summary>
		internal class RecordKey
		{
			/// <summary>
			/// The pair (High 0, Low 1) that ends the loop in Reversed; the static constructor sets
			/// it once.
			/// </summary>
			private static readonly RecordKey seed;

			private ushort high;

			private uint low;

			/// <summary>
			/// Tests whether bit 0 is set; the two overloads cover the integer widths the key uses.
			/// </summary>
			private static bool IsOdd(int a)
			{
				return (a & 1) == 1;
			}

			private static bool IsOdd(uint a)
			{
				return (a & 1u) == 1u;
			}

			public ushort High()
			{
				return this.high;
			}

			public void SetHigh(ushort value)
			{
				this.high = value;
			}

			public uint Low()
			{
				return this.low;
			}

			public void SetLow(uint value)
			{
				this.low = value;
			}

			/// <summary>
			/// Takes the bits below the highest set bit of this key, moves them to the top of a new
			/// 48-bit key in the same order and places a single 1 bit right after them. Example:
			/// High 0, Low 6 (binary 110). Pass 1 pops 0 and pass 2 pops 1, leaving this at (0,1).
			/// The result has bits 47, 46 and 45 set to 1, 0 and 1, which gives High 0xA000 and Low
			/// 0.
			/// </summary>
			public RecordKey Reversed()
			{
				RecordKey result = new RecordKey();
				// Bit 47 starts set. After k passes it has shifted down to bit 47 - k and marks
				// where the moved bits end.
				result.SetHigh(32768);
				result.SetLow(0u);
				// Runs once per bit below the highest set bit, so a key whose top bit is bit k
				// takes k passes. The loop ends with this equal to seed, so the key the method
				// runs on is consumed. A key with both parts zero never shifts down to (0,1), so
				// callers must pass at least one set bit.
				while (!Equals(RecordKey.seed))
				{
					// All three bits are read before any shift, because the shifts below would
					// discard them.
					bool lowBit = IsOdd(this.Low());
					bool highBit = IsOdd(this.High());
					bool resultHighBit = IsOdd(result.High());
					// Shifting the two parts separately drops bit 0 of High. The highBit check
					// below puts it back as bit 31 of Low, so the pair shifts as one 48-bit value.
					this.SetLow(this.Low() >> 1);
					this.SetHigh((ushort)(this.High() >> 1));
					result.SetLow(result.Low() >> 1);
					result.SetHigh((ushort)(result.High() >> 1));
					if (highBit)
					{
						this.SetLow(this.Low() | 2147483648u);
					}
					// Applies the same High-to-Low carry to result, so result also shifts as one
					// 48-bit value.
					if (resultHighBit)
					{
						result.SetLow(result.Low() | 2147483648u);
					}
					// The bit popped from this enters result at bit 47, which is bit 15 of High.
					// Later passes push it down, so the first bit popped ends up lowest among the
					// moved bits.
					if (lowBit)
					{
						result.SetHigh((ushort)(result.High() | 32768));
					}
				}
				return result;
			}

			/// <summary>
			/// Runs Reversed on this key and formats the converted High and Low with a format
			/// string fetched from StringTable. After the call this key equals seed, because
			/// Reversed consumes it; callers that still need the key must pass a copy.
			/// </summary>
			public string FileName()
			{
				RecordKey key = this.Reversed();
				// Uses the invariant culture so the digits and separators in the name do not
				// change with the user's locale.
				return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(327516), key.High(), key.Low());
			}

			/// <summary>
			/// Any argument that is not a RecordKey, including null, is unequal; otherwise both
			/// parts must match. Reversed uses this override for its stop test against seed.
			/// </summary>
			public override bool Equals(object obj)
			{
				RecordKey other = obj as RecordKey;
				if (other == null)
				{
					return false;
				}
				if (this.High() != other.High())
				{
					return false;
				}
				return this.Low() == other.Low();
			}

			/// <summary>
			/// Starts from Fnv1aHasher.Offset and folds in High, then Low. It reads exactly the
			/// parts Equals compares, so equal keys give equal hashes.
			/// </summary>
			public override int GetHashCode()
			{
				int hash = Fnv1aHasher.Offset;
				Fnv1aHasher.Combine(ref hash, this.High().GetHashCode());
				Fnv1aHasher.Combine(ref hash, this.Low().GetHashCode());
				return hash;
			}

			/// <summary>
			/// Builds seed before any RecordKey member runs, so Reversed always has its stop value.
			/// </summary>
			static RecordKey()
			{
				RecordKey key = new RecordKey();
				key.SetHigh(0);
				key.SetLow(1u);
				RecordKey.seed = key;
			}
		}

		/// <summary>
		/// Three uint values with accessor pairs and no other behavior.
		/// </summary>
		internal class Revision
		{
			private uint field1;

			private uint field2;

			private uint field3;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}
		}

		/// <summary>
		/// Stores Caption, Height, Width and Contrast values alongside a key split into a 16-bit
		/// FileKeyHigh and a 32-bit FileKeyLow. These are the same two halves RecordKey uses for
		/// High and Low.
		/// </summary>
		internal class Media2
		{
			private uint field1;

			private uint caption;

			private uint field3;

			private uint height;

			private uint width;

			private ushort field6;

			private ushort fileKeyHigh;

			private uint fileKeyLow;

			private ushort field9;

			private byte field10;

			private byte contrast;

			private uint field12;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			/// <summary>
			/// Caption is a uint number here, not a string.
			/// </summary>
			public uint Caption
			{
				get
				{
					return this.caption;
				}
				set
				{
					this.caption = value;
				}
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			/// <summary>
			/// Height and Width are independent uint values; nothing ties one to the other or
			/// rejects zero.
			/// </summary>
			public uint Height
			{
				get
				{
					return this.height;
				}
				set
				{
					this.height = value;
				}
			}

			public uint Width
			{
				get
				{
					return this.width;
				}
				set
				{
					this.width = value;
				}
			}

			public ushort Field6()
			{
				return this.field6;
			}

			public void SetField6(ushort value)
			{
				this.field6 = value;
			}

			public ushort FileKeyHigh()
			{
				return this.fileKeyHigh;
			}

			public void SetFileKeyHigh(ushort value)
			{
				this.fileKeyHigh = value;
			}

			public uint FileKeyLow()
			{
				return this.fileKeyLow;
			}

			public void SetFileKeyLow(uint value)
			{
				this.fileKeyLow = value;
			}

			public ushort Field9()
			{
				return this.field9;
			}

			public void SetField9(ushort value)
			{
				this.field9 = value;
			}

			public byte Field10()
			{
				return this.field10;
			}

			public void SetField10(byte value)
			{
				this.field10 = value;
			}

			public byte Contrast
			{
				get
				{
					return this.contrast;
				}
				set
				{
					this.contrast = value;
				}
			}

			public uint Field12()
			{
				return this.field12;
			}

			public void SetField12(uint value)
			{
				this.field12 = value;
			}

			/// <summary>
			/// Computed on every read and never cached, so it reflects the current FileKeyHigh and
			/// FileKeyLow.
			/// </summary>
			public string FileName
			{
				get
				{
					// Both halves zero is treated as no key. The property returns an empty string
					// before any RecordKey is built, which keeps Reversed from looping on a key
					// with no set bit.
					if (this.FileKeyHigh() == 0 && this.FileKeyLow() == 0)
					{
						return string.Empty;
					}
					RecordKey key;
					// A fresh RecordKey is built on each read because RecordKey.FileName consumes
					// the key it runs on. Copying the halves into a new object leaves this
					// Media2's stored fields unchanged.
					key = new RecordKey();
					key.SetHigh(this.FileKeyHigh());
					key.SetLow(this.FileKeyLow());
					return key.FileName();
				}
			}
		}

		/// <summary>
		/// Holds Husband, Wife and Attachments as uint values, a four-entry uint array, a byte
		/// Status and a ushort. None of these is range-checked on set.
		/// </summary>
		internal class Family2
		{
			private uint husband;

			private uint wife;

			private uint[] field3;

			private uint field4;

			private uint field5;

			private uint field6;

			private uint field7;

			private uint field8;

			private uint attachments;

			private uint field10;

			private uint field11;

			private byte status;

			private ushort field13;

			public uint Husband
			{
				get
				{
					return this.husband;
				}
				set
				{
					this.husband = value;
				}
			}

			public uint Wife
			{
				get
				{
					return this.wife;
				}
				set
				{
					this.wife = value;
				}
			}

			/// <summary>
			/// Returns the live array, so element writes by a caller change this Family2.
			/// </summary>
			public uint[] Field3()
			{
				return this.field3;
			}

			/// <summary>
			/// Accepts any array, including null or one whose length differs from four.
			/// </summary>
			public void SetField3(uint[] value)
			{
				this.field3 = value;
			}

			public uint Field4()
			{
				return this.field4;
			}

			public void SetField4(uint value)
			{
				this.field4 = value;
			}

			public uint Field5()
			{
				return this.field5;
			}

			public void SetField5(uint value)
			{
				this.field5 = value;
			}

			public uint Field6()
			{
				return this.field6;
			}

			public void SetField6(uint value)
			{
				this.field6 = value;
			}

			public uint Field7()
			{
				return this.field7;
			}

			public void SetField7(uint value)
			{
				this.field7 = value;
			}

			public uint Field8()
			{
				return this.field8;
			}

			public void SetField8(uint value)
			{
				this.field8 = value;
			}

			public uint Attachments
			{
				get
				{
					return this.attachments;
				}
				set
				{
					this.attachments = value;
				}
			}

			public uint Field10()
			{
				return this.field10;
			}

			public void SetField10(uint value)
			{
				this.field10 = value;
			}

			public uint Field11()
			{
				return this.field11;
			}

			public void SetField11(uint value)
			{
				this.field11 = value;
			}

			public byte Status
			{
				get
				{
					return this.status;
				}
				set
				{
					this.status = value;
				}
			}

			public ushort Field13()
			{
				return this.field13;
			}

			public void SetField13(ushort value)
			{
				this.field13 = value;
			}

			/// <summary>
			/// Gives field3 four zeroed entries so a new Family2 never returns null from Field3.
			/// </summary>
			public Family2()
			{
				this.field3 = new uint[4];
			}
		}

		/// <summary>
		/// Fourteen uint values with accessor pairs; reading and writing them is all the class
		/// supports.
		/// </summary>
		internal class Ordinance
		{
			private uint field1;

			private uint field2;

			private uint field3;

			private uint field4;

			private uint field5;

			private uint field6;

			private uint field7;

			private uint field8;

			private uint field9;

			private uint field10;

			private uint field11;

			private uint field12;

			private uint field13;

			private uint field14;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			public uint Field4()
			{
				return this.field4;
			}

			public void SetField4(uint value)
			{
				this.field4 = value;
			}

			public uint Field5()
			{
				return this.field5;
			}

			public void SetField5(uint value)
			{
				this.field5 = value;
			}

			public uint Field6()
			{
				return this.field6;
			}

			public void SetField6(uint value)
			{
				this.field6 = value;
			}

			public uint Field7()
			{
				return this.field7;
			}

			public void SetField7(uint value)
			{
				this.field7 = value;
			}

			public uint Field8()
			{
				return this.field8;
			}

			public void SetField8(uint value)
			{
				this.field8 = value;
			}

			public uint Field9()
			{
				return this.field9;
			}

			public void SetField9(uint value)
			{
				this.field9 = value;
			}

			public uint Field10()
			{
				return this.field10;
			}

			public void SetField10(uint value)
			{
				this.field10 = value;
			}

			public uint Field11()
			{
				return this.field11;
			}

			public void SetField11(uint value)
			{
				this.field11 = value;
			}

			public uint Field12()
			{
				return this.field12;
			}

			public void SetField12(uint value)
			{
				this.field12 = value;
			}

			public uint Field13()
			{
				return this.field13;
			}

			public void SetField13(uint value)
			{
				this.field13 = value;
			}

			public uint Field14()
			{
				return this.field14;
			}

			public void SetField14(uint value)
			{
				this.field14 = value;
			}
		}

		/// <summary>
		/// Fourteen uint values: one is exposed as the Attachments property and the rest through
		/// Field/SetField pairs.
		/// </summary>
		internal class Pedigree
		{
			private uint field1;

			private uint field2;

			private uint field3;

			private uint field4;

			private uint field5;

			private uint field6;

			private uint field7;

			private uint field8;

			private uint field9;

			private uint field10;

			private uint field11;

			private uint field12;

			private uint attachments;

			private uint field14;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			public uint Field4()
			{
				return this.field4;
			}

			public void SetField4(uint value)
			{
				this.field4 = value;
			}

			public uint Field5()
			{
				return this.field5;
			}

			public void SetField5(uint value)
			{
				this.field5 = value;
			}

			public uint Field6()
			{
				return this.field6;
			}

			public void SetField6(uint value)
			{
				this.field6 = value;
			}

			public uint Field7()
			{
				return this.field7;
			}

			public void SetField7(uint value)
			{
				this.field7 = value;
			}

			public uint Field8()
			{
				return this.field8;
			}

			public void SetField8(uint value)
			{
				this.field8 = value;
			}

			public uint Field9()
			{
				return this.field9;
			}

			public void SetField9(uint value)
			{
				this.field9 = value;
			}

			public uint Field10()
			{
				return this.field10;
			}

			public void SetField10(uint value)
			{
				this.field10 = value;
			}

			public uint Field11()
			{
				return this.field11;
			}

			public void SetField11(uint value)
			{
				this.field11 = value;
			}

			public uint Field12()
			{
				return this.field12;
			}

			public void SetField12(uint value)
			{
				this.field12 = value;
			}

			public uint Attachments
			{
				get
				{
					return this.attachments;
				}
				set
				{
					this.attachments = value;
				}
			}

			public uint Field14()
			{
				return this.field14;
			}

			public void SetField14(uint value)
			{
				this.field14 = value;
			}
		}

		/// <summary>
		/// Fourteen uint values with Field/SetField accessor pairs and no other behavior.
		/// </summary>
		internal class Census
		{
			private uint field1;

			private uint field2;

			private uint field3;

			private uint field4;

			private uint field5;

			private uint field6;

			private uint field7;

			private uint field8;

			private uint field9;

			private uint field10;

			private uint field11;

			private uint field12;

			private uint field13;

			private uint field14;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			public uint Field4()
			{
				return this.field4;
			}

			public void SetField4(uint value)
			{
				this.field4 = value;
			}

			public uint Field5()
			{
				return this.field5;
			}

			public void SetField5(uint value)
			{
				this.field5 = value;
			}

			public uint Field6()
			{
				return this.field6;
			}

			public void SetField6(uint value)
			{
				this.field6 = value;
			}

			public uint Field7()
			{
				return this.field7;
			}

			public void SetField7(uint value)
			{
				this.field7 = value;
			}

			public uint Field8()
			{
				return this.field8;
			}

			public void SetField8(uint value)
			{
				this.field8 = value;
			}

			public uint Field9()
			{
				return this.field9;
			}

			public void SetField9(uint value)
			{
				this.field9 = value;
			}

			public uint Field10()
			{
				return this.field10;
			}

			public void SetField10(uint value)
			{
				this.field10 = value;
			}

			public uint Field11()
			{
				return this.field11;
			}

			public void SetField11(uint value)
			{
				this.field11 = value;
			}

			public uint Field12()
			{
				return this.field12;
			}

			public void SetField12(uint value)
			{
				this.field12 = value;
			}

			public uint Field13()
			{
				return this.field13;
			}

			public void SetField13(uint value)
			{
				this.field13 = value;
			}

			public uint Field14()
			{
				return this.field14;
			}

			public void SetField14(uint value)
			{
				this.field14 = value;
			}
		}

		/// <summary>
		/// Mixes uint values with two floats (Height and field8), a 24-byte buffer and a ushort.
		/// The floats are stored as given, so NaN or infinity pass through.
		/// </summary>
		internal class Geography
		{
			private uint field1;

			private uint field2;

			private uint field3;

			private uint field4;

			private uint medical;

			private uint field6;

			private float height;

			private float field8;

			private byte[] field9;

			private ushort field10;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			public uint Field4()
			{
				return this.field4;
			}

			public void SetField4(uint value)
			{
				this.field4 = value;
			}

			public uint Medical
			{
				get
				{
					return this.medical;
				}
				set
				{
					this.medical = value;
				}
			}

			public uint Field6()
			{
				return this.field6;
			}

			public void SetField6(uint value)
			{
				this.field6 = value;
			}

			/// <summary>
			/// A float, unlike the uint Height in Media2; the two are unrelated.
			/// </summary>
			public float Height
			{
				get
				{
					return this.height;
				}
				set
				{
					this.height = value;
				}
			}

			public float Field8()
			{
				return this.field8;
			}

			public void SetField8(float value)
			{
				this.field8 = value;
			}

			/// <summary>
			/// Returns the live 24-byte buffer, so writes into it change this record.
			/// </summary>
			public byte[] Field9()
			{
				return this.field9;
			}

			public void SetField9(byte[] value)
			{
				this.field9 = value;
			}

			public ushort Field10()
			{
				return this.field10;
			}

			public void SetField10(ushort value)
			{
				this.field10 = value;
			}

			/// <summary>
			/// Allocates field9 as 24 zero bytes so it is never null on a new Geography.
			/// </summary>
			public Geography()
			{
				this.field9 = new byte[24];
			}
		}

		/// <summary>
		/// One uint before and two after a 46-byte AKA buffer, the same buffer length as
		/// Repository2's Name.
		/// </summary>
		internal class Alias
		{
			private uint field1;

			private byte[] aka;

			private uint field3;

			private uint field4;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public byte[] AKA
			{
				get
				{
					return this.aka;
				}
				set
				{
					this.aka = value;
				}
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			public uint Field4()
			{
				return this.field4;
			}

			public void SetField4(uint value)
			{
				this.field4 = value;
			}

			/// <summary>
			/// Preallocates AKA as 46 zero bytes; the AKA setter can still replace it with any
			/// length or null.
			/// </summary>
			public Alias()
			{
				this.aka = new byte[46];
			}
		}

		/// <summary>
		/// Seven uint values, among them Facts and Rank, plus a ushort. Rank has no bounds applied.
		/// </summary>
		internal class Rating
		{
			private uint field1;

			private uint field2;

			private uint facts;

			private uint field4;

			private uint field5;

			private uint rank;

			private uint field7;

			private ushort field8;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Facts
			{
				get
				{
					return this.facts;
				}
				set
				{
					this.facts = value;
				}
			}

			public uint Field4()
			{
				return this.field4;
			}

			public void SetField4(uint value)
			{
				this.field4 = value;
			}

			public uint Field5()
			{
				return this.field5;
			}

			public void SetField5(uint value)
			{
				this.field5 = value;
			}

			public uint Rank
			{
				get
				{
					return this.rank;
				}
				set
				{
					this.rank = value;
				}
			}

			public uint Field7()
			{
				return this.field7;
			}

			public void SetField7(uint value)
			{
				this.field7 = value;
			}

			public ushort Field8()
			{
				return this.field8;
			}

			public void SetField8(ushort value)
			{
				this.field8 = value;
			}
		}

		/// <summary>
		/// Thirteen uint values with accessor pairs and no other behavior.
		/// </summary>
		internal class Schedule
		{
			private uint field1;

			private uint field2;

			private uint field3;

			private uint field4;

			private uint field5;

			private uint field6;

			private uint field7;

			private uint field8;

			private uint field9;

			private uint field10;

			private uint field11;

			private uint field12;

			private uint field13;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			public uint Field4()
			{
				return this.field4;
			}

			public void SetField4(uint value)
			{
				this.field4 = value;
			}

			public uint Field5()
			{
				return this.field5;
			}

			public void SetField5(uint value)
			{
				this.field5 = value;
			}

			public uint Field6()
			{
				return this.field6;
			}

			public void SetField6(uint value)
			{
				this.field6 = value;
			}

			public uint Field7()
			{
				return this.field7;
			}

			public void SetField7(uint value)
			{
				this.field7 = value;
			}

			public uint Field8()
			{
				return this.field8;
			}

			public void SetField8(uint value)
			{
				this.field8 = value;
			}

			public uint Field9()
			{
				return this.field9;
			}

			public void SetField9(uint value)
			{
				this.field9 = value;
			}

			public uint Field10()
			{
				return this.field10;
			}

			public void SetField10(uint value)
			{
				this.field10 = value;
			}

			public uint Field11()
			{
				return this.field11;
			}

			public void SetField11(uint value)
			{
				this.field11 = value;
			}

			public uint Field12()
			{
				return this.field12;
			}

			public void SetField12(uint value)
			{
				this.field12 = value;
			}

			public uint Field13()
			{
				return this.field13;
			}

			public void SetField13(uint value)
			{
				this.field13 = value;
			}
		}

		/// <summary>
		/// Three uint values with accessor pairs.
		/// </summary>
		internal class Association2
		{
			private uint field1;

			private uint field2;

			private uint field3;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}
		}

		/// <summary>
		/// Eight uint values (one exposed as Attachments), a 24-byte buffer and a ushort.
		/// </summary>
		internal class Correspondence
		{
			private uint field1;

			private uint field2;

			private uint field3;

			private uint field4;

			private byte[] field5;

			private uint attachments;

			private uint field7;

			private uint field8;

			private uint field9;

			private ushort field10;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			public uint Field4()
			{
				return this.field4;
			}

			public void SetField4(uint value)
			{
				this.field4 = value;
			}

			/// <summary>
			/// Returns the live buffer, so writes through the result change this record.
			/// </summary>
			public byte[] Field5()
			{
				return this.field5;
			}

			public void SetField5(byte[] value)
			{
				this.field5 = value;
			}

			public uint Attachments
			{
				get
				{
					return this.attachments;
				}
				set
				{
					this.attachments = value;
				}
			}

			public uint Field7()
			{
				return this.field7;
			}

			public void SetField7(uint value)
			{
				this.field7 = value;
			}

			public uint Field8()
			{
				return this.field8;
			}

			public void SetField8(uint value)
			{
				this.field8 = value;
			}

			public uint Field9()
			{
				return this.field9;
			}

			public void SetField9(uint value)
			{
				this.field9 = value;
			}

			public ushort Field10()
			{
				return this.field10;
			}

			public void SetField10(ushort value)
			{
				this.field10 = value;
			}

			/// <summary>
			/// Allocates field5 as 24 zero bytes; the setter may later swap in an array of another
			/// length.
			/// </summary>
			public Correspondence()
			{
				this.field5 = new byte[24];
			}
		}

		/// <summary>
		/// Three uint values, the third exposed as the Facts property.
		/// </summary>
		internal class Certification
		{
			private uint field1;

			private uint field2;

			private uint facts;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Facts
			{
				get
				{
					return this.facts;
				}
				set
				{
					this.facts = value;
				}
			}
		}

		/// <summary>
		/// A uint Marriage value plus one extra byte; Marriage2 has the same Marriage member
		/// without the byte.
		/// </summary>
		internal class Union2
		{
			private uint marriage;

			private byte field2;

			public uint Marriage
			{
				get
				{
					return this.marriage;
				}
				set
				{
					this.marriage = value;
				}
			}

			public byte Field2()
			{
				return this.field2;
			}

			public void SetField2(byte value)
			{
				this.field2 = value;
			}
		}

		/// <summary>
		/// Holds a single uint behind the Marriage property.
		/// </summary>
		internal class Marriage2
		{
			private uint marriage;

			public uint Marriage
			{
				get
				{
					return this.marriage;
				}
				set
				{
					this.marriage = value;
				}
			}
		}

		/// <summary>
		/// Holds a single uint behind the Child property.
		/// </summary>
		internal class ChildLink
		{
			private uint child;

			public uint Child
			{
				get
				{
					return this.child;
				}
				set
				{
					this.child = value;
				}
			}
		}

		/// <summary>
		/// Holds a single uint; Pointer keeps a list of these.
		/// </summary>
		internal class Claim
		{
			private uint field1;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}
		}

		/// <summary>
		/// Pairs a Source value with a ushort, a uint and a list of Claim entries. The list is
		/// created empty so callers can add to it at once.
		/// </summary>
		public class Pointer
		{
			private uint source;

			private ushort field2;

			private uint field3;

			private List<FamilyTree2.Claim> field4;

			public uint Source
			{
				get
				{
					return this.source;
				}
				set
				{
					this.source = value;
				}
			}

			public ushort Field2()
			{
				return this.field2;
			}

			public void SetField2(ushort value)
			{
				this.field2 = value;
			}

			public uint Field3()
			{
				return this.field3;
			}

			public void SetField3(uint value)
			{
				this.field3 = value;
			}

			/// <summary>
			/// Returns the live list, so adding or removing entries changes this Pointer.
			/// </summary>
			public List<FamilyTree2.Claim> Field4()
			{
				return this.field4;
			}

			/// <summary>
			/// Replaces the whole list reference; null is accepted, after which Field4 returns
			/// null.
			/// </summary>
			public void SetField4(List<FamilyTree2.Claim> value)
			{
				this.field4 = value;
			}

			public Pointer()
			{
				this.field4 = new List<FamilyTree2.Claim>();
			}
		}

		/// <summary>
		/// Place and Source are uint values. field6 is a signed int, the byte field5 sits beside
		/// it, and IsPrimary starts false on a new Fact.
		/// </summary>
		internal class Fact
		{
			private uint field1;

			private uint field2;

			private uint place;

			private uint source;

			private byte field5;

			private int field6;

			private bool isPrimary;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}

			public uint Place
			{
				get
				{
					return this.place;
				}
				set
				{
					this.place = value;
				}
			}

			public uint Source
			{
				get
				{
					return this.source;
				}
				set
				{
					this.source = value;
				}
			}

			public byte Field5()
			{
				return this.field5;
			}

			public void SetField5(byte value)
			{
				this.field5 = value;
			}

			public int Field6()
			{
				return this.field6;
			}

			public void SetField6(int value)
			{
				this.field6 = value;
			}

			public bool IsPrimary
			{
				get
				{
					return this.isPrimary;
				}
				set
				{
					this.isPrimary = value;
				}
			}

		}

		/// <summary>
		/// The three string members start as null, not empty, until set. Source, Attachments and
		/// PersonId are uint values.
		/// </summary>
		internal class Citation
		{
			private string field1;

			private string text;

			private string page;

			private bool field4;

			private uint source;

			private uint attachments;

			private uint personId;

			public string Field1()
			{
				return this.field1;
			}

			public void SetField1(string value)
			{
				this.field1 = value;
			}

			public string Text
			{
				get
				{
					return this.text;
				}
				set
				{
					this.text = value;
				}
			}

			public string Page
			{
				get
				{
					return this.page;
				}
				set
				{
					this.page = value;
				}
			}

			public bool Field4()
			{
				return this.field4;
			}

			public void SetField4(bool value)
			{
				this.field4 = value;
			}

			public uint Source
			{
				get
				{
					return this.source;
				}
				set
				{
					this.source = value;
				}
			}

			public uint Attachments
			{
				get
				{
					return this.attachments;
				}
				set
				{
					this.attachments = value;
				}
			}

			public uint PersonId
			{
				get
				{
					return this.personId;
				}
				set
				{
					this.personId = value;
				}
			}
		}

		/// <summary>
		/// Eight string members, all null on construction, plus the uint field1 and Attachments.
		/// </summary>
		internal class Source
		{
			private uint field1;

			private string title;

			private string author;

			private string field4;

			private string medium;

			private string callNumber;

			private string location;

			private string comments;

			private string quality;

			private uint attachments;

			public uint Field1()
			{
				return this.field1;
			}

			public void SetField1(uint value)
			{
				this.field1 = value;
			}

			public string Title
			{
				get
				{
					return this.title;
				}
				set
				{
					this.title = value;
				}
			}

			public string Author
			{
				get
				{
					return this.author;
				}
				set
				{
					this.author = value;
				}
			}

			public string Field4()
			{
				return this.field4;
			}

			public void SetField4(string value)
			{
				this.field4 = value;
			}

			public string Medium
			{
				get
				{
					return this.medium;
				}
				set
				{
					this.medium = value;
				}
			}

			public string CallNumber
			{
				get
				{
					return this.callNumber;
				}
				set
				{
					this.callNumber = value;
				}
			}

			public string Location
			{
				get
				{
					return this.location;
				}
				set
				{
					this.location = value;
				}
			}

			public string Comments
			{
				get
				{
					return this.comments;
				}
				set
				{
					this.comments = value;
				}
			}

			public string Quality
			{
				get
				{
					return this.quality;
				}
				set
				{
					this.quality = value;
				}
			}

			public uint Attachments
			{
				get
				{
					return this.attachments;
				}
				set
				{
					this.attachments = value;
				}
			}
		}

		/// <summary>
		/// Eight string members, six reached through Field/SetField pairs plus Phone and Email. All
		/// start null and accept any text, with no format check on Phone or Email.
		/// </summary>
		internal class Address
		{
			private string field1;

			private string field2;

			private string field3;

			private string field4;

			private string field5;

			private string field6;

			private string phone;

			private string email;

			public string Field1()
			{
				return this.field1;
			}

			public void SetField1(string value)
			{
				this.field1 = value;
			}

			public string Field2()
			{
				return this.field2;
			}

			public void SetField2(string value)
			{
				this.field2 = value;
			}

			public string Field3()
			{
				return this.field3;
			}

			public void SetField3(string value)
			{
				this.field3 = value;
			}

			public string Field4()
			{
				return this.field4;
			}

			public void SetField4(string value)
			{
				this.field4 = value;
			}

			public string Field5()
			{
				return this.field5;
			}

			public void SetField5(string value)
			{
				this.field5 = value;
			}

			public string Field6()
			{
				return this.field6;
			}

			public void SetField6(string value)
			{
				this.field6 = value;
			}

			public string Phone
			{
				get
				{
					return this.phone;
				}
				set
				{
					this.phone = value;
				}
			}

			public string Email
			{
				get
				{
					return this.email;
				}
				set
				{
					this.email = value;
				}
			}
		}

		/// <summary>
		/// Day, Month and Year are separate ushort values with no calendar check, so Month 13 or
		/// Day 0 is stored as given. Two further ushort fields follow.
		/// </summary>
		internal class Date1
		{
			private ushort field1;

			private ushort day;

			private ushort month;

			private ushort year;

			private ushort field5;

			private ushort field6;

			public ushort Field1()
			{
				return this.field1;
			}

			public void SetField1(ushort value)
			{
				this.field1 = value;
			}

			public ushort Day
			{
				get
				{
					return this.day;
				}
				set
				{
					this.day = value;
				}
			}

			public ushort Month
			{
				get
				{
					return this.month;
				}
				set
				{
					this.month = value;
				}
			}

			public ushort Year
			{
				get
				{
					return this.year;
				}
				set
				{
					this.year = value;
				}
			}

			public ushort Field5()
			{
				return this.field5;
			}

			public void SetField5(ushort value)
			{
				this.field5 = value;
			}

			public ushort Field6()
			{
				return this.field6;
			}

			public void SetField6(ushort value)
			{
				this.field6 = value;
			}
		}

		/// <summary>
		/// Has the same field1, Day, Month and Year layout as Date1, without its last two ushort
		/// fields; it is also unchecked.
		/// </summary>
		internal class Date2
		{
			private ushort field1;

			private ushort day;

			private ushort month;

			private ushort year;

			public ushort Field1()
			{
				return this.field1;
			}

			public void SetField1(ushort value)
			{
				this.field1 = value;
			}

			public ushort Day
			{
				get
				{
					return this.day;
				}
				set
				{
					this.day = value;
				}
			}

			public ushort Month
			{
				get
				{
					return this.month;
				}
				set
				{
					this.month = value;
				}
			}

			public ushort Year
			{
				get
				{
					return this.year;
				}
				set
				{
					this.year = value;
				}
			}
		}

		/// <summary>
		/// Holds a byte and an array of Annotation slots. The constructor creates the array but not
		/// its elements.
		/// </summary>
		public class Container
		{
			private byte field1;

			private Annotation[] entries;

			public byte Field1()
			{
				return this.field1;
			}

			public void SetField1(byte value)
			{
				this.field1 = value;
			}

			/// <summary>
			/// Returns the live array, so assigning into a slot changes this Container.
			/// </summary>
			public Annotation[] Entries()
			{
				return this.entries;
			}

			public void SetEntries(Annotation[] value)
			{
				this.entries = value;
			}

			/// <summary>
			/// Creates eight slots, each null until a caller assigns an Annotation to it.
			/// </summary>
			public Container()
			{
				this.entries = new Annotation[8];
			}
		}

		/// <summary>
		/// A ushort Fact and a uint. Fact here is a 16-bit number, not the Fact class.
		/// </summary>
		internal class Annotation
		{
			private ushort fact;

			private uint field2;

			public ushort Fact
			{
				get
				{
					return this.fact;
				}
				set
				{
					this.fact = value;
				}
			}

			public uint Field2()
			{
				return this.field2;
			}

			public void SetField2(uint value)
			{
				this.field2 = value;
			}
		}

		/// <summary>
		/// Mixes ushort, uint and signed int values with a 25-byte buffer. Version and Fact are
		/// ushort, Show is a signed int, and nothing is checked on set.
		/// </summary>
		public class FileHeader
		{
			private ushort field1;

			private ushort version;

			private ushort field3;

			private ushort fact;

			private int field5;

			private ushort field6;

			private uint field7;

			private int field8;

			private int field9;

			private int field10;

			private int show;

			private byte[] field12;

			public ushort Field1()
			{
				return this.field1;
			}

			public void SetField1(ushort value)
			{
				this.field1 = value;
			}

			public ushort Version
			{
				get
				{
					return this.version;
				}
				set
				{
					this.version = value;
				}
			}

			public ushort Field3()
			{
				return this.field3;
			}

			public void SetField3(ushort value)
			{
				this.field3 = value;
			}

			public ushort Fact
			{
				get
				{
					return this.fact;
				}
				set
				{
					this.fact = value;
				}
			}

			public int Field5()
			{
				return this.field5;
			}

			public void SetField5(int value)
			{
				this.field5 = value;
			}

			public ushort Field6()
			{
				return this.field6;
			}

			public void SetField6(ushort value)
			{
				this.field6 = value;
			}

			public uint Field7()
			{
				return this.field7;
			}

			public void SetField7(uint value)
			{
				this.field7 = value;
			}

			public int Field8()
			{
				return this.field8;
			}

			public void SetField8(int value)
			{
				this.field8 = value;
			}

			public int Field9()
			{
				return this.field9;
			}

			public void SetField9(int value)
			{
				this.field9 = value;
			}

			public int Field10()
			{
				return this.field10;
			}

			public void SetField10(int value)
			{
				this.field10 = value;
			}

			public int Show
			{
				get
				{
					return this.show;
				}
				set
				{
					this.show = value;
				}
			}

			/// <summary>
			/// Returns the live 25-byte buffer, so writes into it change this header.
			/// </summary>
			public byte[] Field12()
			{
				return this.field12;
			}

			public void SetField12(byte[] value)
			{
				this.field12 = value;
			}

			/// <summary>
			/// Allocates field12 as 25 zero bytes; every numeric field starts at zero.
			/// </summary>
			public FileHeader()
			{
				this.field12 = new byte[25];
			}
		}
	}
}
