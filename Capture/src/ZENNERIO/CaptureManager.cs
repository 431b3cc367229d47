/*
 * Finds cameras through the vendor-specific CaptureDevice subclasses and keeps the one that has
 * been opened. ConnectToCamera drives the flow: DisconnectAll, then UpdateCameraList, which uses
 * CheckInstalledAPIs to set the vendor presence flags and CheckForCameras to list cameras for each
 * present vendor into m_CameraInfos. An index into that list then chooses the vendor device to
 * create, and that device is opened with the enumerated camera ID. After a successful connect the
 * open device is always at index 0 of m_CaptureDevices. Progress is written through EventLogger.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Capture;

namespace ZENNERIO
{
    public class CaptureManager
    {
        private const int MAXDEVICES = 4;
        /// <summary>
        /// Rebuilt by every successful UpdateCameraList. Entries are grouped by vendor in the order
        /// IDS, AVT, PTG, PLA, then by each library's camera index; ConnectToCamera and
        /// DoCamSelector index into this order.
        /// </summary>
        public List<CaptureDevice.CameraInfo> m_CameraInfos = new List<CaptureDevice.CameraInfo>();

        //Private Variables
        private List<CaptureDevice> m_CaptureDevices = new List<CaptureDevice>();  

        //Customized cameras versions - once the default drivers are detected, then the capture devices are created.
        bool m_bIDSPresent = false;
        /// <summary>
        /// Presence flags written by CheckInstalledAPIs and read by CheckForCameras, so they
        /// reflect only the most recent check.
        /// </summary>
        bool m_bAVTPresent = false;
        bool m_bDALPresent = false;
        bool m_bPTGPresent = false;
        bool m_bPLAPresent = false;
        bool bAnythingInstalled = false;


        //Interface
        public int NumDevices() 
        {
            if (m_CaptureDevices == null)
            {
                return 0;
            }
            return m_CaptureDevices.Count; 
        }

        /// <summary>
        /// Returns null when no device exists; for a non-empty list an out-of-range n throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public CaptureDevice Device(int n) 
        {
            if (m_CaptureDevices.Count == 0)
            {
                return null;
            }
            return m_CaptureDevices[n];
        }

        /// <summary>
        /// True while the list holds a device, which after ConnectToCamera means an opened one.
        /// CloseAllCameras leaves its devices in the list, so this stays true after it.
        /// </summary>
        public bool IsConnected()
        {
            return NumDevices() > 0;
        }

        //Add capture devices
        public bool Create()
        {
            // Only clears existing devices through Destroy and always returns true; no devices are
            // added here.
            Destroy();
                        
            return true;
        }
        public void Destroy()
        {
            if (m_CaptureDevices.Count == 0)
            {
                return;
            }

            // Closes handles first so no native camera is left open once its device object is
            // dropped from the list.
            DisconnectAll();
            m_CaptureDevices.Clear();
        }

        public void DisconnectAll()
        {
            if (m_CaptureDevices.Count == 0)
            {
                return;
            }

            foreach (CaptureDevice CD in m_CaptureDevices)
            {
                // Closing an unopened device just returns false from CloseCamera, so every device
                // in the list can be passed through this loop.
                if (CD != null)
                {
                    CD.CloseCamera();
                }
            }
            m_CaptureDevices.Clear();
        }

       //Do Camera Selection and connect to the returned camera, if within range.
        public int DoCamSelector()
        {
            // With fewer than two known cameras no form is shown and 0 is returned, which as an
            // index picks the first entry.
            if (m_CameraInfos.Count < 2)
            {
                return 0;
            }

            // The form is built with the vendor types of only the first two entries and returns
            // its SelectedCamera after the modal dialog closes.
            FormCamSelector frmCamSelect = new FormCamSelector(m_CameraInfos[0].nVendorType, m_CameraInfos[1].nVendorType);
            frmCamSelect.ShowDialog();
            return frmCamSelect.SelectedCamera;
        }

        //Attempts to connect to a camera on the system.  Will prompt for error if there is a problem:  camera already in use, etc.
        // Return false if there is no installed Gige camera detected.
        public bool ConnectToFirstCamera()
        {
            return ConnectToCamera(0);
        }

        //Based on a device index
        public bool ConnectToCamera(int nIndex)
        {
            // Clearing first makes sure the device created below becomes index 0, which the open
            // call relies on.
            DisconnectAll();

            // Its return value is ignored; if no API is found, m_CameraInfos keeps entries from
            // the previous successful scan.
            UpdateCameraList();

            if (m_CameraInfos.Count == 0)
            {
                return false;
            }


            // Rejects indexes at or past the end, for example nIndex 2 with two cameras; a
            // negative index passes this test and the switch throws ArgumentOutOfRangeException.
            if (m_CameraInfos.Count <= nIndex)
            {
                return false;
            }

            switch (m_CameraInfos[nIndex].nVendorType)
            {
                case VENDOR.VENDOR_IDS:
                case VENDOR.VENDOR_AVT:
                case VENDOR.VENDOR_DALSA:
                    {
                        break;
                    }
                case VENDOR.VENDOR_PTG:
                    {
                        // A new device is created for the connection, separate from the temporary
                        // one used during enumeration.
                        m_CaptureDevices.Add(new Capture_PTG());
                        break;
                    }
                case VENDOR.VENDOR_PLA:
                    {
                        m_CaptureDevices.Add(new Capture_PLA());
                        break;
                    }
                default:
                    {
                        return false;
                    }
            }

            bool bRet = false;

            //If there are cameras connected, connect to them.
            if (!m_CaptureDevices[0].OpenCamera(m_CameraInfos[nIndex].vxCamInfo.dwCameraID))
            {
                // The unopened device is dropped, so IsConnected stays false.
                m_CaptureDevices.Clear();
                return false;
            }
            else
            {
                // Only the native camera info is copied in; the device's vendor type and name stay
                // as its own constructor set them.
                m_CaptureDevices[0].m_CamInfo.vxCamInfo = m_CameraInfos[nIndex].vxCamInfo;
                bRet = true;
            }

            return bRet;
        }

        public void StopAllCameras()
        {
            EventLogger.LogMsg("StopAllCameras()", EventLogger.EVENTTYPE.INFO);

            // NumDevices is re-evaluated on each pass, so the loop follows the list as it is now.
            for (int n = 0; n < NumDevices(); n++)
            {
                Device(n).Stop();
            }
       }

        public void CloseAllCameras()
        {
            EventLogger.LogMsg("CloseAllCameras()", EventLogger.EVENTTYPE.INFO);
            // Acquisition is stopped before the handles are closed. Devices stay in the list,
            // unlike with DisconnectAll.
            StopAllCameras();

            //Now close the camera handles.
            for (int n = 0; n < NumDevices(); n++)
            {
                Device(n).CloseCamera();
            }
        }

        //Updates the current list of cameras on the system, that are attached.
        public bool UpdateCameraList()
        {
            EventLogger.LogMsg("UpdateCameraList - Checking APIs installed.", EventLogger.EVENTTYPE.INFO);
            // Fails before clearing, so a system with no detected API keeps the old camera list.
            if (!CheckInstalledAPIs())
            {
                MessageBox.Show("No camera driver DLL's were detected on this system.  No cameras will be detected!");
                return false;
            }

            m_CameraInfos.Clear();

            EventLogger.LogMsg("UpdateCameraList - Checking Cameras connected.", EventLogger.EVENTTYPE.INFO);
            // The list was cleared above, so the scan rebuilds it from empty and nothing is
            // counted twice.
            CheckForCameras(ref m_CameraInfos);
            return true;       
        }

 

        //Try to detect Camera Drivers installed, that we know about and are supported.
        private bool CheckForCameras(ref List<CaptureDevice.CameraInfo> CameraInfos)
        {
            //We can only do this if we know the driver is installed.
            if (m_bIDSPresent)
            {
                // Each present vendor gets a temporary device used only to enumerate; it is never
                // opened and is dropped after the call.
                CaptureDevice CD = new Capture_IDS();
                CheckForCamerasType(CameraInfos, ref CD);
            }
            if (m_bAVTPresent)
            {
                CaptureDevice CD = new Capture_AVT();
                CheckForCamerasType(CameraInfos, ref CD);
            }
            if (m_bPTGPresent)
            {
                CaptureDevice CD = new Capture_PTG();
                CheckForCamerasType(CameraInfos, ref CD);
            }
            if (m_bPLAPresent)
            {
                CaptureDevice CD = new Capture_PLA();
                CheckForCamerasType(CameraInfos, ref CD);
            }

            return true;
        }

        /// <summary>
        /// Always returns true; indexes whose GetCameraInfo fails are skipped, so the list can be
        /// shorter than NumCams.
        /// </summary>
        private bool CheckForCamerasType(List<CaptureDevice.CameraInfo> CameraInfos, ref CaptureDevice CD)
        {
            // One struct is reused for every index; List.Add stores a copy of the value, so later
            // iterations do not alter earlier entries.
            CaptureDevice.CameraInfo CamInfo = new CaptureDevice.CameraInfo();
            // A zero or negative count adds nothing.
            int NumCams = CD.GetNumCams();
            if (NumCams > 0)
            {
                for (int n = 0; n < NumCams; n++)
                {
                    // On success CamInfo receives the device's whole m_CamInfo, so the vendor
                    // fields in each entry come from the enumerating device.
                    if (CD.GetCameraInfo(n, ref CamInfo))
                    {
                        EventLogger.LogMsg("GetCameraInfo:Vendor:" + CamInfo.szVendorName.ToString(), EventLogger.EVENTTYPE.INFO);
                        EventLogger.LogMsg("GetCameraInfo:CamID:" + CamInfo.vxCamInfo.dwCameraID.ToString(), EventLogger.EVENTTYPE.INFO);
                        EventLogger.LogMsg("GetCameraInfo:Serial:" + CamInfo.vxCamInfo.szCamSerial.ToString(), EventLogger.EVENTTYPE.INFO);
                        EventLogger.LogMsg("GetCameraInfo:Name:" + CamInfo.vxCamInfo.szName.ToString(), EventLogger.EVENTTYPE.INFO);
                        CameraInfos.Add(CamInfo);
                    }
                }
            }
            return true;

        }

        //Tests which of the supported camera APIs are installed.  Only the PLeora API is currently checked.
        private bool CheckInstalledAPIs()
        {
            // Reset before OR-ing in each result, so an earlier scan's true cannot carry over.
            bAnythingInstalled = false;

            m_bPLAPresent = CheckInstalledAPI_PLA();
            bAnythingInstalled |= m_bPLAPresent;
            EventLogger.LogMsg("CheckInstalledAPI_PLA() = " + m_bPLAPresent.ToString(), EventLogger.EVENTTYPE.INFO);

            EventLogger.LogMsg("Overall, CheckInstalledAPIs() = " + bAnythingInstalled.ToString(), EventLogger.EVENTTYPE.INFO);
            return bAnythingInstalled;
        }

        private bool CheckInstalledAPI_IDS()
        {
            // Throwaway device used only to probe the library and then the driver.
            CaptureDevice CD = new Capture_IDS();

            // The driver is probed only after the capture library loads; either failure makes the
            // result false, with a log line naming which check failed.
            if (CD.CaptureLibraryInstalled())
            {
                EventLogger.LogMsg("IDS CaptureLibraryInstalled() =OK", EventLogger.EVENTTYPE.INFO);
                if (CD.DriverInstalled())
                {
                    EventLogger.LogMsg("IDS DriverInstalled() =OK", EventLogger.EVENTTYPE.INFO);
                    return true;
                }
                else
                {
                    EventLogger.LogMsg("IDS DriverInstalled() =FALSE", EventLogger.EVENTTYPE.INFO);
                    return false;
                }
            }
            else
            {
                EventLogger.LogMsg("IDS CaptureLibraryInstalled() =FALSE", EventLogger.EVENTTYPE.INFO);
                return false;
            }
        }

        private bool CheckInstalledAPI_AVT()
        {

            // Same two-step probe as for IDS: library first, then driver.
            CaptureDevice CD = new Capture_AVT();
            if (CD.CaptureLibraryInstalled())
            {
                EventLogger.LogMsg("AVT CaptureLibraryInstalled() =OK", EventLogger.EVENTTYPE.INFO);
                if (CD.DriverInstalled())
                {
                    EventLogger.LogMsg("AVT DriverInstalled() =OK", EventLogger.EVENTTYPE.INFO);
                    return true;
                }
                else
                {
                    EventLogger.LogMsg("AVT DriverInstalled() =FALSE", EventLogger.EVENTTYPE.INFO);
                    return false;
                }
            }
            else
            {
                EventLogger.LogMsg("AVT CaptureLibraryInstalled() =FALSE", EventLogger.EVENTTYPE.INFO);
                return false;
            }
        }

        private bool CheckInstalledAPI_PTG()
        {
            // Same two-step probe as for IDS: library first, then driver.
            CaptureDevice CD = new Capture_PTG();

            if (CD.CaptureLibraryInstalled())
            {
                EventLogger.LogMsg("PTG CaptureLibraryInstalled() =OK", EventLogger.EVENTTYPE.INFO);
                if (CD.DriverInstalled())
                {
                    EventLogger.LogMsg("PTG DriverInstalled() =OK", EventLogger.EVENTTYPE.INFO);
                    return true;
                }
                else
                {
                    EventLogger.LogMsg("PTG DriverInstalled() =FALSE", EventLogger.EVENTTYPE.INFO);
                    return false;
                }
            }
            else
            {
                EventLogger.LogMsg("PTG CaptureLibraryInstalled() =FALSE", EventLogger.EVENTTYPE.INFO);
                return false;
            }
        }

        //PLeora Camera support
        private bool CheckInstalledAPI_PLA()
        {
            // Same two-step probe as for IDS; its result is the only one CheckInstalledAPIs
            // records.
            CaptureDevice CD = new Capture_PLA();

            if (CD.CaptureLibraryInstalled())
            {
                EventLogger.LogMsg("PLeorA CaptureLibraryInstalled() =OK", EventLogger.EVENTTYPE.INFO);
                if (CD.DriverInstalled())
                {
                    EventLogger.LogMsg("PLeorA DriverInstalled() =OK", EventLogger.EVENTTYPE.INFO);
                    return true;
                }
                else
                {
                    EventLogger.LogMsg("PLeorA DriverInstalled() =FALSE", EventLogger.EVENTTYPE.INFO);
                    return false;
                }
            }
            else
            {
                EventLogger.LogMsg("PLeorA CaptureLibraryInstalled() =FALSE", EventLogger.EVENTTYPE.INFO);
                return false;
            }
        }
    }



}
