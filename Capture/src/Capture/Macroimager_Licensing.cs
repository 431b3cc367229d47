/*
 * Ties the software license to the camera rather than the PC and caches what the license allows.
 * MacroImagerLic replaces the machine code checked by the CryptoLicense base class with an 8-byte
 * value built from the camera serial, and MacroimagerLicManager builds a fresh instance with the
 * same validation key for each operation. RefreshLicInfo loads the license from the registry and
 * fills static flags and display strings that the Is/Has getters return, so it must run before
 * those getters mean anything. LoadLic imports a license file into the registry, and DeleteLic
 * clears the registry license.
 */
using System;
using System.Collections.Generic;
using System.Management;

using LogicNP.CryptoLicensing;

namespace Capture
{
    /// <summary>
    /// License whose machine code is the camera serial bytes set by SetCamSerial.
    /// </summary>
    class MacroImagerLic : CryptoLicense
    {
        /// <summary>
        /// Eight-byte machine code; bytes SetCamSerial does not write keep their previous value,
        /// which is 0 in a new instance.
        /// </summary>
        public Byte[] m_szCamSerial = new Byte[8];

        /// <summary>
        /// Return the machine code that uniquely identifies the target machine.
        /// </summary>
        /// <returns>The machine code.</returns>

        public override byte[] GetLocalMachineCode()
        {
            // Returns the array itself, so later SetCamSerial calls change the code this instance
            // reports.
            return m_szCamSerial;
        }
        /// <param name="szSerial">The 8 byte (maximum) hardware serial number of the camera.
        /// If string is less than this, it is padded by 00.
        ///
        /// Note this conversion occurs in reverse.</param>
        public void SetCamSerial(string szSerial)
        {
            // A null serial leaves the bytes unchanged.
            if (szSerial == null)
            {
                return;
            }
            // A serial longer than eight characters uses its last eight in reverse order:
            // "ABCDEFGHIJ" gives J, I, H, G, F, E, D, C. Each char is cast to a byte, keeping only
            // its low 8 bits.
            if (szSerial.Length > 8)
            {
                int j = szSerial.Length - 1;
                for (int i = 0; i < 8; i++)
                {
                    m_szCamSerial[i] = (Byte)(szSerial[j - i]);
                }
                return;
            }
            // Up to eight characters are copied in order from byte 0; "AB12" fills bytes 0 to 3
            // and leaves 4 to 7 as they were.
            for (int i = 0; i < szSerial.Length; i++)
            {
                m_szCamSerial[i] = (Byte)(szSerial[i]);
            }

        }
    }


    /// <summary>
    /// Static license state for the whole program; each operation builds and configures its own
    /// MacroImagerLic.
    /// </summary>
    internal static class MacroimagerLicManager
    {
        /// <summary>
        /// Assigned to every license instance here before it loads, saves or reports a code.
        /// </summary>
        public const string ValidationKey = @"ACAACACjAlHWLNF+2wMAAQAB";//this is the public key.
        /// <summary>
        /// License code saved to the registry when RefreshLicInfo cannot load one there.
        /// </summary>
        public const string EvaluationKey = @"YOUR-EVALUATION-LICENSE-CODE";
        /// <summary>
        /// Passes back through Code the machine code string built from the camera serial; nothing
        /// is loaded or saved, and the result is always true.
        /// </summary>
        public static bool GetCameraCode(ref string Code , string szCamSerialNumber)
        {
            MacroImagerLic lic = new MacroImagerLic();
            lic.ValidationKey = ValidationKey;
            lic.SetCamSerial(szCamSerialNumber);

            Code = String.Copy (lic.GetLocalMachineCodeAsString ());
            return true;
        }

        /// <summary>
        /// Cached results of the last RefreshLicInfo, read by the Is/Has getters.
        /// </summary>
        static bool m_bLicensed = false;
        static bool m_bEvaluation = false;
        static bool m_bImgComparisonModule = false;

        static bool m_bFluorescenceModule = false;
        static bool m_bAnnotationModule = false;
        static bool m_bCalibrationModule = false;
        static bool m_bDesktop = false;
        /// <summary>
        /// Display strings set by RefreshLicInfo: the company or user name and the license type.
        /// </summary>
        public static string m_szCompany = "Unregistered";
        public static string m_szLicType = "Unregistered";

        /// <summary>
        /// Feature numbers passed to IsFeaturePresentEx.
        /// </summary>
        enum MyFeatures { ImgComparisonModule = 1 , FluorescenceModule = 2 , AnnotationModule = 3 , Calibration = 4 , Desktop = 5 };

