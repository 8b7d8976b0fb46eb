/*
 * Keeps eight running counts in a 32-byte save file, four little-endian bytes per count. A new
 * file starts every count at 1. LoadData copies the file into memory once the loader has it, Count
 * adds one round's values, and SaveCollabo writes the totals back.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;


namespace Sub
{
  public class AllCount_collabo : SaveBinary
  {
    const string SAVE_FILE = "/Documents/collaboCount.bin";
    const string TMP_FILE = "/Documents/collaboCountTMP.bin";

    int[] succ;

    Rpg.LoadFile load;

    public bool flag;

    public AllCount_collabo()
      : base( SAVE_FILE, TMP_FILE )
    {
      flag = false;

      succ = new int[8];


      if ( !SaveFileExi() )
      {
        byte[] zero = new byte[4 * 8];

        for ( int i = 0; i < succ.GetLength( 0 ); i++ )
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

        for ( int i = 0; i < succ.GetLength( 0 ); i++ )
        {
          int work_i = 0;

          // Reads the four bytes from the highest down, shifting each one in. Bytes 2C 01 00 00
          // give 0x012C, which is 300.
          for ( int j = 4 - 1; j >= 0; j-- )
          {
            work_i <<= 8;
            work_i |= work[i * 4 + j];
          }

          succ[i] = work_i;
        }
      }

      return load.LoadFlag;
    }


    public void Count( int[] data )
    {
      // Arrays shorter than eight entries are ignored, and entries beyond the eighth are not used.
      if ( !( data.GetLength( 0 ) < succ.GetLength( 0 ) ) )
      {
        for ( int i = 0; i < succ.GetLength( 0 ); i++ )
        {
          succ[i] += data[i];
        }
      }
    }


    public void SaveCollabo()
    {
      byte[] work = new byte[4 * 8];

      for ( int i = 0; i < succ.GetLength( 0 ); i++ )
      {
        int num = succ[i];

        for ( int j = 0; j < 4; j++ )
        {
          // Writes the low byte first, so 300 becomes 2C 01 00 00, matching LoadData.
          work[i * 4 + j] = ( byte )( num & 0xFF );

          num >>= 8;
        }
      }

      SaveData( work );
    }


    public void Dispose()
    {
      load.Dispose();
      load = null;
    }
  }
}
