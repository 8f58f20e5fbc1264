using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Compares text by its characters' codes, with or without regard to case. Unlike the
    /// framework's comparers, a null text hashes as 0 instead of throwing, since the record
    /// comparers hash fields that may be empty.
    /// </summary>
    internal sealed class OrdinalStringComparer : StringComparer
    {
        private readonly StringComparer comparer;

        internal OrdinalStringComparer(bool ignoreCase)
        {
            this.comparer = ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
        }

        public override int Compare(string x, string y) => this.comparer.Compare(x, y);

        public override bool Equals(string x, string y) => this.comparer.Equals(x, y);

        public override int GetHashCode(string obj) => obj == null ? 0 : this.comparer.GetHashCode(obj);
    }
}
