/*
 * Loads the ranking background into a single sprite and draws it. It uses the same two-step Load
 * as the other graphics classes: false polls whether the file has arrived, and true builds the
 * texture once and returns true only on later calls.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace SYDAZA
{
  public class Graphic_rankingBack : IDisposable
  {
    Sub.SpriteSet spSet;
    Rpg.LoadFile load;

    bool flag;

    public Graphic_rankingBack()
    {
      load = new Rpg.LoadFile( "/Application/graphics/ranking/ranking01.png" );

      flag = false;
    }

    public bool Load( bool mode )
    {
      if ( !mode )
      {
        return load.LoadFlag;
      }
      else
      {
        if ( !flag )
        {
          spSet = new Sub.SpriteSet();

          spSet.Set( new Texture2D( load.GetBuffer(), false ) );

          flag = true;

          return false;
        }
        else
        {
          return true;
        }
      }
    }


    public void Draw( int x, int y )
    {
      spSet.Draw( x, y );
    }
    public void Draw()
    {
      Draw( 0, 0 );
    }

    public void Dispose()
    {
      load.Dispose();
      load = null;

      // Assumes Load(true) has built the sprite, since it is disposed without a null check.
      spSet.Dispose();
      spSet = null;
    }
  }
}
