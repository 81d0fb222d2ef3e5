/*
 * Builds the target table from the project targets of the active project, one row per target. Each
 * row holds name, dip angle and direction, TVD, local north and east offsets, map northing and
 * easting, and latitude and longitude. The active project id comes from the project's activated
 * data guid for the project structure type, and targets are matched on it. No survey scenario is
 * consulted, so every target of the active project is listed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using OSTReportManager.ReportSource;
using TGS.DataInterface.DataModel;

namespace OSTReportManager.MemoryTable
{
    public class MemoryPlanTarget : IMemoryTable
    {
        private readonly string COL_NAME = "targetName";
        private readonly string COL_ANGLE = "angle";
        private readonly string COL_DIRECT = "direct";
        private readonly string COL_TVD = "tvd";
        private readonly string COL_NS = "NS";
        private readonly string COL_EW = "EW";

        /// <summary>
        /// Map coordinates and geographic position; latitude and longitude are declared as strings,
        /// the others as doubles.
        /// </summary>
        private readonly string COL_NORTH = "north";
        private readonly string COL_EAST = "east";
        private readonly string COL_LATITUDE = "latitude";
        private readonly string COL_LONGITUDE = "longitude";
        public TGS.Report.DataModel.BasReportData ReportData
        {
            get; set;
        }
        public string GetTableName()
        {
            return "PlanTargetTable";
        }
        public System.Data.DataTable GetDataTable(string wellCode, TGSProjectManage.TGSProject project)
        {
            // DataTable
            var dt = InitTableColumn();
            // active project
            string projectId = project.GetActivateDataGuid(DataStructureType.DatStructTypPROJECT);
            List<TGS.DataInterface.DataModel.Entity.ProjectTarget> projTarget;
            project.getAllEntityList<TGS.DataInterface.DataModel.Entity.ProjectTarget>(out projTarget);
            // Targets are kept only when project_id equals the active guid; for example, five
            // stored targets with two in the active project give two rows.
            projTarget = projTarget.Where(d => d.project_id == projectId).ToList();
            foreach (var target in projTarget)
            {
                // Values are copied as stored; no offset or coordinate is computed here.
                var row = dt.NewRow();
                row[COL_NAME] = target.target_name;
                row[COL_ANGLE] = target.dip_angle;
                row[COL_DIRECT] = target.dip_direction;
                row[COL_TVD] = target.target_tvd;
                row[COL_NS] = target.geo_offset_north_target;
                row[COL_EW] = target.geo_offset_east_target;
                row[COL_NORTH] = target.geo_map_northing;
                row[COL_EAST] = target.geo_map_easting;
                row[COL_LATITUDE] = target.geo_latitude;
                row[COL_LONGITUDE] = target.geo_longitude;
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
                    {COL_NAME, typeof(string)},
                    {COL_ANGLE, typeof(double)},
                    {COL_DIRECT, typeof(double)},
                    {COL_TVD, typeof(double)},
                    {COL_NS, typeof(double)},
                    {COL_EW,typeof(double)},
                    {COL_NORTH,typeof(double)},
                    {COL_EAST,typeof(double)},
                    {COL_LATITUDE,typeof(string)},
                    {COL_LONGITUDE,typeof(string)}
                }
            };
        }
    }
}
