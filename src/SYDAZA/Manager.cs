/*
 * Wraps platform audio in two managers. BgmManager keeps one music track loaded at a time, chosen
 * by index into five files. SEManager keeps five sound slots. Slots 0 to 2 are reused for ordinary
 * effects through a marker, and slots 3 and 4 hold option sounds addressed by target 0 or 1. Setup
 * or OptionSetup loads a slot, and the other methods act on whatever that slot holds, so the
 * loading call must come first.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;


namespace SYDAZA
{
  public class BgmManager
  {
    const string PATH = "/Application/sound/";

    BgmPlayer player;
    Bgm bgm;

    string[] bgmList;

    public BgmManager()
    {
      bgmList = new string[5];

      bgmList[0] = "bgm_01.mp3";
      bgmList[1] = "bgm_02.mp3";
      bgmList[2] = "bgm_03.mp3";
      bgmList[3] = "bgm_04.mp3";
      bgmList[4] = "bgm_05.mp3";

    }

    public void Setup( int index )
    {
      // The old player and track are released first, so switching tracks never keeps two loaded.
      // An index outside 0..4 leaves nothing new loaded.
      if ( player != null ) player.Dispose();
      if ( bgm != null ) bgm.Dispose();

      if ( index >= 0 && index < bgmList.GetLength( 0 ) )
      {
        string path = PATH + bgmList[index];

        bgm = new Bgm( path );

        player = bgm.CreatePlayer();
      }
    }

    public void Dispose()
    {
      // Assumes Setup has loaded a track.
      player.Dispose();
      bgm.Dispose();

      player = null;
      bgm = null;
    }


    public void Play()
    {
      // Checks the status so a call made every frame keeps playback running without restarting it.
      if ( player.Status != BgmStatus.Playing ) player.Play();
    }

    public void Pause()
    {
      player.Pause();
    }

    public void Stop()
    {
      player.Stop();
    }

    public void Volume( float state )
    {
      player.Volume = state;
    }

    public void Loop( bool loop )
    {
      player.Loop = loop;
    }

    public void Speed( float speed )
    {
      player.PlaybackRate = speed;
    }
  }

  public class SEManager
  {
    const string PATH = "/Application/sound/SE/";

    /// <summary>
    /// Option slots are OPTION + target, so target 0 is slot 3 and target 1 is slot 4.
    /// </summary>
    const int CHANNEL = 5;
    const int OPTION = 3;

    const int TRACK = 21;

    SoundPlayer[] player;
    Sound[] sound;

    string[] soundList;

    int[] playTrack;

    // カウンター
    int marker;

    public SEManager()
    {
      player = new SoundPlayer[CHANNEL];
      sound = new Sound[CHANNEL];
      playTrack = new int[CHANNEL];

      marker = 0;

      soundList = new string[TRACK];

      soundList[0] = "se_01.wav";
      soundList[1] = "se_02.wav";
      soundList[2] = "se_03.wav";
      soundList[3] = "se_04.wav";
      soundList[4] = "se_05.wav";
      soundList[5] = "se_06.wav";
      soundList[6] = "se_07.wav";
      // Several indexes name the same file: 6 and 7, and 10 to 12.
      soundList[7] = "se_07.wav";
      soundList[8] = "se_09.wav";
      soundList[9] = "se_10.wav";
      soundList[10] = "se_11.wav";
      soundList[11] = "se_11.wav";
      soundList[12] = "se_11.wav";
      soundList[13] = "se_14.wav";
      soundList[14] = "se_151.wav";
      soundList[15] = "se_152.wav";
      soundList[16] = "se_161.wav";
      soundList[17] = "se_162.wav";
      soundList[18] = "se_163.wav";
      soundList[19] = "se_171.wav";
      soundList[20] = "se_172.wav";
    }

    public void Setup( int index )
    {
      // Replaces whatever the current marker slot holds, and records the track index for AllStop.
      if ( player[marker] != null ) player[marker].Dispose();
      if ( sound[marker] != null ) sound[marker].Dispose();

      if ( index >= 0 && index < soundList.GetLength( 0 ) )
      {
        string path = PATH + soundList[index];

        sound[marker] = new Sound( path );

        player[marker] = sound[marker].CreatePlayer();

        playTrack[marker] = index;
      }
    }

    public void Dispose()
    {
      // Assumes all five slots hold a loaded sound.
      for ( int i = 0; i < CHANNEL; i++ ) player[i].Dispose();
      for ( int i = 0; i < CHANNEL; i++ ) sound[i].Dispose();

      for ( int i = 0; i < CHANNEL; i++ ) player[i] = null;
      for ( int i = 0; i < CHANNEL; i++ ) sound[i] = null;
    }


    public void Play()
    {
      if ( player[marker].Status != SoundStatus.Playing )
        player[marker].Play();
    }

    public void Stop()
    {
      player[marker].Stop();
    }

    public void Volume( float state )
    {
      player[marker].Volume = state;
    }

    public void Loop( bool loop )
    {
      player[marker].Loop = loop;
    }

    public void Speed( float speed )
    {
      player[marker].PlaybackRate = speed;
    }

    public void Pan( float pos )
    {
      player[marker].Pan = pos;
    }


    public void OptionSetup( int index, int target )
    {
      // Loads only into an empty slot, so repeated calls keep the sound already there until
      // OptionDispose clears the player.
      if ( player[OPTION + target] == null )
      {
        string path = PATH + soundList[index];

        sound[OPTION + target] = new Sound( path );

        player[OPTION + target] = 
          sound[OPTION + target].CreatePlayer();

        playTrack[OPTION + target] = index;
      }
    }

    public void OptionDispose( int index )
    {
      player[OPTION + index].Dispose();
      player[OPTION + index] = null;
      sound[OPTION + index].Dispose();
    }


    public void OptionPlay( int index )
    {
      player[OPTION + index].Play();
    }

    public void OptionStop( int index )
    {
      player[OPTION + index].Stop();
    }

    public void OptionVolume( int index, float state )
    {
      player[OPTION + index].Volume = state;
    }

    public void OptionLoop( int index, bool loop )
    {
      player[OPTION + index].Loop = loop;
    }

    public void OptionSpeed( int index, float speed )
    {
      player[OPTION + index].PlaybackRate = speed;
    }

    public void OptionPan( int index, float pos )
    {
      player[OPTION + index].Pan = pos;
    }


    public int Marker
    {
      get { return marker; }
      set
      {
        // Keeps the marker inside the three ordinary slots: 1 stays 1, 3 becomes 0, and 5 becomes
        // 2.
        marker = ( value == 0 ) ? value : value % OPTION;
      }
    }

    public void AllStop()
    {
      // Stops every loaded slot except those whose recorded track is index 0; those keep playing.
      for ( int i = 0; i < CHANNEL; i++ )
      {
        if ( player[i] != null )
          if ( playTrack[i] != 0 )
            player[i].Stop();
      }
    }

    public int Track
    {
      get { return TRACK; }
    }
  }
}
