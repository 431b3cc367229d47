/*
 * Declares the CIRCLE struct, with integer X and Y and double Radius and Q, and the VENDOR codes 0
 * to 5.
 */
namespace ZENNERIO
{
    public struct CIRCLE
    {
        public int X;
        public int Y;
        public double Radius;
        public double Q;
    }

    public enum VENDOR : int
    {
        VENDOR_NONE = 0,
        VENDOR_IDS  = 1,
        VENDOR_AVT  = 2,
        VENDOR_DALSA = 3,
        VENDOR_PTG = 4,
        VENDOR_PLA = 5
    }

}
