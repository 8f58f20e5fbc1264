/*
 * Joins a NoteCollection's notes into one string. A null argument or a null list yields an empty
 * string, and so does an empty list. A single note's text is returned unchanged. Several notes are
 * each formatted with a running number and appended in enumeration order.
 */
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    internal partial class NoteHelper
    {
        internal static string GetNotesText(object notes)
        {
            string      result = string.Empty;
            int         index = 1;

            // Any non-null argument that is not a NoteCollection throws InvalidCastException.
            if (notes == null || ((NoteCollection) notes).Notes == null)
            {
                return string.Empty;
            }

            using (IEnumerator<Note> enumerator = ((NoteCollection) notes).Notes.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Note    note = enumerator.Current;

                    // Runs on every pass, but it only returns for a one-note collection, and that
                    // note skips the numbered format.
                    if (((NoteCollection) notes).Notes.Count == 1)
                    {
                        return note.Text;
                    }

                    result = string.Concat(result, string.Format((string) btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(44024), index, note.Text));
                    index++;
                }
            }

            return result;
        }

        public NoteHelper()
        :base()
        {
            isw(this);
        }

        internal static void isw(object instance)
        {
        }
    }
}
