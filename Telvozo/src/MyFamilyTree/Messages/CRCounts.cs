/*
 * Holds a row count and a column count, together with a separate boolean flag, exposed through R,
 * C and a get/set method pair.
 */
namespace MyFamilyTree.Messages {
	using System.Runtime.CompilerServices;


	/// <summary>
	/// As a struct it is copied on assignment, so setting R or C on a copy leaves the original
	/// unchanged.
	/// </summary>
	internal struct CRCounts
	{
		private int _CreatorTokenizer;

		private int m_PoolTokenizer;

		private bool valueTokenizer;

        internal int R
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._CreatorTokenizer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._CreatorTokenizer = value; }
        }



        internal int C
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.m_PoolTokenizer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.m_PoolTokenizer = value; }
        }



		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		internal bool CalcDic() {
			return this.valueTokenizer;
		}



		/// <summary>
		/// The flag is independent of R and C and has no effect on ShouldBeMeasured.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		internal void ResolveDic(bool isinit) {
			this.valueTokenizer = isinit;
		}



		/// <summary>
		/// Determines whether the row or the column is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		internal bool ShouldBeMeasured() {
			// A default-initialised struct returns false. Any nonzero value, including a negative
			// one, counts as set, so R = 0 and C = 3 gives true.
			return this.R != 0 || this.C != 0;
		}



		/// <summary>
		/// Returns true regardless of any state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TestDistributedHelper() {
			return true;
		}



		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DisableDistributedHelper() {
			return false;
		}
	}
}
