/*
 * Saves a byte array by writing it to a temporary file and then moving that file over the save
 * file.
 */
using System;

using System.IO;

namespace Sub
{
	public class SaveBinary
	{
		protected string SAVE_file;				//移動先のファイル名
		protected string TEMP_file;		//一時書き込み用のファイル名
		
		public SaveBinary (string fileS, string fileT)
		{
			SAVE_file=fileS;
			TEMP_file=fileT;
		}
		
		/// <summary>
		/// Writes the full array to TEMP_file, deletes any existing SAVE_file because File.Move
		/// throws when the target exists, then moves the temp file into place.
		/// </summary>
		public void SaveData(byte[] data)
		{
			//書き込む
			//空のファイルを生成する
            using (FileStream fs = File.Open(TEMP_file, FileMode.Create))
            {
				fs.SetLength(data.Length);
				fs.Write(data, 0, data.Length);
				fs.Close();
				fs.Dispose();
			}
			//保存先のファイルをなくす
			if (SaveFileExi())File.Delete(SAVE_file);
			//一時ファイルを本ファイルに渡す
			File.Move(TEMP_file, SAVE_file);
			System.Console.WriteLine("Save END");
		}
		
		public bool SaveFileExi()
		{
			return File.Exists(SAVE_file);
		}	
	}
}
