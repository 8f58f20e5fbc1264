using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The crash reports waiting to be sent, kept in memory and saved encrypted as XML in the log
    /// file beside the executable.
    /// </summary>
    public class Logs
    {
        public List<LogSubmission> Submissions { get; set; } = new List<LogSubmission>();
    }
}
