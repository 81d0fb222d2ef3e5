/*
 * Builds the planned survey table from the definitive survey stations of the active survey
 * scenario, one row per station in the order OSTProjectWrapper returns them. Each row copies
 * measured depth, inclination, azimuth, TVD, north and east offsets, vertical section, dogleg
 * severity, build and turn rate as stored, with nothing computed. Without an active scenario the
 * empty table with all ten double columns is returned.
 */
using System.Collections.Generic;
using System.Data;
using OSTReportManager.ReportSource;
using OSTData.Wrapper;
using TGS.DataInterface.DataModel.Entity;

namespace OSTReportManager.MemoryTable
{
    public class MemoryPlannedSurvey : IMemoryTable
    {
        /// <summary>
        /// Keys shared by the schema and the row fill; both must spell each key the same way.
        /// </summary>
        private readonly string COL_MD = "md";
        private readonly string COL_INCL = "incl";
        private readonly string COL_AZIM = "azim";
        private readonly string COL_TVD = "tvd";
        private readonly string COL_NS = "NS";
        private readonly string COL_EW = "EW";
        private readonly string COL_SECTION = "verticalSection";
        private readonly string COL_DLS = "dls";
        private readonly string COL_BUILD = "build";
        private readonly string COL_RATE = "turnrate";

        public TGS.Report.DataModel.BasReportData ReportData { get; set; }

        public string GetTableName()
        {
            return "PlannedSurveyTable";
        }

        public System.Data.DataTable GetDataTable(string wellCode, TGSProjectManage.TGSProject project)
        {
            // DataTable
            var dt = InitTableColumn();
            // wrapper
            OSTProjectWrapper wrapper = new OSTProjectWrapper(project);
            TGS.DataInterface.DataModel.Entity.SurveyScenario scenario = wrapper.GetActiveSurveyScenario();
            // No active scenario: return the empty declared table before any station is read.
            if (scenario == null) return dt;
            // design data
            List<TGS.DataInterface.DataModel.Entity.DefinitiveSurveyStation> listStations = wrapper.GetDefinitiveSurveyList(scenario.def_survey_header_id);
            // Stations are selected by the scenario's definitive survey header id, not its survey
            // header id.
            foreach (var stat in listStations)
            {
                // fill the row
                var row = dt.NewRow();
                // Each value is stored into a double column; a value that cannot convert makes the
                // DataRow indexer throw.
                row[COL_MD] = stat.md;
                row[COL_INCL] = stat.inclination;
                row[COL_AZIM] = stat.azimuth;
                row[COL_TVD] = stat.tvd;
                row[COL_NS] = stat.offset_north;
                row[COL_EW] = stat.offset_east;
                row[COL_SECTION] = stat.vertical_sect;
                row[COL_DLS] = stat.dogleg_severity;
                row[COL_BUILD] = stat.build_rate;
                row[COL_RATE] = stat.turn_rate;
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
                    {COL_SECTION,typeof(double)},
                    {COL_DLS,typeof(double)},
                    {COL_BUILD,typeof(double)},
                    {COL_RATE,typeof(double)}
                }
            };
        }
    }
}
