using System;
using System.IO;

namespace Rpg {
	public class LoadFile : IDisposable {
		private MemoryStream allBytes;
		private byte[] readBytes;
		private volatile bool loadFlag;
		public  bool LoadFlag { get { return loadFlag; } }

		public byte[] GetBuffer() {
			// GetBuffer returns the whole backing array, which can be longer than the data read.
			return allBytes.GetBuffer();
		}
		public LoadFile(string fileName) {
			loadFlag = false;
			readBytes = new byte[4096];
			allBytes = new MemoryStream();
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read,FileShare.Read, 4096, false);
			// Reading continues in ReadBytesCallback in 4096-byte chunks until EndRead returns
			// zero.
			fs.BeginRead(readBytes, 0, readBytes.Length, new AsyncCallback(this.ReadBytesCallback), fs);
		}
		private void ReadBytesCallback(IAsyncResult ar)
		{
			FileStream fs = (FileStream)ar.AsyncState;

			int readByte = fs.EndRead(ar);

			if (readByte > 0) {
				allBytes.Write(readBytes, 0, readByte);
				fs.BeginRead(readBytes, 0, readBytes.Length, new AsyncCallback(this.ReadBytesCallback), fs);
			} else {
				fs.Close();
				// Set only after the stream is closed, so LoadFlag true means all bytes are in
				// allBytes.
				loadFlag = true;
			}
		}

		public void Dispose() {
			allBytes.Dispose();
			allBytes = null;
			readBytes = null;
		}
	}
}
