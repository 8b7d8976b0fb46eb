/*
 * Keeps eight counters on disk as four-byte little-endian integers. If the save file is missing,
 * the constructor writes a fresh one to the temp path, spinning until the write finishes, and
 * renames it into place before opening a loader on it. LoadData decodes once the file is read,
 * Count adds to the counters in memory, and SaveCollabo starts an asynchronous write through the
 * base class.
 */
using System;

namespace SYDAZA
{
    public class SaveAllCount_collabo2 : SaveBinary_2
    {
        private static String SAVE_FILE = "/Documents/collaboCount.bin";

        private static String TMP_FILE = "/Documents/collaboCountTMP.bin";

        private int[] succ;
        private Rpg.LoadFile load;

        public bool flag;

        public SaveAllCount_collabo2()
            : base(SAVE_FILE, TMP_FILE)
        {

            flag = false;
            succ = new int[8];

            if (!System.IO.File.Exists(SaveAllCount_collabo2.SAVE_FILE))
            {
                //作成開始
                byte[] bs = new byte[succ.GetLength(0) * 4];

                for (int i = 0; i < (succ.GetLength(0)); i++)
                {
                    // Only the low byte is set, so every counter starts at 1.
                    bs[i * 4] = 1;
                }

                //データを新規作成
                Save.SaveFile saveTmp = new Save.SaveFile(SaveAllCount_collabo2.TMP_FILE, bs);

                while (!saveTmp.WriteFlag) ;

                System.IO.File.Move(SaveAllCount_collabo2.TMP_FILE, SaveAllCount_collabo2.SAVE_FILE);

                saveTmp.Dispose();
                saveTmp = null;

            }

            load = new Rpg.LoadFile(SAVE_FILE);
        }

        /// <summary>
        /// コラボ回数データの読み込み
        /// </summary>
        public bool LoadData()
        {
            if (load.LoadFlag)
            {
                byte[] bs = load.GetBuffer();

                for (int index = 0; index < this.succ.GetLength(0); index++)
                {
                    int i = 0;
                    // Rebuilds each value from its highest byte down; bytes 05 01 00 00 decode to
                    // 0x0105, which is 261.
                    for (int j = 3; j >= 0; j--)
                    {
                        i = i << 8;
                        i |= bs[index * 4 + j];
                    }
                    succ[index] = i;
                }
            }
            // False until the file is read, so callers poll this; the counters keep their previous
            // values meanwhile.
            return this.load.LoadFlag;
        }

        /// <summary>
        /// コラボ回数データ更新
        /// </summary>
        /// <param name="data">パターンごとの成功回数</param>
        public void Count(int[] data)
        {
            // An array shorter than eight is ignored entirely; elements past the eighth are
            // ignored.
            if (data.GetLength(0) >= succ.GetLength(0))
            {
                for (int i = 0; i < succ.GetLength(0); i++) { succ[i] += data[i]; }
            }
        }

        /// <summary>
        /// コラボ回数データのセーブ
        /// </summary>
        public void SaveCollabo()
        {
            byte[] bs = new byte[succ.GetLength(0) * 4];

            for (int index = 0; index < (succ.GetLength(0)); index++)
            {

                int i = succ[index];
                for (int j = 0; j < 4; j++)
                {
                    //　4度同じ動作を行い、4バイトにする
                    bs[index * 4 + j] = (byte)(i & 0xFF);
                    i = i >> 8;
                }
            }
            base.SaveStart(bs);
        }

        public void Dispose()
        {
            load.Dispose();
            this.load = null;

            if (this.save != null) this.save.Dispose();
            this.save = null;
        }


    }
}
