/*
 * Loads and saves bitmaps and builds the folders and file names that captured images are written
 * to. All of it is driven by the shared TheImager instance: its main and backup save paths, the
 * backup and speciality-folder flags, the JPEG quality and a running file counter.
 * CreateSessionDirectory resets that counter, and FormSaveString advances it, so the names within
 * a session number upward from 001. VerifySavePath checks the folders and asks before overwriting,
 * while SaveJPG and SaveTIFF do the actual writing.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Capture.Model;
namespace Capture
{
    public class FileIOTools
    {
        /// <summary>
        /// Read on every access, so all methods here share the one TheImager instance's paths,
        /// flags and FileSeqNumber counter.
        /// </summary>
        static TheImager Imager { get { return TheImager.Instance; } }
        /// <summary>
        /// Returns false with BMP set to null when the file cannot be opened as an image for any
        /// reason, since every exception type is caught; otherwise it returns true.
        /// </summary>
        public static bool Load(string szFilename, out Bitmap BMP)
        {
            try
            {

                BMP = new Bitmap(szFilename);
            }
            catch (Exception x)
            {
                BMP = null;
                return false;
            }
            return true;
        }

        public static void SaveTIFF(string szFilename, Bitmap BMP)
        {
            BMP.Save(szFilename, ImageFormat.Tiff);
        }

        public static void SaveJPG(string szFilename, Bitmap BMP)
        {
            // Finds the JPEG codec by format GUID; the quality is passed as a long because that is
            // the value EncoderParameter takes for Encoder.Quality, which GDI+ reads on a 0 to 100
            // scale.
            ImageCodecInfo jpgEncoder = GetEncoder(ImageFormat.Jpeg);
            System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
            EncoderParameters myEncoderParameters = new EncoderParameters(1);
            EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, (long)Imager.JpgQuality);

            // Save the bitmap as a JPG file with the configured quality level.
            myEncoderParameters.Param[0] = myEncoderParameter;
            BMP.Save(szFilename, jpgEncoder, myEncoderParameters);
        }
        /// <summary>
        /// Checks the main save folder, then the backup folder only when backup is enabled, then
        /// asks before overwriting szFile; each refusal shows a message and returns false. Only the
        /// root folders are checked, not any session subfolder, and only szFile itself is tested
        /// for overwrite.
        /// </summary>
        public static bool VerifySavePath(string szFile)
        {
            if (!Directory.Exists(Imager.SavePath))
            {
                MessageBox.Show("The specified output folder for saving files does not exist.  Unable to save.");
                return false;
            }
            if (Imager.EnableBackupPath)
            {
                if (!Directory.Exists(Imager.SavePathBackup))
                {
                    MessageBox.Show("The specified backup output folder for saving files does not exist.  Unable to save.");
                    return false;
                }
            }

            if (File.Exists(szFile))
            {
                if (DialogResult.Yes != MessageBox.Show("File (" + szFile + ") exists.  Overwrite?", "File Exists", MessageBoxButtons.YesNo))
                {
                    return false;
                }
                return true;
            }

            return true;
        }
        /// <summary>
        /// Builds a full .jpg path for the current image, with BackupSaveString choosing the backup
        /// root. Example: root R, speciality folders on, Speciality Eye, SessionNumber 42 and
        /// FileSeqNumber 7 give R\Eye\42\42_007_Date_FirstName_SecondName_Eye_SubSpeciality.jpg,
        /// with the info fields filled in.
        /// </summary>
        public static string FormSaveString(SessionInfo info, bool BackupSaveString)
        {
            string szDirectory;
            string szFilename;
            string szExtension;



            {
                szDirectory = Imager.SavePath;
                if (BackupSaveString)
                {
                    szDirectory = Imager.SavePathBackup;
                }
                if (Imager.CreateSpecialityDirectory)
                {
                    szDirectory = Path.Combine(szDirectory, info.Speciality);
                }
                szDirectory = Path.Combine(szDirectory, info.SessionNumber);
                // A trailing separator lets the file name be appended by plain concatenation.
                szDirectory = szDirectory + Path.DirectorySeparatorChar.ToString();

            }


            // The primary and the backup name of one image share its number: the number advances
            // after the last name built for the image, the backup's when the backup folder is on.
            szFilename = szDirectory + info.SessionNumber;
            {
                // D3 pads to at least three digits, so 7 becomes 007 while 1234 stays 1234.
                szFilename = szFilename + "_" + Imager.FileSeqNumber.ToString("D3");
                // With backup on, only the backup call advances the counter, so the primary name
                // must be built first for both names of an image to carry the same number.
                if (BackupSaveString || !Imager.EnableBackupPath)
                {
                    Imager.FileSeqNumber++;
                }
            }


            szFilename = szFilename + "_" + info.Date;
            szFilename = szFilename + "_" + info.FirstName + "_" + info.SecondName;
            szFilename = szFilename + "_" + info.Speciality;
            szFilename = szFilename + "_" + info.SubSpeciality;

            szFilename = szFilename + ".jpg";
            return szFilename;
        }
        /// <summary>
        /// Resets the file counter to 1 so each new session's images number from 001, then creates
        /// the primary session folder, adding a speciality level when that option is set. It
        /// returns the folder path; if the speciality folder reports not existing, that path is
        /// returned without the session level.
        /// </summary>
        public static string CreateSessionDirectory(SessionInfo Info)
        {
            Imager.FileSeqNumber = 1;
            string szDirectory = Imager.SavePath;
            if (Imager.CreateSpecialityDirectory)
            {
                szDirectory = Path.Combine(szDirectory, Info.Speciality);
                if (!Directory.CreateDirectory(szDirectory).Exists)
                {
                    return szDirectory;
                }
            }

            szDirectory = Path.Combine(szDirectory, Info.SessionNumber);
            bool bResult = Directory.CreateDirectory(szDirectory).Exists;
            return szDirectory;
        }

        /// <summary>
        /// Mirrors CreateSessionDirectory under the backup root but leaves FileSeqNumber untouched.
        /// </summary>
        public static string CreateSessionBackupDirectory(SessionInfo Info)
        {
            string szDirectory = Imager.SavePathBackup;
            if (Imager.CreateSpecialityDirectory)
            {
                szDirectory = Path.Combine(szDirectory, Info.Speciality);
                if (!Directory.CreateDirectory(szDirectory).Exists)
                {
                    return szDirectory;
                }
            }

            szDirectory = Path.Combine(szDirectory, Info.SessionNumber);
            bool bResult = Directory.CreateDirectory(szDirectory).Exists;
            return szDirectory;
        }


        /// <summary>
        /// Returns the first installed codec whose FormatID matches the format's GUID, or null when
        /// none does.
        /// </summary>
        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {

            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }

            return null;
        }
    }
}
