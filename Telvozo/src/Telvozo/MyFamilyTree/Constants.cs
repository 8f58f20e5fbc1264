namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The file extensions, filter patterns and separators of the file dialogs. A name ending in
    /// "Extension" is one extension without its dot (the dialog's default extension); one ending
    /// in "Extensions" or starting with "SupportedFiles" is a list of patterns for one filter
    /// entry. Every value is a hidden string, read once when the class is first used.
    /// </summary>
    internal static class Constants
    {
        internal static readonly string ExtensionDelimiter = Get(16402);
        internal static readonly string WildcardPrefix = Get(147752);
        internal static readonly string FilterPatternSeparator = Get(161804);
        internal static readonly string AllFilesMask = Get(193218);

        internal static readonly string SupportedFilesInput = Get(193228);
        internal static readonly string FileExtensionsInput = Get(193336);
        internal static readonly string SupportedFilesMerge = Get(193424);
        internal static readonly string FileExtensionMerge = Get(38542);

        internal static readonly string FileExtension = Get(193466);
        internal static readonly string FileExtensionSecure = Get(193488);

        internal static readonly string FileExtensionGedcom = Get(38708);
        internal static readonly string FileExtensionsGedcom = Get(193512);
        internal static readonly string FileExtensionPaf = Get(38768);
        internal static readonly string FileExtensionsPaf = Get(193382);
        internal static readonly string FileExtensionFhs = Get(38720);
        internal static readonly string FileExtensionsFhs = Get(193410);

        internal static readonly string FileExtensionPng = Get(9638);
        internal static readonly string FileExtensionsPng = Get(193642);
        internal static readonly string FileExtensionJpg = Get(193656);
        internal static readonly string FileExtensionBmp = Get(193686);
        internal static readonly string FileExtensionGif = Get(193700);
        internal static readonly string FileExtensionTif = Get(193714);

        internal static readonly string FileExtensionHtml = Get(137452);
        internal static readonly string FileExtensionsHtml = Get(193744);
        internal static readonly string FileExtensionKml = Get(166884);
        internal static readonly string FileExtensionsKml = Get(193760);
        internal static readonly string FileExtensionKmz = Get(193774);
        internal static readonly string FileExtensionXps = Get(75068);
        internal static readonly string FileExtensionsXps = Get(193788);
        internal static readonly string FileExtensionTxt = Get(42064);
        internal static readonly string FileExtensionsTxt = Get(193802);
        internal static readonly string FileExtensionCsv = Get(75104);
        internal static readonly string FileExtensionsCsv = Get(193816);

        // The custom open dialog accepts, among files of this extension, only the file of this
        // (upper-case) name.
        internal static readonly string CustomDialogExtension = Get(38732);
        internal static readonly string CustomDialogFileName = Get(38744);

        private static string Get(int id)
        {
            return (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }
    }
}
