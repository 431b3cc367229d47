/*
 * Drives the program's start-up and its logo click in-process through AppDriver and checks the
 * licence dialog. The first test calls the program's private static Main by reflection. An OnForm
 * handler reads the dialog's fields and closes it. The asserts then check that the main form was
 * already open under the dialog and that it is gone once Main returns.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Capture.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_Unlicensed_ShowsMachineCodeAndStatus_AndClosesWithTheDialog()
        {
            using (new AppDriver())
            {
                string code = null, status = null;
                bool mainOpen = false;
                AppDriver.OnForm<FormLicense>(dialog =>
                {
                    code = AppDriver.Find<TextBox>(dialog, "tbMachineCode").Text;
                    status = AppDriver.Find<Label>(dialog, "lblLicType").Text;
                    mainOpen = Application.OpenForms.OfType<MainForm>().Any();
                    dialog.Close();
                });

                // Main is looked up as a non-public static method, and the values captured by the
                // handler are only asserted after it returns.
                typeof(MainForm).Assembly.GetType("Capture.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

                Assert.True(mainOpen);
                Assert.Equal(MacroimagerLicManager.GetMachineCode(), code);
                Assert.Equal("Unlicensed", status);
                Assert.Empty(Application.OpenForms.OfType<MainForm>());
            }
        }

        [Fact]
        public void Logo_OpensTheLicenceDialogAgain()
        {
            using (AppDriver app = new AppDriver())
            {
                bool reopened = false;
                app.Run(false, false, form =>
                {
                    AppDriver.OnForm<FormLicense>(dialog => { reopened = true; dialog.Close(); });
                    // The logo handler is private, so it is invoked by name with the form as
                    // sender.
                    AppDriver.Call(form, "pictureBox1_Click", form, System.EventArgs.Empty);
                    return true;
                });
                Assert.True(reopened);
            }
        }
    }
}
