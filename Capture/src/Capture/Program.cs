using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace Capture
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //the following piece of code ensures only one instance of the program is executed at any one time
            const string mutexName = @"Global\{81B187E5-BE3B-446B-823A-9921D6EBA683}";

            // The Global\ prefix makes the mutex visible across all logon sessions, so the limit
            // is one instance per machine, not per user.
            using (Mutex _singleton = new Mutex(false, mutexName))
            {
                try
                {
                    // If the previous owner exited without releasing, WaitOne throws
                    // AbandonedMutexException, but this thread still owns the mutex, so startup
                    // continues.
                    try
                    {
                        // Waiting up to three seconds lets an instance that is just closing
                        // release the mutex first.
                        if (!_singleton.WaitOne(TimeSpan.FromSeconds(3), false))
                        {
                            Console.WriteLine("Another instance of this program is running");

                            string message = string.Format("Another instance of {0} is already running.  Only one instance of {0} is able to execute at any time.", "Cytocam");
                            // display a message box to let the user know that another instance of this progam is already running
                            MessageBox.Show(message, "Cannot open " + "Cytocam", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Environment.Exit(0);
                        }

                    }
                    catch (AbandonedMutexException)
                    {
                        // the abandoned mutex is the one we are interesting in,
                        // this exception is expected and can be safely ignored
                    }

                    // only one instance of the program is allowed to execute at any time any of the codes that follow will only be executed after this condition has been passed
                    Application.EnableVisualStyles();

                    // Must run before any window is created, otherwise it throws
                    // InvalidOperationException.
                    Application.SetCompatibleTextRenderingDefault(false);
                    //the program will enter its main message loop from here
                    Application.Run(new MainForm());
                }
                finally
                {
                    _singleton.ReleaseMutex();
                }
            }
            
        }
    }
}
