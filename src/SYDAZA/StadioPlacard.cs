using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Rpg;
using Sub;

namespace SYDAZA
{
    public enum GAME_STATE
    {
        MAIN=1,
        TITLE=2,
        MISSION=3,
        MODE_SELECT=4,
        HISCORE=5,
        CREDIT=6,
        IPL=7,
        END=8,
        WATING=9,
    }

    public enum PANEL
    {
        /// <summary>
        /// SPACE is -1 so the six animals keep indexes 0 to 5.
        /// </summary>
        SPACE=-1,
        Dog=0,
        Rabbit=1,
        Bear=2,
        Fish=3,
        Sheep=4,
        Cat=5,
    }
}
