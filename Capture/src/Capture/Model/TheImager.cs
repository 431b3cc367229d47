/*
 * Keeps the application's run-time settings in one lazily created shared object and persists them
 * as XML in an Allatec folder under the common application data directory. Save uses XmlHelper to
 * write every property marked ImagerProperty under an Imager root, as a Property element holding
 * the name and an invariant-culture string of the value. Load reads those elements back by name
 * onto the same object. Properties absent from the file keep their initialiser defaults, and a
 * missing file leaves all of them unchanged.
 */
using System;
using System.IO;
using System.Text;
using Capture.Utils;
using System.Xml;
using Capture.Properties;

namespace Capture.Model
{
    public class TheImager
    {
        public enum CalibrationModes
        {
            Automatic = 0,
            Manual = 1
        };

        private static TheImager _instance;
        private string _configurationFile;

        public static TheImager Instance
        {
            // The instance is created on first access, so the constructor's folder creation
            // happens here and any I/O error surfaces from this getter.
            get { return _instance ?? (_instance = new TheImager()); }
        }
        
        /// <summary>
        /// Only properties carrying this attribute are saved and loaded; a file entry naming a
        /// property without it is skipped with a trace warning.
        /// </summary>
        [ImagerProperty]
        public bool AppendDateAndTime { get; set; }
        [ImagerProperty]
        public bool EnableBackupPath { get; set; }
        [ImagerProperty]
        public bool MirrorX { get; set; }
        [ImagerProperty]
        public bool MirrorY { get; set; }
        [ImagerProperty]
        public bool AppendSeqNumber { get; set; }
        [ImagerProperty]
        public int FileSeqNumber { get; set; }
        /// <summary>
        /// Initialisers supply the value used when no file exists or the file has no entry for the
        /// property; "C:\\" is the path C:\.
        /// </summary>
        [ImagerProperty]
        public string SavePath { get; set; } = "C:\\";
        [ImagerProperty]
        public string SavePathBackup { get; set; } = "C:\\";
        [ImagerProperty]
        public string SaveFile { get; set; } = "AllatecCapture";
        [ImagerProperty]
        public int JpgQuality { get; set; } = 80;
        [ImagerProperty]
        public int DisplayQualityMode { get; set; } = 5;
        [ImagerProperty]
        public int Diagnostics { get; set; }
        [ImagerProperty]
        public int MonoMode { get; set; }
        [ImagerProperty]
        public int HistMin { get; set; } = 16;
        [ImagerProperty]
        public int HistMax { get; set; } = 240;
        [ImagerProperty]
        public int DefaultZoom { get; set; } = 1;
        [ImagerProperty]
        public int ExposureIncrementSize { get; set; } = 1;
        [ImagerProperty]
        public bool CreateSpecialityDirectory { get; set; }
        [ImagerProperty]
        public int AnnotateFontSizeSelection { get; set; } = 2;
        [ImagerProperty]
        public int AnnotateLineSizeSelection { get; set; } = 3;
        [ImagerProperty]
        public int AnnotateColorSelection { get; set; } = 1;
        [ImagerProperty]
        public bool AnnotateFontBold { get; set; }
        [ImagerProperty]
        public int SampleNumOverlayFontSizeIndx { get; set; } = 2;
        [ImagerProperty]
        public int SampleNumOverlayColour { get; set; }
        [ImagerProperty]
        public int SampleNumOverlayPosition { get; set; }
        [ImagerProperty]
        public string RecordingApp { get; set; } = @"C:\Program Files (x86)\Microsoft Expression\Encoder 4\EEScreen.exe";
        [ImagerProperty]
        public bool SectionLetterFirst { get; set; } = true;
        [ImagerProperty]
        public bool SectionUseSeparator { get; set; }
        [ImagerProperty]
        public int AnnotateUnitSelection { get; set; } = 1;
        /// <summary>
        /// Written through TypeDescriptor's invariant conversion, so 100 is stored as "100", with
        /// no culture-dependent decimal separator.
        /// </summary>
        [ImagerProperty]
        public float AnnotateScaleBarLength { get; set; } = 100;
        [ImagerProperty]
        public int AnnotateScaleFontSizeSelection { get; set; } = 18;
        [ImagerProperty]
        public int AnnotateScalePlacement { get; set; }
        [ImagerProperty]
        public int TargetDiameter { get; set; } = 1000;
        [ImagerProperty]
        public int MaxZoom { get; set; } = 16384;
        [ImagerProperty]
        public int MinZoom { get; set; }
        [ImagerProperty]
        public int CalibrationSteps { get; set; } = 10;
        [ImagerProperty]
        public bool InvertScaleBar { get; set; }
        [ImagerProperty]
        public int ScaleBarUnit { get; set; } = 1;
        [ImagerProperty]
        public bool NoText { get; set; } = false;
        [ImagerProperty]
        public bool NoLine { get; set; } = false;
        [ImagerProperty]
        public bool ScaleBarBackground { get; set; } = true;
        [ImagerProperty]
        public bool LettersOnly { get; set; } = false;
        [ImagerProperty]
        public bool NumbersOnly { get; set; } = false;
        [ImagerProperty]
        public bool SectionsAreNumbers { get; set; } = false;
        /// <summary>
        /// An enum property is stored by member name, so Manual is written as "Manual" rather than
        /// 1 and is read back by that name.
        /// </summary>
        [ImagerProperty]
        public CalibrationModes CurrentCalibrationMode { get; set; } = CalibrationModes.Manual;

