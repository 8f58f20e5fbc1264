/*
 * Finds the space-delimited word at a WPF TextPointer. GetWordRange scans forward to the word's
 * end, then backward from there to its start. GetNextWordBoundary walks insertion positions,
 * asking GetTextInRun at each one whether it is a boundary.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Telvozo.MyFamilyTree
{
    public static class WordBreaker
    {
        public static TextRange GetWordRange(TextPointer position)
        {
            TextRange wordRange = null;

            TextPointer wordStartPosition = null;
            // The end is found first so the backward scan starts from a known word end; a null
            // from either scan makes the method return null.
            TextPointer wordEndPosition = (TextPointer)GetNextWordBoundary(position, LogicalDirection.Forward);

            // Scan backward
            if (wordEndPosition != null)
            {
                wordStartPosition = (TextPointer)GetNextWordBoundary(wordEndPosition, LogicalDirection.Backward);
            }

            if (wordStartPosition != null)
            {
                wordRange = new TextRange(wordStartPosition, wordEndPosition);
            }

            return wordRange;
        }

        private static TextPointer GetNextWordBoundary(object p, System.Windows.Documents.LogicalDirection logicalDirection)
        {
            TextPointer pointer = null;

            // Non-insertion positions are moved to the nearest insertion position in the scan
            // direction before characters are compared.
            if ((((TextPointer)p).IsAtInsertionPosition == true))
            {
                pointer = (TextPointer)p;
            }
            else
            {
                pointer = ((TextPointer)p).GetInsertionPosition(logicalDirection);
            }

            while (pointer != null)
            {
                if (GetTextInRun(pointer, logicalDirection))
                {
                    return pointer;
                }

                pointer = (TextPointer)((TextPointer)pointer).GetNextInsertionPosition(logicalDirection);
            }

            // This is null once GetNextInsertionPosition has no more positions in that direction.
            return pointer;
        }

        private static bool GetTextInRun(object p, System.Windows.Documents.LogicalDirection logicalDirection)
        {
            LogicalDirection direction_1 = LogicalDirection.Backward;
            char[] charArray_1 = null;
            char[] charArray_2 = null;
            if ((((TextPointer)p).GetPointerContext(logicalDirection) != TextPointerContext.Text))
            {
                p = ((TextPointer)p).GetInsertionPosition(logicalDirection);
            }

            // A pointer still not facing text sits at an element or content edge, which counts as
            // a boundary.
            if ((((TextPointer)p).GetPointerContext(logicalDirection) != TextPointerContext.Text))
            {
                return true;
            }

            direction_1 = logicalDirection == LogicalDirection.Forward ? LogicalDirection.Backward : LogicalDirection.Forward;
            charArray_1 = new char[1];
            charArray_2 = new char[1];
            ((TextPointer)p).GetTextInRun(logicalDirection, charArray_1, 0, 1);
            ((TextPointer)p).GetTextInRun(direction_1, charArray_2, 0, 1);
            // A boundary needs a space ahead and a non-space behind. Scanning forward in "ab cd"
            // stops after 'b', and scanning backward stops before 'a'. A missing behind character
            // leaves '\0', which counts as non-space.
            if (charArray_1[0] != ' ')
            {
                return false;
            }

            if (charArray_2[0] == ' ')
            {
                return false;
            }

            return true;
        }

    }
}
