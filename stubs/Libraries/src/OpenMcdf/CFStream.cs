// Stand-in for OpenMcdf 2's CFStream: a stream of a compound file, handed on to the served
// OpenMcdf 3's CfbStream.
using System.IO;

namespace OpenMcdf {
	public class CFStream {
		private readonly CfbStream stream;

		internal CFStream(CfbStream stream) {
			this.stream = stream;
		}

		// The whole content of the stream; a damaged file throws CFCorruptedFileException, as
		// OpenMcdf 2 did.
		public byte[] GetData() {
			using(var data = new MemoryStream()) {
				try {
					stream.Position = 0;
					stream.CopyTo(data);
				} catch(FileFormatException e) {
					throw new CFCorruptedFileException(e.Message, e);
				}
				return data.ToArray();
			}
		}
	}
}
