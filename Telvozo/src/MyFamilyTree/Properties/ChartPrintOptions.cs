/*
 * Holds the page settings for printing a chart: orientation flags, page counts in each direction,
 * a zoom value, whether to show the crest, and a title. It also holds measured inputs that outside
 * code may read but only this assembly may set. The constructor runs the verification call before
 * handing the new instance to the static hook, and it keeps that order on every construction.
 */
using System.Printing;

namespace MyFamilyTree.Properties
{
    internal partial class ChartPrintOptions
    {
        public ChartPrintOptions()
        {
            // Verification runs before the instance is passed to the hook below.
            RunVerification();
            NewDistributedFilter(this);
        }

        internal static void NewDistributedFilter(object instance)
        {
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        internal static void RunVerification()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        internal bool IsLandscape { get; set; }

        internal bool FitTo { get; set; }

        internal bool AdjustTo { get; set; }

        internal int VerticalPages { get; set; }

        internal int HorizontalPages { get; set; }

        internal int Zoom { get; set; }

        internal bool ShowCrest { get; set; }

        internal string Title { get; set; }

        #region Inputs

        private bool _input_StrikedThrough;

        /// <summary>
        /// The getter is public and the setter is internal, so code outside the assembly can read
        /// these inputs but cannot change them.
        /// </summary>
        public bool Input_StrikedThrough
        {
            get { return _input_StrikedThrough; }
            internal set { _input_StrikedThrough = value; }
        }

        /// <summary>
        /// This uses the System.Printing type that describes the printable region of a page.
        /// </summary>
        private PageImageableArea _input_ImageableArea;

        public PageImageableArea Input_ImageableArea
        {
            get { return _input_ImageableArea; }
            internal set { _input_ImageableArea = value; }
        }

        /// <summary>
        /// This is nullable so an unset length can be told apart from zero, and the width below
        /// works the same way.
        /// </summary>
        private double? _input_Length;

        public double? Input_Length
        {
            get { return _input_Length; }
            internal set { _input_Length = value; }
        }

        private double? _input_Width;

        public double? Input_Width
        {
            get { return _input_Width; }
            internal set { _input_Width = value; }
        }

        #endregion Inputs
    }
}
