using Capture;
using Capture.Model;
using Xunit;

namespace Capture.Tests
{
    public class FileIOToolsTests
    {
        [Fact]
        public void FormSaveString_NamesTheFileAfterTheSessionAndAdvancesTheSequence()
        {
            TheImager imager = TheImager.Instance;
            imager.SavePath = "/data";
            imager.CreateSpecialityDirectory = false;
            imager.FileSeqNumber = 7;
            SessionInfo info = new SessionInfo { SessionNumber = "S1", Date = "01-02-2020", FirstName = "A", SecondName = "B", Speciality = "Sp", SubSpeciality = "Sub" };

            Assert.Equal("/data/S1/S1_007_01-02-2020_A_B_Sp_Sub.jpg", FileIOTools.FormSaveString(info, false));
            Assert.Equal(8, imager.FileSeqNumber);
        }
    }
}
