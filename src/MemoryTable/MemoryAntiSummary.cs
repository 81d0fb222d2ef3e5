/*
 * Builds the anti-collision summary table with one row per entry in the active result list from
 * the ACProcInstance singleton. Each row is named after the entry's offset design. GetDataTable
 * asks OSTProjectWrapper for a survey header with that design id and, failing that, for a survey
 * scenario, leaving the name DBNull when neither is found. Depth, offset depth, centre and edge
 * separations, scan ratio and warning level are copied from the entry's result.
 */
using System.Data;
using OSTReportManager.ReportSource;
using OnePlan.AntiCollision;
using TGS.DataInterface.DataModel.Entity;
using OSTData.Wrapper;

namespace OSTReportManager.MemoryTable
{
    /// <summary>
    /// 防碰扫描总结
    /// </summary>
    public class MemoryAntiSummary : IMemoryTable
    {
        /// <summary>
        /// Keys shared by InitTableColumn and GetDataTable; they must match exactly for the row
        /// indexer to find the column.
        /// </summary>
        private readonly string COL_NAME = "name";
        private readonly string COL_MD = "md";
        private readonly string COL_OFFSET = "offset";
        private readonly string COL_DIS_CENTRES = "centres";
        private readonly string COL_DIS_ELLIPSES = "ellipses";
        private readonly string COL_FACTOR = "factor";
        private readonly string COL_WARN = "warn";

        public TGS.Report.DataModel.BasReportData ReportData { get; set; }
        public string GetTableName()
        {
            return "AntiSummaryTable";
        }

        public DataTable GetDataTable(string wellCode, TGSProjectManage.TGSProject project)
        {
            // wrapper
            OSTProjectWrapper wrapper = new OSTProjectWrapper(project);
            // DataTable
            var dt = InitTableColumn();
            // get active collision results
            var colData = ACProcInstance.Instance().GetActiveResult();
            // A null list returns the empty declared table; an empty list reaches the same result
            // by skipping the loop.
            if (colData == null) return dt;
            // do
            int N = colData.Count;
            for (int i = 0; i < N; i++)
            {
                var row = dt.NewRow();
                var scenarioId = colData[i].OftDesignId;
                // The design id is tried first as a survey header id, so the survey name wins over
                // a scenario name.
                var surveyheader = wrapper.GetSurveyHeader(scenarioId);
                if (surveyheader != null)
                {
                    row[COL_NAME] = surveyheader.survey_name;
                }
                else
                {
                    var scenario = wrapper.GetSurveyScenario(scenarioId);
                    // If the scenario is missing too, name stays DBNull and the row is still
                    // added.
                    if(scenario!=null)
                    row[COL_NAME] = scenario.name;
                }

                row[COL_MD] = colData[i].Result.RMD;
                row[COL_OFFSET] = colData[i].Result.OMD;
                row[COL_DIS_CENTRES] = colData[i].Result.CCSepDist;
                row[COL_DIS_ELLIPSES] = colData[i].Result.EdgeSepDist;
                row[COL_FACTOR] = colData[i].Result.ScanRatio;
                row[COL_WARN] = colData[i].WarningLevel;
                dt.Rows.Add(row);
            }
            return dt;
        }

        private System.Data.DataTable InitTableColumn()
        {
            return new DataTable()
            {
                Columns =
                { 
                    {COL_NAME, typeof(string)},
                    {COL_MD, typeof(double)},
                    {COL_OFFSET, typeof(double)},
                    {COL_DIS_CENTRES,typeof(double)},
                    {COL_DIS_ELLIPSES,typeof(double)},
                    {COL_FACTOR,typeof(string)},
                    {COL_WARN,typeof(string)}
                }
            };
        }
    }
}
