/*
 * Reads a binary file made of 4096-byte blocks and returns each table's rows as mapped objects.
 * The constructor makes two full passes over the file. The first pass builds each table's
 * definition (column layout and names) from definition blocks and creates an empty row list for
 * each. The second pass splits data blocks into row spans, decodes each cell by its column type
 * and appends the row to its table's list. Rows of one catalog table then map text tags to table
 * offsets, which GetRows uses. Values stored outside a row are fetched by reopening the file and
 * following page pointers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Core.Linq;
using DataMapping;
using Encodings;
using Localization3;

namespace TableFormat
{
    internal class TableReader : IDisposable
    {
        /// <summary>
        /// Every position in the file is a multiple of this size, and block numbers stored in the
        /// file are multiplied by it.
        /// </summary>
        private const int _BLOCK_SIZE = 4096;

        /// <summary>
        /// Table definitions keyed by the definition block's position minus one block; ReadRow
        /// looks a definition up by multiplying the row's table block number by the block size, so
        /// the two keys must agree.
        /// </summary>
        private readonly Dictionary<int, Page> _tableOffsets;
        /// <summary>
        /// Decoded rows per table, with the same keys as _tableOffsets; each key gets an empty list
        /// before any row is read, so ReadRow can append without checking.
        /// </summary>
        private readonly Dictionary<int, List<Row>> _tableRecords;
        /// <summary>
        /// Block offsets already handled by ReadDbfBlocks, including blocks reached through repeat
        /// spans, so the sequential scan does not decode them a second time.
        /// </summary>
        private readonly Dictionary<int, bool> _memoVisited;
        private readonly Dictionary<string, int> _tableTags;
        /// <summary>
        /// Reused by HandleUnicode and cleared on each call, so calls on one instance must not
        /// overlap.
        /// </summary>
        private readonly StringBuilder _textBuilder;
        private readonly object _calendar;
        private bool _isDisposed;

        public TableReader(string file)
        {
            this._tableOffsets = new Dictionary<int, Page>();
            this._tableRecords = new Dictionary<int, List<Row>>();
            this._memoVisited = new Dictionary<int, bool>();

            this._textBuilder = new StringBuilder();
            this._calendar = new CalendarAdapters.CalendarConverter();

            // ReadTableOffsets must run first, because it creates the definitions and row lists
            // that ReadTableRecords looks up and appends to.
            try
            {
                this.ReadTableOffsets(file);
                ReadTableRecords(file);

                // The catalog table lives on the third page.
                List<Row> catalog = this._tableRecords[8192];
                // Cells[7] and Cells[14] rely on ReadRow's cell order, where non-nullable columns
                // come before nullable ones rather than following declaration order. The text cell
                // becomes the tag, and the integer cell is turned into a byte offset, e.g. 5 gives
                // 20480. Duplicate tags are collapsed first so ToDictionary does not throw on
                // them.
                this._tableTags = SequenceExtensions.DistinctBy(catalog, r => (string)r.Cells[7].Value)
                                                    .ToDictionary(r => (string)r.Cells[7].Value,
                                                                  r => (int)r.Cells[14].Value * 4096);
            }
            catch
            {
                // Clears partly built state before the exception reaches the caller.
                this.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Returns an empty list, not null, when the tag is unknown or has no row list; otherwise
        /// every decoded row of that table goes through EntityMapper with the given mode.
        /// </summary>
        internal List<T> GetRows<T>(string tableTag, hi.MappingMode mode = default) where T : class, new()
        {
            if (_tableTags.TryGetValue(tableTag, out int blockOffset)
                && _tableRecords.TryGetValue(blockOffset, out List<Row> value))
                return EntityMapper<T>.Map(value, mode).ToList();

            return new List<T>();
        }

        private void ReadTableOffsets(string file)
        {
            using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BinaryReader binaryReader = new BinaryReader(fileStream, EncodingLookup.ResolveCodePageEncoding()))
            {
                fileStream.Seek(0L, SeekOrigin.Begin);

                Dictionary<long, long> continuationBlocks = new Dictionary<long, long>();
                long length = fileStream.Length;

                for (int position = 0; position < length; position += _BLOCK_SIZE)
                {
                    byte[] block = binaryReader.ReadBytes(_BLOCK_SIZE);
                    // Only blocks whose first byte is 2 are treated as table definitions, and the
                    // kind byte at position 40 narrows which of them are kept.
                    if (block[0] != 2)
                        continue;

                    int pageStart = position;
                    Page page = new Page { Offset = pageStart - _BLOCK_SIZE };

                    // Blocks already appended to an earlier definition as continuations are
                    // skipped here.
                    if (continuationBlocks.ContainsKey(position))
                        continue;

                    int offset = 0;
                    int nextBlock = BitConverter.ToInt32(block, 4);
                    byte kind = block[8 + offset + 32];
                    if (kind != 78 && kind != 83)
                        continue;

                    // Append the continuation pages of the table definition.
                    while (nextBlock > 0)
                    {
                        // Each continuation block drops its first 8 bytes and its other 4088 bytes
                        // are appended, so descriptor offsets keep counting across blocks. The
                        // block number at bytes 4..7 of each continuation gives the next one, and
                        // 0 ends the chain.
                        continuationBlocks.Add(nextBlock * _BLOCK_SIZE + _BLOCK_SIZE, 0L);
                        byte[] extended = new byte[block.Length + _BLOCK_SIZE - 8];
                        Array.Copy(block, extended, block.Length);
                        fileStream.Seek(nextBlock * _BLOCK_SIZE, SeekOrigin.Begin);
                        byte[] continuation = binaryReader.ReadBytes(_BLOCK_SIZE);
                        Array.Copy(continuation, 8, extended, block.Length, _BLOCK_SIZE - 8);
                        block = extended;
                        nextBlock = BitConverter.ToInt32(continuation, 4);
                    }

                    fileStream.Seek(pageStart, SeekOrigin.Begin);

                    // After the 8-byte block header, the row count is read at byte 43, the column
                    // count at 45 and the index count at 51.
                    offset += 8;
                    short rowCount = BitConverter.ToInt16(block, offset + 35);
                    short columnCount = BitConverter.ToInt16(block, offset + 37);
                    int indexCount = BitConverter.ToInt32(block, offset + 43);
                    page.RowCount = rowCount;
                    // Column descriptors start after a 55-byte header and 12 bytes per index; with
                    // 2 indexes they begin at byte 8 + 55 + 24 = 87.
                    offset += 55;
                    offset += indexCount * 12;

                    List<Column> columns = new List<Column>();
                    for (int index = 0; index < columnCount; index++)
                    {
                        // Each descriptor is 25 bytes: type at 0, position at 7, flags at 15 (bit
                        // 0 nullable, bit 2 indexed), length at 21 and precision at 23.
                        byte type = block[offset];
                        short columnOffset = BitConverter.ToInt16(block, offset + 7);
                        short columnLength = BitConverter.ToInt16(block, offset + 21);
                        bool isNullable = (block[offset + 15] & 1) == 1;
                        bool isIndexed = (block[offset + 15] & 4) == 4;
                        short precision = BitConverter.ToInt16(block, offset + 23);

                        columns.Add(new Column
                        {
                            Type = type,
                            Offset = columnOffset,
                            Length = columnLength,
                            Precision = precision,
                            IsNullable = isNullable,
                            IsIndexed = isIndexed
                        });
                        offset += 25;
                    }

                    foreach (Column column in columns)
                    {
                        // Names follow all the descriptors in the same order, each as a 2-byte
                        // byte count and that many UTF-16 bytes; a 4-byte name moves the offset
                        // forward by 6.
                        short nameLength = BitConverter.ToInt16(block, offset);
                        column.Name = Encoding.Unicode.GetString(block, offset + 2, nameLength);
                        offset += 2;
                        offset += nameLength;
                    }

                    page.Columns.AddRange(columns);

                    // A later definition with the same key is ignored and the first one is kept.
                    if (!this._tableOffsets.ContainsKey(page.Offset))
                        this._tableOffsets.Add(page.Offset, page);
                }
            }

            // Each definition gets an empty row list, so rows can only be stored for tables whose
            // definition was found.
            foreach (KeyValuePair<int, Page> entry in this._tableOffsets)
                this._tableRecords.Add(entry.Key, new List<Row>());
        }

        /// <summary>
        /// Feeds every block in file order to ReadDbfBlocks. The recursive reads open their own
        /// streams, so this stream advances only through its own sequential reads.
        /// </summary>
        private void ReadTableRecords(string file)
        {
            using (FileStream fileStreamA = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BinaryReader binaryReader = new BinaryReader(fileStreamA, EncodingLookup.ResolveCodePageEncoding()))
            {
                fileStreamA.Seek(0L, SeekOrigin.Begin);

                long length = fileStreamA.Length;

                for (int blockOffset = 0; blockOffset < length; blockOffset += _BLOCK_SIZE)
                    ReadDbfBlocks(file, binaryReader.ReadBytes(_BLOCK_SIZE), blockOffset, false);
            }
        }

        /// <summary>
        /// Parses one data block: reads its slot table, turns the slots into spans and decodes each
        /// span as a row of the table whose block number is at bytes 4..7.
        /// </summary>
        private void ReadDbfBlocks(string file, byte[] values, int blockOffset, bool memoMode = false)
        {
            // The offset is marked before the type check, so non-data blocks are recorded too, and
            // a block already parsed through a repeat span is skipped when the main scan reaches
            // it.
            if (this._memoVisited.ContainsKey(blockOffset)) return;

            this._memoVisited.Add(blockOffset, true);

            if (values[0] != 1)
                return;

            int tableBlock = BitConverter.ToInt32(values, 4);
            // The same four bytes, read as ASCII, let two specific table identifiers be excluded.
            string name = Encoding.ASCII.GetString(values, 4, 4);

            if (name == (string)StringTable.cwao(134994))
                return;

            if (name == (string)StringTable.cwao(135006))
                return;

            // Slot entries start at byte 14, two bytes each. The low 12 bits give a row's start,
            // and each row ends one byte before the previous slot's start, with the first ending
            // at 4095. For entries 0x0F00 then 0x0E00 the spans are 3840..4095 and 3584..3839.
            short spanCount = BitConverter.ToInt16(values, 12);
            List<PageSpan> spans = new List<PageSpan>();
            int end = 4095;

            for (int index = 0; index < spanCount; index++)
            {
                short entry = BitConverter.ToInt16(values, 14 + index * 2);
                int start = entry & 4095;

                spans.Add(new PageSpan
                {
                    Start = start,
                    End = end,
                    Count = end - start + 1,
                    IsLast = (entry & 32768) == 32768,
                    IsRepeat = (entry & 16384) == 16384
                });

                end = start - 1;
            }

            foreach (PageSpan span in spans)
            {
                // Slots with bit 15 set are skipped, and slots with bit 14 set point to another
                // block instead of holding a row.
                if (span.IsLast)
                    continue;

                if (span.IsRepeat)
                {
                    // The 4-byte value at the span start holds a block number in its upper 24
                    // bits. The target block is read from a new stream and parsed recursively
                    // against the same visited set, which also stops pointer cycles.
                    int continuationOffset = (BitConverter.ToInt32(values, span.Start) >> 8) * _BLOCK_SIZE;
                    if (this._memoVisited.ContainsKey(continuationOffset))
                        continue;

                    using (FileStream fileStreamA = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (BinaryReader binaryReader = new BinaryReader(fileStreamA, EncodingLookup.ResolveCodePageEncoding()))
                    {
                        binaryReader.BaseStream.Seek(continuationOffset, SeekOrigin.Begin);
                        byte[] continuation = binaryReader.ReadBytes(_BLOCK_SIZE);
                        ReadDbfBlocks(file, continuation, continuationOffset, true);
                    }

                    continue;
                }

                ReadRow(file, values, tableBlock, span.Start, span.End);
            }
        }

        /// <summary>
        /// Decodes one row span and appends it to its table's list. When IsInPageRange returns
        /// true, a position lies outside the span or the block and the row is dropped without an
        /// error.
        /// </summary>
        private void ReadRow(string file, byte[] values, int tableBlock, int start, int end)
        {
            if (IsInPageRange(start, start, end))
                return;

            if (IsInPageRange(end, start, end))
                return;

            if (start >= end)
                return;

            Row row = new Row { Name = tableBlock };
            // The indexer throws if no definition was recorded for the row's table block.
            Page page = this._tableOffsets[tableBlock * _BLOCK_SIZE];

            short fieldCount = BitConverter.ToInt16(values, start);
            // The null bitmap uses one bit per field, rounded up to whole bytes (10 fields give 2
            // bytes). It sits at the row's end and is skipped rather than read.
            int bitmapLength = (fieldCount + 7) / 8;

            if (fieldCount < 0 || fieldCount > 255)
                return;

            if (IsInPageRange(end - 1 - bitmapLength, start, end))
                return;

            // The variable-column count lies just before the bitmap; tables whose definition
            // reports no rows skip this step.
            int variableCount = page.RowCount > 0 ? BitConverter.ToInt16(values, end - 1 - bitmapLength) : 0;

            if (variableCount > 0)
            {
                if (IsInPageRange(end - 3 - bitmapLength - variableCount * 2, start, end))
                    return;

                // variableCount + 1 offsets are read backwards, so the cell for Column.Offset i
                // spans offsets[i] to offsets[i+1]. For example, offsets 4 and 9 give a 5-byte
                // cell at start + 4.
                int[] offsets = new int[variableCount + 1];
                for (int index = 0; index < variableCount + 1; index++)
                    offsets[index] = BitConverter.ToInt16(values, end - 3 - bitmapLength - index * 2);

                foreach (Column column in page.Columns)
                {
                    if (column.IsNullable)
                        continue;

                    int cellOffset = start + offsets[column.Offset];
                    int cellLength = offsets[column.Offset + 1] - offsets[column.Offset];
                    row.Cells.Add(ReadCell(file, values, column.Type, column.Name, cellOffset, cellLength));
                }
            }

            if (fieldCount > 0)
            {
                foreach (Column column in page.Columns)
                {
                    // Nullable-flagged columns are read at a fixed place, their stored length plus
                    // 2 past the row start, with Precision used as the cell length.
                    if (!column.IsNullable)
                        continue;

                    int cellOffset = start + column.Length + 2;
                    row.Cells.Add(ReadCell(file, values, column.Type, column.Name, cellOffset, column.Precision));
                }
            }

            // A row with neither fixed nor variable fields is discarded.
            if (fieldCount > 0 || variableCount > 0)
                this._tableRecords[page.Offset].Add(row);
        }

        /// <summary>
        /// Chooses the decoder by column type code. Only text (10) and memo (12) use length; codes
        /// 9 and 11 give a null value, and an unknown code gives a cell with no value set.
        /// BitConverter reads in the machine's byte order.
        /// </summary>
        private Cell ReadCell(string file, byte[] values, byte type, string name, int offset, int length)
        {
            switch (type)
            {
                case 1:
                    return new Cell { Name = name, Value = BitConverter.ToBoolean(values, offset) };
                case 2:
                    return new Cell { Name = name, Value = values[offset] };
                case 3:
                    return new Cell { Name = name, Value = BitConverter.ToInt16(values, offset) };
                case 4:
                    return new Cell { Name = name, Value = BitConverter.ToInt32(values, offset) };
                case 5:
                    return new Cell { Name = name, Value = ReadDecimal(values, offset) };
                case 6:
                    return new Cell { Name = name, Value = BitConverter.ToSingle(values, offset) };
                case 7:
                    return new Cell { Name = name, Value = BitConverter.ToDouble(values, offset) };
                case 8:
                    return new Cell { Name = name, Value = ReadDateTime(values, offset) };
                case 9:
                    return new Cell { Name = name, Value = null };
                case 10:
                    return new Cell { Name = name, Value = ReadText(values, offset, length) };
                case 11:
                    return new Cell { Name = name, Value = null };
                case 12:
                    return new Cell { Name = name, Value = ReadMemo(file, values, offset, length) };
                case 15:
                    return new Cell { Name = name, Value = ReadGuid(values, offset) };
                default:
                    return new Cell { Name = name };
            }
        }

        /// <summary>
        /// The 64-bit integer is fixed-point with four implied decimals, so 123450000 becomes
        /// 12345. It is then formatted with the invariant culture.
        /// </summary>
        private static string ReadDecimal(byte[] values, int offset)
        {
            decimal value = (decimal)BitConverter.ToInt64(values, offset) / new decimal(10000);
            return value.ToString((string)StringTable.cwao(135018), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Missing or empty memo data gives an empty string instead of null.
        /// </summary>
        private string ReadMemo(string file, byte[] values, int offset, int length)
        {
            byte[] data = ReadMemoBytes(file, values, offset, length);
            if (data == null)
                return string.Empty;

            return HandleUnicode(data);
        }

        /// <summary>
        /// The 16 raw bytes go to the Guid byte-array constructor, which reads its first three
        /// groups little-endian.
        /// </summary>
        private static Guid ReadGuid(byte[] values, int offset)
        {
            byte[] bytes = new byte[16];
            Array.Copy(values, offset, bytes, 0, 16);
            return new Guid(bytes);
        }

        private string ReadText(byte[] values, int offset, int length)
        {
            if (length <= 0)
                return string.Empty;

            byte[] bytes = new byte[length];
            Array.Copy(values, offset, bytes, 0, length);
            return HandleUnicode(bytes);
        }

        /// <summary>
        /// The integer part of the double is a day count and the fraction is rounded to the nearest
        /// second, so 2.75 gives day 2 and 64800 seconds, or 18:00:00. The fraction is taken as an
        /// absolute value, so negative inputs still give a positive time of day.
        /// </summary>
        private DateTime ReadDateTime(byte[] values, int offset)
        {
            double value = BitConverter.ToDouble(values, offset);
            long days = (long)value;
            long totalSeconds = (long)(Math.Abs(value - days) * 86400d + 0.5);
            int hours = (int)(totalSeconds / 3600L);
            int minutes = (int)(totalSeconds / 60L % 60L);
            int seconds = (int)(totalSeconds % 60L);

            Telvozo.MyFamilyTree.CalendarDate date =
                ((CalendarConversion2.CalendarConverter)this._calendar).FromJulianDay(693595L + days);

            return new DateTime(date.Year, date.Month, date.Day, hours, minutes, seconds);
        }

        /// <summary>
        /// Header bits choose one of three storage forms. Bit 31 set means the data follows a
        /// 12-byte header in the row, bit 30 set means a single slot on another block, and both
        /// clear means a chain of blocks. The pointer at offset + 4 holds a slot index in its low
        /// byte and a block number in its upper 24 bits.
        /// </summary>
        private byte[] ReadMemoBytes(string file, byte[] values, int offset, int length)
        {
            if (length <= 0)
                return null;

            int header = BitConverter.ToInt32(values, offset);

            // Data stored inside the row itself.
            if ((header & 2147483648L) == 2147483648L)
            {
                byte[] inline = new byte[length - 12];
                Array.Copy(values, offset + 12, inline, 0, length - 12);
                return inline;
            }

            bool isSinglePage = (header & 1073741824) == 1073741824;
            bool isMultiPage = (header & 3221225472L) == 0L;
            int pointer = BitConverter.ToInt32(values, offset + 4);

            if (isSinglePage)
            {
                int rowIndex = pointer & 255;
                int pageOffset = (pointer >> 8) * _BLOCK_SIZE;
                if (pageOffset == 0)
                    return null;

                using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (BinaryReader binaryReader = new BinaryReader(fileStream, EncodingLookup.ResolveCodePageEncoding()))
                {
                    fileStream.Seek(pageOffset, SeekOrigin.Begin);
                    byte[] page = binaryReader.ReadBytes(_BLOCK_SIZE);

                    // The slot's data runs from its own start to the previous slot's start, or to
                    // the block end for slot 0, the same layout ReadDbfBlocks uses.
                    int rowStart = BitConverter.ToInt16(page, 14 + rowIndex * 2) & 4095;
                    int rowEnd = rowIndex != 0
                                     ? BitConverter.ToInt16(page, 14 + (rowIndex - 1) * 2) & 4095
                                     : 4096;
                    int rowLength = rowEnd - rowStart;

                    if (rowStart <= rowEnd)
                    {
                        byte[] data = new byte[rowLength];
                        Array.Copy(page, rowStart, data, 0, rowLength);
                        return data;
                    }

                    return null;
                }
            }

            if (!isMultiPage)
                return null;

            int nextPage = (pointer >> 8) * _BLOCK_SIZE;
            if (nextPage == 0)
                return null;

            byte[] result = Array.Empty<byte>();
            HashSet<int> visitedPages = new HashSet<int>();

            using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BinaryReader binaryReader = new BinaryReader(fileStream, EncodingLookup.ResolveCodePageEncoding()))
            {
                while (nextPage > 0)
                {
                    // A block that was already read ends the chain, so a looping pointer cannot
                    // repeat forever.
                    if (!visitedPages.Add(nextPage))
                        break;

                    fileStream.Seek(nextPage, SeekOrigin.Begin);
                    byte[] page = binaryReader.ReadBytes(_BLOCK_SIZE);

                    // Each chained block's data starts 4 bytes after its first slot's start and
                    // runs to the block end. Those 4 bytes give the next block number in their
                    // upper 24 bits, and 0 stops the loop.
                    int dataStart = (BitConverter.ToInt16(page, 14) & 4095) + 4;
                    nextPage = (BitConverter.ToInt32(page, dataStart - 4) >> 8) * _BLOCK_SIZE;
                    int dataLength = _BLOCK_SIZE - dataStart;

                    byte[] combined = new byte[dataLength + result.Length];
                    Array.Copy(result, combined, result.Length);
                    Array.Copy(page, dataStart, combined, result.Length, dataLength);
                    result = combined;
                }
            }

            return result;
        }

        /// <summary>
        /// Without an FF FE prefix, the bytes are decoded as plain UTF-16LE. With the prefix,
        /// decoding starts in one-byte mode, where each byte becomes a character with a zero high
        /// byte, and each zero byte toggles to or from two-byte mode. FF FE 41 42 00 3A 04 gives
        /// "AB" followed by U+043A.
        /// </summary>
        private string HandleUnicode(byte[] values)
        {
            bool isAnsiRun = values.Length > 1 && values[0] == 0xFF && values[1] == 0xFE;

            if (!isAnsiRun)
                return Encoding.Unicode.GetString(values);

            this._textBuilder.Clear();

            // After the marker a zero byte switches between one-byte and two-byte characters.
            for (int index = 2; index < values.Length; index++)
            {
                if (values[index] == 0)
                {
                    isAnsiRun = !isAnsiRun;
                }
                else if (isAnsiRun)
                {
                    this._textBuilder.Append(Encoding.Unicode.GetString(new byte[] { values[index], 0 }, 0, 2));
                }
                else
                {
                    this._textBuilder.Append(Encoding.Unicode.GetString(values, index, 2));
                    index++;
                }
            }

            return this._textBuilder.ToString();
        }

        /// <summary>
        /// Only clears the in-memory tables, because each read closes its own streams. A second
        /// call returns early.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this._isDisposed)
                return;

            if (disposing)
            {
                this._tableOffsets?.Clear();
                this._tableRecords?.Clear();
                this._memoVisited?.Clear();
                this._tableTags?.Clear();
            }

            this._isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Returns true when the value should be rejected: outside start..end, negative, or at or
        /// past 4096.
        /// </summary>
        internal static bool IsInPageRange(int value, int start, int end)
        {
            if (value < start || value > end || value < 0)
                return true;

            return value >= 4096;
        }

        /// <summary>
        /// One column from a table definition. Offset indexes the variable-offset array for
        /// non-nullable columns, while Length and Precision place and size nullable ones.
        /// </summary>
        private class Column
        {
            public byte Type { get; set; }

            public int Offset { get; set; }

            public int Length { get; set; }

            public int Precision { get; set; }

            public string Name { get; set; }

            public bool IsNullable { get; set; }

            public bool IsIndexed { get; set; }
        }

        /// <summary>
        /// One table definition, with columns in descriptor order and the row count from its
        /// header. Offset is the key shared with _tableRecords.
        /// </summary>
        private class Page
        {
            private readonly List<Column> _columns = new List<Column>();

            public List<Column> Columns
            {
                get { return _columns; }
            }

            public int Offset { get; set; }

            public int RowCount { get; set; }
        }

        internal class Cell
        {
            public object Value { get; set; }

            public string Name { get; set; }
        }

        /// <summary>
        /// Cells are stored in ReadRow's order, and Name holds the table block number taken from
        /// the data block.
        /// </summary>
        internal class Row
        {
            public List<Cell> Cells { get; set; } = new List<Cell>();

            public long Name { get; set; }
        }

        /// <summary>
        /// One slot's byte range in a block, inclusive at both ends, with the two flag bits from
        /// its slot entry.
        /// </summary>
        private struct PageSpan
        {
            public int Start { get; set; }

            public int End { get; set; }

            public int Count { get; set; }

            public bool IsLast { get; set; }

            public bool IsRepeat { get; set; }
        }
    }
}
