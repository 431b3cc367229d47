using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Capture.Model;
using Xunit;

namespace Capture.Tests
{
    public class DialogsTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void SaveOptionsOk_StoresTheSettingsAndTheCurrentZoomAsDefault_AndSavesThem()
        {
            TheImager imager = TheImager.Instance;
            // The settings file goes to a temporary path, not the machine's own.
            FieldInfo file = typeof(TheImager).GetField("_configurationFile", BindingFlags.NonPublic | BindingFlags.Instance);
            object machineFile = file.GetValue(imager);
            string tempFile = Path.GetTempFileName();
            file.SetValue(imager, tempFile);
            try
            {
                imager.DefaultZoom = 1;
                using (FormSaveOptions form = new FormSaveOptions(1234))
                {
                    form.Show();
                    Find<TextBox>(form, "tbSavePath").Text = "/data/typed";
                    Find<NumericUpDown>(form, "nudJpgQuality").Value = 55;
                    Find<CheckBox>(form, "cbMonoMode").Checked = true;
                    Find<CheckBox>(form, "cbUseCurrentZoom").Checked = true;
                    Assert.False(Find<Button>(form, "btnSaveCamSettings").Enabled);
                    Find<Button>(form, "btnOK").PerformClick();
                }
                Assert.Equal(1, imager.MonoMode);

                imager.SavePath = "C:\\";
                imager.JpgQuality = 80;
                imager.DefaultZoom = 1;
                imager.Load();
                Assert.Equal("/data/typed", imager.SavePath);
                Assert.Equal(55, imager.JpgQuality);
                Assert.Equal(1234, imager.DefaultZoom);
            }
            finally
            {
                imager.MonoMode = 0;
                file.SetValue(imager, machineFile);
                File.Delete(tempFile);
            }
        }

        [Fact]
        public void EnterCalibrationLength_OnlyOkAcceptsTheLength()
        {
            using (FormEnterCalibrationLength form = new FormEnterCalibrationLength(2.5f))
            {
                form.Show();
                form.Close();
                Assert.True(form.Retry);
            }
            using (FormEnterCalibrationLength form = new FormEnterCalibrationLength(2.5f))
            {
                form.Show();
                Find<NumericUpDown>(form, "nudLength").Value = 5;
                Find<Button>(form, "btnOK").PerformClick();
                Assert.False(form.Retry);
                Assert.Equal(5f, form.LineLength);
            }
        }
    }
}
