/*
 * Defines three private record types nested in the partial FamilyTreeLoader2 class, each a mutable
 * bag of values exposed through get/set properties over private backing fields. None holds logic,
 * validation or references to the others, so code in FamilyTreeLoader2 can fill and read them in
 * any order. Because the types are private, only code within FamilyTreeLoader2 and its nested
 * types can create or use them. Fields left unassigned keep the C# defaults: zero for int, false
 * for bool and null for string.
 */
namespace Genealogy11
{
    internal partial class FamilyTreeLoader2
    {
        /// <summary>
        /// Holds an int Id, an int Title and four string values; no setter checks its input, so
        /// null or empty strings are stored as given.
        /// </summary>
        private class AttributeRecord
        {
            private int id;
            private int title;
            private string abbreviation;
            private string shortTitle;
            private string subtitle;
            private string type;

            public int Id { get => id; set => id = value; }

            public int Title { get => title;        set => title = value; }

            public string Abbreviation { get => abbreviation; set => abbreviation = value; }

            public string ShortTitle { get => shortTitle;   set => shortTitle = value; }

            public string Subtitle { get => subtitle; set => subtitle = value; }

            public string Type { get => type;         set => type = value; }
        }

        /// <summary>
        /// Every member except Verified is an int, Phone and Email included; a new instance reports
        /// zero for each and false for Verified until set.
        /// </summary>
        private class AddressRecord2
        {
            private int code;
            private int zip;
            private int floor;
            private int room;
            private int area;
            private int region;
            private int extension;
            private int phone;
            private int email;
            private int priority;
            private bool verified;

            public int Code { get => code; set => code = value; }

            public int Zip { get => zip; set => zip = value; }

            public int Floor { get => floor; set => floor = value; }

            public int Room { get => room; set => room = value; }

            public int Area { get => area; set => area = value; }

            public int Region { get => region; set => region = value; }

            public int Extension { get => extension; set => extension = value; }

            public int Phone { get => phone;            set => phone = value; }

            public int Email { get => email;            set => email = value; }

            public int Priority { get => priority; set => priority = value; }

            public bool Verified { get => verified; set => verified = value; }
        }

        /// <summary>
        /// Left, Top, Width, Height, Angle, Opacity and the other ints accept any value, negatives
        /// included, since no setter checks its input; MultimediaType is the only string here.
        /// </summary>
        private class MediaRecord
        {
            private int ordinal;
            private int left;
            private int top;
            private int fileName;
            private int caption;
            private int description;
            private int scale;
            private string multimediaType;
            private int linkType;
            private bool visible;
            private bool hidden;
            private int version;
            private int depth;
            private int offset;
            private int angle;
            private int opacity;
            private int width;
            private int height;
            private bool isPrimary;

            public int Ordinal { get => ordinal; set => ordinal = value; }

            public int Left { get => left; set => left = value; }

            public int Top { get => top; set => top = value; }

            public int FileName    { get => fileName;              set => fileName = value; }

            public int Caption     { get => caption;              set => caption = value; }

            public int Description { get => description;              set => description = value; }

            public int Scale { get => scale; set => scale = value; }

            public string MultimediaType { get => multimediaType;           set => multimediaType = value; }

            public int LinkType    { get => linkType;                 set => linkType = value; }

            /// <summary>
            /// Visible and Hidden are stored separately and nothing here relates them, so both may
            /// be true at once.
            /// </summary>
            public bool Visible { get => visible; set => visible = value; }

            public bool Hidden { get => hidden; set => hidden = value; }

            public int Version { get => version; set => version = value; }

            public int Depth { get => depth; set => depth = value; }

            public int Offset { get => offset; set => offset = value; }

            public int Angle { get => angle; set => angle = value; }

            public int Opacity { get => opacity; set => opacity = value; }

            public int Width       { get => width;              set => width = value; }

            public int Height         { get => height;           set => height = value; }

            /// <summary>
            /// The setter is internal rather than public, but since MediaRecord is private the
            /// reach is the same: only code inside FamilyTreeLoader2 can call it.
            /// </summary>
            public bool IsPrimary { get => isPrimary; internal set => isPrimary = value; }
        }
    }
}
