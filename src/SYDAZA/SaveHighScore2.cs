/*
 * Keeps a descending list of seven high scores on disk, each a four-byte little-endian integer,
 * using the same create-if-missing, load and temp-file save steps as the other save classes.
 * Update merges a new score into the list, Score reads one rank, and SaveScore starts writing the
 * list.
 */
using System;

namespace SYDAZA
{
    public class SaveHighScore2 : SaveBinary_2
    {
        private static String SAVE_FILE = "/Documents/highScore.bin";

        private static String TMP_FILE = "/Documents/highScoreTMP.bin";

        //セーブデータの最大数
        private const int MAX_RANK = 7;

        private int[] score;
        private Rpg.LoadFile load;

        public bool flag;

        public SaveHighScore2()
            : base(SAVE_FILE, TMP_FILE)
        {

            flag = false;
            score = new int[MAX_RANK];

            if (!System.IO.File.Exists(SaveHighScore2.SAVE_FILE))
            {
                System.Console.WriteLine("Cleat");
                //作成開始
                byte[] bs = new byte[MAX_RANK * 4];

                for (int i = 0; i < (MAX_RANK); i++)
                {
                    // Only the low byte is set, so a fresh file holds seven scores of 1.
                    bs[i * 4] = 1;
                }

                //データを新規作成
                Save.SaveFile saveTmp = new Save.SaveFile(SaveHighScore2.TMP_FILE, bs);

                while (!saveTmp.WriteFlag) System.Console.WriteLine("Cleat HighScore...");

                System.IO.File.Move(SaveHighScore2.TMP_FILE, SaveHighScore2.SAVE_FILE);

                saveTmp.Dispose();
                saveTmp = null;

            }

            load = new Rpg.LoadFile(SAVE_FILE);
        }

        /// <summary>
        /// ハイスコアデータの読み込み
        /// </summary>
        public bool LoadData()
        {
            if (load.LoadFlag)
            {
                byte[] bs = load.GetBuffer();

                for (int index = 0; index < MAX_RANK; index++)
                {
                    int i = 0;
                    // Decoded highest byte first; bytes 10 27 00 00 give 0x2710, which is 10000.
                    for (int j = 3; j >= 0; j--)
                    {
                        i = i << 8;
                        i |= bs[index * 4 + j];
                    }
                    this.score[index] = i;
                }
            }
            // False until the file is read; the scores stay 0 until then.
            return this.load.LoadFlag;
        }

        /// <summary>
        /// ハイスコアデータ更新
        /// </summary>
        /// <param name="data">リザルト終了時のスコア</param>
        public void Update(int data)
        {
            // Appends the new score as an eighth entry, sorts all eight descending and keeps the
            // top seven, so the lowest falls off. Example: 50, 40, 30, 20, 10, 5, 1 with 35
            // becomes 50, 40, 35, 30, 20, 10, 5.
            int[] h = new int[MAX_RANK + 1];

            for (int i = 0; i < (MAX_RANK); i++) h[i] = score[i];

            //比較する値を一番下の要素に入れる
            h[h.GetLength(0) - 1] = data;

            //比較する
            for (int i = 0; i < h.GetLength(0); i++)
            {
                for (int j = i + 1; j < h.GetLength(0); j++)
                {
                    // Each pass moves the largest remaining value into position i; equal values
                    // are not swapped.
                    if (h[i] < h[j])
                    {
                        System.Console.WriteLine("RankUP!!");
                        //　入れ替え作業
                        int tmp = h[i];
                        h[i] = h[j];
                        h[j] = tmp;
                    }
                }
            }

            for (int i = 0; i < (MAX_RANK); i++) this.score[i] = h[i];
        }

        /// <summary>
        /// ハイスコアデータのセーブ
        /// </summary>
        public void SaveScore()
        {
            byte[] bs = new byte[MAX_RANK * 4];

            for (int index = 0; index < (MAX_RANK); index++)
            {

                int i = score[index];
                for (int j = 0; j < 4; j++)
                {
                    //　4度同じ動作を行い、4バイトにする
                    bs[index * 4 + j] = (byte)(i & 0xFF);
                    // Lowest byte first, the reverse of LoadData.
                    i = i >> 8;
                }
            }
            base.SaveStart(bs);
        }

        /// <summary>
        /// ハイスコアの取り出し
        /// </summary>
        /// <param name="rank">ランクの番号</param>
        /// <returns>指定ランクのスコアを返す</returns>
        public int Score(int rank)
        {
            // Rank 0 is the highest score; a rank outside 0 to 6 throws IndexOutOfRangeException.
            return this.score[rank];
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
