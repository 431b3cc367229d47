/*
 * Declares where a session number overlay may be placed, and a value struct grouping that position
 * with the overlay's colour, font size and session number text.
 */
using System.Drawing;

namespace Capture
{
    public enum SESSIONOVERLAYPOSITION : int
    {
        NONE = 0,
        TOPLEFT     = 1,
        TOPRIGHT    = 2,
        BOTTOMLEFT  = 3,
        BOTTOMRIGHT = 4,
    }


    //-----------------------------------------------
    // struct SESSIONOVERLAYSPEC
    //-----------------------------------------------
    public struct SESSIONOVERLAYSPEC
    {
         public SESSIONOVERLAYPOSITION Position;
         public Color  OverlayColor;
         public int    OverlayFontSize;
         public string SessionNumber;
    }
}
