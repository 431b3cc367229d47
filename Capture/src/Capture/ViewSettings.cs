/*
 * Declares ANNOTATIONTYPE, numbered NONE 0 to SCALEBAR 10, and FLUOR_CHANNEL, with BRIGHTFIELD at
 * -1 and BLUE, GREEN and RED at 0, 1 and 2.
 */
namespace Capture
{
    public enum ANNOTATIONTYPE : int
    {
        NONE = 0,
        LINE = 1,
        CIRCLE = 2,
        RECTANGLE = 3,
        ARROW = 4,
        TEXT = 5,
        MEASUREDLINE = 6,
        CALIBRATIONLINE = 7,
        SECTION = 8,
        BLOCK = 9,
        SCALEBAR = 10
    }

    public enum FLUOR_CHANNEL : int
    {
        BRIGHTFIELD = -1,
        RED = 2,
        GREEN = 1,
        BLUE = 0
    }
}
