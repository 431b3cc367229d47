/*
 * Keeps settings for five camera channels and saves them as an XML array in a fixed file under the
 * all-users application data folder. Loading copies into the existing slots, so defaults remain
 * for any channel the file lacks. Saving creates the folder if needed and reports any failure in a
 * message box.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace Capture
{
    internal class FluorescenceSettings
    {
        /// <summary>
        /// Fixed at five slots; LoadSettings only overwrites entries within this length, so the
        /// array size never changes.
        /// </summary>
        public CameraChannelSettings[] ChannelSettings = new CameraChannelSettings[5];
        public FluorescenceSettings()
        {
            for (int i = 0; i < ChannelSettings.Length; i++)
            {
                ChannelSettings[i] = new CameraChannelSettings();
            }
        }
        /// <summary>
        /// Returns false without changing any slot when the folder is missing or reading or parsing
        /// fails. On success it copies the smaller of the file's length and five: a file with three
        /// channels replaces slots 0 to 2 and leaves defaults in 3 and 4, while any entries beyond
        /// five are ignored.
        /// </summary>
        public bool LoadSettings()
        {
            try
            {
                // The serializer is built for the array type, so the file's root element holds a
                // list of CameraChannelSettings entries.
                XmlSerializer Ser = new XmlSerializer(this.ChannelSettings.GetType());
                string szFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Allatec";
                if (!Directory.Exists(szFolder))
                {
                    return false;
                }

                CameraChannelSettings[] loadedSettings;
                using (StreamReader Reader = new StreamReader(szFolder + "\\ChannelSettings.xml"))
                {
                    loadedSettings = (CameraChannelSettings[])Ser.Deserialize(Reader);
                    Reader.Close();
                }
                for (int i = 0; i < Math.Min(loadedSettings.Length, this.ChannelSettings.Length); i++)
                {
                    this.ChannelSettings[i] = loadedSettings[i];
                }

            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes all five slots, replacing any existing file and creating the folder first if it
        /// is absent; any failure is shown to the user and returns false.
        /// </summary>
        public bool SaveSettings()
        {
            try
            {
                XmlSerializer Ser = new XmlSerializer(this.ChannelSettings.GetType());
                string szFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Allatec";//since its installed for all users
                if (!Directory.Exists(szFolder))
                {
                    Directory.CreateDirectory(szFolder);
                }

                StreamWriter Writer = new StreamWriter(szFolder + "\\ChannelSettings.xml");
                Ser.Serialize(Writer, this.ChannelSettings);
                Writer.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show("A problem occured whilst attempting to save the channel settings:" + e.Message);
                return false;
            }

            return true;
        }
    }
}
