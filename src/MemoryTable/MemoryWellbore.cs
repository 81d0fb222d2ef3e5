/*
 * Builds the wellbore magnetics table: one row per magnetic entity attached to the active
 * wellbore, holding model name, declination date, declination, dip angle and field strength.
 * GetDataTable loads every MagneticEntity of the project and keeps those whose wellbore id matches
 * the wellbore OSTProjectWrapper reports as active.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using OSTReportManager.ReportSource;
using TGS.DataInterface.DataModel.Entity;
using OSTData.Wrapper;

namespace OSTReportManager.MemoryTable
{
    public class MemoryWellbore : IMemoryTable
    {
        /// <summary>
        /// Column keys declared in InitTableColumn and filled per row in GetDataTable.
        /// </summary>
        private readonly string COL_MAGN = "magnetics";
        private readonly string COL_MODEL = "model";
        private readonly string COL_SAMPLE_DATE = "date";
        private readonly string COL_DECL = "declination";
        private readonly string COL_DIP = "dip";
        private readonly string COL_STRENGTH = "strength";

        public TGS.Report.DataModel.BasReportData ReportData { get; set; }
        public string GetTableName()
        {
            return "WellboreTable";
        }
        public System.Data.DataTable GetDataTable(string wellCode, TGSProjectManage.TGSProject project)
        {
            var dt = InitTableColumn();
            // wrapper
            var wrapper = new OSTProjectWrapper(project);
            var wellbore = wrapper.GetActivateWellBore();
            List<MagneticEntity> listMagn;
            project.getAllEntityList<MagneticEntity>(out listMagn);
            // Entities of other wellbores in the project give no rows; for example, three models
            // of which one belongs to the active wellbore give one row.
            listMagn = listMagn.Where(d => d.wellbore_id == wellbore.wellbore_id).ToList();
            foreach (var magn in listMagn)
            {
                var row = dt.NewRow();
                // magnetics is an empty string in every row rather than DBNull.
                row[COL_MAGN] = "";
                row[COL_MODEL] = magn.model_name;
                // The date is written into a string-typed column.
                row[COL_SAMPLE_DATE] = magn.declination_date;
                row[COL_DECL] = magn.declination;
                row[COL_DIP] = magn.dip_angle;
                row[COL_STRENGTH] = magn.field_strength;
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
                    {COL_MAGN, typeof(string)},
                    {COL_MODEL,typeof(string)},
                    {COL_SAMPLE_DATE,typeof(string)},
                    {COL_DECL,typeof(double)},
                    {COL_DIP,typeof(double)},
                    {COL_STRENGTH,typeof(double)}
                }
            };
        }
    }
}
