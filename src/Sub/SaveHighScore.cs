/*
 * Keeps the top seven scores in a 28-byte save file, four little-endian bytes each, highest first.
 * A new file starts every score at 1. LoadData fills the array once the file has loaded, Update
 * merges a new score, and SaveScore writes the table back.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;


namespace Sub
{
  public class SaveHighScore : SaveBinary
  {
    const string SAVE_FILE = "/Documents/highScore.bin";
    const string TMP_FILE = "/Documents/highScoreTMP.bin";

    const int MAX_RANK = 7;

    int[] score;

    Rpg.LoadFile load;
    Save.SaveFile save;

    public bool flag;

    public SaveHighScore()
      : base( SAVE_FILE, TMP_FILE )
    {
      flag = false;

      score = new int[MAX_RANK];


      if ( !SaveFileExi() )
      {
        byte[] zero = new byte[4 * MAX_RANK];

        for ( int i = 0; i < MAX_RANK; i++ )
        {
          zero[i * 4] = 1;
        }

        SaveData( zero );
      }

      load = new Rpg.LoadFile( SAVE_file );
    }

    public bool LoadData()
    {
      if ( load.LoadFlag )
      {
        byte[] work = load.GetBuffer();

        for ( int i = 0; i < MAX_RANK; i++ )
        {
          int work2 = 0;

          for ( int j = 4 - 1; j >= 0; j-- )
          {
            work2 <<= 8;
            work2 |= work[i * 4 + j];
          }

          score[i] = work2;
        }
      }

      return load.LoadFlag;
    }


    public void Update( int data )
    {
      int[] work = new int[MAX_RANK + 1];

      for ( int i = 0; i < MAX_RANK; i++ ) work[i] = score[i];

      // The new score goes into an eighth slot, the eight are sorted in descending order by
      // swapping pairs, and the lowest is dropped. Example: 9 7 5 3 2 1 1 with 6 gives 9 7 6 5 3 2
      // 1.
      work[work.GetLength( 0 ) - 1] = data;

      for ( int j = 0; j < work.GetLength( 0 ); j++ )
      {
        for ( int s = j + 1; s < work.GetLength( 0 ); s++ )
        {
          if ( work[j] < work[s] )
          {
            int old = work[j];
            work[j] = work[s];
            work[s] = old;
          }
        }
      }


      for ( int i = 0; i < MAX_RANK; i++ ) score[i] = work[i];
    }


    public void SaveScore()
    {
      byte[] work = new byte[4 * MAX_RANK];

      for ( int i = 0; i < MAX_RANK; i++ )
      {
        int num = score[i];

        for ( int j = 0; j < 4; j++ )
        {
          work[i * 4 + j] = ( byte )( num & 0xFF );

          num >>= 8;
        }
      }

      SaveData( work );
    }


    /// <summary>
    /// Rank 0 is the highest score; valid ranks are 0 to 6.
    /// </summary>
    public int Score( int rank )
    {
      return score[rank];
    }


    public void Dispose()
    {
      load.Dispose();
      load = null;
    }
  }
}