        /// <param name="szCamSerialNumber">Provide the 8 byte HW serial number of the camera. This forces
        /// a new license code to be generated, and Licensed status. If null is provided,
        /// the software will simply load the current license code, whatever that implies.</param>
        /// <returns>True or False (false is an error.)</returns>
        public static bool RefreshLicInfo(string szCamSerialNumber)
        {


            // Each call works on a fresh instance bound to the given camera serial and reads the
            // license from the registry.
            MacroImagerLic mylic = new MacroImagerLic ();
            mylic.ValidationKey = ValidationKey;

            mylic.SetCamSerial(szCamSerialNumber);

            mylic.StorageMode = LicenseStorageMode.ToRegistry;

            // If loading fails, the evaluation code is assigned and saved to the registry; the
            // status check below then sets the flags from the code the instance now holds.
            if (!mylic.Load())
            {
                m_szCompany = "Unregistered";
                m_szLicType = "Unregistered";
                mylic.LicenseCode = MacroimagerLicManager.EvaluationKey;
                mylic.Save();
                m_bLicensed = false;
                m_bEvaluation = false;
            }
            String code = mylic.GetLocalMachineCodeAsString();
            // For a valid evaluation license the type reads like "Evaluation Day 3 of 30"; for a
            // full license the company comes from the "Registered User" field of the user data,
            // split on "#".
            if (mylic.Status == LicenseStatus.Valid)
            {
                m_bLicensed = true;
                if (mylic.IsEvaluationLicense())
                {
                    m_szCompany = "Evaluation";
                    m_szLicType = "Evaluation Day " + mylic.CurrentUsageDays.ToString() + " of " + mylic.MaxUsageDays.ToString();
                    m_bEvaluation = true;
                }
                else
                {
                    m_szCompany = mylic.ParseUserData("#")["Registered User"] as string;
                    m_szLicType = "Full";
                    m_bEvaluation = false;
                }
            }
            else
            {
                // An invalid license still returns true; only the flags and strings show the
                // outcome, and the feature flags are left as they were.
                m_szCompany = "Unregistered";
                m_szLicType = "Unlicensed";

                m_bLicensed = false;
                m_bEvaluation = false;

                mylic.Dispose();

                return true;    
            }

            // Feature flags are only set here, never cleared, so a flag set by an earlier call in
            // the same run stays true. The Calibration feature turns on the annotation flag as
            // well.
            if (mylic.IsFeaturePresentEx( (int)(MyFeatures.ImgComparisonModule) ) )
            {
                MacroimagerLicManager. m_bImgComparisonModule = true;
            }

            if (mylic.IsFeaturePresentEx( (int)(MyFeatures.FluorescenceModule)))
            {
                MacroimagerLicManager.m_bFluorescenceModule = true;
            }

            if (mylic.IsFeaturePresentEx( (int)(MyFeatures.AnnotationModule)))
            {
                MacroimagerLicManager.m_bAnnotationModule = true;
            }

            if (mylic.IsFeaturePresentEx( (int)(MyFeatures.Calibration)))
            {
                MacroimagerLicManager.m_bAnnotationModule = true;
                MacroimagerLicManager.m_bCalibrationModule = true;
            }
            if (mylic.IsFeaturePresentEx( (int)(MyFeatures.Desktop)))
            {
                MacroimagerLicManager.m_bDesktop = true;
            }


            mylic.Dispose();

            return true;

        }
		
	/// <summary>
	/// Loads a license from the given file and, on success, saves it to the registry and shows a
	/// confirmation box; returns false if the file does not load. The cached flags do not change
	/// until RefreshLicInfo runs again.
	/// </summary>
	public static bool LoadLic( string szFileName )
	{
            MacroImagerLic mylic = new MacroImagerLic();
            mylic.ValidationKey = MacroimagerLicManager.ValidationKey;

            mylic.StorageMode = LicenseStorageMode.ToRegistry;
            mylic.StorageMode = LicenseStorageMode.ToFile;
            mylic.FileStoragePath = szFileName;
            if ( mylic.Load() )
            {
	            mylic.StorageMode = LicenseStorageMode.ToRegistry;
		        mylic.Save();
		        System.Windows.Forms.MessageBox.Show("Success: License opened and Saved to Registry");
            }
            else
            {
                return false;
	        }

            mylic.Dispose();

            return true;
        }

        /// <summary>
        /// Removes the registry license, resets evaluation and status information and saves the
        /// instance back; the cached flags keep their values until RefreshLicInfo runs.
        /// </summary>
        public static void DeleteLic()
        {
            MacroImagerLic mylic = new MacroImagerLic();
            mylic.ValidationKey = MacroimagerLicManager.ValidationKey;
            mylic.StorageMode = LicenseStorageMode.ToRegistry;
            mylic.Remove();
            mylic.ResetEvaluationInfo();
            mylic.ResetStatus();
            mylic.Save();
        }
		
        /// <summary>
        /// These getters return values cached by the last RefreshLicInfo and are false before it
        /// has run.
        /// </summary>
        public static bool IsLicensed()
        {
            return MacroimagerLicManager.m_bLicensed;
        }
        public static bool IsEvaluationLicense()
        {
            return MacroimagerLicManager.m_bEvaluation;
        }
        public static bool HasImageComparisonModule()
        {
            return MacroimagerLicManager.m_bImgComparisonModule;
        }
        public static bool HasFluorescenceModule()
        {
            return MacroimagerLicManager.m_bFluorescenceModule;
        }
        public static bool HasAnnotationModule()
        {
            return MacroimagerLicManager.m_bAnnotationModule;
        }
        public static bool HasCalibrationModule()
        {
            return MacroimagerLicManager.m_bCalibrationModule;
        }
        public static bool IsDesktopVersion()
        {
            return MacroimagerLicManager.m_bDesktop;
        }

        /// <summary>
        /// Queries WMI for the processorID of the first Win32_Processor instance and returns
        /// "Unknown" if there is none. This is separate from the camera-serial code the license
        /// checks.
        /// </summary>
        public static string GetMachineCode()
        {
            string szMachineCode = "Unknown";

            ManagementClass mcProcessor = new ManagementClass("win32_processor");
            ManagementObjectCollection moProcessorCollection = mcProcessor.GetInstances();
            foreach (var item in moProcessorCollection)
            {
                szMachineCode = item.Properties["processorID"].Value.ToString();
                break;
            }
            return szMachineCode;
        }
    }
}
