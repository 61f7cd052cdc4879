using System;
using System.Windows.Forms;

namespace DortaTro.MicroscanPCApplication
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. The form reads the S19 file from the command line itself;
        /// the exit code is the form's return code.
        /// </summary>
        [STAThread]
        static int Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MicroScanPCApplication());
            return MicroScanPCApplication.m_RetCode;
        }
    }
}
