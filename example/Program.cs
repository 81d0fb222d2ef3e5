// The start: plays the host's part, which is not to be had here, and no more.
//   Example <project folder>                                     loads the module and presses "报告规划"
//   Example <project folder> <well code> <template> <output>     exports a well's report
using System;
using System.Collections.Generic;
using System.Linq;
using ModuleInteropData;
using OSTReportManager.Module;
using OSTReportManager.ReportSource;
using OSTReportManager.UIListener;
using TGS.DataInterface.DataModel.Entity;
using TGS.ModuleInterface.EventCenter;
using TGS.OfficeOper;
using TGS.Report;
using TGSProjectManage;

namespace Example
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var project = ProjectManager.ActiveProject = new TGSProject(args[0]);
            if (args.Length >= 4)
            {
                project.getAllEntityList(out List<WellBasic> wells);
                var source = new ReportDataSource(wells.First(w => w.Code == args[1]));
                var report = new Report();
                report.ApplyTemplate(args[2]);
                Console.WriteLine(report.Export(args[3], source, OperType.NewFile));
                return;
            }
            new OSTReportModule().Load();
            using (new UIEventFunction())
            {
                EventHelper.Instance.Raise((int)EventType.NavModuleLoadComplete);
                Console.WriteLine(UIEventFunction.btnDesignReport());
            }
        }
    }
}
