// Stand-in for the host platform's configuration (TGS.Config, TGS.Config.UnitSystem): coordinate
// systems, datum, north type and unit labels, all read from the active project's folder.
using System.Collections.Generic;
using System.Linq;
using TGSProjectManage;

namespace TGS.Config
{
    public class CRSElement
    {
        public int epsg;
        public string CoordSystem;
        public double CentralMeridian;
    }

    public class CRSManager
    {
        private static readonly CRSManager _instance = new CRSManager();

        public static CRSManager Instance()
        {
            return _instance;
        }

        public List<CRSElement> CRSDatas => ProjectManager.ActiveProject.GetList<CRSElement>();
    }

    /// <summary>The visual datum and the north type the project shows positions in.</summary>
    public class DatumInfo
    {
        public string Label;
        public string NorthType;
    }

    public class DatumReferenceManager
    {
        public static DatumReferenceManager Instance { get; } = new DatumReferenceManager();

        public DatumInfo VisualDatumInfo => ProjectManager.ActiveProject.GetList<DatumInfo>().FirstOrDefault();

        public string NorthType => VisualDatumInfo?.NorthType;
    }
}

namespace TGS.Config.UnitSystem
{
    public class StdUnitConverter
    {
        private static readonly StdUnitConverter _instance = new StdUnitConverter();

        private static readonly List<string> Classes = new List<string>
        {
            "DEPTH", "INC", "AZIM", "TVD", "NS", "EW", "VSection", "DogLeg", "Build", "TFace", "YCoord", "XCoord"
        };

        public static StdUnitConverter Instance()
        {
            return _instance;
        }

        public string DEPTH => "DEPTH";
        public string INC => "INC";
        public string AZIM => "AZIM";
        public string TVD => "TVD";
        public string NS => "NS";
        public string EW => "EW";
        public string VSection => "VSection";
        public string DogLeg => "DogLeg";
        public string Build => "Build";
        public string TFace => "TFace";
        public string YCoord => "YCoord";
        public string XCoord => "XCoord";

        /// <summary>The class number of a standard unit name; -1 for an unknown name.</summary>
        public int GetStdUnitClass(string name)
        {
            return Classes.IndexOf(name);
        }

        internal static string ClassName(int unitClass)
        {
            return unitClass >= 0 && unitClass < Classes.Count ? Classes[unitClass] : null;
        }
    }

    /// <summary>The measure a project's unit system shows for one standard unit class.</summary>
    public class UnitMeasure
    {
        public string UnitClass;
        public string MEASURE_LABEL;
    }

    public class UnitSystemManager
    {
        private readonly TGSProject _project;

        public UnitSystemManager(TGSProject project)
        {
            _project = project;
        }

        public UnitMeasure GetVisualMeasure(int unitClass)
        {
            var name = StdUnitConverter.ClassName(unitClass);
            return _project.GetList<UnitMeasure>().FirstOrDefault(m => m.UnitClass == name);
        }
    }
}
