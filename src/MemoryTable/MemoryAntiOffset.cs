/*
 * Builds the anti-collision scan result table from the shared ACProcInstance singleton, one row
 * per scan result of the first result set it holds. GetDataTable gets an empty typed table from
 * InitTableColumn, then copies each result's reference and offset depths, axis values and centre
 * and edge separations into it. It also asks the singleton to turn each scan ratio into a warning
 * level. With no result set the declared but empty table is returned, so callers get the same
 * fourteen columns either way.
 */
using System.Linq;
using System.Data;
using OSTReportManager.ReportSource;
using OnePlan.AntiCollision;

namespace OSTReportManager.MemoryTable
{
    /// <summary>
    /// 防碰扫描结果
    /// </summary>
    public class MemoryAntiOffset:IMemoryTable
    {
        /// <summary>
        /// Column keys read by both InitTableColumn, which declares them, and GetDataTable, which
        /// fills them; a key written to a row but not declared makes the DataRow indexer throw.
        /// </summary>
        private readonly string COL_MD = "md";
        private readonly string COL_TVD = "tvd";
        private readonly string COL_MD_OFF = "mdOff";
        private readonly string COL_TVD_OFF = "tvdOff";
        private readonly string COL_AXIS = "axis";
        private readonly string COL_AXIS_OFF = "axisOff";
        private readonly string COL_HIGH = "high";

        private readonly string COL_NS = "NS";
        private readonly string COL_EW = "EW";
        private readonly string COL_CENTRES = "centres";
        private readonly string COL_ELLIPSES = "ellipses";
        private readonly string COL_MIN = "min";
        private readonly string COL_FACTOR = "factor";
        private readonly string COL_WARN = "warn";
        
        public TGS.Report.DataModel.BasReportData ReportData
        {
            get; set;
        }
        public string GetTableName()
        {
            return "AntiOffsetTable";
        }
        public System.Data.DataTable GetDataTable(string wellCode, TGSProjectManage.TGSProject project)
        {
            // DataTable
            var dt = InitTableColumn();
            // get first collision result set
            var colDict = ACProcInstance.Instance().ACResultDict;
            // No result sets: return the table with all its columns and zero rows.
            if (!colDict.Any()) return dt;
            // Only the value of the entry the dictionary enumerates first is listed; further
            // result sets add no rows.
            var collisionResult = colDict.First().Value;
            // do
            foreach(var res in collisionResult)
            {
                var row = dt.NewRow();
                row[COL_MD] = res.RMD;
                row[COL_TVD] = res.RTVD;
                row[COL_MD_OFF] = res.OMD;
                row[COL_TVD_OFF] = res.OTVD;
                row[COL_AXIS] = res.RAxisZ;
                row[COL_AXIS_OFF] = res.OAxisZ;
                // high and factor get empty strings rather than staying DBNull.
                row[COL_HIGH] = "";
                row[COL_NS] = res.OAxisX;
                row[COL_EW] = res.OAxisY;
                row[COL_CENTRES] = res.CCSepDist;
                row[COL_ELLIPSES] = res.EdgeSepDist;
                row[COL_MIN] = res.CCSepDist;
                row[COL_FACTOR] = "";
                row[COL_WARN] = ACProcInstance.Instance().GetWarningLevel(res.ScanRatio);
                dt.Rows.Add(row);
            }
            return dt;
        }

        private System.Data.DataTable InitTableColumn()
        {
            // Column order here is the order the table exposes, and each key's declared type
            // decides how assigned values are stored.
            return new DataTable()
            {
                Columns =
                { 
                    {COL_MD, typeof(double)},
                    {COL_TVD, typeof(double)},
                    {COL_MD_OFF, typeof(double)},
                    {COL_TVD_OFF, typeof(double)},
                    {COL_AXIS, typeof(double)},
                    {COL_AXIS_OFF, typeof(double)},
                    {COL_HIGH, typeof(string)},
                    {COL_NS, typeof(double)},
                    {COL_EW, typeof(double)},
                    {COL_CENTRES,typeof(double)},
                    {COL_ELLIPSES,typeof(double)},
                    {COL_MIN,typeof(double)},
                    {COL_FACTOR,typeof(string)},
                    {COL_WARN,typeof(string)}
                }
            };
        }
    }
}
