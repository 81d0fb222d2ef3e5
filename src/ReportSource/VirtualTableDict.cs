/*
 * Registers one entry for each XML file in the range configuration folder, keyed by the file name
 * without its extension. Each entry starts uninitialised and has no range table.
 * ReportDataSource.MatchTable later loads the file and fills RangeTable on the first request. A
 * missing folder leaves the dictionary empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TGS.DBUtility.ExtraDataModel;

namespace OSTReportManager.ReportSource
{
    public class VirtualTableValue
    {
        public bool IsInit { get; set; }
        public VirtualRangeTable RangeTable { get; set; }
    }

    public class VirtualTableDict : Dictionary<string, VirtualTableValue>
    {
        public VirtualTableDict()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory +
                      @"\Config\ExportTemplate\Range\";
            if (!Directory.Exists(dir))
                return;
            string[] strs = Directory.GetFiles(dir, "*.xml");
            foreach (var str in strs)
            {
                var filename = Path.GetFileNameWithoutExtension(str);
                var virtualValue = new VirtualTableValue();
                Add(filename, virtualValue);
            }
        }
    }
}
