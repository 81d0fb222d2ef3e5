// Stand-in for the host platform's project manager (TGSProjectManage): a project is a folder of
// plain XML files, one XmlSerializer list per entity type, named <type name>.xml.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TGS.Config.UnitSystem;
using TGS.DataInterface.DataModel;
using TGS.DBUtility;
using TGS.DBUtility.ExtraDataModel;
using TGS.DataInterface.DataModel.Entity;

namespace TGSProjectManage
{
    public static class ProjectManager
    {
        public static TGSProject ActiveProject { get; set; }
    }

    /// <summary>One line of the active selection: which entity of a kind is active.</summary>
    public class ActiveSelection
    {
        public DataStructureType Type { get; set; }
        public string Id { get; set; }
    }

    public class TGSProject
    {
        private readonly string _folder;

        public TGSProject(string folder)
        {
            _folder = folder;
        }

        public string getProjectPath()
        {
            return _folder;
        }

        /// <summary>Reads &lt;folder&gt;/&lt;T's name&gt;.xml; a missing file is an empty list.</summary>
        public void getAllEntityList<T>(out List<T> list)
        {
            var path = Path.Combine(_folder, typeof(T).Name + ".xml");
            if (!File.Exists(path))
            {
                list = new List<T>();
                return;
            }
            using (var stream = File.OpenRead(path))
                list = (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(stream);
        }

        internal List<T> GetList<T>()
        {
            getAllEntityList(out List<T> list);
            return list;
        }

        public string GetActivateDataGuid(DataStructureType type)
        {
            return GetList<ActiveSelection>().FirstOrDefault(s => s.Type == type)?.Id;
        }

        public string getWellNameByCode(string wellCode)
        {
            return GetList<WellBasic>().FirstOrDefault(w => w.Code == wellCode)?.Name;
        }

        public UnitSystemManager UnitSysMgr()
        {
            return new UnitSystemManager(this);
        }

        public VirtualRangeTable CreateVirtualRangeTable()
        {
            return new VirtualRangeTable(this);
        }

        public bool checkTableIsCurve(string wellCode, string name, CurveType type)
        {
            return GetList<CurveSample>().Any(s => s.WellCode == wellCode && s.CurveName == name);
        }

        public WellDataCurve getWellDataCurve(string wellCode, string name)
        {
            var samples = GetList<CurveSample>().Where(s => s.WellCode == wellCode && s.CurveName == name).ToList();
            return samples.Count == 0 ? null : new WellDataCurve(wellCode, getWellNameByCode(wellCode), name, samples);
        }

        /// <summary>A well's data table is kept at &lt;folder&gt;/WellData/&lt;well code&gt;/&lt;name&gt;.xml.</summary>
        public WellDataTable getWellDataTable(string wellCode, string name)
        {
            var path = Path.Combine(_folder, "WellData", wellCode, name + ".xml");
            return File.Exists(path) ? new WellDataTable(path) : null;
        }
    }
}
