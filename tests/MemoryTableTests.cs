/*
 * Runs each memory table against the sample project folder and checks which rows and values it
 * yields. The tests require the tables to follow the active selection of project, scenario and
 * wellbore and to leave out other entities. They also fix how the anti-collision tables choose and
 * label scan results. Every table is read through Table, with an empty first argument. Column
 * turns one column into an array in row order, so a test can compare a whole column at once.
 */
using System;
using System.Data;
using System.Linq;
using OSTReportManager.MemoryTable;
using OSTReportManager.ReportSource;
using TGS.DataInterface.DataModel;
using TGS.DataInterface.DataModel.Entity;
using TGSProjectManage;
using Xunit;

namespace OSTReportManager.Tests
{
    public class MemoryTableTests
    {
        private static DataTable Table(IMemoryTable table, ProjectFolder folder)
        {
            return table.GetDataTable("", folder.Activate());
        }

        /// <summary>
        /// A null cell comes back as DBNull.Value, so the expected arrays spell that out where a
        /// value is missing.
        /// </summary>
        private static object[] Column(DataTable table, string column)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[column]).ToArray();
        }

        /// <summary>
        /// Both tool program tables are held to the same rows: numbering starts at 1, and a tool
        /// that is not defined under the project's policy leaves toolname as DBNull, not an empty
        /// string.
        /// </summary>
        [Theory]
        [InlineData(typeof(MemoryPlanSurveyToolProgram))]
        [InlineData(typeof(MemorySurveyToolProgram))]
        public void ToolProgramNumbersRowsAndNamesToolsFromTheProjectPolicyOnly(Type type)
        {
            var table = Table((IMemoryTable)Activator.CreateInstance(type), ProjectFolder.Sample());

            Assert.Equal(new object[] { 1, 2 }, Column(table, "num"));
            Assert.Equal(new object[] { 0d, 500d }, Column(table, "top"));
            Assert.Equal(new object[] { "MWD+IFR1", DBNull.Value }, Column(table, "toolname"));
            Assert.Equal("surface", table.Rows[0]["remark"]);
        }

        /// <summary>
        /// Sections of the vertical type, or of another scenario, must be dropped, which leaves a
        /// single row with TVD 2 and direction 45.
        /// </summary>
        [Fact]
        public void DesignSkipsVerticalTypeAndOtherScenariosSections()
        {
            var table = Table(new MemoryDesign(), ProjectFolder.Sample());

            Assert.Equal(new object[] { 2d }, Column(table, "TVD"));
            Assert.Equal(45d, table.Rows[0]["direction"]);
        }

        /// <summary>
        /// The second plan station must show the target name T1 in its target column.
        /// </summary>
        [Fact]
        public void PlanSectionsListTheActiveScenarioHeaderStations()
        {
            var table = Table(new MemoryPlanSections(), ProjectFolder.Sample());

            Assert.Equal(new object[] { 0d, 1234.5 }, Column(table, "md"));
            Assert.Equal("T1", table.Rows[1]["target"]);
        }

        /// <summary>
        /// The planned and survey tables must give the same rows, the active scenario's definitive
        /// stations, with turnrate kept as given (1.2 on the second row).
        /// </summary>
        [Theory]
        [InlineData(typeof(MemoryPlannedSurvey))]
        [InlineData(typeof(MemorySurveySurvey))]
        public void SurveyTablesListTheActiveScenarioDefinitiveStations(Type type)
        {
            var table = Table((IMemoryTable)Activator.CreateInstance(type), ProjectFolder.Sample());

            Assert.Equal(new object[] { 0d, 2345.6 }, Column(table, "md"));
            Assert.Equal(1.2, table.Rows[1]["turnrate"]);
        }

        /// <summary>
        /// Only the target T1, at TVD 1800, is expected, as the only target of the active project.
        /// </summary>
        [Fact]
        public void TargetsBelongToTheActiveProjectOnly()
        {
            var table = Table(new MemoryPlanTarget(), ProjectFolder.Sample());

            Assert.Equal(new object[] { "T1" }, Column(table, "targetName"));
            Assert.Equal(1800d, table.Rows[0]["tvd"]);
        }

        /// <summary>
        /// Only the active wellbore's magnetic model is expected, with its declination of -6.2
        /// unchanged.
        /// </summary>
        [Fact]
        public void MagneticsBelongToTheActiveWellboreOnly()
        {
            var table = Table(new MemoryWellbore(), ProjectFolder.Sample());

            Assert.Equal(new object[] { "BGGM 2021" }, Column(table, "model"));
            Assert.Equal(-6.2, table.Rows[0]["declination"]);
        }

        /// <summary>
        /// The rows must come from the first scan set only. The high column is empty on both rows,
        /// and each row gets its warning from its own ratio: by GetWarningLevel's bands, Safe means
        /// above 1.5 and Stop Drilling means below 1.0.
        /// </summary>
        [Fact]
        public void OffsetTableTakesTheFirstScanSetAndStoresHigh()
        {
            var table = Table(new MemoryAntiOffset(), ProjectFolder.Sample());

            Assert.Equal(new object[] { 1000d, 1100d }, Column(table, "md"));
            Assert.Equal(new object[] { "", "" }, Column(table, "high"));
            Assert.Equal(new object[] { "Safe", "Stop Drilling" }, Column(table, "warn"));
            Assert.Equal(12.5, table.Rows[1]["min"]);
        }

        /// <summary>
        /// One offset must take its name from its survey header and the other from its scenario.
        /// Stop Drilling means a ratio below 1.0 and Warning one from 1.0 to 1.5.
        /// </summary>
        [Fact]
        public void SummaryNamesEachOffsetFromItsSurveyHeaderElseItsScenario()
        {
            var table = Table(new MemoryAntiSummary(), ProjectFolder.Sample());

            Assert.Equal(new object[] { "Offset Plan", "A1 Survey" }, Column(table, "name"));
            Assert.Equal(new object[] { 1100d, 1500d }, Column(table, "md"));
            Assert.Equal(new object[] { "Stop Drilling", "Warning" }, Column(table, "warn"));
        }

        /// <summary>
        /// Each count is the table's full column set, which must be built even when no row follows.
        /// </summary>
        [Theory]
        [InlineData(typeof(MemoryDesign), 5)]
        [InlineData(typeof(MemoryPlanSections), 11)]
        [InlineData(typeof(MemoryPlannedSurvey), 10)]
        [InlineData(typeof(MemorySurveySurvey), 10)]
        [InlineData(typeof(MemoryPlanSurveyToolProgram), 6)]
        [InlineData(typeof(MemorySurveyToolProgram), 6)]
        public void NoActiveScenarioGivesAnEmptyTableWithAllColumns(Type type, int columns)
        {
            // With only a project selection added to the sample, each listed table is expected to
            // find no active scenario and return no rows.
            var folder = ProjectFolder.Sample().Add(new ActiveSelection { Type = DataStructureType.DatStructTypPROJECT, Id = "P1" });

            var table = Table((IMemoryTable)Activator.CreateInstance(type), folder);

            Assert.Equal(0, table.Rows.Count);
            Assert.Equal(columns, table.Columns.Count);
        }
    }
}
