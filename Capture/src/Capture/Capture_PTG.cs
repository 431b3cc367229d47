/*
 * Binds the capture-device operations to the native vxCapture_PTG.dll through P/Invoke, with each
 * override handing its arguments straight to the matching stdcall export. The constructor only
 * stamps the vendor name and type into m_CamInfo and calls no export, so the object can be built
 * even when the DLL is absent. The library is loaded on the first forwarded call, and that call
 * throws DllNotFoundException if the DLL cannot be found.
 */
using System;
using ZENNERIO;
using System.Runtime.InteropServices;


namespace Capture
{
    /// <summary>
    /// Maps each CaptureDevice operation one to one onto an export of vxCapture_PTG.dll; return
    /// codes pass back unchanged.
    /// </summary>
    public class Capture_PTG : CaptureDevice
    {
        /// <summary>
        /// No EntryPoint is given, so each extern's method name is the export name looked up in the
        /// DLL, and renaming one here breaks its binding. StdCall must match the convention the
        /// exports were built with.
        /// </summary>
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int vxcapCheckForCameraDLL();

        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int vxcapGetVersion();
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int vxcapGetNumCams();
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapGetCamInfo(int nCam, ref VXCAMINFO CamInfo);

        /// <summary>
        /// The handle comes back through ref, so the native side writes the new camera handle
        /// straight into the caller's IntPtr variable.
        /// </summary>
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapOpenCam(ref IntPtr HCap, int nCamID);
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapCloseCam(IntPtr pHCap);
        /// <summary>
        /// The marshaller keeps the delegate alive only for the duration of this call. If native
        /// code invokes it later, the caller must hold a reference to the same delegate instance,
        /// or it may be collected while still registered.
        /// </summary>
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapRegisterGrabCallback(IntPtr pHCap, GrabCallbackDelegate pCapCB);

        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapStartGrab(IntPtr pHCap);
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapStopGrab(IntPtr pHCap);

        /// <summary>
        /// These two exports are named with the vx prefix but without cap, and the extern names
        /// must stay exactly so for the lookup to succeed.
        /// </summary>
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxLoadCamSettings(IntPtr pHCap, int value);
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxSaveCamSettings(IntPtr pHCap, int value);

        /// <summary>
        /// The parameter value comes back through ref int, while the setter below takes it by
        /// value.
        /// </summary>
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapGetParameter(IntPtr pHCap, VXCAMPARAM ID, ref int value);
        [DllImport("vxCapture_PTG.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern VXCAPRETCODE vxcapSetParameter(IntPtr pHCap, VXCAMPARAM ID, int value);

        /// <summary>
        /// Sets only the vendor name and type on the inherited m_CamInfo and calls no native
        /// export.
        /// </summary>
        public Capture_PTG()
        {
            m_CamInfo.szVendorName = "POINTGREY";
            m_CamInfo.nVendorType = VENDOR.VENDOR_PTG;
        }

        /// <summary>
        /// The three int-returning exports pass back raw ints rather than VXCAPRETCODE values, so
        /// their results are not return codes of that enum.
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

        /// <summary>
        /// Start and Stop take the handle by value, so the native side cannot change the caller's
        /// copy; only OpenCam hands a handle back.
        /// </summary>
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
