// Stand-in for the Windows host's WMI (System.Management), for machines without it: only what MachineCodeHelper calls.
// Win32_Processor's ProcessorId and Win32_LogicalDisk's VolumeSerialNumber come from this machine's /etc/machine-id.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        protected readonly string path;

        public ManagementObject(string path)
        {
            this.path = path;
        }

        public Dictionary<string, PropertyData> Properties
        {
            get
            {
                string id = File.ReadAllText("/etc/machine-id").Trim().ToUpperInvariant();
                Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>();
                if (path.StartsWith("Win32_Processor", StringComparison.OrdinalIgnoreCase))
                {
                    properties["ProcessorId"] = new PropertyData { Value = id.Substring(0, 16) };
                }
                else if (path.StartsWith("Win32_LogicalDisk", StringComparison.OrdinalIgnoreCase))
                {
                    properties["VolumeSerialNumber"] = new PropertyData { Value = id.Substring(id.Length - 8) };
                }
                return properties;
            }
        }

        /// <summary>
        /// Does nothing here, whereas the real Get fetches the object's data from WMI.
        /// </summary>
        public void Get()
        {
        }

        public object GetPropertyValue(string propertyName)
        {
            return Properties[propertyName].Value;
        }

        public void Dispose()
        {
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass(string path) : base(path)
        {
        }

        /// <summary>
        /// Always one instance here, while the real class returns every instance, such as one per
        /// logical disk.
        /// </summary>
        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection { new ManagementObject(path) };
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class PropertyData
    {
        public object Value { get; set; }
    }
}