        /// <summary>
        /// Constructor for the TheImager class Only a single instance of this class is allowed.
        /// </summary>
        private TheImager()
        {
            // CommonApplicationData is shared by all users of the machine, so there is one
            // configuration file per machine, not one per user.
            var configurationFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Allatec"; // set the run time configuration folder for the application
            if (!Directory.Exists(configurationFolder))    // create the run time configuration folder if it does not exist
            {
                Directory.CreateDirectory(configurationFolder);
            }
            _configurationFile = configurationFolder + @"\configuration.xml";  // the name of the run time configuration file
        }

        /// <summary>
        /// Saves all the run time settings in the configuration file.
        /// </summary>
        public void Save()
        {
            // A null encoding makes XmlTextWriter write UTF-8; the file is created or overwritten,
            // and errors opening it occur before SaveConfiguration's try, so they are not wrapped.
            using (var writer = new XmlTextWriter(_configurationFile, null))
            {
                SaveConfiguration(writer);
                writer.Close();
            }
        }

        /// <summary>
        /// Saves the run time settings in the XMLTextWriter passed into the function.
        /// </summary>
        /// <param name="writer">XmlTextWriter to store configuration file listing</param>
        private void SaveConfiguration(XmlTextWriter writer)
        {
            try
            {
                // Indents one tab per level, so each Property element sits one tab inside Imager.
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 1;
                writer.IndentChar = '\t';

                writer.WriteStartDocument();
                writer.WriteStartElement("Imager");

                //Write out imager properties
                XmlHelper.WriteProperties(writer, this);

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            catch (Exception ex)
            {
                // Any failure while writing, such as a value converter throwing, is rethrown with
                // the original as the inner exception.
                throw new Exception("Failed to write application configuration", ex);
            }
        }

        /// <summary>
        /// Loads all run time settings from the configuration.xml file to be resuse in future run times
        /// </summary>
        public void Load()
        {
            try
            {
                // A missing file is not an error: Load returns and every property keeps its
                // current value.
                if (File.Exists(_configurationFile))
                {
                    using (var reader = new XmlTextReader(_configurationFile))
                    {
                        // A document type declaration makes the reader throw XmlException, which
                        // is wrapped below; with no resolver, no external resources are fetched.
                        reader.DtdProcessing = DtdProcessing.Prohibit;
                        reader.XmlResolver = null;
                        ImportConfiguration(reader);
                        reader.Close();
                    }
                }
            }
            catch (XmlException ex)
            {
                // Only XmlException is wrapped; exceptions of other types, such as those
                // ImportConfiguration throws or a failed value conversion, pass through unchanged.
                throw new Exception("Failed to load configuration.", ex);
            }
        }

        /// <summary>
        /// Reads all run time settings from the configuration.xml file to be resuse in future run times
        /// </summary>
        /// <param name="reader">XmlTextReader to read relevant node from the configuration.xml file</param>
        public void ImportConfiguration(XmlTextReader reader)
        {
            // Skips the declaration and any leading nodes until the reader sits on the first node
            // named Imager; reaching the end of input first throws.
            while (reader.Name != "Imager")
            {
                if (!reader.Read())
                {
                    throw new Exception("No Imager root element found.");
                }
            }

            bool loop = true;
            if (reader.Name != "Imager")
            {
                throw new Exception(string.Format("Imager node not selected. Node selected is {0}.", reader.Name));
            }

            do
            {
                reader.Read();
                // Whitespace nodes from the indented file, and other node types, fall through this
                // switch and are skipped.
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "Property":
                                // Property elements are written self-closing, so they produce no
                                // EndElement node and the loop moves on to the next one.
                                XmlHelper.ReadProperty(reader, this);
                                break;
                            default:
                                // Any element other than Property aborts the load, but properties
                                // already read stay set.
                                throw new Exception(string.Format("Unrecognised {0} node.", reader.Name));
                        }

                        break;
                    case XmlNodeType.EndElement:
                        // The first end tag met is taken as the close of Imager and ends the
                        // import; anything after it is not read.
                        loop = false;
                        break;
                }
            } while (loop);
        }
    }
}
