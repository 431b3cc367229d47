/*
 * Holds one camera channel's exposure, gain, histogram bounds and gamma, defaulting to auto
 * exposure, no gain, histogram bounds 0 and 255, and gamma 100.
 */
namespace Capture
{
    public class CameraChannelSettings
    {
        public int Validity;
        public int Exposure;
        public int Gain;
        public int HistTop;
        public int HistBot;
        public int Gamma;
        public CameraChannelSettings()
        {
            Validity = 0;//no fine exposure setting
            Exposure = 0;//auto exposure
            Gain = 0;//no gain
            HistTop = 255;
            HistBot = 0;
            Gamma = 100;
        }
    }
}
