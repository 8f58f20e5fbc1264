using System.Collections.Generic;
using System.Linq;
using MyFamilyTree.Workers;
using System;
using System.Text.RegularExpressions;

namespace MyFamilyTree.Licensing
{
    internal static class EnumerableExtensions
    {
        /// <summary>
        /// Spread the object
        /// </summary>
        /// <typeparam name="T">Objek referensi</typeparam>
        /// <param name="def">Sekumpulan objek</param>
        /// <param name="sumcol">Jumlah disribusi</param>
        /// <returns></returns>
        internal static IEnumerable<IEnumerable<T>> SplitRoundRobin<T>(
            this IEnumerable<T> def
            , int sumcol)
        {
            // The seed is captured by the query, so group numbers run on from wherever the count
            // stood when the query was last enumerated.
            int seed = 0;
            // Items are dealt in turn, so 5 items into 3 groups get group numbers 0,1,2,0,1 and
            // form the groups {1st,4th}, {2nd,5th} and {3rd}. Groups appear in order of their
            // first item, and there are never more than sumcol of them. A sumcol of zero throws
            // DivideByZeroException once the result is enumerated.
            return from x in def
                   group x by NextSeedHelper(sumcol, ref seed) into lincol
                   select lincol.AsEnumerable<T>();

            #region Utility
            int NextSeedHelper(int max, ref int Seed)
            {
                return Seed++ % max;
            }
            #endregion
        }

        /// <summary>
        /// Mengurut dan menyesuaikan setiap angka dengan total karakter angka paling besar
        /// </summary>
        /// <typeparam name="T">Objek referensi</typeparam>
        /// <param name="asset"></param>
        /// <param name="caller">Delegasi dari objek referensi unuk mendapatkan nilai string</param>
        /// <param name="template">Pengurutan string</param>
        /// <returns></returns>
        internal static IEnumerable<T> OrderByPaddedNumbers<T>(
            this IEnumerable<T> asset
            , Func<T, string> caller
            , StringComparer template = null)
        {
            // The source is materialised once because it is read twice, first to measure the
            // matches and then to sort.
            IList<T> setCol = asset as IList<T> ?? asset.ToList();
            Regex regCol = connection;
            // This is the length of the longest regex match over all items. It is 0 when there are
            // no items or no matches, because Max over no nullable values gives null.
            int editor = setCol.SelectMany(log => regCol.Matches(caller?.Invoke(log) ?? String.Empty).Cast<Match>().Select(dic => (int?)dic.Value.Length)).Max() ?? 0;
            // Each match is left-padded with zeros to that length, so with a longest match of 3
            // the text "7" becomes "007" and sorts before "012". Sorting is stable, and a null
            // caller treats every item as an empty string.
            return setCol.OrderBy(
                    log => regCol.Replace(
                        caller?.Invoke(log) ?? String.Empty
                        , dic => dic.Value.PadLeft(editor, '0')
                    )
                    , template ?? StringComparer.CurrentCulture
            );
        }

        /// <summary>
        /// Ambil objek pertama untuk setiap kunci yang berbeda
        /// </summary>
        /// <typeparam name="T">Objek referensi</typeparam>
        /// <typeparam name="TT">Tipe kunci</typeparam>
        /// <param name="source">Objek sumber</param>
        /// <param name="keySelector">Delegasi untuk mendapatkan kunci</param>
        /// <returns></returns>
        internal static IEnumerable<T> FirstPerKey<T, TT>(
            this IEnumerable<T> source
            , Func<T, TT> keySelector)
        {
            // The result is lazy. The first item for each key wins, and later items with an equal
            // key are dropped while source order is kept.
            HashSet<TT> keySet = new HashSet<TT>();
            foreach (T t in source)
            {
                if (keySet.Add(keySelector(t)))
                {
                    yield return t;
                }
            }
        }

