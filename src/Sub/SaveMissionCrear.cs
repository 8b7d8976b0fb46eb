/*
 * Stores five mission clear flags as the bits of one byte, bit i for mission i. A new file is
 * written as two zero bytes. LoadData unpacks the flags once the file has loaded, Clear marks one
 * mission, and SaveData packs the flags and writes them.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;


namespace Sub
{
  public class SaveMissionCrear : SaveBinary
  {
    const string SAVE_FILE = "/Documents/mission.bin";
    const string TMP_FILE = "/Documents/missionTMP.bin";

    bool[] clear;

    Rpg.LoadFile load;

    public bool flag;

    public SaveMissionCrear()
      : base( SAVE_FILE, TMP_FILE )
    {
      clear = new bool[5];


      if ( !SaveFileExi() )
      {
        byte[] zero = new byte[1 * 2];

        for ( int i = 0; i < zero.GetLength( 0 ); i++ )
        {
          zero[i] = 0;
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

        for ( int i = 0; i < clear.GetLength( 0 ); i++ )
        {
          // i / 8 is 0 for all five flags, so each pass tests the low bit of byte 0 and then
          // shifts it right. Byte 0x05 marks missions 0 and 2.
          if ( ( work[i / 8] & 0x01 ) == 1 )
          {
            clear[i] = true;
          }
          else
          {
            clear[i] = false;
          }

          work[i / 8] >>= 1;
        }
      }

      return load.LoadFlag;
    }


    public void Clear( int index )
    {
      // Indexes of 5 or more are ignored.
      if ( index < clear.GetLength( 0 ) )
      {
        clear[index] = true;
      }
    }

    public bool ClearFlag( int index )
    {
      return clear[index];
    }


    public void SaveData()
    {
      byte[] work = new byte[1];

      // Missions 0 and 2 cleared pack to 0x05.
      work[0] |= ( byte )( clear[0] ? 0x01 : 0 );
      work[0] |= ( byte )( clear[1] ? 0x02 : 0);
      work[0] |= ( byte )( ( clear[2] ? 1 : 0 ) << 2 );
      work[0] |= ( byte )( ( clear[3] ? 1 : 0 ) << 3 );
      work[0] |= ( byte )( ( clear[4] ? 1 : 0 ) << 4 );

      SaveData( work );
    }


    public void Dispose()
    {
      load.Dispose();
      load = null;
    }
  }
}
