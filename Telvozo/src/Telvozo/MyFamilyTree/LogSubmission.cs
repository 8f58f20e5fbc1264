namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// An encrypted error report waiting to be sent: the report encrypted with its own key, that key
    /// sealed with the receiver's public key, and the version of the program that wrote it.
    /// </summary>
    public class LogSubmission
    {
        public string Data { get; set; }
        public string Key { get; set; }
        public string Version { get; set; } = typeof(LogSubmission).Assembly.GetName().Version.ToString();
    }
}
