/*
 * Checks how ReportDataSource resolves the key and table names a report template asks for. The
 * constructor runs before each test. It adds a WellBasic and some curve samples to a sample
 * project, writes a lithology table under WellData/A3, and writes two range definitions under the
 * runner's Config/ExportTemplate/Range directory. Then it activates the project and builds the
 * source for that well. The tests then call MatchKey and MatchTable and the TempKeyValue and
 * TempDataTable overrides.
 */
using System;
using System.IO;
using System.Linq;
using OSTReportManager.ReportSource;
using TGS.DataInterface.DataModel.Entity;
using TGS.DBUtility;
using Xunit;

namespace OSTReportManager.Tests
{
    public class ReportDataSourceTests
    {
        /// <summary>
        /// Static, so every test builds its source for the same well code, A3.
        /// </summary>
        private static readonly WellBasic Well = new WellBasic { Code = "A3", Name = "BZ25-1-A3", SpudDate = new DateTime(2021, 3, 5) };

        /// <summary>
        /// The A9 sample belongs to another well and must be filtered out. The A3 samples are given
        /// out of depth order, and one holds -999.25, which the curve test expects to read back as
        /// DBNull.
        /// </summary>
        private readonly ProjectFolder _folder = ProjectFolder.Sample().Add(Well)
            .Add(new CurveSample { WellCode = "A3", CurveName = "GR", Depth = 500.5, Value = -999.25 },
                new CurveSample { WellCode = "A9", CurveName = "GR", Depth = 1 },
                new CurveSample { WellCode = "A3", CurveName = "GR", Depth = 500, Value = 62.4 });

        private readonly ReportDataSource _source;

        public ReportDataSourceTests()
        {
            // The lithology file gives one row, with a top of 500 and Sandstone, for well A3 of
            // this project.
            var wellData = Directory.CreateDirectory(Path.Combine(_folder.Path, "WellData", "A3")).FullName;
            File.WriteAllText(Path.Combine(wellData, "Lithology.xml"),
                "<Lithology><Row><top>500</top><lithology>Sandstone</lithology></Row></Lithology>");
            // The range directory is under the runner's base directory, outside the project
            // folder, so every test rewrites the same files.
            var ranges = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "ExportTemplate", "Range")).FullName;
            File.WriteAllText(Path.Combine(ranges, "LithologyRange.xml"),
                "<Range><AssColSet Table=\"Lithology\"><Col Name=\"lithology\" /></AssColSet></Range>");
            File.WriteAllText(Path.Combine(ranges, "NoDefinition.xml"), "<Range />");
            _folder.Activate();
            _source = new ReportDataSource(Well);
        }

        [Fact]
        public void KeysComeFromTheWellTheProjectAndTheColourScheme()
        {
            // The spud date of 2021-03-05 comes back formatted as "2021.03.05"; a name that no
            // source knows gives null.
            Assert.Equal("2021.03.05", _source.MatchKey("SpudDate"));
            Assert.Equal("BZ25-1-A3", _source.MatchKey("WellName"));
            Assert.Equal(_folder.Path, _source.MatchKey("ProjectPath"));
            Assert.Equal("黄色", _source.MatchKey("3"));
            Assert.Null(_source.MatchKey("Operator"));
        }

        [Fact]
        public void TemporaryValuesHideTheOthersAndATableIsBuiltOnce()
        {
            // Built before any override is set, so the final assertion can check that a later
            // request returns this same cached table.
            var targets = _source.MatchTable("PlanTargetTable");
            var temporary = new System.Data.DataTable();
            _source.TempKeyValue["WellName"] = "renamed";
            _source.TempDataTable["Lithology"] = temporary;

            Assert.Equal("renamed", _source.MatchKey("WellName"));
            Assert.Same(temporary, _source.MatchTable("Lithology"));
            Assert.Same(targets, _source.MatchTable("PlanTargetTable"));
        }

        [Fact]
        public void TablesComeFromRangesMemoryTablesCurvesAndDataTables()
        {
            // LithologyRange keeps only the columns listed in its AssColSet, so the top column of
            // the source table is dropped.
            var range = _source.MatchTable("LithologyRange");
            Assert.Equal(new[] { "lithology" }, range.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("Sandstone", range.Rows[0][0]);
            var other = new ProjectFolder();
            Directory.CreateDirectory(Path.Combine(other.Path, "WellData", "A3"));
            File.WriteAllText(Path.Combine(other.Path, "WellData", "A3", "Lithology.xml"),
                "<Lithology><Row><lithology>Shale</lithology></Row></Lithology>");
            // A second project with no top column still fills the range, so the table is read from
            // the project the source was built with.
            Assert.Equal("Shale", new ReportDataSource("A3", other.Activate()).MatchTable("LithologyRange").Rows[0][0]);

            // The first target row is T1, which belongs to project P1; the P2 target is left out.
            Assert.Equal("T1", _source.MatchTable("PlanTargetTable").Rows[0]["targetName"]);

            var curve = _source.MatchTable("GR");
            // The rows come back sorted by depth, with 500 before 500.5.
            Assert.Equal(new object[] { 500d, 500.5 }, curve.Rows.Cast<System.Data.DataRow>().Select(r => r["depth"]));
            Assert.Equal(new object[] { 62.4, DBNull.Value }, curve.Rows.Cast<System.Data.DataRow>().Select(r => r["GR"]));
            Assert.Equal("BZ25-1-A3", curve.Rows[0]["well_name"]);

            // Values read from the lithology XML stay strings.
            Assert.Equal("500", _source.MatchTable("Lithology").Rows[0]["top"]);
            Assert.Null(_source.MatchTable("Casing"));
            // Casing has no source, and NoDefinition has no AssColSet; both give null.
            Assert.Null(_source.MatchTable("NoDefinition"));
        }
    }
}
