/*
 * Base for the save classes: a subclass hands bytes to SaveStart, which begins an asynchronous
 * write to the temp file; SaveEndChack polls for completion, and FileMove then deletes the save
 * file and renames the temp file over it, since File.Move fails when the destination exists.
 */
using System;
using System.IO;

namespace SYDAZA
{
    public class SaveBinary_2
    {
        protected string SAVE_file;
        protected string TEMP_file;

        protected Save.SaveFile save;

        /// <summary>
        /// True when no save is in progress; it starts true and turns false only in SaveStart.
        /// </summary>
        protected bool saveFin;

        public SaveBinary_2(String fileS, String fileT)
        {
            this.SAVE_file = fileS;
            this.TEMP_file = fileT;

            //true == セーブ中ではない
            this.saveFin = true;
        }

        /// <summary>
        /// セーブを始める(セーブファイル)
        /// </summary>
        protected void SaveStart(byte[] bs)
        {
            // A call made while a save is still running is dropped, and its bytes are not written.
            if (this.saveFin)
            {
                this.saveFin = false;
                if (this.save != null) this.save.Dispose();
                this.save = new Save.SaveFile(this.TEMP_file, bs);
            }
        }

        /// <summary>
        /// セーブが完了したかのチェック
        /// </summary>
        public bool SaveEndChack()
        {
            //セーブされてない？
            if (!this.saveFin)
            {
                // Once WriteFlag reads true, saveFin stays true until the next SaveStart.
                this.saveFin = this.save.WriteFlag;
            }
            return this.saveFin;
        }

        /// <summary>
        /// セーブファイル関連の終了処理
        /// </summary>
        public void FileMove()
        {
            //テンポラリに降りてたら
            if (File.Exists(this.TEMP_file))
            {
                //　ロードファイルに置いてあったら削除
                if (File.Exists(this.SAVE_file)) File.Delete(this.SAVE_file);
                //　テンポラリをセーブファイルに移動
                File.Move(this.TEMP_file, this.SAVE_file);
            }
        }

        /// <summary>
        /// セーブが完了したか
        /// </summary>
        protected bool SaveFlag
        {
            get { return this.saveFin; }
        }



    }
}
