/*
 * Builds throwaway project folders for the tests. Each folder is a fresh random directory under
 * the temp path. Add serialises a list of one entity type to "<TypeName>.xml", and Activate hands
 * the folder to ProjectManager as the active project. Because the active project is a static
 * shared by every test, the assembly attribute turns off parallel test runs. Sample fills a folder
 * with one consistent project and a decoy beside most active records, so a lookup that ignores its
 * id or its owner picks the wrong row.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using OnePlan.AntiCollision;
using TGS.Config;
using TGS.Config.UnitSystem;
using TGS.DataInterface.DataModel;
using TGS.DataInterface.DataModel.Entity;
using TGSProjectManage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OSTReportManager.Tests
{
    /// <summary>Writes a project folder the way the host keeps one: an XML list per entity type.</summary>
    internal sealed class ProjectFolder
    {
        /// <summary>
        /// Created as soon as the object is constructed; nothing here deletes it.
        /// </summary>
        public readonly string Path = Directory.CreateDirectory(
            System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName())).FullName;

        /// <summary>
        /// Opens the file with File.Create, so adding the same T twice replaces the earlier list
        /// rather than appending, and passing no items writes an empty list. It returns this so
        /// that calls can chain.
        /// </summary>
        public ProjectFolder Add<T>(params T[] items)
        {
            using (var stream = File.Create(System.IO.Path.Combine(Path, typeof(T).Name + ".xml")))
                new XmlSerializer(typeof(List<T>)).Serialize(stream, new List<T>(items));
            return this;
        }

        /// <summary>
        /// Replaces the process-wide active project and also returns it, for callers such as
        /// ReportDataSource that take a project directly.
        /// </summary>
        public TGSProject Activate()
        {
            return ProjectManager.ActiveProject = new TGSProject(Path);
        }

        /// <summary>
        /// Builds one ActiveSelection record, which names the entity chosen at one level: project,
        /// site, well, wellbore or survey scenario.
        /// </summary>
        private static ActiveSelection Active(DataStructureType type, string id)
        {
            return new ActiveSelection { Type = type, Id = id };
        }

        /// <summary>
        /// One active project, site, well, wellbore and scenario (SC1, plan header H1, definitive
        /// header DH1), each beside an inactive one, and scans against SC2 and header H2.
        /// </summary>
        public static ProjectFolder Sample()
        {
            // Decoys sit beside the real records: project P2 uses policy POL2, and a SurveyTool
            // with the same id MWD belongs to POL2, so the tool must be matched by policy as well
            // as by id. Scenario SC2 points to H9 and DH2, and the H2 and DH2 stations come
            // between the H1 and DH1 rows. The planned station at MD 1234.5 and the definitive one
            // at 2345.6 are the figures that the report test looks for. The GYRO program row has
            // no SurveyTool of its own.
            return new ProjectFolder()
                .Add(Active(DataStructureType.DatStructTypPROJECT, "P1"), Active(DataStructureType.DatStructTypSITE, "S1"),
                    Active(DataStructureType.DatStructTypWELL, "W1"), Active(DataStructureType.DatStructTypWELLBORE, "B1"),
                    Active(DataStructureType.DatStructTypSURVEYSCENARIO, "SC1"))
                .Add(new ProjectEntity { project_id = "P2", ProjectName = "Other", policy_id = "POL2" },
                    new ProjectEntity { project_id = "P1", ProjectName = "Bohai Bay", Epsg_Id = 4547, system_datum_desc = "CGCS2000", policy_id = "POL1" })
                .Add(new CRSElement { epsg = 4547, CoordSystem = "Gauss-Kruger", CentralMeridian = 117 })
                .Add(new DatumInfo { Label = "RKB 25m", NorthType = "Grid North" })
                .Add(new PolicyEntity { policy_id = "POL1", error_model = 1, scan_method = 3, error_surface = 2, use_casing = 4 })
                .Add(new SITE { site_id = "S1", site_name = "BZ25 Platform", lateral_error = 1.5 })
                .Add(new WellEntity { well_id = "W1", well_common_name = "BZ25-1-A3", slot_radial_error = 0.3 })
                .Add(new WellBore { wellbore_id = "B2", wellbore_name = "Pilot" }, new WellBore { wellbore_id = "B1", wellbore_name = "Main Bore" })
                .Add(new SurveyScenario { survey_scenario_id = "SC1", name = "Plan #1", survey_header_id = "H1", def_survey_header_id = "DH1" },
                    new SurveyScenario { survey_scenario_id = "SC2", name = "Offset Plan", survey_header_id = "H9", def_survey_header_id = "DH2" })
                .Add(new SurveyHeader { survey_header_id = "H1", survey_name = "Plan 1", description = "main plan", phase = "PLAN", tie_on_depth = 30 },
                    new SurveyHeader { survey_header_id = "H2", survey_name = "A1 Survey" })
                .Add(new SurveyStation { survey_header_id = "H1", MD = 0 }, new SurveyStation { survey_header_id = "H2", MD = 777 },
                    new SurveyStation { survey_header_id = "H1", MD = 1234.5, Incl = 30, project_target_id = "T1" })
                .Add(new DefinitiveSurveyStation { def_survey_header_id = "DH1", md = 0 },
                    new DefinitiveSurveyStation { def_survey_header_id = "DH2", md = 888 },
                    new DefinitiveSurveyStation { def_survey_header_id = "DH1", md = 2345.6, turn_rate = 1.2 })
                .Add(new VerticalSection { def_survey_header_id = "DH1", vsa_type = (int)VerticalSectionType.VS_VERTICAL, tvd_start = 1 },
                    new VerticalSection { def_survey_header_id = "DH1", vsa_type = (int)VerticalSectionType.VS_USER_DEFINED, tvd_start = 2, vs_angle = 45 },
                    new VerticalSection { def_survey_header_id = "DH2", vsa_type = (int)VerticalSectionType.VS_TARGET, tvd_start = 3 })
                .Add(new SurveyTool { policy_id = "POL2", survey_tool_id = "MWD", tool_name = "Other policy MWD" },
                    new SurveyTool { policy_id = "POL1", survey_tool_id = "MWD", tool_name = "MWD+IFR1" })
                .Add(new SurveyProgram { def_survey_header_id = "DH1", md_top = 0, md_base = 500, survey_tool_id = "MWD", comments = "surface" },
                    new SurveyProgram { def_survey_header_id = "DH2", md_top = 9 },
                    new SurveyProgram { def_survey_header_id = "DH1", md_top = 500, md_base = 2500, survey_tool_id = "GYRO" })
                .Add(new ProjectTarget { project_id = "P1", target_name = "T1", target_tvd = 1800 },
                    new ProjectTarget { project_id = "P2", target_name = "Elsewhere" })
                .Add(new MagneticEntity { wellbore_id = "B1", model_name = "BGGM 2021", declination = -6.2 },
                    new MagneticEntity { wellbore_id = "B2", model_name = "IGRF" })
                .Add(Unit("DEPTH", "ft"), Unit("INC", "deg"), Unit("AZIM", "deg"), Unit("TVD", "ft"), Unit("NS", "ft"),
                    Unit("EW", "ft"), Unit("VSection", "ft"), Unit("DogLeg", "deg/100ft"), Unit("Build", "deg/100ft"),
                    Unit("TFace", "deg"), Unit("YCoord", "m"), Unit("XCoord", "m"))
                .Add(new ScanResult { OftDesignId = "SC2", RMD = 1000, ScanRatio = 2.0 },
                    new ScanResult { OftDesignId = "H2", RMD = 1500, ScanRatio = 1.2 },
                    new ScanResult { OftDesignId = "SC2", RMD = 1100, CCSepDist = 12.5, ScanRatio = 0.8 });
        }

        /// <summary>
        /// Names the display unit label for one unit class, such as DogLeg in deg/100ft.
        /// </summary>
        private static UnitMeasure Unit(string unitClass, string label)
        {
            return new UnitMeasure { UnitClass = unitClass, MEASURE_LABEL = label };
        }
    }
}
