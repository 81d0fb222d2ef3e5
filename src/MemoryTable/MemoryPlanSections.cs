/*
 * Builds the plan-section table from the stations of the active survey scenario, one row per
 * station in the order OSTProjectWrapper returns them. GetDataTable resolves the scenario and
 * reads its stations by survey header id. It then copies measured depth, inclination, azimuth,
 * position, dogleg, build and turn rates, toolface and target id into the eleven columns
 * InitTableColumn declares. Nothing is computed here, and without an active scenario the empty
 * declared table is returned.
 */
using System.Collections.Generic;
using System.Data;
using OSTReportManager.ReportSource;
using TGS.DataInterface.DataModel.Entity;
using OSTData.Wrapper;
using TGSProjectManage;

namespace OSTReportManager.MemoryTable
{
    public class MemoryPlanSections: IMemoryTable
    {
        /// <summary>
        /// Keys used both to declare the schema and to fill each row; both places must use the same
        /// strings.
        /// </summary>
        private readonly string COL_MD = "md";
        private readonly string COL_INCL = "incl";
        private readonly string COL_AZIM = "azim";
        private readonly string COL_TVD = "tvd";
        private readonly string COL_NS = "NS";
        private readonly string COL_EW = "EW";
        private readonly string COL_DLS = "dls";
        private readonly string COL_BUILD = "build";
        private readonly string COL_RATE = "turnrate";
        private readonly string COL_GTF = "gtf";
        private readonly string COL_TARGET = "target";

        public TGS.Report.DataModel.BasReportData ReportData { get; set; }

        public string GetTableName()
        {
            return "PlanSectionsTable";
        }

        public System.Data.DataTable GetDataTable(string wellCode, TGSProjectManage.TGSProject project)
        {
            // DataTable
            var dt = InitTableColumn();
            // wrapper
            OSTProjectWrapper wrapper = new OSTProjectWrapper(project);
            TGS.DataInterface.DataModel.Entity.SurveyScenario scenario = wrapper.GetActiveSurveyScenario();
            // No active scenario: return the empty table before any station is read.
            if (scenario == null) return dt;
            // design data
            List<TGS.DataInterface.DataModel.Entity.SurveyStation> listStations = wrapper.GetSurveyStations(scenario.survey_header_id);
            // Stations come from the scenario's survey_header_id; the definitive survey header id
            // is not used here.
            foreach (var stat in listStations)
            {
                // fill the row
                var row = dt.NewRow();
                row[COL_MD] = stat.MD;
                row[COL_INCL] = stat.Incl;
                row[COL_AZIM] = stat.Azim;
                row[COL_TVD] = stat.TVD;
                row[COL_NS] = stat.NS;
                row[COL_EW] = stat.EW;
                row[COL_DLS] = stat.DLS;
                row[COL_BUILD] = stat.Build;
                row[COL_RATE] = stat.turn_rate;
                row[COL_GTF] = stat.GTF;
                // The target id goes into the only string-typed column; every other column is
                // double.
                row[COL_TARGET] = stat.project_target_id;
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
                    {COL_MD, typeof(double)},
                    {COL_INCL, typeof(double)},
                    {COL_AZIM, typeof(double)},
                    {COL_TVD, typeof(double)},
                    {COL_NS, typeof(double)},
                    {COL_EW,typeof(double)},
                    {COL_DLS,typeof(double)},
                    {COL_BUILD,typeof(double)},
                    {COL_RATE,typeof(double)},
                    {COL_GTF,typeof(double)},
                    {COL_TARGET,typeof(string)}
                }
            };
        }
    }
}
