/*
 * Supplies report rendering with key values and data tables for one well. MatchKey checks
 * TempKeyValue first, then the key map filled at construction, and finally, for numeric keys only,
 * a colour-name table that is read once per process. MatchTable checks TempDataTable and its own
 * buffer, then XML-defined virtual range tables, memory tables, well curves and finally project
 * data tables. Each table it builds is buffered under its name, so repeated requests reuse it
 * until Dispose clears the instance maps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using TGS.DataInterface.DataModel;
using TGS.DataInterface.DataModel.Entity;
using TGS.DBUtility;
using TGS.DBUtility.ExtraDataModel;
using TGS.Project.ReportDesign;
using TGS.Report.DataModel;
using TGSProjectManage;

namespace OSTReportManager.ReportSource
{
    public class ReportDataSource : BasReportData, IDisposable
    {

        protected TGSProject m_project; //工程
        protected string m_wellCode = ""; //井号
        protected string m_wellName = ""; //井名
        /// <summary>
        /// Values returned by MatchKey, filled by the constructors; Dictionary.Add throws if a key
        /// is added twice.
        /// </summary>
        protected Dictionary<string, object> m_keyMap = new Dictionary<string, object>(); //key映射字典
        protected Dictionary<string, IMemoryTable> m_memoryTableMap = new Dictionary<string, IMemoryTable>(); //MemoryTable映射字典
        /// <summary>
        /// Holds every table MatchTable builds, keyed by table name, so each source is queried at
        /// most once per name.
        /// </summary>
        private Dictionary<string, DataTable> _dataTableBuffer = new Dictionary<string, DataTable>(); //临时DataTable字典


        #region 构造函数并且添加关键字到字典中

        /// <summary>
        /// Registers only ProjectPath and WellName and discovers no memory tables, unlike the
        /// WellBasic constructor.
        /// </summary>
        public ReportDataSource(string wellCode, TGSProject project)
        {
            m_wellCode = wellCode;
            m_project = project;
            m_wellName = m_project.getWellNameByCode(m_wellCode);
            m_keyMap.Add("ProjectPath", m_project.getProjectPath());
            m_keyMap.Add("WellName", m_wellName);
        }

        /// <summary>
        /// 初始化REPORTDATASOURCE
        /// </summary>
        /// <param name="wellBasic">井</param>
        public ReportDataSource(WellBasic wellBasic)
        {
            m_project = ProjectManager.ActiveProject;
            m_wellCode = wellBasic.Code;
            m_wellName = wellBasic.Name;
            // Every public instance property of WellBasic becomes a key under its own name;
            // DateTime values are stored as text in yyyy.MM.dd form, and all other values are
            // stored as they are.
            foreach (PropertyInfo p in typeof(WellBasic).GetProperties(
                BindingFlags.Instance | BindingFlags.Public))
            {
                if (p.PropertyType == typeof(DateTime))
                {
                    var t = (DateTime)p.GetValue(wellBasic, null);
                    m_keyMap.Add(p.Name, t.ToString(@"yyyy.MM.dd"));
                }
                else
                    m_keyMap.Add(p.Name, p.GetValue(wellBasic, null));
            }
            // Added after the properties, so a WellBasic property with either name would make Add
            // throw.
            m_keyMap.Add("ProjectPath", m_project.getProjectPath());
            m_keyMap.Add("WellName", m_wellName);
            // Each type in this assembly that implements IMemoryTable is created through its
            // parameterless constructor and registered under the name it reports; two types
            // reporting the same name would make Add throw.
            var objs =
                typeof(ReportDataSource).Assembly.GetTypes()
                    .Where(t => t.GetInterfaces().Contains(typeof(IMemoryTable)))
                    .ToList();
            foreach (Type t in objs)
            {
                var table = Activator.CreateInstance(t) as IMemoryTable;
                m_memoryTableMap.Add(table.GetTableName(), table);
            }
        }

        /// <summary>
        /// Replaces any table already held under key, so the latest registration wins.
        /// </summary>
        public void AddMemoryTable(string key, IMemoryTable table)
        {
            if (!m_memoryTableMap.ContainsKey(key))
                m_memoryTableMap.Add(key, table);
            else
                m_memoryTableMap[key] = table;
        }

        /// <summary>
        /// Keyed by the table's own reported name; an existing entry with that name is replaced.
        /// </summary>
        public void AddMemoryTable(IMemoryTable table)
        {
            string name = table.GetTableName();
            if (!m_memoryTableMap.ContainsKey(name))
                m_memoryTableMap.Add(name, table);
            else
                m_memoryTableMap[name] = table;
        }

        #endregion

        /// <summary>
        /// 申请表
        /// </summary>
        /// <param name="askSql">sql语句</param>
        /// <returns></returns>
        public override DataTable AskTable(string askSql)
        {
            // Returns null for every query.
            return null;
        }


        //虚拟表缓存池
        public VirtualTableDict _virtualTableDict = new VirtualTableDict();

        /// <summary>
        /// Static, so the colour file is read once and shared by all instances.
        /// </summary>
        private static ColorConvertDict _colorConvertDict = new ColorConvertDict();

        /// <summary>
        /// 通过关键字获取值
        /// </summary>
        /// <param name="key">关键字</param>
        /// <returns></returns>
        public override object MatchKey(string key)
        {
            object obj = null;
            // Temporary values take precedence over the constructor map.
            if (TempKeyValue.TryGetValue(key, out obj))
                return obj;
            if (m_keyMap.TryGetValue(key, out obj))
                return obj;
            float f = 0;
            // Only keys that parse as a float consult the colour table; a non-numeric key with no
            // match returns null.
            if (float.TryParse(key, out f))
            {
                string value = "";
                if (_colorConvertDict.TryGetValue(key, out value))
                    return value;
            }
            return null;
        }

        /// <summary>
        /// 通过表名匹配表
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public override DataTable MatchTable(string tableName)
        {
            VirtualTableValue vtv;
            IMemoryTable memoryTable;
            DataTable tempTable;
            // Temporary tables take precedence, then tables already built by this instance.
            if (TempDataTable.TryGetValue(tableName, out tempTable))
                return tempTable;
            DataTable dt = null;
            if (_dataTableBuffer.TryGetValue(tableName, out dt))
                return dt;
            if (_virtualTableDict.TryGetValue(tableName, out vtv)) //虚拟表查找
            {
                // A range table is built at most once per entry; if the first attempt failed,
                // RangeTable stays null and later calls return null without retrying.
                if (vtv.IsInit)
                {
                    if (vtv.RangeTable != null)
                    {
                        var table = vtv.RangeTable.FillTable(m_wellCode);
                        _dataTableBuffer[tableName] = table;
                        return table;
                    }
                }
                else
                {
                    // Set before loading, so an attempt that throws or fails to initialise is not
                    // repeated on later calls.
                    vtv.IsInit = true;
                    string path = AppDomain.CurrentDomain.BaseDirectory +
                                                    @"\Config\ExportTemplate\Range\" + tableName +
                                                    ".xml";
                    var doc = new XmlDocument();
                    doc.Load(path);
                    // Only the first AssColSet element is used; a file without one yields null.
                    var list = doc.GetElementsByTagName("AssColSet");
                    if (list.Count == 0)
                        return null;
                    var acs = new AssColSet();
                    acs.InitByNode(list[0]);
                    // The project creates the range table, and Initialize must succeed before
                    // FillTable is called for this well.
                    var rangeTable = m_project.CreateVirtualRangeTable();
                    if (rangeTable == null)
                        return null;
                    if (rangeTable.Initialize(acs))
                    {
                        vtv.RangeTable = rangeTable;
                        var table = vtv.RangeTable.FillTable(m_wellCode);
                        _dataTableBuffer[tableName] = table;
                        return table;
                    }
                }
                return null;
            }
            if (m_memoryTableMap.TryGetValue(tableName, out memoryTable)) //表内存查找
            {
                // The memory table receives this source before it builds its table for the well.
                memoryTable.ReportData = this;
                var table = memoryTable.GetDataTable(m_wellCode, m_project);
                _dataTableBuffer[tableName] = table;
                return table;
            }
            // A curve is converted into a table using the column names and numeric arguments
            // passed to getAllCurveTable here.
            if (m_project.checkTableIsCurve(m_wellCode, tableName,
                CurveType.ALLCURVE)) //曲线判断
            {
                var curve = m_project.getWellDataCurve(m_wellCode, tableName);
                if (curve == null)
                    return null;
                var table = curve.getAllCurveTable("", "well_code", "well_name",
                    "depth", "深度", -1d, -999.25);
                _dataTableBuffer[tableName] = table;
                return table;
            }
            // Plain project data tables are the last source checked.
            var tableData = m_project.getWellDataTable(m_wellCode, tableName); //数据表判断
            if (tableData != null)
            {
                var table = tableData.getTable();
                _dataTableBuffer[tableName] = table;
                return table;
            }
            // Misses are not buffered, so a later call with the same name searches every source
            // again.
            return null;
        }

        /// <summary>
        /// Clears only this instance's maps; the static colour cache remains.
        /// </summary>
        public void Dispose()
        {
            // _virtualTableDict is not cleared, so range tables that were already built stay
            // attached to this instance.
            m_keyMap.Clear();
            m_memoryTableMap.Clear();
            _dataTableBuffer.Clear();
        }
    }

    /// <summary>
    /// Maps each Node's Code attribute to its ColorName, read from the colour-scheme XML file; a
    /// missing file leaves the map empty, and the first entry wins when codes repeat.
    /// </summary>
    public class ColorConvertDict : Dictionary<string, string>
    {
        public ColorConvertDict()
        {
            var path = AppDomain.CurrentDomain.BaseDirectory + @"\Config\配色方案\0-9色.xml";
            if (!File.Exists(path))
                return;
            var doc = new XmlDocument();
            doc.Load(path);
            var list = doc.GetElementsByTagName("Node");
            foreach (XmlNode node in list)
            {
                string colName = node.Attributes["ColorName"].InnerText;
                string code = node.Attributes["Code"].InnerText;
                if (!ContainsKey(code))
                    Add(code, colName);
            }
        }
    }
}
