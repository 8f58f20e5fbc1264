namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Holds two counts; a measure is needed only when at least one of them is nonzero.
    /// </summary>
    struct CRResult
    {
        internal int R { get; set; }
        internal int C { get; set; }
        internal bool IsMeasureInvalidated { get; set; }

        internal bool ShouldBeMeasured
        {
            get
            {
                return R != 0 || C != 0;
            }
        }
    }
}
