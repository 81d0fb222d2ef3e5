// Stand-in for the host platform's data model (TGS.DataInterface.DataModel): the enums the
// module names and the entities it reads, with the id fields that join them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TGS.DataInterface.DataModel
{
    public enum DataStructureType
    {
        DatStructTypPROJECT,
        DatStructTypSITE,
        DatStructTypWELL,
        DatStructTypWELLBORE,
        DatStructTypSURVEYSCENARIO
    }

    public enum CurveType
    {
        ALLCURVE
    }

    public enum ScanMethodEnum
    {
        [Description("Closest Approach 3D")] ClosestApproach3D,
        [Description("Normal Plane")] NormalPlane,
        [Description("Horizontal Plane")] HorizontalPlane,
        [Description("Travelling Cylinder")] TravellingCylinder
    }

    public static class WellParamType
    {
        /// <summary>The enum's item labels in declaration order: the Description, else the name.</summary>
        public static List<string> GetItems(Type enumType)
        {
            return enumType.GetFields().Where(f => f.IsLiteral).Select(f =>
                f.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>()
                    .FirstOrDefault()?.Description ?? f.Name).ToList();
        }
    }
}

namespace TGS.DataInterface.DataModel.Entity
{
    public class ProjectEntity
    {
        public string project_id;
        public string ProjectName;
        public int Epsg_Id;
        public string system_datum_desc;
        public string policy_id;
    }

    public class SITE
    {
        public string site_id;
        public string site_name;
        public double lateral_error;
        public double y_coord;
        public double x_coord;
        public double top_borehole_radius;
        public double geo_latitude;
        public double geo_longitude;
        public double convergence;
    }

    public class WellEntity
    {
        public string well_id;
        public string well_common_name;
        public double slot_ns;
        public double slot_ew;
        public double slot_radial_error;
        public double geo_offset_north;
        public double geo_offset_east;
        public double wellhead_depth;
        public double geo_latitude;
        public double geo_longitude;
        public double water_depth;
    }

    public class WellBore
    {
        public string wellbore_id;
        public string wellbore_name;
    }

    public class SurveyScenario
    {
        public string survey_scenario_id;
        public string name;
        public string survey_header_id;
        public string def_survey_header_id;
    }

    public class SurveyHeader
    {
        public string survey_header_id;
        public string survey_name;
        public string description;
        public string phase;
        public double tie_on_depth;
    }

    public class PolicyEntity
    {
        public string policy_id;
        public int error_model;
        public int scan_method;
        public int error_surface;
        public int use_casing;
    }

    public class ProjectTarget
    {
        public string project_target_id;
        public string project_id;
        public string target_name;
        public double dip_angle;
        public double dip_direction;
        public double target_tvd;
        public double geo_offset_north_target;
        public double geo_offset_east_target;
        public double geo_map_northing;
        public double geo_map_easting;
        public double geo_latitude;
        public double geo_longitude;
    }

    public enum VerticalSectionType
    {
        VS_VERTICAL,
        VS_USER_DEFINED,
        VS_TARGET
    }

    public class VerticalSection
    {
        public string def_survey_header_id;
        public int vsa_type;
        public double tvd_start;
        public double vs_north;
        public double vs_east;
        public double vs_angle;
    }

    /// <summary>A plan station of a survey header.</summary>
    public class SurveyStation
    {
        public string survey_header_id;
        public double MD, Incl, Azim, TVD, NS, EW, DLS, Build, turn_rate, GTF;
        public string project_target_id;
    }

    public class DefinitiveSurveyStation
    {
        public string def_survey_header_id;
        public double md, inclination, azimuth, tvd, offset_north, offset_east, vertical_sect,
            dogleg_severity, build_rate, turn_rate;
    }

    public class SurveyTool
    {
        public string policy_id;
        public string survey_tool_id;
        public string tool_name;
    }

    /// <summary>One interval of a definitive survey's tool program.</summary>
    public class SurveyProgram
    {
        public string def_survey_header_id;
        public double md_top;
        public double md_base;
        public string survey_header_id;
        public string survey_tool_id;
        public string comments;
    }

    public class MagneticEntity
    {
        public string wellbore_id;
        public string model_name;
        public string declination_date;
        public double declination;
        public double dip_angle;
        public double field_strength;
    }

    public class WellBasic
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Field { get; set; }
        public DateTime SpudDate { get; set; }
        public double TotalDepth { get; set; }
    }
}
