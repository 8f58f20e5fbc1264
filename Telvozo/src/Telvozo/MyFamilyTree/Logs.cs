using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The error reports kept in the encrypted log file until they are sent.
    /// </summary>
    public class Logs
    {
        public List<LogSubmission> Submissions { get; set; } = new List<LogSubmission>();
    }
}
