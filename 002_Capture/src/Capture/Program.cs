using System;
using System.Windows.Forms;

namespace Capture
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both calls must run before any window exists, so before MainForm is constructed.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

             Application.Run(new MainForm()); 



        }
    }
}
