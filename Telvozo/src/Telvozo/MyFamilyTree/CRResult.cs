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
        /// <summary>The first person is further from the closest common ancestor than the second.</summary>
        internal bool IsFirstFurther { get; set; }
        internal bool IsRelated { get; set; }

        /// <summary>
        /// Whether the first person is named from the descending side (daughter, nephew) of the
        /// relationship tables rather than the ascending one (mother, uncle).
        /// </summary>
        internal bool Shortened() => IsFirstFurther;

        internal bool ShouldBeMeasured
        {
            get
            {
                return R != 0 || C != 0;
            }
        }
    }
}
