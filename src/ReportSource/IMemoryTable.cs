using TGS.Report;
using System.Data;
using TGS.Report.DataModel;

namespace OSTReportManager.ReportSource
{
    /// <summary>
    /// define common method of memory tables
    /// </summary>
    public interface IMemoryTable
    {
        /// <summary>
        /// get BasReportData
        /// </summary>
        BasReportData ReportData { get; set; }
        /// <summary>
        /// get table name
        /// </summary>
        string GetTableName();
        /// <summary>
        /// get data table
        /// </summary>
        DataTable GetDataTable(string wellCode,TGSProjectManage.TGSProject project);
    }
}
