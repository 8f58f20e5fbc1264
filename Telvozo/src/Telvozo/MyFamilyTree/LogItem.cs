namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One error report as it is serialized to XML, encrypted and sent.
    /// </summary>
    public class LogItem
    {
        /// <summary>The exception's type in a short sentence.</summary>
        public string ExceptionSummary { get; set; }
        /// <summary>The whole exception, with its stack trace.</summary>
        public string ExceptionDetails { get; set; }
        public bool IsHandled { get; set; }
        /// <summary>What the user wrote about the error.</summary>
        public string Message { get; set; }
        /// <summary>A picture of the program's window, as text.</summary>
        public string ApplicationScreenshot { get; set; }
        public string UserContactName { get; set; }
        public string UserContactEmail { get; set; }
    }
}
