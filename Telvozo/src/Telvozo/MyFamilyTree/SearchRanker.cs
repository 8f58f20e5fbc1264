/*
 * Ranks candidate strings by how close they are to a search string. Each candidate's score is the
 * sum of two edit distances: one between the Metaphone3 encodings and one between the raw texts.
 * RankResultList groups candidates by score in a SortedDictionary, and GetRankedResultList
 * flattens those groups in ascending score order so the closest matches come first.
 * SetSearchStringAndCandidates supplies the inputs both ranking methods read, and one encoder
 * instance is reused for the search word and for every candidate in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    public class SearchRanker
    {
        public SearchRanker()
        {
            _resultDictionary = 

            new SortedDictionary

            <int,
                List<string>>();

            _candidates = new List

                <string>();

            _rankedResultList = new List

                <string>();

            _metaphone3 = new Metaphone3();

            _metaphone3.SetEncodeExact(true);
            _metaphone3.SetEncodeVowels(true);
        }

        public void SetSearchStringAndCandidates(string searchString,

            IEnumerable<string> candidates)
        {
            _searchstring = searchString;
            // Nothing in this class clears _candidates, so candidates from earlier calls remain
            // and are ranked again alongside new ones.
            CollectionExtensions.Add<string>(_candidates, candidates);
        }

        public List<string> GetRankedResultList()
        {
            // The same list instance is cleared and refilled on every call, so a list obtained
            // earlier changes when this method runs again.
            _rankedResultList.Clear();
            RankResultList();

            foreach(KeyValuePair<int, List<string>> item in _resultDictionary)
            {
                foreach(string listItem in item.Value)
                {
                    _rankedResultList.Add(listItem);
                }
            }
            return _rankedResultList;
        }

        public SortedDictionary<int, List<string>> RankResultList()
        {
            _resultDictionary.Clear();


            _metaphone3.SetWord(_searchstring);

            _metaphone3.Encode();

            string searchMetaphone = _metaphone3.GetMetaphone();

            foreach(string candidate in _candidates)

            {
                _metaphone3.SetWord(candidate);
                _metaphone3.Encode();
                string candidateMetaphone = _metaphone3.GetMetaphone();

                int metaphoneDistance = ComputeEditDistance

                (
                    searchMetaphone,
                    candidateMetaphone
                )
                ;

                int textDistance = ComputeEditDistance

                (
                    _searchstring,
                    candidate
                )
                ;
                
                // Lower totals mean closer matches. For example, "Smith" against itself scores 0
                // for both parts, while "Smyth" gets a textDistance of 1 plus any difference
                // between the two encodings.
                int totalDistance = metaphoneDistance + textDistance;


                List<string> list = null;
                _resultDictionary.TryGetValue

                (
                    totalDistance,
                    out list
                    )
                ;
                
                // Candidates with equal totals share one list in the order they were read. An
                // existing group is removed and re-added under the same key, so the dictionary
                // ends up holding that same list.
                if 

                (

                    list == null

                )
                {
                    list = new List<string>();
                }

                else

                {
                    _resultDictionary.Remove

                    (
                        totalDistance
                    )
                    ;
                }

                list.Add(candidate);
                _resultDictionary.Add(totalDistance, list);
            }
            return _resultDictionary;
        }
        /// <summary>
        /// Computes a case-sensitive Levenshtein distance that keeps only two rows. Null and empty
        /// strings count as length 0, so "" against "abc" gives 3.
        /// </summary>
        private static int ComputeEditDistance

(
            string source,
            string target)

        {
            if 

            (

                string.IsNullOrEmpty(source)

            )

            {
                if 

                (

                    string.IsNullOrEmpty(target)

                )

                {
                    return 0;
                }

                return target.Length;
            }


            if 

            (

                string.IsNullOrEmpty(target)

            )

            {
                return source.Length;
            }


            // After the swap, target is the longer string, so each row is sized by it and memory
            // grows with the longer length only.
            if 

            (

                source.Length > target.Length

            )

            {
                string tempString = target;
                target = source;
                source = tempString;
            }

            int columnCount = target.Length;
            int rowCount = source.Length;
            int[,] matrix = new int[2, columnCount + 1];

            for 

            (

                int col = 1;
                col <= columnCount;
                col++

            )

            {
                matrix[0, col] = col;
            }

            int curRow = 0;

            for 

            (

                int row = 1;
                row <= rowCount;
                row++

            )

            {
                // curRow alternates 1, 0, 1, … with the row's parity, and prevRow is the other
                // row. Row 0's column values start out in matrix[0, *].
                curRow = row & 1;
                matrix[curRow, 0] = row;
                int prevRow = curRow ^ 1;

                for 

                (

                    int col = 1;
                    col <= columnCount;
                    col++

                )

                {
                    // Each cell takes the cheapest of deletion, insertion, or substitution/match.
                    // For "cat" against "cart", the last row ends at 1, for the single inserted r.
                    int cost = target[col - 1] == source[row - 1] ? 0 : 1;

                    matrix[curRow, col] = 
                        Math.Min

                    (

                        Math.Min


                        (

                            matrix[prevRow, col] + 1,
                            matrix[curRow, col - 1] + 1
                        ),
                        matrix[prevRow, col - 1] + cost

                    )

                    ;
                }
            }


            // source is non-empty here, so the loop ran at least once and curRow points at the
            // last row filled.
            return matrix[curRow, columnCount];
        }

        private string _searchstring = null;
        private List<string> _candidates = null;
        private List<string> _rankedResultList = null;
        private SortedDictionary<int, List<string>> _resultDictionary = null;
        private Metaphone3 _metaphone3;
    }
}
