/*
 * Keeps two slots of camera settings and persists them as an XML array in CameraSetSettings.xml
 * under the common application data folder. The constructor fills both slots with defaults and
 * then tries to load the file. A load that fails for any reason returns false and leaves the
 * current values in place. Saving writes both slots and reports any failure to the user in a
 * message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Capture
{
/// <summary>
/// This class stores the camera settings and also stores info about channel validity for saving/loading.
/// </summary>
    public class CameraMasterSettings
    {
        public int Validity;
        public int FrameRate;
        public int Exposure;
        public int Gain;
        public int HistTop;
        public int HistBot;
        public int Gamma;
        public int MonoMode;

        public CameraMasterSettings()
        {
            Validity = 0;
            FrameRate = 10;
            Exposure = 0;
            Gain = 0;
            // HistBot and HistTop default to the full 0 to 255 range.
            HistTop = 255;
            HistBot = 0;
            Gamma = 100;
            MonoMode = 0;
        }
    }

    class CameraSettings
    {
        /// <summary>
        /// Both slots hold defaults before the load, so a failed or partial load still leaves a
        /// usable object in each.
        /// </summary>
        public CameraMasterSettings[] _SettingsArray = new CameraMasterSettings[2];
        public CameraSettings()
        {
            for (int i = 0; i < _SettingsArray.Length; i++)
            {
                _SettingsArray[i] = new CameraMasterSettings();
            }
            // The load result is ignored here, so a missing or unreadable file silently keeps the
            // defaults.
            LoadSettings();
        }

        public bool LoadSettings()
        {
            string folder = "";
            try
            {
                XmlSerializer serializer = new XmlSerializer(_SettingsArray.GetType());

                folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Allatec";
                if(!Directory.Exists(folder)) 
                { 
                    // Unlike SaveSettings, this does not create the folder; it just reports
                    // failure.
                    return false;
                }
                
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // Prohibiting DTDs and clearing the resolver stops the file from pulling in
                // external entities or definitions.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                CameraMasterSettings[] loadedSettings;
                using (StreamReader reader = new StreamReader(folder + "\\CameraSetSettings.xml"))
                using (XmlReader xmlReader = XmlReader.Create(reader, readerSettings))
                {
                    loadedSettings = (CameraMasterSettings[])serializer.Deserialize(xmlReader);
                }
                // Copies at most two entries: a shorter file leaves later slots unchanged, and
                // extra entries are ignored. Nothing is copied unless deserialization succeeded.
                for (int i = 0; i < Math.Min(loadedSettings.Length, _SettingsArray.Length); i++)
                {
                    _SettingsArray[i] = loadedSettings[i];
                }
            }
            catch
            {
                // A missing file, malformed XML or a type mismatch all end here without notice.
                return false;
            }

            return true;
        }

        public bool SaveSettings()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(_SettingsArray.GetType());

                string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Allatec";
                if(!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                using (StreamWriter writer = new StreamWriter(folder + "\\CameraSetSettings.xml"))
                {
                    serializer.Serialize(writer, _SettingsArray);
                    writer.Close();
                }
            }
            catch(Exception e)
            {
                // Save failures are shown to the user, whereas load failures only return false.
                MessageBox.Show("A problem occured whilst attempting to save the camera settings:" + e.Message);
                return false;
            }

            return true;
        }
    }
}
