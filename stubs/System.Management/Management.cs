// Stand-in for the WMI classes of System.Management, for running the updater away from Windows.
// It holds only the members that the updater calls and answers one WMI class, Win32_PNPEntity,
// from the folder that stands for the attached hardware: the environment variable STUB_DEVICES
// names it, and its file pnp.txt lists one PnP entity a line as DeviceID<TAB>Name.
// No STUB_DEVICES or no pnp.txt: nothing is attached.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path)
        {
        }

        public void Connect()
        {
        }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; private set; }
    }

    public class EnumerationOptions
    {
        public bool ReturnImmediately { get; set; }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> m_Properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            m_Properties = properties;
        }

        public object this[string propertyName]
        {
            get { return m_Properties[propertyName]; }
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly ObjectQuery m_Query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query, EnumerationOptions options)
        {
            m_Query = query;
        }

        public IEnumerable<ManagementObject> Get()
        {
            string[] words = m_Query.QueryString.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            string devices = Environment.GetEnvironmentVariable("STUB_DEVICES");
            string pnpFile = Path.Combine(devices ?? "", "pnp.txt");
            if (from < 0 || from + 1 >= words.Length || !words[from + 1].Equals("Win32_PNPEntity", StringComparison.OrdinalIgnoreCase)
                || string.IsNullOrEmpty(devices) || !File.Exists(pnpFile))
                yield break;

            foreach (string line in File.ReadAllLines(pnpFile))
            {
                string[] fields = line.Split('\t');
                if (fields.Length < 2)
                    continue;
                yield return new ManagementObject(new Dictionary<string, object> { { "DeviceID", fields[0] }, { "Name", fields[1] } });
            }
        }

        public void Dispose()
        {
        }
    }
}
