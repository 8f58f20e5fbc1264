using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.Maps
{
    static class PublisherConnection
    {
        /// <summary>
        /// Yields vmax, vmax+indexOf_dic, … up to and including vis_X. It yields nothing when vmax
        /// &gt; vis_X. indexOf_dic must be positive or the loop never ends.
        /// </summary>
        internal static IEnumerable<int> IncludeList(int vmax, int vis_X, int indexOf_dic)
        {
            for (int position = vmax; position <= vis_X; position += indexOf_dic)
            {
                yield return position;
            }
        }
        /// <summary>
        /// Stepped range with no year zero: the values run from -1 straight to 1.
        /// </summary>
        internal static IEnumerable<int> UpdateList(int reference, int attrcount, int insert_FILTERAt)
        {
            for (int position = reference; position <= attrcount; position += insert_FILTERAt)
            {
                // A step that lands exactly on zero yields -1 and 1 in its place.
                if (position == 0)
                {
                    yield return -1;
                    yield return 1;
                }
                else
                {
                    yield return position;
                    if (position == 1)
                    {
                        // Counting on from 0 makes the value after 1 equal to the step, as if 1
                        // sat at zero.
                        position = 0;
                    }
                    if (position == -1)
                    {
                        // The next increment then lands on 1, since -1 - s + 2 + s = 1.
                        position = position - insert_FILTERAt + 2;
                    }
                }
            }
        }
    }
}
