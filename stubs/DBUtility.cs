// Stand-in for the host platform's well data access (TGS.DBUtility, TGS.DBUtility.ExtraDataModel,
// TGS.Project.ReportDesign): a well's curves, its data tables and virtual range tables, from the
// project folder.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using TGS.DBUtility;
using TGS.Project.ReportDesign;
using TGSProjectManage;

namespace TGS.DBUtility
{
    /// <summary>One sample of a well's curve, kept in the project's CurveSample.xml.</summary>
    public class CurveSample
    {
        public string WellCode;
        public string CurveName;
        public double Depth;
        public double Value;
    }

    public class WellDataCurve
    {
        private readonly string _wellCode, _wellName, _name;
        private readonly List<CurveSample> _samples;

        public WellDataCurve(string wellCode, string wellName, string name, List<CurveSample> samples)
        {
            _wellCode = wellCode;
            _wellName = wellName;
            _name = name;
            _samples = samples;
        }

        /// <summary>
        /// One row per sample in depth order: well code, well name, depth (captioned) and the curve's
        /// value in a column named after the curve, left empty where the sample is the null value.
        /// The stand-in keeps the curve's own samples whatever the step.
        /// </summary>
        public DataTable getAllCurveTable(string tableName, string codeColumn, string nameColumn,
            string depthColumn, string depthCaption, double step, double nullValue)
        {
            var table = new DataTable(tableName == "" ? _name : tableName);
            table.Columns.Add(codeColumn, typeof(string));
            table.Columns.Add(nameColumn, typeof(string));
            table.Columns.Add(depthColumn, typeof(double)).Caption = depthCaption;
            table.Columns.Add(_name, typeof(double));
            foreach (var sample in _samples.OrderBy(s => s.Depth))
                table.Rows.Add(_wellCode, _wellName, sample.Depth,
                    sample.Value == nullValue ? (object)System.DBNull.Value : sample.Value);
            return table;
        }
    }

    /// <summary>A well's data table, an XML file that DataSet.ReadXml reads (rows as elements).</summary>
    public class WellDataTable
    {
        private readonly string _path;

        public WellDataTable(string path)
        {
            _path = path;
        }

        public DataTable getTable()
        {
            var set = new DataSet();
            set.ReadXml(_path);
            return set.Tables.Count == 0 ? null : set.Tables[0];
        }
    }
}

namespace TGS.Project.ReportDesign
{
    /// <summary>A virtual range definition: &lt;AssColSet Table="name"&gt;&lt;Col Name="column"/&gt;...&lt;/AssColSet&gt;.</summary>
    public class AssColSet
    {
        public string TableName { get; private set; }
        public List<string> Columns { get; } = new List<string>();

        public void InitByNode(XmlNode node)
        {
            TableName = node.Attributes?["Table"]?.Value;
            foreach (XmlNode col in node.SelectNodes("Col"))
                Columns.Add(col.Attributes?["Name"]?.Value);
        }
    }
}

namespace TGS.DBUtility.ExtraDataModel
{
    public class VirtualRangeTable
    {
        private readonly TGSProject _project;
        private AssColSet _definition;

        public VirtualRangeTable(TGSProject project)
        {
            _project = project;
        }

        /// <summary>Accepts a definition that names a table and at least one column.</summary>
        public bool Initialize(AssColSet definition)
        {
            if (string.IsNullOrEmpty(definition.TableName) || definition.Columns.Count == 0)
                return false;
            _definition = definition;
            return true;
        }

        /// <summary>The defined columns of the well's data table; null when the well has no such table.</summary>
        public DataTable FillTable(string wellCode)
        {
            var table = _project.getWellDataTable(wellCode, _definition.TableName)?.getTable();
            return table?.DefaultView.ToTable(false, _definition.Columns.ToArray());
        }
    }
}
