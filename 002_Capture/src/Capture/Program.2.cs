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
            // These settings must be applied before MainForm, the first window, is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

             Application.Run(new MainForm()); 



        }
    }
}
