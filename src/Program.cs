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
            MicroScanPCApplication form = new MicroScanPCApplication();
            // Mono raises Load before the form's own handle is recorded as created, so the device check that Load
            // starts could find InvokeRequired false and recurse in SetMicroScanPCApplicationText: create it first.
            IntPtr handle = form.Handle;
            Application.Run(form);
            return MicroScanPCApplication.m_RetCode;
        }
    }
}