        /// <summary>
        /// Cek apakah dua sumber koleksi identik
        /// </summary>
        /// <typeparam name="T">Tipe objek</typeparam>
        /// <param name="i">Koleksi pertama</param>
        /// <param name="pred">Koleksi kedua</param>
        /// <param name="rule">Komparator</param>
        /// <returns></returns>
        internal static bool MultisetEquals<T>(this IEnumerable<T> i
            , IEnumerable<T> pred
            , IEqualityComparer<T> rule)
        {
            // This compares the collections as multisets, where order is ignored but counts must
            // match. A null rule uses the default comparer.
            Dictionary<T, int> strCol = new Dictionary<T, int>(rule);
            foreach (T t in i)
            {
                if (strCol.ContainsKey(t))
                {
                    strCol[t]++;
                }
                else
                {
                    strCol.Add(t, 1);
                }
            }

            foreach (T t in pred)
            {
                // An item that is missing from the first collection returns false at once. An item
                // seen too often drives its count below zero, and the final check catches that.
                if (strCol.ContainsKey(t))
                {
                    strCol[t]--;
                }
                else
                {
                    return false;
                }
            }
            // For example, [a,a,b] against [a,b,b] leaves a at 1 and b at -1, so the result is
            // false.
            return strCol.Values.All(c => c == 0);
        }

        /// <summary>
        /// Cek apakah dua sumber koleksi identik
        /// </summary>
        /// <typeparam name="T">Tipe objek</typeparam>
        /// <param name="first">Koleksi pertama</param>
        /// <param name="second">Koleksi kedua</param>
        /// <returns></returns>
        internal static bool MultisetEquals<T>(this IEnumerable<T> first
            , IEnumerable<T> second)
        {
            // This does the same multiset check with the default equality of T.
            Dictionary<T, int> strCol = new Dictionary<T, int>();
            foreach (T t in first)
            {
                if (strCol.ContainsKey(t))
                {
                    strCol[t]++;
                }
                else
                {
                    strCol.Add(t, 1);
                }
            }

            foreach (T t in second)
            {
                if (strCol.ContainsKey(t))
                {
                    strCol[t]--;
                }
                else
                {
                    return false;
                }
            }
            return strCol.Values.All(c => c == 0);
        }
        /// <summary>
        /// Bagi koleksi sumber menjadi sejumlah koleksi sesuai batas barang
        /// </summary>
        /// <typeparam name="T">Objek referensi</typeparam>
        /// <param name="def">Objek sumber</param>
        /// <param name="collow">Jumlah batas barang</param>
        /// <returns></returns>
        internal static IEnumerable<List<T>> SplitIntoBatches<T>(
            this IEnumerable<T> def
            , int collow)
        {
            List<List<T>> limList = new List<List<T>>();
            List<T> lsmlist = def.ToList();
            int streamIndex = 0;
            int infoItem = lsmlist.Count;
            // A source that fits within the limit comes back as a single list, so an empty source
            // gives one empty list.
            if (lsmlist.Count <= collow)
            {
                limList.Add(lsmlist.ToList());
            }
            else
            {
                List<T> sprInfo = lsmlist.ToList();
                while (streamIndex < infoItem)
                {
                    // The last chunk takes the remainder, so 7 items at size 3 give chunks of 3, 3
                    // and 1.
                    int subLimit = streamIndex + collow > infoItem ? infoItem - streamIndex : collow;
                    limList.Add(sprInfo.GetRange(streamIndex, subLimit));
                    streamIndex += subLimit;
                }
            }
            return limList;
        }
        static Regex connection;
        static EnumerableExtensions()
        {
            // This runs before the regex is built, so it comes first in the static constructor.
            VerifyDistributedAccount();
            connection = new Regex((string)LoginDistributedAccount(161674), RegexOptions.Compiled);
        }
        internal static void VerifyDistributedAccount()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
        internal static object LoginDistributedAccount(int info_Y)
        {
            return
            CustomerCustomer.DeleteGenericInitializer(info_Y);
        }
        internal static bool ManageDistributedAccount()
        {
            return true;
        }
        internal static bool RemoveDistributedAccount()
        {
            return false;
        }
    }
}
