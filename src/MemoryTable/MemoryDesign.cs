/*
 * Builds the design table from the vertical sections tied to the active survey scenario. Each
 * non-vertical section whose definitive survey header matches the scenario's becomes a row of
 * start TVD, north and east values and angle. GetDataTable resolves the scenario through
 * OSTProjectWrapper and returns the empty declared table when there is none.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using OSTReportManager.ReportSource;
using OSTData.Wrapper;
using TGS.DataInterface.DataModel.Entity;

namespace OSTReportManager.MemoryTable
{
    public class MemoryDesign : IMemoryTable
    {
        private readonly string COL_SECT = "section";
        private readonly string COL_TVD = "TVD";
        private readonly string COL_NS = "NS";
        private readonly string COL_EW = "EW";
        private readonly string COL_DIRECTION = "direction";

        public TGS.Report.DataModel.BasReportData ReportData { get; set; }
        public string GetTableName()
        {
            return "DesignTable";
        }
        public System.Data.DataTable GetDataTable(string wellCode, TGSProjectManage.TGSProject project)
        {
            // DataTable
            var dt = InitTableColumn();
            // wrapper
            OSTProjectWrapper wrapper = new OSTProjectWrapper(project);
            TGS.DataInterface.DataModel.Entity.SurveyScenario scenario = wrapper.GetActiveSurveyScenario();
            // No active scenario: return the empty table before any entity list is loaded.
            if (scenario == null) return dt;
            // target point
            List<TGS.DataInterface.DataModel.Entity.ProjectTarget> projTarget;
            project.getAllEntityList<TGS.DataInterface.DataModel.Entity.ProjectTarget>(out projTarget);
            // vertical sections
            List<VerticalSection> listVS;
            project.getAllEntityList<TGS.DataInterface.DataModel.Entity.VerticalSection>(out listVS);
            // Keep only sections of the scenario's definitive survey header; for example, five
            // stored sections with two matching give at most two rows.
            listVS = listVS.Where(d => d.def_survey_header_id == scenario.def_survey_header_id).ToList();
            foreach (var vs in listVS)
            {
                // Sections of the vertical type are dropped, so one vertical section among two
                // matching ones leaves a single row.
                if (vs.vsa_type == (int)VerticalSectionType.VS_VERTICAL) continue;
                var row = dt.NewRow();
                // section is written as an empty string rather than left DBNull.
                row[COL_SECT] = "";
                row[COL_TVD] = vs.tvd_start;
                row[COL_NS] = vs.vs_north;
                row[COL_EW] = vs.vs_east;
                row[COL_DIRECTION] = vs.vs_angle;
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
                    {COL_SECT, typeof(string)},
                    {COL_TVD, typeof(double)},
                    {COL_NS, typeof(double)},
                    {COL_EW, typeof(double)},
                    {COL_DIRECTION,typeof(double)}
                }
            };
        }
    }
}
