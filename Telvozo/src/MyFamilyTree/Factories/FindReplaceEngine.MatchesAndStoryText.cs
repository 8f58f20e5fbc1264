using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Factories
{
    internal static partial class FindReplaceEngine
    {
        /// <summary>
        /// Adds a row for each match of the search pattern in one field. Every row keeps the whole
        /// field text; rows of one field differ only by Index. An empty field or pattern adds none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Match(object searchString, ref ObservableCollectionBase<FindReplaceItem> results, object type, object displayType, object item, ObjectBase parent = null)
        {
            if (ForgotDistributedStrategy(searchString) || ForgotDistributedStrategy(_FactoryFilter))
            {
                return;
            }
            foreach (System.Text.RegularExpressions.Match match in Regex.Matches((string)searchString, (string)_FactoryFilter, _GetterFilter))
            {
                results.Add(new FindReplaceItem
                {
                    Type = (string)type,
                    DisplayType = (string)displayType,
                    OriginalText = (string)searchString,
                    OriginalItem = (ObjectBase)item,
                    ParentItem = parent,
                    Index = match.Index,
                    Length = match.Length
                });
            }
        }

        /// <summary>
        /// Searches the text of the story's stored RTF file. Each row shows up to 25 characters on
        /// either side of the match and records where the match starts within that excerpt. A
        /// story that can't be read adds no rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OrderTag(object story, ref ObservableCollectionBase<FindReplaceItem> results, object parent)
        {
            if (!m_DispatcherFilter.IncludeStories || ForgotDistributedStrategy(_FactoryFilter))
            {
                return;
            }
            try
            {
                LoadStory(story);
            }
            catch
            {
                ChangeDistributedPrototype(m_IteratorFilter);
                return;
            }
            string text = (string)DefineDistributedPrototype(m_IteratorFilter);
            string pattern = (string)_FactoryFilter;
            IEnumerator matches = (IEnumerator)PatchDistributedPrototype(DeleteDistributedPrototype(text, pattern, _GetterFilter));
            while (matches.MoveNext())
            {
                object match = StopDistributedPrototype(matches);
                int start = PostDistributedPrototype(0, ConcatDistributedPrototype(match) - 25);
                int end = CallDistributedPrototype(CompareDistributedPrototype(text), ConcatDistributedPrototype(match) + 25 + CompareDistributedPrototype(pattern));
                FindReplaceItem row = new FindReplaceItem();
                CreateDistributedPrototype(row, nameof(Story));
                PublishDistributedPrototype(row, InterruptDistributedPrototype());
                CalcDistributedPrototype(row, AddDistributedPrototype(text, start, end - start));
                OrderDistributedPrototype(row, story);
                CancelDistributedPrototype(row, parent);
                CloneDistributedPrototype(row, ConcatDistributedPrototype(match));
                RestartDistributedPrototype(row, EnableDistributedPrototype(match));
                AwakeDistributedPrototype(row, 1 + ConcatDistributedPrototype(match) - start);
                results.Add(row);
            }
            ChangeDistributedPrototype(m_IteratorFilter);
        }

        /// <summary>
        /// Replaces the row's range of the story text with the replacement text and writes the
        /// RTF back over the same stored file. Nothing is written when the story is empty or its
        /// file is gone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetTag(object match)
        {
            FindReplaceItem item = (FindReplaceItem)match;
            Story story = DestroyDistributedPrototype(item) as Story;
            LoadStory(story);
            if (ForgotDistributedStrategy(DefineDistributedPrototype(m_IteratorFilter)))
            {
                return;
            }
            CustomizeDistributedPrototype(m_IteratorFilter, PopDistributedPrototype(item), ExcludeDistributedPrototype(item));
            ViewDistributedPrototype(m_IteratorFilter, _AlgoFilter ?? string.Empty);
            object file = story == null ? null : RevertDistributedStrategy(CountDistributedStrategy(InvokeDistributedStrategy(CalculateDistributedStrategy())), RegisterDistributedStrategy(story));
            Stream stream = file == null ? null : (Stream)InitDistributedPrototype(file);
            try
            {
                if (stream != null)
                {
                    FindDistributedPrototype(m_IteratorFilter, stream, RichTextBoxStreamType.RichText);
                    UpdateDistributedPrototype(stream);
                }
            }
            finally
            {
                stream?.Dispose();
            }
            ChangeDistributedPrototype(m_IteratorFilter);
        }

        /// <summary>
        /// Puts the story's stored RTF into the text box; a missing file leaves the box empty.
        /// </summary>
        private static void LoadStory(object story)
        {
            ChangeDistributedPrototype(m_IteratorFilter);
            using (MemoryStream stream = new MemoryStream())
            {
                object file = story == null ? null : RevertDistributedStrategy(CountDistributedStrategy(InvokeDistributedStrategy(CalculateDistributedStrategy())), RegisterDistributedStrategy(story));
                if (file != null)
                {
                    AssetDistributedPrototype(file, stream);
                    stream.Position = 0;
                }
                PrepareDistributedPrototype(m_IteratorFilter, stream, RichTextBoxStreamType.RichText);
            }
        }

        /// <summary>
        /// Rewrites the whole field text of the row: every match keeps its text except the one at
        /// the row's Index, which takes the replacement. The result is stored back in the row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object SetupTag(object match)
        {
            ContainerBridgeID evaluator = new ContainerBridgeID();
            evaluator.m_ConfigListener = (FindReplaceItem)match;
            CalcDistributedPrototype(match, ListDistributedPrototype(MoveDistributedPrototype(match), _FactoryFilter, new MatchEvaluator(evaluator.CancelGenericSystem), _GetterFilter));
            return MoveDistributedPrototype(match);
        }

        /// <summary>
        /// The replacement for the match at index; any other match keeps its own text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitTag(object match, object replacement, int index)
        {
            return ((Capture)match).Index != index ? ((Capture)match).Value : (string)replacement;
        }
    }
}
