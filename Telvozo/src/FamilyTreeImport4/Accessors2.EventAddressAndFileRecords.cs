/*
 * Declares three private nested record types and one part of a partial nested type, all inside the
 * partial class Accessors2, so only code within Accessors2 can create or read them. Each type is a
 * mutable holder of independent values: every setter stores its argument and every getter returns
 * it, with no validation, conversion or cross-field logic. The types share no state and need no
 * particular call order. Since they are classes, any holder of an instance sees changes made
 * through every other reference to it.
 */
namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// Holds one timestamp and a set of integers. Some are exposed as C# properties and the
        /// rest as explicit Get/Set method pairs. Every field starts at its type's default until a
        /// setter runs, so a fresh instance reads zero for every integer.
        /// </summary>
        private class EventRecord2
        {
            /// <summary>
            /// Defaults to default(DateTime), which equals DateTime.MinValue with Kind Unspecified.
            /// SetTimestamp stores the value as given, keeping its Kind, with no conversion to or
            /// from UTC.
            /// </summary>
            private System.DateTime timestamp;
            /// <summary>
            /// The SpecialName attribute marks these methods in metadata, but C# code still calls
            /// them as ordinary methods, for example GetTimestamp() and SetTimestamp(value), not
            /// through property syntax.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            public System.DateTime GetTimestamp()
            {
                return timestamp;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetTimestamp(System.DateTime a)
            {
                timestamp = a;
            }
            private int eventValue;
            /// <summary>
            /// Event, Multimedia and Nickname are real properties over private backing fields. Any
            /// int, including zero and negatives, is stored unchanged.
            /// </summary>
            public int Event
            {
                get
                {
                    return eventValue;
                }
                set
                {
                    eventValue = value;
                }
            }
            private int multimediaValue;
            public int Multimedia
            {
                get
                {
                    return multimediaValue;
                }
                set
                {
                    multimediaValue = value;
                }
            }
            /// <summary>
            /// Sequence, rank and level are separate fields. Setting one never renumbers or
            /// reorders another, so duplicate sequence values across instances are kept as they
            /// are.
            /// </summary>
            private int sequence;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetSequence()
            {
                return sequence;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetSequence(int a)
            {
                sequence = a;
            }
            private int nicknameValue;
            public int Nickname
            {
                get
                {
                    return nicknameValue;
                }
                set
                {
                    nicknameValue = value;
                }
            }
            private int rank;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetRank()
            {
                return rank;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetRank(int a)
            {
                rank = a;
            }
            private int level;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetLevel()
            {
                return level;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetLevel(int a)
            {
                level = a;
            }
            /// <summary>
            /// Flags and mask are stored separately and never combined here. After SetFlags(6) and
            /// SetMask(2), GetFlags() still returns 6, because no bitwise AND is applied when
            /// reading.
            /// </summary>
            private int flags;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetFlags()
            {
                return flags;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetFlags(int a)
            {
                flags = a;
            }
            private int mask;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetMask()
            {
                return mask;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetMask(int a)
            {
                mask = a;
            }
            private int mode;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetMode()
            {
                return mode;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetMode(int a)
            {
                mode = a;
            }
            private int priority;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetPriority()
            {
                return priority;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetPriority(int a)
            {
                priority = a;
            }
            private int status;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetStatus()
            {
                return status;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetStatus(int a)
            {
                status = a;
            }
            /// <summary>
            /// Count has no lower bound and is not tied to any collection. SetCount(-3) stores -3,
            /// and GetCount() returns it as is.
            /// </summary>
            private int count;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetCount()
            {
                return count;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetCount(int a)
            {
                count = a;
            }
            /// <summary>
            /// Score is the last field of this record. Like the others, it is overwritten by each
            /// SetScore call with no accumulation, so SetScore(5) followed by SetScore(2) leaves 2.
            /// </summary>
            private int score;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetScore()
            {
                return score;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetScore(int a)
            {
                score = a;
            }
        }
        /// <summary>
        /// Holds integer codes exposed through Get/Set pairs, plus two int properties. Nothing here
        /// sorts, groups or buckets records. Values such as sortKey or bucket are only stored, and
        /// any ordering must be done by callers.
        /// </summary>
        private class AddressRecord
        {
            private int groupCode;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetGroupCode()
            {
                return groupCode;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetGroupCode(int a)
            {
                groupCode = a;
            }
            /// <summary>
            /// The sort key and weight are plain ints with no range. Two addresses may share the
            /// same key, and nothing detects that.
            /// </summary>
            private int sortKey;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetSortKey()
            {
                return sortKey;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetSortKey(int a)
            {
                sortKey = a;
            }
            private int weight;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetWeight()
            {
                return weight;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetWeight(int a)
            {
                weight = a;
            }
            private int tier;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetTier()
            {
                return tier;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetTier(int a)
            {
                tier = a;
            }
            private int slot;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetSlot()
            {
                return slot;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetSlot(int a)
            {
                slot = a;
            }
            private int bucket;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetBucket()
            {
                return bucket;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetBucket(int a)
            {
                bucket = a;
            }
            private int region;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetRegion()
            {
                return region;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetRegion(int a)
            {
                region = a;
            }
            /// <summary>
            /// Phone and Email are declared as int, not string, so they hold numbers. Their default
            /// is 0 until set.
            /// </summary>
            private int phoneValue;
            public int Phone
            {
                get
                {
                    return phoneValue;
                }
                set
                {
                    phoneValue = value;
                }
            }
            private int emailValue;
            public int Email
            {
                get
                {
                    return emailValue;
                }
                set
                {
                    emailValue = value;
                }
            }
            /// <summary>
            /// The marker is the final Get/Set pair in this record and follows the same
            /// store-and-return pattern.
            /// </summary>
            private int marker;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetMarker()
            {
                return marker;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetMarker(int a)
            {
                marker = a;
            }
        }
        /// <summary>
        /// Holds layout numbers, an int-typed FileName, Caption and Description, a string Type, and
        /// several flags. No member derives one value from another, so callers must keep related
        /// values consistent themselves.
        /// </summary>
        private class FileRecord
        {
            /// <summary>
            /// Anchor and offset coordinates are independent fields. With anchorX set to 10 and
            /// offsetX to 5, the getters return 10 and 5, and nothing in this record adds them to
            /// give 15.
            /// </summary>
            private int anchorX;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetAnchorX()
            {
                return anchorX;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetAnchorX(int a)
            {
                anchorX = a;
            }
            private int anchorY;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetAnchorY()
            {
                return anchorY;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetAnchorY(int a)
            {
                anchorY = a;
            }
            private int offsetX;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetOffsetX()
            {
                return offsetX;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetOffsetX(int a)
            {
                offsetX = a;
            }
            /// <summary>
            /// FileName, Caption and Description are int properties, not text. Each starts at 0.
            /// </summary>
            private int fileNameValue;
            public int FileName
            {
                get
                {
                    return fileNameValue;
                }
                set
                {
                    fileNameValue = value;
                }
            }
            private int captionValue;
            public int Caption
            {
                get
                {
                    return captionValue;
                }
                set
                {
                    captionValue = value;
                }
            }
            private int descriptionValue;
            public int Description
            {
                get
                {
                    return descriptionValue;
                }
                set
                {
                    descriptionValue = value;
                }
            }
            private int offsetY;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetOffsetY()
            {
                return offsetY;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetOffsetY(int a)
            {
                offsetY = a;
            }
            /// <summary>
            /// Type is the only string member. It starts as null, and the setter accepts null or
            /// empty strings without checking, so readers must handle null.
            /// </summary>
            private string typeValue;
            public string Type
            {
                get
                {
                    return typeValue;
                }
                set
                {
                    typeValue = value;
                }
            }
            /// <summary>
            /// LinkType is an int property with no restriction on its value.
            /// </summary>
            private int linkTypeValue;
            public int LinkType
            {
                get
                {
                    return linkTypeValue;
                }
                set
                {
                    linkTypeValue = value;
                }
            }
            /// <summary>
            /// The visible and locked flags both start false. The lock flag is not consulted by any
            /// setter: after SetIsLocked(true), SetMarginLeft(4) still stores 4.
            /// </summary>
            private bool isVisible;
            [System.Runtime.CompilerServices.SpecialName]
            public bool GetIsVisible()
            {
                return isVisible;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetIsVisible(bool a)
            {
                isVisible = a;
            }
            private bool isLocked;
            [System.Runtime.CompilerServices.SpecialName]
            public bool GetIsLocked()
            {
                return isLocked;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetIsLocked(bool a)
            {
                isLocked = a;
            }
            /// <summary>
            /// Margins and padding are kept as four separate values, left and top only. No totals
            /// or right and bottom sides are computed here.
            /// </summary>
            private int marginLeft;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetMarginLeft()
            {
                return marginLeft;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetMarginLeft(int a)
            {
                marginLeft = a;
            }
            private int marginTop;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetMarginTop()
            {
                return marginTop;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetMarginTop(int a)
            {
                marginTop = a;
            }
            private int paddingLeft;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetPaddingLeft()
            {
                return paddingLeft;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetPaddingLeft(int a)
            {
                paddingLeft = a;
            }
            private int paddingTop;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetPaddingTop()
            {
                return paddingTop;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetPaddingTop(int a)
            {
                paddingTop = a;
            }
            /// <summary>
            /// Depth is a plain int with no bound, and it has no link to any stacking or ordering
            /// logic in this record.
            /// </summary>
            private int depth;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetDepth()
            {
                return depth;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void SetDepth(int a)
            {
                depth = a;
            }
            /// <summary>
            /// Width and Height accept any int, including zero and negatives. Width = -1 is stored
            /// as -1.
            /// </summary>
            private int widthValue;
            public int Width
            {
                get
                {
                    return widthValue;
                }
                set
                {
                    widthValue = value;
                }
            }
            private int heightValue;
            public int Height
            {
                get
                {
                    return heightValue;
                }
                set
                {
                    heightValue = value;
                }
            }
            /// <summary>
            /// The setter is internal while the getter is public. Because FileRecord is a private
            /// nested class, its members are reachable only from within Accessors2, so the internal
            /// modifier adds no further restriction in practice.
            /// </summary>
            private bool isPrimaryValue;
            public bool IsPrimary
            {
                get
                {
                    return isPrimaryValue;
                }
                internal set
                {
                    isPrimaryValue = value;
                }
            }
        }
        private partial class ExtraRecord
        {
            /// <summary>
            /// This part of partial ExtraRecord exposes Offset as a read-write property over a
            /// backing field that starts at 0.
            /// </summary>
            private int offsetValue;
            public int Offset
            {
                get
                {
                    return offsetValue;
                }
                set
                {
                    offsetValue = value;
                }
            }
            /// <summary>
            /// span can be read through GetSpan. It starts at 0, and this part of the class never
            /// assigns it, so its value depends on code elsewhere in ExtraRecord.
            /// </summary>
            private int span;
            [System.Runtime.CompilerServices.SpecialName]
            public int GetSpan()
            {
                return span;
            }
            /// <summary>
            /// length and stride start at 0 and label starts at null. They are private, so only
            /// code within ExtraRecord can read or change them.
            /// </summary>
            private int length;
            private int stride;
            private string label;
        }
    }
}
