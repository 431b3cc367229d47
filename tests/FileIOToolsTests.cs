/*
 * Checks how FileIOTools.FormSaveString builds a save path from the shared TheImager singleton's
 * settings and a SessionInfo, and how it advances the imager's file sequence number. The test
 * changes the singleton directly, so its finally block puts the two folder switches back for the
 * tests that follow.
 */
using Capture;
using Capture.Model;
using Xunit;

namespace Capture.Tests
{
    public class FileIOToolsTests
    {
        [Fact]
        public void FormSaveString_NamesTheFileAfterTheSession_BothCopiesOfAnImageShareItsNumber()
        {
            TheImager imager = TheImager.Instance;
            imager.SavePath = "/data";
            imager.SavePathBackup = "/backup";
            imager.CreateSpecialityDirectory = false;
            imager.EnableBackupPath = false;
            // Starting at 7, the first name below carries 007, and that single call leaves the
            // count at 8.
            imager.FileSeqNumber = 7;
            SessionInfo info = new SessionInfo { SessionNumber = "S1", Date = "01-02-2020", FirstName = "A", SecondName = "B", Speciality = "Sp", SubSpeciality = "Sub" };
            try
            {
                Assert.Equal("/data/S1/S1_007_01-02-2020_A_B_Sp_Sub.jpg", FileIOTools.FormSaveString(info, false));
                Assert.Equal(8, imager.FileSeqNumber);

                // With the backup folder on, the number advances with the backup name.
                imager.CreateSpecialityDirectory = true;
                imager.EnableBackupPath = true;
                // With the backup switch on, the main-folder call leaves the count at 8, so the
                // backup call gives the same image 008. Only after the backup call does the count
                // reach 9.
                Assert.Equal("/data/Sp/S1/S1_008_01-02-2020_A_B_Sp_Sub.jpg", FileIOTools.FormSaveString(info, false));
                Assert.Equal("/backup/Sp/S1/S1_008_01-02-2020_A_B_Sp_Sub.jpg", FileIOTools.FormSaveString(info, true));
                Assert.Equal(9, imager.FileSeqNumber);
            }
            finally
            {
                imager.CreateSpecialityDirectory = false;
                imager.EnableBackupPath = false;
            }
        }
    }
}
