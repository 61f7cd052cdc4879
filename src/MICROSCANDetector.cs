/*
 * Declares the interface GUID, two marshalling layouts of the broadcast structure that comes with
 * device-change messages, and the user32 call that registers a window for those messages. The
 * tests fill the char-array layout and pass it as the message's lParam.
 */
using System;
using System.Runtime.InteropServices;

namespace DortaTro.MicroscanPCApplication
{
    /// <summary>
    /// Declarations for the WM_DEVICECHANGE notifications of the device's HID interface.
    /// </summary>
    public static class MICROSCANDetector
    {
        public static readonly Guid GUID_DEVINTERFACE_HID = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string dbcc_name;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DEV_BROADCAST_DEVICEINTERFACE1
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            /// <summary>
            /// The marshaller needs this array at exactly 255 elements, so the tests pad the path
            /// with NULs.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public char[] dbcc_name;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, int Flags);

        /// <summary>
        /// Call this straight after RegisterDeviceNotification; SetLastError = true keeps its error
        /// until the next such call.
        /// </summary>
        public static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }
    }
}
