/*
 * Binds the camera capture device to the native vxCapture_PLA.dll library. Each override of
 * CaptureDevice forwards its arguments to the matching export and returns that export's result
 * unchanged, with no checks or state of its own. The capture handle that OpenCam writes out is the
 * value passed on to the close, grab, callback, settings and parameter calls. The constructor only
 * tags the inherited camera info with this vendor's name and VENDOR_PLA.
 */
using System;
using ZENNERIO;
using System.Runtime.InteropServices;


namespace Capture
{
    public class Capture_PLA : CaptureDevice
    {
        /// <summary>
        /// Each import binds by export name to vxCapture_PLA.dll, which is loaded on the first call
        /// to any of them; StdCall must match how the DLL exports these functions, or the stack is
        /// left unbalanced after each call.
        /// </summary>
        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int vxcapCheckForCameraDLL();

        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int vxcapGetVersion();
        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int vxcapGetNumCams();
        /// <summary>
        /// The native side fills the caller's VXCAMINFO in place through the ref, so the managed
        /// struct layout must match the native one field for field.
        /// </summary>
        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapGetCamInfo(int nCam, ref VXCAMINFO CamInfo);

        /// <summary>
        /// On success the native side writes the new capture handle into HCap; that handle is the
        /// pHCap every later per-camera call here takes.
        /// </summary>
        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapOpenCam(ref IntPtr HCap, int nCamID);
        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapCloseCam(IntPtr pHCap);
        /// <summary>
        /// Native code keeps only a function pointer to this delegate, so the caller must keep the
        /// delegate object referenced for as long as grabbing may invoke it, or the garbage
        /// collector can reclaim it.
        /// </summary>
        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapRegisterGrabCallback(IntPtr pHCap, GrabCallbackDelegate pCapCB);

        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapStartGrab(IntPtr pHCap);
        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapStopGrab(IntPtr pHCap);

        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxLoadCamSettings(IntPtr pHCap, int value);
        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxSaveCamSettings(IntPtr pHCap, int value);

        /// <summary>
        /// The parameter's value comes back through the ref int; the return value is only the
        /// status code.
        /// </summary>
        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapGetParameter(IntPtr pHCap, VXCAMPARAM ID, ref int value);
        [DllImport("vxCapture_PLA.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapSetParameter(IntPtr pHCap, VXCAMPARAM ID, int value);

        /// <summary>
        /// Sets fields of the inherited camera info at construction, before any native call is
        /// made.
        /// </summary>
        public Capture_PLA()
	    {
            m_CamInfo.szVendorName = "PLEORA";
            m_CamInfo.nVendorType = VENDOR.VENDOR_PLA;
	    }

        /// <summary>
        /// Because this itself calls into the DLL, a DLL that cannot be found makes the call throw
        /// DllNotFoundException instead of returning a value.
        /// </summary>
        public override int CheckForCameraDLL()
        {
            return vxcapCheckForCameraDLL();
        }

        public override int GetVersion()
        {
            return vxcapGetVersion();
        }

        public override int GetNumCams()
        {
            return vxcapGetNumCams();
        }

        protected override VXCAPRETCODE GetCamInfo(int nCam, ref VXCAMINFO CamInfo)
        {
            return vxcapGetCamInfo(nCam, ref CamInfo);
        }

        protected override VXCAPRETCODE OpenCam(ref IntPtr HCap, int nCamID)
        {
            return vxcapOpenCam(ref HCap, nCamID);
        }

        protected override VXCAPRETCODE CloseCam(IntPtr pHCap)
        {
            return vxcapCloseCam(pHCap);
        }

        protected override VXCAPRETCODE SetGrabCallback(IntPtr pHCap, GrabCallbackDelegate pCapCB)
        {
            return vxcapRegisterGrabCallback(pHCap, pCapCB);
        }

        protected override VXCAPRETCODE Start(IntPtr pHCap)
        {
            return vxcapStartGrab(pHCap);
        }

        protected override VXCAPRETCODE Stop(IntPtr pHCap)
        {
            return vxcapStopGrab(pHCap);
        }

        protected override VXCAPRETCODE LoadCamSettings(IntPtr pHCap, int value)
        {
            return vxLoadCamSettings(pHCap, value);
        }
        protected override VXCAPRETCODE SaveCamSettings(IntPtr pHCap, int value)
        {
            return vxSaveCamSettings(pHCap, value);
        }

        protected override VXCAPRETCODE GetParameter(IntPtr pHCap, VXCAMPARAM ID, ref int value)
        {
            return vxcapGetParameter(pHCap, ID, ref value);
        }
        protected override VXCAPRETCODE SetParameter(IntPtr pHCap, VXCAMPARAM ID, int value)
        {
            return vxcapSetParameter(pHCap, ID, value);
        }
    }
}
