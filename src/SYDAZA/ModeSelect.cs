/*
 * Runs the mode selection screen, one frame per Run call. Run first waits for the background and
 * the two mode buttons to load. After that, each call reads touch, updates the button highlights
 * and draws. It returns 1 for the mission button, 2 for the main button, 3 for return, 0 when
 * nothing was released on a button, and -1 while loading. The sound index passed by reference
 * becomes 13 when a finger moves onto a button, 0 when a button is released, and 1 when a touch
 * ends elsewhere.
 */
#region Using Statements
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
#endregion

namespace SYDAZA
{
  public class ModeSelect : IDisposable
  {
    GraphicsContext graphics;

    Graphic_SelectBack back;

    Graphic_MainMode BUT_main;
    Graphic_MissionMode BUT_mission;
    Graphic_Return BUT_return;

    /// <summary>
    /// touch and dState are static, so every ModeSelect shares them, and constructing a new one
    /// sends all of them back to loading.
    /// </summary>
    static Sub.InputTouch touch;

    static DRAW_STATE dState;
    private enum DRAW_STATE
    {
      LOAD_G = 1,
      MAIN,
    }

    int se;


    public ModeSelect(GraphicsContext gr, Graphic_Return gRet)
    {
      graphics = gr;

      back = new Graphic_SelectBack();

      BUT_main = new Graphic_MainMode();
      BUT_mission = new Graphic_MissionMode();
      BUT_return = gRet;

      touch = new Sub.InputTouch();

      dState = DRAW_STATE.LOAD_G;
    }


    public int Run( ref int sePlay )
    {
      int ret = 0;
      se = sePlay;

      switch ( dState )
      {
        case DRAW_STATE.LOAD_G:
          ret = -1;
          // Each Load(true) returns false on its first build, so this chain stops once per loader.
          // After the files arrive, the fourth call is the first to reach MAIN.
          if ( !back.Load( false ) ) break;
          if ( !BUT_main.Load( false ) ) break;
          if ( !BUT_mission.Load( false ) ) break;

          if ( !back.Load( true ) ) break;
          if ( !BUT_main.Load( true ) ) break;
          if ( !BUT_mission.Load( true ) ) break;

          dState = DRAW_STATE.MAIN;
          break;

        case DRAW_STATE.MAIN:
          ret = Update();
          Render();
          break;

        default:
          break;
      }

      sePlay = se;

      return ret;
    }


    public int Update()
    {
      int ret = 0;

      touch.Update();

      // The hit box uses the corner where the button is drawn, (230, 44).
      if ( BUT_Collosion.Box( touch.PosX, touch.PosY, 230, 44, 200, 360 ) )
      {
        // The sound is requested only on the frame the highlight turns on, not on every frame the
        // finger stays on the button.
        if ( !BUT_mission.State ) se = 13;
        BUT_mission.State = true;
      }
      else
      {
        BUT_mission.State = false;
      }

      if ( BUT_Collosion.Box( touch.PosX, touch.PosY, 530, 44, 200, 360 ) )
      {
        if ( !BUT_main.State ) se = 13;
        BUT_main.State = true;
      }
      else
      {
        BUT_main.State = false;
      }

      if ( BUT_Collosion.Box( touch.PosX, touch.PosY, 840, 454, 70, 70 ) )
      {
        if ( !BUT_return.State ) se = 13;
        BUT_return.State = true;
      }
      else
      {
        BUT_return.State = false;
      }


      // Release uses the PosLast coordinates, and only the first matching button counts.
      if ( BUT_Collosion.Box( touch.PosLastX, touch.PosLastY, 230, 44, 200, 360 ) )
      {
        se = 0;
        BUT_mission.State = false;
        ret = 1;
      }
      else if ( BUT_Collosion.Box( touch.PosLastX, touch.PosLastY, 530, 44, 200, 360 ) )
      {
        se = 0;
        BUT_main.State = false;
        ret = 2;
      }
      else if ( BUT_Collosion.Box( touch.PosLastX, touch.PosLastY, 840, 454, 70, 70 ) )
      {
        se = 0;
        BUT_return.State = false;
        ret = 3;
      }
      else if ( touch.CountOld > 0 && touch.Count == 0 )
      {
        se = 1;
        touch.AllClear();
        touch.Update();
      }

      return ret;
    }


    public void Render()
    {
      graphics.SetClearColor( 0, 0, 0, 0 );
      graphics.Clear();

      Rpg.Draw2D.AutoClearTexts();

      back.Draw();

      BUT_mission.DrawBUT( 230, 44 );
      BUT_main.DrawBUT( 530, 44 );
      BUT_return.DrawBUT( 840, 454 );

      graphics.SwapBuffers();
    }


    public void Dispose()
    {
      // BUT_return is not disposed here because it came from the caller.
      back.Dispose();

      BUT_main.Dispose();
      BUT_mission.Dispose();

      back = null;

      BUT_main = null;
      BUT_mission = null;
    }
  }
}
