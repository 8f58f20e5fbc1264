/*
 * Finds every regex match of the pattern in CachedStateOne within story text or a given string and
 * appends one FindReplaceItem per match to a caller's collection, then applies replacements from
 * those items. Each item records the match index and length. The replace methods use them either
 * to splice CachedStateTwo into stored rich-text story or note data, or to single out one match
 * during a plain-text regex replace. Both scans return early on an empty pattern and dispose the
 * match enumerator in a finally block.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace FindReplace {
    internal abstract partial class FindReplaceScanner {
        /// <summary>
        /// Adds nothing when the options exclude stories or the pattern is empty. Otherwise each
        /// match adds an item whose original text is a short snippet around the match, not the
        /// whole story.
        /// </summary>
        private static void Process(Telvozo.MyFamilyTree.Story s, ref Telvozo.MyFamilyTree.CustomObservableCollection<Telvozo.MyFamilyTree.FindReplaceItem> items, Telvozo.MyFamilyTree.Person p) {
            if (!((Telvozo.MyFamilyTree.FindReplaceOptions)Options).IncludeStories) {
                return;
            }

            if (IsEmptyString(CachedStateOne)) {
                return;
            }

            string content = (string)InvokeBinaryOperation(s, GetCatalogEntry(14472));
            IEnumerator enumerator = (IEnumerator)GetMatchEnumerator(MatchRegex(content, CachedStateOne, regexOptions));

            try {
                while (AdvanceEnumerator(enumerator)) {
                    Match match = (Match)GetEnumeratorCurrent(enumerator);

                    // The snippet reaches up to 25 characters each side, clamped to the text, and
                    // its end uses the pattern's length rather than the match's. Example: a match
                    // at index 10 with a 5-character pattern gives start 0, end min(length, 40)
                    // and column 11, the 1-based position of the match inside the snippet.
                    int start = LargerOf(0, GetCaptureIndex(match) - 25);
                    int end = GetMinimum(content.Length, match.Index + 25 + GetStringLength(CachedStateOne));
                    int column = 1 + GetCaptureIndex(match) - start;

                    var list = items;

                    var item = new Telvozo.MyFamilyTree.FindReplaceItem {
                        Type = (string)GetCatalogEntry(58856)
                    };

                    SetFindReplaceDisplayType(item, GetStoryTypeLabel());
                    SetItemOriginalText(item, FormatWithProvider(GetCurrentCulture(), GetCatalogEntry(302778), Substring9(content, start, end - start)));
                    SetItemOriginalItem(item, s);
                    SetItemPrimaryContext(item, p);
                    SetItemIndex(item, GetCaptureIndex(match));
                    SetItemLength(item, GetCaptureLength(match));
                    SetItemSegmentIndex(item, column);

                    list.Add(item);
                }
            } finally {
                IDisposable disposable = enumerator as IDisposable;

                if (disposable != null) {
                    DisposeEnumerator(disposable);
                }
            }
        }

        /// <summary>
        /// Unlike Process, each match stores the whole searched string as its original text, so
        /// items from one string differ only by index and length.
        /// </summary>
        private static void Match(object searchString, ref Telvozo.MyFamilyTree.CustomObservableCollection<Telvozo.MyFamilyTree.FindReplaceItem> results, object type, object displayType, object item, Telvozo.MyFamilyTree.ObjectBase primary = null, Telvozo.MyFamilyTree.ObjectBase secondary = null) {
            if (IsEmptyString(searchString)) {
                return;
            }

            if (IsEmptyString(CachedStateOne)) {
                return;
            }

            IEnumerator enumerator = (IEnumerator)GetMatchEnumerator(MatchRegex(searchString, CachedStateOne, regexOptions));

            try {
                while (AdvanceEnumerator(enumerator)) {
                    Match match = (Match)GetEnumeratorCurrent(enumerator);

                    var list = results;
                    var result = new Telvozo.MyFamilyTree.FindReplaceItem();

                    SetFindReplaceItemType(result, type);
                    result.DisplayType = (string)displayType;
                    SetItemOriginalText(result, searchString);
                    SetItemOriginalItem(result, item);
                    SetItemPrimaryContext(result, primary);
                    SetFindReplaceSecondaryContext(result, secondary);
                    SetItemIndex(result, GetCaptureIndex(match));
                    SetItemLength(result, GetCaptureLength(match));

                    list.Add(result);
                }
            } finally {
                IDisposable disposable = enumerator as IDisposable;

                if (disposable != null) {
                    DisposeEnumerator(disposable);
                }
            }
        }

        private static string ApplyReplaceItem(object replaceItem) {
            ReplaceState state = new ReplaceState();
            state.Item = (Telvozo.MyFamilyTree.FindReplaceItem)replaceItem;

            Telvozo.MyFamilyTree.FlatNote note = GetFindReplaceOriginalItem(state.Item) as Telvozo.MyFamilyTree.FlatNote;

            // Notes in the format checked here are edited in their stored formatted data: the span
            // at the item's index and length becomes CachedStateTwo, and the resulting bytes are
            // returned as UTF-8 text without changing the item.
            if (note != null && (string)GetFlatNoteFormat(note) == (string)GetCatalogEntry(14098)) {
                var content = Storage.RichTextStorage.ReadFormattedText(note);
                string text = content.Item1;
                byte[] data = content.Item2;

                byte[] replaced = Storage.RichTextStorage.ReplaceText(text, data, GetFindReplaceIndex(state.Item), GetFindReplaceLength(state.Item), (string)CachedStateTwo).Item2;

                return (string)DecodeBytes(GetUtf8Encoding(), replaced);
            }

            // Other items run Regex.Replace over their full original text; the ReplaceState
            // evaluator chooses each substitution, and the result is saved on the item before it
            // is returned.
            state.Item.OriginalText = Regex.Replace((string)GetFindReplaceOriginalText(state.Item), (string)CachedStateOne, new MatchEvaluator(state.ReplaceMatch), regexOptions);

            return (string)GetFindReplaceOriginalText(state.Item);
        }

        /// <summary>
        /// Only stories are handled, and any other original item is ignored. The story file is
        /// overwritten with the spliced bytes.
        /// </summary>
        private static void ApplyReplaceToStory(object replaceItem) {
            Telvozo.MyFamilyTree.Story story = GetFindReplaceOriginalItem(replaceItem) as Telvozo.MyFamilyTree.Story;

            if (story == null) {
                return;
            }

            var content = Storage.RichTextStorage.ReadStory(story);
            string text = content.Item1;
            byte[] data = content.Item2;

            byte[] replaced = Storage.RichTextStorage.ReplaceText(text, data, GetFindReplaceIndex(replaceItem), GetFindReplaceLength(replaceItem), (string)CachedStateTwo).Item2;

            Storage.RichTextStorage.WriteStoryFile(story, replaced);
        }

        /// <summary>
        /// Gives the replacement only to the match that starts at index and keeps every other
        /// match's own value, so with matches at 3 and 12 and index 12, only the second changes.
        /// </summary>
        private static string SelectTextAtIndex(object match, object text, int index) {
            if (GetCaptureIndex(match) != index) {
                return (string)GetCaptureValue(match);
            }

            return (string)text;
        }
    }
}
