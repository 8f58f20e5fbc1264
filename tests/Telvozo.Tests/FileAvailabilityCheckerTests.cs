using System.IO;
using System.Reflection;
using App.OneDriveFiles;
using Xunit;

namespace Telvozo.Tests
{
	// The program's check whether a file can be opened on this device (App/OneDriveFiles). Its entry
	// points act only on Windows 10 1709 and later and inside the OneDrive folder, so the test calls
	// the check they run there: WakeItem, over the Windows Runtime file lookup.
	public class FileAvailabilityCheckerTests
	{
		private static bool Check(string name, string path)
		{
			MethodInfo method = typeof(FileAvailabilityChecker).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
			return (bool)method.Invoke(null, new object[] { path });
		}

		[Fact]
		public void LocalFileIsAvailableAndAMissingPathIsNot()
		{
			string file = Path.GetTempFileName();
			try
			{
				Assert.True(Check("IsLocalFile", file));
				Assert.True(Check("WakeItem", file));
				Assert.False(Check("IsLocalFile", file + ".missing"));
				Assert.False(Check("WakeItem", file + ".missing"));
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
