/*
 * Defines an abstract wrapper around one vendor camera library. Subclasses supply the protected
 * abstract calls, and the public methods turn each one into a bool. Every method that needs a
 * handle returns false until OpenCamera has filled m_hCam. A return code other than VXCR_OK counts
 * as failure, and exceptions are caught and either shown in a MessageBox or dropped. The usual
 * order is OpenCamera, RegisterGrabCallback, StartGrab, Stop, CloseCamera. The grab callback path
 * is static and shared by all instances: native code calls CBHandler, which forwards each frame to
 * the one registered user delegate.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ZENNERIO
{
    //VxCapture prototypes


    public abstract class CaptureDevice
    {
        /// <summary>
        /// Status codes returned by the abstract calls; the wrappers test only for VXCR_OK, so
        /// every other value, including the 16 and 32 entries, becomes a plain false.
        /// </summary>
        public enum VXCAPRETCODE
        {
            VXCR_OK = 0,
            VXCR_ERR = 1,
            VXCR_ERR_ALLOC = 2,
            VXCR_ERR_CAMINIT = 3,
            VXCR_ERR_TIMEOUT = 4,
            VXCR_ERR_PARAM = 5,
            VXCR_ERR_GRABBING = 6,

            VXCR_ERR_INVALID_PARAM = 16,
            VXCR_ERR_INVALID_VALUE = 32
        }

        /// <summary>
        /// These three public entry points have no handle parameter; CaptureLibraryInstalled and
        /// DriverInstalled call them only to see whether the library can be loaded and called.
        /// </summary>
        public abstract int GetVersion();
        public abstract int CheckForCameraDLL();
        public abstract int GetNumCams();

        protected abstract VXCAPRETCODE GetCamInfo(int nCam, ref VXCAMINFO CamInfo);

        protected abstract VXCAPRETCODE OpenCam(ref IntPtr HCap, int nCamID);
        /// <summary>
        /// Native handle of the open camera; IntPtr.Zero means none is open. OpenCam writes it
        /// through its ref parameter, and CloseCamera puts it back to zero after a close that does
        /// not throw.
        /// </summary>
        protected IntPtr m_hCam = IntPtr.Zero;

        protected abstract VXCAPRETCODE CloseCam(IntPtr pHCap);
        protected abstract VXCAPRETCODE SetGrabCallback(IntPtr pHCap, GrabCallbackDelegate pCapCB);
        protected abstract VXCAPRETCODE Start(IntPtr pHCap);
        protected abstract VXCAPRETCODE Stop(IntPtr pHCap);

        protected abstract VXCAPRETCODE LoadCamSettings(IntPtr pHCap, int nSet);
        protected abstract VXCAPRETCODE SaveCamSettings(IntPtr pHCap, int nSet);

        protected abstract VXCAPRETCODE GetParameter(IntPtr pHCap, VXCAMPARAM ID, ref int value);
        protected abstract VXCAPRETCODE SetParameter(IntPtr pHCap, VXCAMPARAM ID, int value);




        /// <summary>
        /// Marshalled by reference into GetCamInfo, so the field order, the 4-byte packing and the
        /// 32-bit integer widths must stay matched to the native structure; the two strings cross
        /// as ANSI character pointers (LPStr).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct VXCAMINFO
        {
            public Int32 dwCameraID;
            public Int32 dwInUse;
            [MarshalAs(UnmanagedType.LPStr)]
            public string szCamSerial;
            [MarshalAs(UnmanagedType.LPStr)]
            public string szName;
        };

        // 6.2 Standard camera parameters 
        public enum VXCAMPARAM
        {
            /* capture/framerate */
            VXCP_FRAMERATE_CUR = 0x1,
            VXCP_FRAMERATE_MIN = 0x2,
            VXCP_FRAMERATE_MAX = 0x3,
    
            /* pixelclock */
            VXCP_PIXEL_CLOCK_CUR    = 0x5,
            VXCP_PIXEL_CLOCK_MIN    = 0x6,
            VXCP_PIXEL_CLOCK_MAX    = 0x7,

            /* exposure */
            VXCP_EXPOSURE_CUR        = 0x10,
            VXCP_EXPOSURE_MIN        = 0x20,
            VXCP_EXPOSURE_MAX        = 0x30,

            /* gain level/control */
            VXCP_SENSOR_GAIN        = 0x40,
            VXCP_SENSOR_GAMMA        = 0x50,

            /* auto functions */
            VXCP_AUTOEXPOSURETGT_ACT    = 0x100,
            VXCP_AUTOEXPOSURETGT_CUR    = 0x200,
            VXCP_AUTOEXPOSURETGT_MIN    = 0x300,
            VXCP_AUTOEXPOSURETGT_MAX    = 0x400,
    
            VXCP_AUTOEXPOSURERATE_CUR    = 0x500,
            VXCP_AUTOEXPOSURERATE_MIN    = 0x600,
            VXCP_AUTOEXPOSURERATE_MAX    = 0x700,

            VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR = 0x800,
 
            VXCP_AUTOWHITEBALANCE_ACT    = 0x1000,
            VXCP_AUTOWHITEBALANCE_RED    = 0x2000,
            VXCP_AUTOWHITEBALANCE_GRN    = 0x3000,
            VXCP_AUTOWHITEBALANCE_BLU    = 0x4000,

            /* Color / White Balance */
            VXCP_WHITEBALANCEONCE_ACT    = 0x8000,
            VXCP_WHITEBALANCE_DEFAULT    = 0x8004, /* Type 1 : Param1 is the type [refer to 60001] and the actual YUV white balance is Param2 */
            VXCP_WHITEBALANCE_U            = 0x8001,
            VXCP_WHITEBALANCE_V            = 0x8002,
            VXCP_WHITEBALANCE_SAT        = 0x8003,

            /* binning */
            VXCP_SENSORBINNING_X1_ACT    = 0x10000,
            VXCP_SENSORBINNING_X2_ACT    = 0x20000,
            VXCP_SENSORBINNING_X3_ACT    = 0x30000,

            /* PTZ, PT controls */
            VXCP_ZOOM_STOP                     = 0x100001,
            VXCP_ZOOM_INCREASE_START        = 0x100002,
            VXCP_ZOOM_DECREASE_START        = 0x100003,
            VXCP_ZOOM_INCREMENT                = 0x100004,
            VXCP_ZOOM_DECREMENT                = 0x100005,
            VXCP_ZOOM_SET_ABSOLUTE            = 0x100006,

            VXCP_FOCUS_STOP                    = 0x200001,
            VXCP_FOCUS_INCREASE_START        = 0x200002,
            VXCP_FOCUS_DECREASE_START        = 0x200003,
            VXCP_FOCUS_INCREMENT            = 0x200004,
            VXCP_FOCUS_DECREMENT            = 0x200005,
            VXCP_FOCUS_AUTO_ACT                = 0x200006
        }

        /// <summary>
        /// Image descriptor nested inside CBDATA and read from native memory, so its field order
        /// and types must stay in step with the native layout; the four IntPtr fields point at
        /// pixel buffers that are not copied into managed memory.
        /// </summary>
        public struct CAPIMG
        {
            public IntPtr pYData;
            public IntPtr pRData;
            public IntPtr pGData;
            public IntPtr pBData;
            public int nWidth;
            public int nPitch;
            public int nHeight;
            public int nImgLength;
            public int nChannels;
            public int fPAR;
        };


        // A callback function that is called by the camera dll (through the function CameraAqcuisition())
        // is of type CAP_GrabCallback, which is a pointer to CAP_GrabCallback function. This function
        // is provided by the vximg dll.

        // CAP_GrabCallback will have to provide a callback of the signature below.
        // typedef void GrabCallback(const VXC_CBDATA* pCBData);

        public  struct CBDATA
        {
            /// <summary>
            /// Arrives by reference in every grab callback, together with the image described by
            /// CapImg.
            /// </summary>
            public int nRingBufIndx;
            public int nRingBufLength;
            public CAPIMG CapImg;
        };

        /// <summary>
        /// Managed-only record that pairs a vendor tag and display name with the native camera
        /// info; GetCameraInfo returns it as a whole copy.
        /// </summary>
        public struct CameraInfo
        {
            public VENDOR nVendorType;
            public string szVendorName;
            public VXCAMINFO vxCamInfo;
        };

        //to c# from:
        //typedef void (WINAPI *VXC_GrabCallback)(const VXC_CBDATA* pCBData);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void GrabCallbackDelegate(ref CBDATA mStruct);

        /// <summary>
        /// Kept in a static readonly field so the delegate handed to native code as a function
        /// pointer stays reachable and is not garbage-collected while the library can still call
        /// it; this instance, not the user's delegate, is the one registered.
        /// </summary>
        private static readonly GrabCallbackDelegate m_PinnedCapCBDelegate =  new GrabCallbackDelegate(CBHandler);
        /// <summary>
        /// Counts callback invocations across all instances, since CBHandler is static.
        /// </summary>
        private static int m_nCounter = 0;
        public CaptureDevice()
        {
            // Defaults for a device with no vendor identity; szVendorName is used as the prefix of
            // the missing-entry-point message in CaptureLibraryInstalled.
            m_CamInfo.nVendorType = VENDOR.VENDOR_NONE;
            m_CamInfo.szVendorName = "No Camera";
        }

        //Returns true if the vendor dlls are correctly installed
        public bool CaptureLibraryInstalled()
        {
            try
            {
                // The version number is discarded; the call is only a probe of whether the DLL and
                // its export can be reached.
                GetVersion();
            }
            catch (System.DllNotFoundException)
            {
                return false;
            }
            catch (System.EntryPointNotFoundException)
            {
                // A library that loads but lacks the export is reported to the user, while a
                // library that cannot be found fails without any message. Other exception types
                // are not caught here and reach the caller.
                MessageBox.Show(m_CamInfo.szVendorName + ": Capture DLL missing the GetVersion Entry Point.");
                return false;
            }
            return true;
        }

        //Returns true if the vendor drivers are correctly installed.
        public bool DriverInstalled()
        {
            try
            {
                // Only DllNotFoundException is caught, so a missing entry point here throws out to
                // the caller instead of returning false.
                CheckForCameraDLL();
                
            }
            catch(System.DllNotFoundException)
            {
                return false;
            }
            return true;
       }

        //Return the number of camers connected.
        public int NumCamerasConnected()
        {
            DriverInstalled();
            return 0;
        }

        //Fetch Camera Info.  Index = camera index.  Return Info.
        public bool GetCameraInfo(int nCam, ref CameraInfo CamInfo)
        {
            // Resets the stored native info before the query, with both strings set to 16 'x'
            // characters rather than null, so that fields the call does not write never carry data
            // from an earlier camera.
            m_CamInfo.vxCamInfo = new VXCAMINFO();
            m_CamInfo.vxCamInfo.dwInUse = 0;
            m_CamInfo.vxCamInfo.dwCameraID = 0;
            m_CamInfo.vxCamInfo.szName = new string('x', 16);
            m_CamInfo.vxCamInfo.szCamSerial = new string('x', 16);

            try
            {
                // On a non-OK code or an exception the caller's CamInfo is left untouched, but
                // m_CamInfo.vxCamInfo keeps the reset or partly filled values.
                if (GetCamInfo(nCam, ref m_CamInfo.vxCamInfo) != VXCAPRETCODE.VXCR_OK)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Opps.  Something went wrong.  Information:" + e.Message);
                return false;
            }

            // Copies the whole struct, including this device's vendor type and name, so callers
            // get an independent snapshot of it.
            CamInfo = m_CamInfo;
            return true;
        }

        public bool OpenCamera(int CamID)
        {
            try
            {
                // No check is made for an already open handle, so calling this twice overwrites
                // m_hCam with the second handle.
                if (OpenCam(ref m_hCam, CamID) != VXCAPRETCODE.VXCR_OK)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Problem encountered whilst opening camera. " + e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false without calling native code when no camera is open.
        /// </summary>
        public bool CloseCamera()
        {
            if (m_hCam == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                // The return code of CloseCam is ignored. If CloseCam throws, m_hCam is not
                // cleared and the device still looks open to every other method.
                CloseCam(m_hCam);
                m_hCam = IntPtr.Zero;
            }
            catch (Exception e)
            {
                MessageBox.Show("Problem encountered whilst closing camera. " + e.ToString());
                return false;
            }
            return true;
        }

        public bool StartGrab()
        {

            if (m_hCam == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                // Unlike most wrappers, a non-OK start code is also shown to the user before
                // returning false.
                if (Start(m_hCam) != VXCAPRETCODE.VXCR_OK)
                {
                    MessageBox.Show("Camera live acquisition failed.");
                    return false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Problem encountered whilst starting grab acquisition. " + e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Public overload with no parameters; the call inside resolves to the protected abstract
        /// Stop(IntPtr) by its parameter list.
        /// </summary>
        public bool Stop()
        {
            if (m_hCam == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                // The native return code is ignored, so this reports true whenever the call does
                // not throw.
                Stop(m_hCam);
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to Stop Live Acquisition. " + e.ToString());
                return false;
            }
            return true;
        }

        //Camera Parameters
        public bool GetCamParameter(VXCAMPARAM ID, ref int value)
        {
            if (m_hCam == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                // The caller's value is only meaningful when this returns true; on failure it
                // holds whatever GetParameter left in it, or its input.
                if (GetParameter(m_hCam, ID, ref value) != VXCAPRETCODE.VXCR_OK)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        public bool SetCamParameter(VXCAMPARAM ID, int value)
        {
            if (m_hCam == IntPtr.Zero)
            {
                return false;
            }
            try
            {
                if (SetParameter(m_hCam, ID, value) != VXCAPRETCODE.VXCR_OK)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        //Grab Callback handling
       public static void CBHandler(ref CBDATA mStruct)
        {
            m_nCounter++;
            // If no user delegate was ever stored, this Invoke on a null field throws
            // NullReferenceException inside the native callback.
            m_CapCBDelegateUser.Invoke(ref mStruct);
        }


        //The callback that the capture engine will call every new image.
        static GrabCallbackDelegate m_CapCBDelegateUser;

        public bool RegisterGrabCallback(GrabCallbackDelegate CapCBDelegate, Object context)
        {
            if (m_hCam == IntPtr.Zero)
            {
                return false;
            }
            try
            {
                // Stored before native registration so the first frame already finds a target. If
                // the registration then fails, the slot still holds the new delegate.
                m_CapCBDelegateUser = CapCBDelegate;
                // Native code gets the static trampoline, not CapCBDelegate, so the function
                // pointer stays valid however long the caller keeps its own delegate.
                if(SetGrabCallback(m_hCam, m_PinnedCapCBDelegate ) != VXCAPRETCODE.VXCR_OK)
                {
                    MessageBox.Show("Failed to register capture callback.");
                    return false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Something went wrong setting the grab callback:" + e.Message);
                return false;
            }
           
            return true;
        }

        /// <summary>
        /// Uses user set 1 when no set number is given; the call resolves to the public int
        /// overload, not the protected abstract one.
        /// </summary>
        public bool LoadCamSettings()
        {
            return LoadCamSettings(1);
        }

        public bool LoadCamSettings(int nUserSet)
        {
            if (m_hCam == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                // Two-argument overload that reaches the subclass's native load for the given set;
                // the public overloads differ from the abstract ones only by their parameter
                // lists.
                if (LoadCamSettings(m_hCam, nUserSet) != VXCAPRETCODE.VXCR_OK)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses user set 1 when no set number is given, the same default as LoadCamSettings.
        /// </summary>
        public bool SaveCamSettings()
        {
            return SaveCamSettings(1);
        }

        public bool SaveCamSettings(int nUserSet)
        {
            if (m_hCam == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                // Any non-OK code and any exception both come back as a silent false.
                if (SaveCamSettings(m_hCam, nUserSet) != VXCAPRETCODE.VXCR_OK)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }


        //Public interface variables
        public CameraInfo m_CamInfo;
    }
}
