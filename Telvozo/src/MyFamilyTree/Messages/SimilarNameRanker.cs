/*
 * Orders candidate names by how close each one is to a target name, both in sound and in spelling.
 * BuildRanking runs the target and each candidate through one shared Metaphone3Encoder. It adds
 * the edit distance between the two phonetic codes to the edit distance between the raw strings,
 * and files the candidate in a SortedDictionary under that sum. GetRankedNames flattens that
 * dictionary in ascending key order, so the closest names come first. SetTargetAndCandidates
 * supplies the inputs, and the encoder options are set once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyFamilyTree.Identifiers;

namespace MyFamilyTree.Messages
{
    partial class SimilarNameRanker
    {
        #region Member Variables

        /// <summary>
        /// The name that candidates are compared against. It is held as object and cast back to
        /// string where used, and only SetTargetAndCandidates sets it.
        /// </summary>
        private object _Target;
        /// <summary>
        /// The names to rank. This field keeps one list instance, and SetTargetAndCandidates
        /// changes its contents.
        /// </summary>
        private List<string> candidates;
        /// <summary>
        /// Output of the latest GetRankedNames call. A new list is assigned on each call, so a list
        /// already handed to a caller is not changed by later calls.
        /// </summary>
        private List<string> m_Results;

        //http://en.wikibooks.org/wiki/Algorithm_implementation/Strings/Levenshtein_distance#C.23_2
        private SortedDictionary<int, List<string>> m_Ranking;

        /// <summary>
        /// A single Metaphone3Encoder shared by the target and every candidate. It is held as
        /// object and cast at each use.
        /// </summary>
        private object encoder;
        #endregion

        #region "Constructors / Destructors"
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SimilarNameRanker()
        {
            PatchSupportedInterpreter();
            candidates = new List<string>();
            m_Results = new List<string>();
            m_Ranking = new SortedDictionary<int, List<string>>();
            encoder = new Metaphone3Encoder();
            StopSupportedInterpreter(this);
            // Both encoder options are set once, before any word is encoded, instead of for every
            // SetWord.
            ConcatSupportedInterpreter(encoder, true);
            PostSupportedInterpreter(encoder, true);
        }

        internal static void StopSupportedInterpreter(object instance)
        {
        }
        #endregion

        #region "Public Methods"

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetTargetAndCandidates(string param, IEnumerable<string> token)
        {
            _Target = param;
            // The field is not reassigned, so ranking reads whatever contents the helper leaves in
            // this same list.
            Telvozo.Mocks.CollectionHelpers.ReplaceContents<string>(candidates, token);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> GetRankedNames()
        {
            // Rebuilds the ranking and starts a fresh result list on each call.
            m_Results = new List<string>();
            // BuildRanking clears and refills m_Ranking from the current target and candidates
            // before the flatten below.
            BuildRanking();

            // SortedDictionary enumerates keys in ascending order, so lower combined distances
            // come first. Names with equal scores keep their order from the candidate list. For
            // example, scores {3:[Ann], 1:[Anna, Ana]} yield Anna, Ana, Ann.
            foreach (KeyValuePair<int, List<string>> kvp in m_Ranking)
            {
                foreach (string value in kvp.Value)
                {
                    m_Results.Add(value);
                }
            }

            return m_Results;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SortedDictionary<int,List<string>> BuildRanking()
        {
            // Clearing first keeps scores from an earlier call, or from names since removed, out
            // of this ranking. The returned dictionary is this same field instance, so the next
            // call empties it.
            m_Ranking.Clear();

            ((Metaphone3Encoder)encoder).SetWord((string)_Target);
            ((Metaphone3Encoder)encoder).Encode();

            // The target's code is copied out before the loop, because the shared encoder is then
            // set to each candidate word in turn.
            string paTXStringA = ((Metaphone3Encoder)encoder).GetMetaphone();

            foreach (string strB in candidates)
            {
                ((Metaphone3Encoder)encoder).SetWord(strB);
                ((Metaphone3Encoder)encoder).Encode();

                string paTXStringB = ((Metaphone3Encoder)encoder).GetMetaphone();

                int i = SpellingDistance(paTXStringA, paTXStringB);
                int j = SpellingDistance(_Target, strB);
                // The score is the sum of phonetic and spelling distance. A candidate whose code
                // is one edit away and whose spelling is two edits away scores 3.
                int x = i + j;
                List<string> lstLevOcc;
                // TryGetValue leaves lstLevOcc null when no earlier candidate had this score. That
                // decides between starting a new bucket and extending the existing one.
                m_Ranking.TryGetValue(x, out lstLevOcc);
                if (lstLevOcc == null)
                {
                    lstLevOcc = new List<string>();
                }
                else
                {
                    // The existing bucket is removed before the Add below, because
                    // SortedDictionary.Add throws on a key that is already present. The same list
                    // object is added back with the new name appended.
                    m_Ranking.Remove(x);
                }
                lstLevOcc.Add(strB);
                m_Ranking.Add(x, lstLevOcc);
            }

            return m_Ranking;
        }
        #endregion

        #region "Private Methods"

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int SpellingDistance(object item, object cont)
        {
            // Null and empty strings count as length zero. Two of them are distance 0, and one of
            // them against a non-empty string gives that string's length.
            if (CompareSupportedInterpreter(item))
                return CompareSupportedInterpreter(cont) ? 0 : CallSupportedInterpreter(cont);
            if (CompareSupportedInterpreter(cont))
                return CallSupportedInterpreter(item);

            // Swaps so that cont is the longer string. The matrix width then follows the longer
            // string, and rows are filled per character of the shorter one.
            if (CallSupportedInterpreter(item) > CallSupportedInterpreter(cont))
            {
                object p = cont;
                cont = item;
                item = p;
            }

            int contLength = CallSupportedInterpreter(cont);
            int itemLength = CallSupportedInterpreter(item);

            // Only two rows are kept, the previous one and the current one, so memory grows with
            // the longer length and not with the product of both lengths.
            int[,] matrix = new int[2, contLength + 1];

            // Row 0 becomes 0,1,2,…, because the first i characters of cont cost i insertions from
            // an empty prefix. Cell [0,0] stays 0 from array initialization.
            for (int i = 1; i <= contLength; i++)
            {
                //initialize the first row to 0..s
                CreateSupportedInterpreter(matrix, 0, i, i);
            }

            int currentRow = 0;
            for (int j = 1; j <= itemLength; j++)
            {
                // Rows alternate by the parity of j: j=1 writes row 1, j=2 writes row 0, and so
                // on. The other row is always read as the prior one.
                currentRow = j & 1;
                CreateSupportedInterpreter(matrix, currentRow, 0, j);
                int priorRow = currentRow ^ 1;
                for (int i = 1; i <= contLength; i++)
                {
                    // k is the substitution cost: 0 when the two characters match and 1 otherwise.
                    int k = InterruptSupportedInterpreter(cont, i - 1) == InterruptSupportedInterpreter(item, j - 1) ? 0 : 1;
                    // Each cell is the smallest of deletion (cell above plus 1), insertion (cell
                    // to the left plus 1) and substitution (diagonal plus k). For "cat" against
                    // "cut" the final cell is 1, from one substitution.
                    CreateSupportedInterpreter(matrix, currentRow, i, AddSupportedInterpreter(AddSupportedInterpreter(PublishSupportedInterpreter(matrix, priorRow, i) + 1, PublishSupportedInterpreter(matrix, currentRow, i - 1) + 1), PublishSupportedInterpreter(matrix, priorRow, i - 1) + k));
                }
            }
            // Both strings are non-empty here after the checks above, so the outer loop ran and
            // currentRow is the last row written. Its final column holds the distance.
            return PublishSupportedInterpreter(matrix, currentRow, contLength);
        }

        #endregion

        #region "Helpers"

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PatchSupportedInterpreter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ConcatSupportedInterpreter(object parser, bool explicitreference)
        {
            ((Metaphone3Encoder)parser).SetEncodeExact(explicitreference);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PostSupportedInterpreter(object parser, bool isspec)
        {
            ((Metaphone3Encoder)parser).SetEncodeVowels(isspec);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CompareSupportedInterpreter(object text)
        {
            // Treats null the same as empty, which SpellingDistance relies on before it reads any
            // length.
            return string.IsNullOrEmpty((string)text);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int CallSupportedInterpreter(object text)
        {
            return ((string)text).Length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static char InterruptSupportedInterpreter(object text, int index)
        {
            return ((string)text)[index];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int AddSupportedInterpreter(int first, int second)
        {
            // Returns the smaller of the two values. SpellingDistance nests two calls to pick the
            // cheapest of three edits.
            return Math.Min(first, second);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CreateSupportedInterpreter(object matrix, int row, int column, int value)
        {
            ((int[,])matrix)[row, column] = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int PublishSupportedInterpreter(object matrix, int row, int column)
        {
            return ((int[,])matrix)[row, column];
        }

        #endregion
    }
}
