/*
 * Checks what CaptureManager.DoCamSelector returns when the selector it opens for two cameras is
 * closed without a choice: index 0, the first camera.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENNERIO;

namespace Capture.Tests
{
    public class CamSelectorTests
    {
        // Runs DoCamSelector over two cameras while a timer does `act` on the open selector.
        private static int Select(System.Action<Form> act)
        {
            CaptureManager mngr = new CaptureManager();
            mngr.m_CameraInfos.Add(new CaptureDevice.CameraInfo { nVendorType = VENDOR.VENDOR_PLA });
            mngr.m_CameraInfos.Add(new CaptureDevice.CameraInfo { nVendorType = VENDOR.VENDOR_PTG });
            Timer timer = new Timer { Interval = 200 };
            // Tick is raised through the WinForms message loop while DoCamSelector waits on the
            // selector. The timer stops itself so act runs once, and Single throws unless exactly
            // one selector is open.
            timer.Tick += (s, e) => { timer.Stop(); act(Application.OpenForms.OfType<FormCamSelector>().Single()); };
            timer.Start();
            return mngr.DoCamSelector();
        }

        [Fact]
        public void DoCamSelector_ClosedWithoutChoice_GivesTheFirstCamera()
        {
            Assert.Equal(0, Select(f => f.Close()));
        }
    }
}
