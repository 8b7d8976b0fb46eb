/*
 * Reads a whole file into memory asynchronously, 4096 bytes at a time. The constructor starts the
 * first read, and each completion callback appends the chunk and starts the next read until one
 * returns zero bytes. At that point LoadFlag turns true and GetBuffer holds the full contents.
 * Dispose takes the same lock as the callback, so a read in flight stops at its next completion.
 */
using System;
using System.IO;

namespace Rpg {
	public class LoadFile : IDisposable {
		private MemoryStream allBytes;
		private byte[] readBytes;
		/// <summary>
		/// Written on the read callback's thread and polled by callers, hence volatile.
		/// </summary>
		private volatile bool loadFlag;
		public  bool LoadFlag { get { return loadFlag; } }

		public byte[] GetBuffer() {
			// Only the bytes read, not the stream's whole backing array.
			return allBytes.ToArray();
		}
		public LoadFile(string fileName) {
			loadFlag = false;
			readBytes = new byte[4096];
			allBytes = new MemoryStream();
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read,FileShare.Read, 4096, false);
			fs.BeginRead(readBytes, 0, readBytes.Length, new AsyncCallback(this.ReadBytesCallback), fs);
		}
		private void ReadBytesCallback(IAsyncResult ar)
		{
			FileStream fs = (FileStream)ar.AsyncState;

			int readByte;
			try { readByte = fs.EndRead(ar); }
			catch { fs.Close(); throw; }

			// Dispose may run meanwhile: after it, reading stops and the stream is closed.
			lock (this) {
				if (readByte > 0 && allBytes != null) {
					allBytes.Write(readBytes, 0, readByte);
					fs.BeginRead(readBytes, 0, readBytes.Length, new AsyncCallback(this.ReadBytesCallback), fs);
				} else {
					// Reached at end of file, or after Dispose, when the flag is set with no bytes
					// kept.
					fs.Close();
					loadFlag = true;
				}
			}
		}

		public void Dispose() {
			lock (this) {
				allBytes.Dispose();
				allBytes = null;
				readBytes = null;
			}
		}
	}
}
