using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Capture.Tests
{
    /// <summary>
    /// Runs MainForm as Program.Main does, on the test thread, and steps through a flow with a
    /// WinForms timer. Start-up begins behind the licence check: while the licence dialog is open
    /// the test sets MacroimagerLicManager's own state, then closes the dialog. The machine's
    /// settings folder is set aside for the run and put back afterwards.
    /// </summary>
    internal sealed class AppDriver : IDisposable
    {
        public static readonly string SettingsFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/Allatec";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string _keptSettings;

        public AppDriver()
        {
            _keptSettings = Path.Combine(Folder, "kept-settings");
            MoveFiles(SettingsFolder, _keptSettings);
            Environment.SetEnvironmentVariable("VXCAPTURE_CAMERAS", null);
        }

        public void Dispose()
        {
            MoveFiles(SettingsFolder, Path.Combine(Folder, "run-settings"));
            MoveFiles(_keptSettings, SettingsFolder);
            Directory.Delete(Folder, true);
            s_Waiting.ForEach(timer => timer.Stop());
            s_Waiting.Clear();
            Environment.SetEnvironmentVariable("VXCAPTURE_CAMERAS", null);
            SetLicence(false, false, false);
        }

        // Files only: the settings folder may be a mount point, which cannot be moved.
        private static void MoveFiles(string from, string to)
        {
            Directory.CreateDirectory(from);
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
                File.Delete(file);
            }
        }

        /// <summary>The try's licence state: MacroimagerLicManager's own private statics.</summary>
        public static void SetLicence(bool licensed, bool annotation, bool calibration)
        {
            Type t = typeof(MacroimagerLicManager);
            t.GetField("m_bLicensed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, licensed);
            t.GetField("m_bAnnotationModule", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, annotation);
            t.GetField("m_bCalibrationModule", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, calibration);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>
        /// Once a form of type T is open (a modal dialog or Mono's message box), acts on it. Set
        /// it before the call that opens the dialog: a timer does not tick while its own Tick is
        /// blocked in ShowDialog.
        /// </summary>
        public static void OnForm<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)));
                if (form == null)
                    return;
                timer.Stop();
                s_Waiting.Remove(timer);
                act(form);
            };
            s_Waiting.Add(timer);
            timer.Start();
        }

        // Dialog waits that never fired stop with the run, so they cannot answer a later test's dialog.
        private static readonly System.Collections.Generic.List<Timer> s_Waiting = new System.Collections.Generic.List<Timer>();

        /// <summary>
        /// Mono's message box (it paints its text, msgbox_text, itself), answered by its button.
        /// The click is posted: a box shown from a worker thread runs its own loop there.
        /// </summary>
        public static void OnMessageBox(string textPart, string button, Action<string> seen = null)
        {
            OnForm<Form>(box =>
            {
                if (seen != null)
                    seen(Field<string>(box, "msgbox_text"));
                Button answer = box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button);
                box.BeginInvoke(new MethodInvoker(answer.PerformClick));
            }, f => f.GetType().Name == "MessageBoxForm" && Field<string>(f, "msgbox_text").Contains(textPart));
        }

        /// <summary>
        /// Starts MainForm licensed as given, runs each step on the UI thread until it returns
        /// true, then closes the program. A step that throws or a flow over 90 s fails the test.
        /// </summary>
        public void Run(bool annotation, bool calibration, params Func<MainForm, bool>[] steps)
        {
            Exception failure = null;
            OnForm<FormLicense>(dialog =>
            {
                SetLicence(true, annotation, calibration);
                dialog.Close();
            });
            MainForm form = new MainForm();
            bool shown = false;
            form.Shown += (s, e) => shown = true;
            int step = 0;
            DateTime deadline = DateTime.Now.AddSeconds(90);
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                try
                {
                    if (DateTime.Now > deadline)
                        throw new TimeoutException("Step " + step + " did not finish");
                    if (!shown)
                        return;
                    if (step < steps.Length && steps[step](form))
                        step++;
                    if (step < steps.Length)
                        return;
                }
                catch (Exception x)
                {
                    failure = x;
                }
                timer.Stop();
                form.Close();
            };
            timer.Start();
            Application.Run(form);
            timer.Dispose();
            if (failure != null)
                throw new Exception("Flow failed at step " + step, failure);
            Assert.Equal(steps.Length, step);
        }
    }
}
