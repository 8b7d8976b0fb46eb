/*
 * Keeps five mission-cleared flags on disk, one byte each, following the same create-if-missing,
 * load and temp-file save steps as the other save classes. A missing file is created with every
 * flag false. LoadData turns each byte into a flag, Clear marks one mission in memory, ClearFlag
 * reads one, and SaveData writes them back as 0 or 1.
 */
using System;

namespace SYDAZA
{
    public class SaveMissionCrear2 : SaveBinary_2
    {
        private static String SAVE_FILE = "/Documents/mission.bin";

        private static String TMP_FILE = "/Documents/missionTMP.bin";

        private const int MISSION_NUM = 5;

        private bool[] clear;
        private Rpg.LoadFile load;

        public bool flag;

        public SaveMissionCrear2()
            : base(SAVE_FILE, TMP_FILE)
        {

            clear = new bool[MISSION_NUM];

            if (!System.IO.File.Exists(SaveMissionCrear2.SAVE_FILE))
            {
                //作成開始
                byte[] bs = new byte[MISSION_NUM];

                for (int i = 0; i < (bs.GetLength(0)); i++)
                {
                    bs[i] = 0;
                }

                //データを新規作成
                Save.SaveFile saveTmp = new Save.SaveFile(SaveMissionCrear2.TMP_FILE, bs);

                while (!saveTmp.WriteFlag) ;

                System.IO.File.Move(SaveMissionCrear2.TMP_FILE, SaveMissionCrear2.SAVE_FILE);

                saveTmp.Dispose();
                saveTmp = null;
            }

            this.load = new Rpg.LoadFile(SAVE_FILE);
        }

        /// <summary>
        /// ミッションデータの読み込み
        /// </summary>
        public bool LoadData()
        {
            if (this.load.LoadFlag)
            {
                byte[] bs = this.load.GetBuffer();

                for (int index = 0; index < this.clear.GetLength(0); index++)
                {
                    // Any nonzero byte counts as cleared.
                    if (bs[index] == 0)
                    {
                        this.clear[index] = false;
                    }
                    else
                    {
                        this.clear[index] = true;
                    }
                }
            }
            // False until the file is read; every flag stays false until then.
            return this.load.LoadFlag;
        }

        /// <summary>
        /// ミッションをクリアしたか更新
        /// </summary>
        /// <param name="index">ミッションのインデックスを入れる</param>
        public void Clear(int index)
        {
            // Indexes of 5 or more are ignored; Clear only ever sets true, and only LoadData can
            // turn a flag back to false.
            if (index < this.clear.GetLength(0))
            {
                this.clear[index] = true;
            }
        }

        /// <summary>
        /// 指定したミッションをクリアしているかどうか
        /// </summary>
        /// <param name="index">ミッションのインデックス</param>
        public bool ClearFlag(int index)
        {
            // Unlike Clear, there is no range check here: an index outside 0 to 4 throws
            // IndexOutOfRangeException.
            return clear[index];
        }

        /// <summary>
        /// クリアフラグのセーブ
        /// </summary>
        public void SaveData()
        {
            byte[] bs = new byte[MISSION_NUM];

            for (int index = 0; index < (bs.GetLength(0)); index++)
            {
                if (this.clear[index])
                {
                    bs[index] = 1;
                }
                else
                {
                    bs[index] = 0;
                }
            }
            // The write starts asynchronously; the caller still needs SaveEndChack and FileMove to
            // replace the save file.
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
