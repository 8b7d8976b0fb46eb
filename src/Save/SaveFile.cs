/*
 * Writes a byte array to a file asynchronously. The constructor copies the data, creates or
 * truncates the file and starts BeginWrite; the callback ends that write and either starts another
 * if the file is still shorter than the data, or closes the stream and raises WriteFlag. Callers
 * poll WriteFlag, which is set on the callback's thread.
 */
using System;
using System.IO;

namespace Save
{
    public class SaveFile : IDisposable
    {
        private MemoryStream allBytes;
        private byte[] writeBytes;
        /// <summary>
        /// Volatile because the callback thread sets it while other threads spin on it.
        /// </summary>
        private volatile bool writeFlag;
        private int endSize;

        public bool WriteFlag
        {
            get { return writeFlag; }
        }

        /// <summary>
        /// The stream wraps the caller's array without copying, so this returns that same array.
        /// </summary>
        public byte[] GetBuffer()
        {
            return allBytes.GetBuffer();
        }

        public void New_writeBytes(byte[] datas)
        {
            writeBytes = new byte[datas.Length];
            for (int i = 0; i < writeBytes.Length; i++)
            {
                writeBytes[i] = datas[i];
            }
        }

        public SaveFile(string fileName, byte[] datas)
        {
            this.writeFlag = false;

            this.New_writeBytes(datas);
            // Publicly visible, so GetBuffer can hand out the data.
            this.allBytes = new MemoryStream(datas, 0, datas.Length, true, true);
            this.endSize = 0;

            FileStream oF = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Write, 4096, false);
            // Moves the stream position forward by the number of bytes read into writeBytes.
            allBytes.Read(this.writeBytes, 0, this.writeBytes.Length);
            oF.BeginWrite(this.writeBytes, 0, this.writeBytes.Length, new AsyncCallback(WriteBytesCallback), oF);

        }

        private void WriteBytesCallback(IAsyncResult ar)
        {
            FileStream oWriteStream = (FileStream)ar.AsyncState;
            //なぜか、書き込む前に先に出来上がったIAsyncResultのLengthが本来のLengthになっていない
            this.endSize = (int)oWriteStream.Length;
            oWriteStream.EndWrite(ar);

            if (this.endSize < allBytes.Length)
            {
                allBytes.Read(this.writeBytes, 0, this.writeBytes.Length);
                oWriteStream.BeginWrite(this.writeBytes, 0, this.writeBytes.Length, new AsyncCallback(WriteBytesCallback), oWriteStream);
            }
            else
            {
                //再度、データを読み込むのであればこの命令文を削除
                oWriteStream.Close();
                this.writeFlag = true;
            }
        }
        //***** IDisposableメソッド *****//
        public void Dispose()
        {
            // Does not close the file; only the callback closes it once the write is done.
            allBytes.Dispose();
            allBytes = null;

            this.writeBytes = null;
        }

    }
}
