// Stand-in for System.Management (WMI, Windows only): the Win32_Processor class, its ProcessorId made from /proc/cpuinfo.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementClass
    {
        private string m_szPath;

        public ManagementClass(string path)
        {
            m_szPath = path;
        }

        // One instance per physical processor, as WMI gives.
        public ManagementObjectCollection GetInstances()
        {
            if (!m_szPath.Equals("win32_processor", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only win32_processor is available: " + m_szPath);

            var cpus = File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(block => block.Split('\n').Where(l => l.Contains(":")).GroupBy(l => l.Split(':')[0].Trim())
                    .ToDictionary(g => g.Key, g => g.First().Substring(g.First().IndexOf(':') + 1).Trim()));
            var instances = new ManagementObjectCollection();
            foreach (var cpu in cpus.GroupBy(c => c.ContainsKey("physical id") ? c["physical id"] : "0").Select(g => g.First()))
            {
                var processor = new ManagementObject();
                processor.Properties.Add("ProcessorId", new PropertyData { Value = ProcessorId(cpu) });
                instances.Add(processor);
            }
            return instances;
        }

        // As CPUID leaf 1 gives it on Windows: the feature flags (EDX) then the signature (EAX), in hex.
        static readonly string[] EdxFlags = { "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", "", "sep", "mtrr", "pge", "mca", "cmov",
            "pat", "pse36", "pn", "clflush", "", "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe" };

        static string ProcessorId(Dictionary<string, string> cpu)
        {
            // Arm has no x86 fields: its main ID register (MIDR) from the fields it lists; the architecture field is 0xF on Armv7 and later.
            Func<string, uint> field = key => Convert.ToUInt32(cpu[key], 16);
            if (!cpu.ContainsKey("cpu family"))
                return (field("CPU implementer") << 24 | field("CPU variant") << 20 | 0xFu << 16 | field("CPU part") << 4 | field("CPU revision")).ToString("X16");
            int family = int.Parse(cpu["cpu family"]), model = int.Parse(cpu["model"]), stepping = int.Parse(cpu["stepping"]);
            uint eax = (uint)(stepping & 0xF | (model & 0xF) << 4 | Math.Min(family, 0xF) << 8 | (model >> 4) << 16 | Math.Max(family - 0xF, 0) << 20);
            string[] flags = cpu["flags"].Split(' ');
            uint edx = 0;
            for (int bit = 0; bit < 32; bit++)
                if (flags.Contains(EdxFlags[bit]))
                    edx |= 1u << bit;
            return edx.ToString("X8") + eax.ToString("X8");
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();
    }

    // WMI property names are not case-sensitive.
    public class PropertyDataCollection : Dictionary<string, PropertyData>
    {
        public PropertyDataCollection() : base(StringComparer.OrdinalIgnoreCase) { }
    }

    public class PropertyData
    {
        public object Value { get; set; }
    }
}
