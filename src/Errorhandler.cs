/*
 * Maps an update return code to text from the application's resource manager, with a resource
 * string of its own for each of the codes 1 to 4.
 */
using System.Globalization;

namespace DortaTro.MicroscanPCApplication
{
    /// <summary>
    /// Turns the return codes of SoftwareUpdate.dll into text for the user.
    /// </summary>
    public static class Errorhandler
    {
        public static string GetErrornames(int errorCode)
        {
            switch (errorCode)
            {
                case 1: return MicroScanPCApplication.m_ResourceManager.GetString("MCP_70");
                case 2: return MicroScanPCApplication.m_ResourceManager.GetString("MCP_71");
                case 3: return MicroScanPCApplication.m_ResourceManager.GetString("MCP_72");
                case 4: return MicroScanPCApplication.m_ResourceManager.GetString("MCP_73");
                // Every other code, 0 and negatives included, is put into the MCP_74 format
                // string, so code 99 gives a text containing 99.
                default: return string.Format(CultureInfo.CurrentCulture, MicroScanPCApplication.m_ResourceManager.GetString("MCP_74"), errorCode);
            }
        }
    }
}
