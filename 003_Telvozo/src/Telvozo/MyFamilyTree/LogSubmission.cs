namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One crash report as it is uploaded: the encrypted report (Data), the RSA-sealed key it was
    /// encrypted with (Key) and the program version.
    /// </summary>
    public class LogSubmission
    {
        public string Data { get; set; }

        public string Key { get; set; }

        public string Version { get; set; }
    }
}
