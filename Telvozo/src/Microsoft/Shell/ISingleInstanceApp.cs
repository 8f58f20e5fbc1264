/*
 * Contract with one method that takes a list of argument strings and returns a flag.
 */
using System.Collections.Generic;

namespace Microsoft.Shell
{
    /// <summary>
    /// ISingleInstanceApp interface
    /// </summary>
    internal interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }
}
