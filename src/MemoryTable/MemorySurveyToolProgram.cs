/*
 * Builds the survey tool program table for the active survey scenario, one row per survey program
 * of its definitive survey in the order OSTProjectWrapper returns them. Before the scenario is
 * checked, GetDataTable loads every survey tool of the project and keeps those under the active
 * project's policy. Each program's tool id is then looked up in that list to fill the tool name.
 * Top and base depth, survey header id and comments are copied from the program.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using OSTReportManager.ReportSource;
using OSTData.Wrapper;
using TGS.DataInterface.DataModel.Entity;
using TGSProjectManage;

namespace OSTReportManager.MemoryTable
{
    public class MemorySurveyToolProgram : IMemoryTable
    {
        private readonly string COL_NUM = "num";
        private readonly string COL_TOP = "top";
        private readonly string COL_BOT = "bot";
        private readonly string COL_SURVEY = "survey";
        private readonly string COL_TOOL = "toolname";
        private readonly string COL_REMARK = "remark";
        public TGS.Report.DataModel.BasReportData ReportData
        {
            get; set;
        }
        public string GetTableName()
        {
            return "SurveyToolProgramTable";
        }
        public System.Data.DataTable GetDataTable(string wellCode, TGSProjectManage.TGSProject project)
        {
            // DataTable
            var dt = InitTableColumn();
            // wrapper
            var wrapper = new OSTProjectWrapper(project);
            var projEntity = wrapper.GetActivateProject();
            List<SurveyTool> surveyTools ;
            project.getAllEntityList<SurveyTool>(out surveyTools);
            surveyTools = surveyTools.Where(d => d.policy_id == projEntity.policy_id).ToList();

            SurveyScenario scenario = wrapper.GetActiveSurveyScenario();
            // No active scenario: the empty declared table is returned before any program is read.
            if (scenario == null) return dt;
            // design data
            var listPrograms = wrapper.GetSurveyProgramsByDefSurveyID(scenario.def_survey_header_id);
            // The row number starts at 1 and rises after each added row, so four programs are
            // numbered 1 to 4.
            int N = 1;
            foreach (var program in listPrograms)
            {
                var row = dt.NewRow();
                row[COL_NUM] = N;
                row[COL_TOP] = program.md_top;
                row[COL_BOT] = program.md_base;
                row[COL_SURVEY] = program.survey_header_id;
                // A missing or empty tool id, or one with no tool under the active policy, leaves
                // toolname DBNull; if ids repeat, the first tool found is used.
                if (!string.IsNullOrEmpty(program.survey_tool_id) && surveyTools.Any(d=>d.survey_tool_id==program.survey_tool_id))
                {
                    var tool = surveyTools.First(d => d.survey_tool_id == program.survey_tool_id);
                    row[COL_TOOL] = tool.tool_name;
                }
                row[COL_REMARK] = program.comments;
                dt.Rows.Add(row);

                N++;
            }
            return dt;
        }

        private System.Data.DataTable InitTableColumn()
        {
            return new DataTable()
            {
                Columns =
                { 
                    {COL_NUM,typeof(int)},
                    {COL_TOP, typeof(double)},
                    {COL_BOT, typeof(double)},
                    {COL_SURVEY, typeof(string)},
                    {COL_TOOL,typeof(string)},
                    {COL_REMARK,typeof(string)}
                }
            };
        }
    }
}
