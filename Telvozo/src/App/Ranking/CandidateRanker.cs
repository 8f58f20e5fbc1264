/*
 * Ranks candidate strings by closeness to a query, adding the edit distance between their
 * Metaphone3 phonetic codes to the edit distance between the raw strings. SetQuery must run before
 * ranking. GetRankedResults rebuilds the shared rankings map and flattens it into one list, lowest
 * combined distance first, with equal scores kept in input order.
 */
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace App.Ranking {
    internal class CandidateRanker {
        private readonly List<string> candidates;
        private readonly List<string> results;
        private object query;
        private readonly SortedDictionary<int, List<string>> rankings;
        private readonly Metaphone3 engine;
        public CandidateRanker() {
            candidates = new List<string>();
            results = new List<string>();
            rankings = new SortedDictionary<int, List<string>>();
            engine = new Metaphone3();
            engine.SetEncodeExact(true);
            ConfigureEngine(engine, true);
            return;
        }
        public void SetQuery(string a, IEnumerable<string> enumerable) {
            query = a;
            CollectionUtilities.CollectionExtensions.ReplaceAll<string>(candidates, enumerable);
        }
        public List<string> GetRankedResults() {
            results.Clear();
            RankCandidates();
            foreach (var kvp in rankings) {
                foreach (var item in kvp.Value) {
                    results.Add(item);
                }
            }
            // The same list instance is returned on every call and is cleared by the next call, so
            // a caller holding it will see it change.
            return results;
        }
        public SortedDictionary<int, List<string>> RankCandidates() {
            rankings.Clear();
            engine.SetWord((string)query);
            engine.Encode();
            // The query's code is computed once, and the single engine is then reused for each
            // candidate by overwriting its word.
            var kanaA = engine.GetMetaphone();
            foreach (var y in candidates) {
                engine.SetWord(y);
                engine.Encode();
                var kanaX = engine.GetMetaphone();
                var dist01 = TextMetrics.EditDistanceCalculator.Distance(kanaA, kanaX);
                var dist02 = TextMetrics.EditDistanceCalculator.Distance(query, y);
                var distance = dist01 + dist02;
                // Candidates with an equal total share one list and are appended in input order;
                // for example, totals of 1+2 and 3+0 both land under key 3.
                rankings.TryGetValue(distance, out var list);
                if (list == null) {
                    list = new List<string>() { y };
                    rankings.Add(distance, list);
                } else {
                    rankings.Remove(distance);
                    list.Add(y);
                    rankings.Add(distance, list);
                }
            }
            return rankings;
        }
        internal static void ConfigureEngine(object engine, bool enabled) {
            ((Metaphone3)engine).SetEncodeVowels(enabled);
        }
    }
}
