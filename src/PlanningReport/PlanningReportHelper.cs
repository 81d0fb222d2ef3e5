/*
 * Builds a Word planning report for the active project. CreatePlanReport asks for a save path,
 * then fills one ReportDataSource in a fixed order: the date first, then the planning, survey and
 * anticollision sections. Each section adds scalar placeholders to TempKeyValue (names,
 * coordinates, unit labels, or empty strings) and registers one or more memory tables. The
 * template is then applied and the result exported. All the helpers read the three fields, which
 * CreatePlanReport sets before any of them run, so none of them may be called on their own. An
 * exception thrown while the data is built or exported is shown in a message box, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using TGS.Config;
using TGS.Config.UnitSystem;
using TGS.OfficeOper;
using TGS.Report;
using TGS.DataInterface.DataModel;
using TGS.DataInterface.DataModel.Entity;
using TGSProjectManage;
using OSTData.Interface;
using OSTData.Wrapper;
using OSTReportManager.MemoryTable;
using OSTReportManager.IDDefine;
using OSTReportManager.ReportSource;

namespace OSTReportManager.PlanningReport
{
    /// <summary>
    /// Holds the project context for one report run; every private helper depends on
    /// CreatePlanReport having filled the fields first.
    /// </summary>
    public class PlanningReportHelper
    {
        /// <summary>
        /// Wrapper over the project that the helpers use to reach the active project, site, well,
        /// wellbore, scenario and survey header.
        /// </summary>
        private OSTProjectInterface m_ostProjectInterface;
        /// <summary>
        /// Raw project, used only by GetAntiReferenceInfos to list the policy entities.
        /// </summary>
        private TGSProject m_project;
        
        /// <summary>
        /// Unit system of the project; GetUnit reads display labels from it, so it must be set
        /// before any unit placeholder is added.
        /// </summary>
        private UnitSystemManager _unitSysMgr;

        /// <summary>
        /// 生成报告
        /// </summary>
        /// <param name="project"></param>
        public bool CreatePlanReport(TGSProject project)
        {
            // These three assignments come before everything else because every helper called
            // later reads them and has no other source for the project.
            m_project = project;
            m_ostProjectInterface = new OSTProjectWrapper(project);
            _unitSysMgr = project.UnitSysMgr();
            // The dialog opens on the desktop with a default .docx name; the user can still pick
            // any path or extension.
            SaveFileDialog saveFile = new SaveFileDialog()
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                DefaultExt = ".docx",
                Filter = string.Format("word文件(*.docx)|*.docx|所有文件|*.*"),
                FileName = string.Format("Standard Planning Report.docx")
            };
            // A cancelled dialog returns false before the wait form is shown, so nothing is built
            // or written.
            if (saveFile.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            string fileFullPath = saveFile.FileName;

            // The wait form is shown outside the try block, and the finally block closes it on
            // both success and failure.
            SplashScreenManager.ShowDefaultWaitForm("报告生成", "正在生成Standard Planning Report...");

            try
            {
                // The data source is created with an empty name and the project; the helpers below
                // fill it with placeholders and tables.
                ReportDataSource dataSource = new ReportDataSource("", project);
                CreateReportDataSource(dataSource);
                // The template path is the report folder joined directly to the planning template
                // file name, with no separator added here.
                string templateFileName = ReportEditDefined.REPORT_PATH + ReportEditDefined.PLAN_TEMPLATE_CONFIG;
                Report report = new Report();
                report.ApplyTemplate(templateFileName);
                // The exported file is opened with its associated application only when Export
                // reports success.
                if (report.Export(fileFullPath, dataSource, OperType.NewFile))
                {
                    Process.Start(fileFullPath);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or exporting, including a missing active scenario or
                // policy, ends here and only shows the message; the method still goes on to return
                // true.
                XtraMessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                SplashScreenManager.CloseDefaultWaitForm();//关闭场景
            }
            // Reached whether the export succeeded, returned false or threw, so true only means
            // the user confirmed a file path.
            return true;
        }

        /// <summary>
        /// Fills the data source section by section; the date goes first and anticollision last,
        /// and each helper only adds entries.
        /// </summary>
        private void CreateReportDataSource(ReportDataSource dataSource)
        {
            //data
            GetDate(dataSource);

            //planningReport
            AddPlanningReport(dataSource);

            //survey
            AddSurveyReport(dataSource);

            //anticollision
            AddAnticollisionReport(dataSource);
        }


        /// <summary>
        /// Turns a unit key from StdUnitConverter into a standard unit class, then asks the project
        /// unit system for the label it shows for that class, so the headers follow the project's
        /// display units.
        /// </summary>
        private string GetUnit(string unitFile)
        {
            int stdUnitClass =StdUnitConverter.Instance().GetStdUnitClass(unitFile);
            return _unitSysMgr.GetVisualMeasure(stdUnitClass).MEASURE_LABEL;
        }

        #region planning

        /// <summary>
        /// Adds the planning half of the report, from the title down to the target table; sections
        /// whose entity is missing simply add no keys.
        /// </summary>
        private void AddPlanningReport(ReportDataSource dataSource)
        {
            //title
            GetTitleInfos(dataSource);

            //project
            GetProjectInfos(dataSource);

            //site
            GetSiteInfos(dataSource);

            //well
            GetWellInfos(dataSource);

            //wellbore
            GetWellboreInfos(dataSource);

            //design
            GetDesignInfos(dataSource);

            //planSurveyToolProgram
            GetPlanSurveyToolProgramInfos(dataSource);

            //planSections
            GetPlanSectionsInfos(dataSource);

            //PlannedSurvey
            GetPlannedSurveyInfos(dataSource);

            //target
            GetTargetInfos(dataSource);
        }

        /// <summary>
        /// 报告题头
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetTitleInfos(ReportDataSource dataSource)
        {
            // Each entity may be null; the null-conditional reads below turn a missing entity into
            // a null value instead of an exception.
            ProjectEntity project =m_ostProjectInterface.GetActivateProject();
            SITE site = m_ostProjectInterface.GetActivateSite();
            WellEntity well = m_ostProjectInterface.GetActivateWell();
            WellBore wellbore = m_ostProjectInterface.GetActivateWellBore();
            SurveyScenario scenario = m_ostProjectInterface.GetActiveSurveyScenario();

            //标题
            string title = string.Format("{0} {1} {2} {3}", project?.ProjectName, site?.site_name,
                well?.well_common_name, wellbore?.wellbore_name);

            dataSource.TempKeyValue.Add("TitleName", title);
            dataSource.TempKeyValue.Add("DesignName", scenario?.name);
            // Database, coordinate, TVD and survey entries are added as empty strings so the
            // template keys exist even without a value.
            dataSource.TempKeyValue.Add("Plan_Database", "");//数据库
            dataSource.TempKeyValue.Add("Plan_Project", project?.ProjectName);
            dataSource.TempKeyValue.Add("Plan_Site", site?.site_name);
            dataSource.TempKeyValue.Add("Plan_Well", well?.well_common_name);
            dataSource.TempKeyValue.Add("Plan_Wellbore", wellbore?.wellbore_name);
            dataSource.TempKeyValue.Add("Plan_Design", scenario?.name);
            dataSource.TempKeyValue.Add("Plan_Coord", "");//坐标
            dataSource.TempKeyValue.Add("Plan_TVD", "");//垂深
            // The MD entry takes the label of the visual depth datum, and the north entry takes
            // the datum manager's north type.
            dataSource.TempKeyValue.Add("Plan_MD", DatumReferenceManager.Instance.VisualDatumInfo.Label);//测深
            dataSource.TempKeyValue.Add("Plan_North", DatumReferenceManager.Instance.NorthType);//北类型
            dataSource.TempKeyValue.Add("Plan_Survey", "");

        }

        /// <summary>
        /// 工程
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetProjectInfos(ReportDataSource dataSource)
        {
            ProjectEntity project = m_ostProjectInterface.GetActivateProject();
            // Without an active project, no Project_ keys are added at all, unlike the title
            // section, which adds keys with null values.
            if (project == null)
            {
                return;
            }
            // FindLast picks the last CRS entry whose EPSG id matches the project, so if two
            // entries share an id, the later one wins.
            CRSElement crs = CRSManager.Instance().CRSDatas.FindLast((v) => v.epsg == project.Epsg_Id);
            // The zone text is the coordinate system name followed by the central meridian in
            // brackets with a degree sign, e.g. name N and meridian 117 give "N(117°)".
            string zone = crs.CoordSystem+"("+ crs.CentralMeridian + "°)";//坐标系统
            dataSource.TempKeyValue.Add("Project_Name", project.ProjectName);
            // The same zone string fills both the map system entry and the zone entry, while the
            // geographic system stays empty.
            dataSource.TempKeyValue.Add("Project_Map", zone);//坐标系统
            dataSource.TempKeyValue.Add("Project_Geo", "");//地理系统
            dataSource.TempKeyValue.Add("Project_Zone", zone);//系统大地区块
            dataSource.TempKeyValue.Add("Project_Datum", project.system_datum_desc);//大地基准面
        }

        /// <summary>
        /// 区块
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetSiteInfos(ReportDataSource dataSource)
        {
            SITE site = m_ostProjectInterface.GetActivateSite();
            // A missing site skips every Site_ key, so the template shows its own placeholders for
            // them.
            if (site == null)
            {
                return;
            }
            dataSource.TempKeyValue.Add("Site_Name", site.site_name);
            
            // The site's lateral error is what fills the position entry.
            dataSource.TempKeyValue.Add("Site_Position", site.lateral_error);

            dataSource.TempKeyValue.Add("Site_From", "");
            dataSource.TempKeyValue.Add("Site_Uncert", "");//不确定
            // Northing comes from the y coordinate and easting from the x coordinate, matching
            // grid convention.
            dataSource.TempKeyValue.Add("Site_North", site.y_coord);//杯北坐标(Y,Northing)
            dataSource.TempKeyValue.Add("Site_East", site.x_coord);//(东向坐标大地坐标系x坐标)
            // The slot entry is filled with the top borehole radius of the site.
            dataSource.TempKeyValue.Add("Site_Slot", site.top_borehole_radius);//井位
            dataSource.TempKeyValue.Add("Site_Latitude", site.geo_latitude);//大地坐标
            dataSource.TempKeyValue.Add("Site_Longitude", site.geo_longitude);//大地坐标
            // The grid entry carries the site's convergence value.
            dataSource.TempKeyValue.Add("Site_Grid", site.convergence);//极收敛角
        }

        /// <summary>
        /// 井
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetWellInfos(ReportDataSource dataSource)
        {
            WellEntity well = m_ostProjectInterface.GetActivateWell();
            // A missing well skips all Well_ keys.
            if (well == null)
            {
                return;
            }
            dataSource.TempKeyValue.Add("Well_Name", well.well_common_name);//名称
            // The slot offsets north-south and east-west go into the NS and EW entries, and the
            // slot radial error into the uncertainty entry.
            dataSource.TempKeyValue.Add("Well_NS", well.slot_ns);//位置南北
            dataSource.TempKeyValue.Add("Well_EW", well.slot_ew);//位置东西
            dataSource.TempKeyValue.Add("Well_Uncert", well.slot_radial_error);//位置不确定

            dataSource.TempKeyValue.Add("Well_North", well.geo_offset_north);//杯北坐标 (Y,Northing)
            dataSource.TempKeyValue.Add("Well_East", well.geo_offset_east);//杯北坐标(X,Easting)
            // The wellhead depth fills the head entry, and the water depth fills the ground entry.
            dataSource.TempKeyValue.Add("Well_Head", well.wellhead_depth);//井口水深
            dataSource.TempKeyValue.Add("Well_Latitude", well.geo_latitude);//大地坐标,纬度
            dataSource.TempKeyValue.Add("Well_Longitude", well.geo_longitude);//大地坐标,经度
            dataSource.TempKeyValue.Add("Well_Ground", well.water_depth);//海面下深度
        }

        /// <summary>
        /// 井筒
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetWellboreInfos(ReportDataSource dataSource)
        {
            WellBore wellbore = m_ostProjectInterface.GetActivateWellBore();
            // Unlike the site and well sections, the wellbore name is written even when no
            // wellbore is active, with a null value.
            dataSource.TempKeyValue.Add("Bore_Name", wellbore?.wellbore_name);//名称
            // The wellbore table is created without arguments and added whatever the active
            // wellbore is; this method passes it nothing.
            MemoryWellbore mWellbore = new MemoryWellbore();
            dataSource.AddMemoryTable(mWellbore);
        }

        /// <summary>
        /// 设计
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetDesignInfos(ReportDataSource dataSource)
        {
            SurveyScenario scenario = m_ostProjectInterface.GetActiveSurveyScenario();
            // No null check is made here: a missing active scenario makes the member access throw,
            // and the exception ends report building in CreatePlanReport.
            SurveyHeader header =m_ostProjectInterface.GetSurveyHeader(scenario.survey_header_id);
            // The name comes from the scenario, while the description, phase and tie-on depth come
            // from the survey header it points to.
            dataSource.TempKeyValue.Add("Design_Name", scenario.name);
            dataSource.TempKeyValue.Add("Design_Description", header.description);//描述
            dataSource.TempKeyValue.Add("Design_Type", header.phase);//类型
            dataSource.TempKeyValue.Add("Design_Tie", header.tie_on_depth);//导入井深
            // The UDesign_ unit entries for TVD, NS, EW and direction are left empty.
            dataSource.TempKeyValue.Add("UDesign_tvd", "");//导入垂深
            dataSource.TempKeyValue.Add("UDesign_NS", "");//导入位置 南北
            dataSource.TempKeyValue.Add("UDesign_EW", "");//导入位置 东西
            dataSource.TempKeyValue.Add("UDesign_direction", "");//导入位置 方向
            // The design table is constructed with no arguments and simply registered.
            MemoryDesign mDesign = new MemoryDesign();
            dataSource.AddMemoryTable(mDesign);
        }

        /// <summary>
        /// 计划测量项目表
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetPlanSurveyToolProgramInfos(ReportDataSource dataSource)
        {
            // The date entry is empty; only the top and bottom depth unit labels are filled.
            dataSource.TempKeyValue.Add("Tool_Date", "");
           
            // Top and bottom both use the depth unit, so they always carry the same label.
            dataSource.TempKeyValue.Add("UTool_top", GetUnit(StdUnitConverter.Instance().DEPTH));
            dataSource.TempKeyValue.Add("UTool_bot", GetUnit(StdUnitConverter.Instance().DEPTH));

            MemoryPlanSurveyToolProgram mPlanToolProgram = new MemoryPlanSurveyToolProgram();
            dataSource.AddMemoryTable(mPlanToolProgram);
        }

        /// <summary>
        /// 计划测量（设计井段）表
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetPlanSectionsInfos(ReportDataSource dataSource)
        {
            // Unit labels for the plan sections column headers; the TVD and target labels stay
            // empty.
            dataSource.TempKeyValue.Add("USect_md", GetUnit(StdUnitConverter.Instance().DEPTH));
            dataSource.TempKeyValue.Add("USect_incl", GetUnit(StdUnitConverter.Instance().INC));
            dataSource.TempKeyValue.Add("USect_azim", GetUnit(StdUnitConverter.Instance().AZIM));
            dataSource.TempKeyValue.Add("USect_tvd", "");//(U)垂深（TVD）
            dataSource.TempKeyValue.Add("USect_NS", GetUnit(StdUnitConverter.Instance().NS));//(U)位置（南北）
            dataSource.TempKeyValue.Add("USect_EW", GetUnit(StdUnitConverter.Instance().EW));//(U)位置（东西）
            dataSource.TempKeyValue.Add("USect_dls", GetUnit(StdUnitConverter.Instance().DogLeg));//(U)狗腿严重度（°/30M）
            dataSource.TempKeyValue.Add("USect_build", GetUnit(StdUnitConverter.Instance().Build));//(U)（°/30M）
            // Both the rate and the gtr columns take the tool face unit label.
            dataSource.TempKeyValue.Add("USect_rate", GetUnit(StdUnitConverter.Instance().TFace));//(U)
            dataSource.TempKeyValue.Add("USect_gtr", GetUnit(StdUnitConverter.Instance().TFace));//(U)
            dataSource.TempKeyValue.Add("USect_target", ""); ;//(U)
            MemoryPlanSections mPlanSection = new MemoryPlanSections();
            dataSource.AddMemoryTable(mPlanSection);
        }

        /// <summary>
        /// 计划井眼位置表
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetPlannedSurveyInfos(ReportDataSource dataSource)
        {
            // Planned survey headers; unlike the plan sections, TVD here takes the TVD unit and a
            // vertical section unit is added.
            dataSource.TempKeyValue.Add("USurvey_md", GetUnit(StdUnitConverter.Instance().DEPTH));
            dataSource.TempKeyValue.Add("USurvey_incl", GetUnit(StdUnitConverter.Instance().INC));
            dataSource.TempKeyValue.Add("USurvey_azim", GetUnit(StdUnitConverter.Instance().AZIM));
            dataSource.TempKeyValue.Add("USurvey_tvd", GetUnit(StdUnitConverter.Instance().TVD));
            dataSource.TempKeyValue.Add("USurvey_NS", GetUnit(StdUnitConverter.Instance().NS));
            dataSource.TempKeyValue.Add("USurvey_EW", GetUnit(StdUnitConverter.Instance().EW));
            dataSource.TempKeyValue.Add("USurvey_sect", GetUnit(StdUnitConverter.Instance().VSection));
            dataSource.TempKeyValue.Add("USurvey_dls", GetUnit(StdUnitConverter.Instance().DogLeg));
            dataSource.TempKeyValue.Add("USurvey_build", GetUnit(StdUnitConverter.Instance().Build));
            // The rate column uses the tool face unit, the same as in the plan sections.
            dataSource.TempKeyValue.Add("USurvey_rate", GetUnit(StdUnitConverter.Instance().TFace));

            MemoryPlannedSurvey mPlanSurvey = new MemoryPlannedSurvey();
            dataSource.AddMemoryTable(mPlanSurvey);
        }

        /// <summary>
        /// 目标
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetTargetInfos(ReportDataSource dataSource)
        {
            // The target angle takes the inclination unit and the direction takes the azimuth
            // unit; latitude and longitude stay empty.
            dataSource.TempKeyValue.Add("UTarget_angle", GetUnit(StdUnitConverter.Instance().INC));
            dataSource.TempKeyValue.Add("UTarget_direct", GetUnit(StdUnitConverter.Instance().AZIM));
            // The target TVD label is taken from the depth unit, not the TVD unit.
            dataSource.TempKeyValue.Add("UTarget_tvd", GetUnit(StdUnitConverter.Instance().DEPTH));
            dataSource.TempKeyValue.Add("UTarget_NS", GetUnit(StdUnitConverter.Instance().NS));
            dataSource.TempKeyValue.Add("UTarget_EW", GetUnit(StdUnitConverter.Instance().EW));
            // North and east take the Y and X coordinate units.
            dataSource.TempKeyValue.Add("UTarget_north",GetUnit(StdUnitConverter.Instance().YCoord));
            dataSource.TempKeyValue.Add("UTarget_east", GetUnit(StdUnitConverter.Instance().XCoord));
            dataSource.TempKeyValue.Add("UTarget_latitude", "");
            dataSource.TempKeyValue.Add("UTarget_longtitude", ""); 
            MemoryPlanTarget mPlanTarget = new MemoryPlanTarget();
            dataSource.AddMemoryTable(mPlanTarget);
        }

        private void GetDate(ReportDataSource dataSource)
        {
            // Uses the local time of the machine at the moment the report is built.
            DateTime now = DateTime.Now;
            string month = DateTimeHelper.GetUpperMonth(now);
            // Writes the day, the month text from GetUpperMonth followed by 月, then a comma and
            // the year, e.g. day d, month text m and year y give "d m月, y".
            string date = string.Format("{0} {1}月, {2}", now.Day, month, now.Year);
            dataSource.TempKeyValue.Add("Date", date);
        }

        #endregion

        #region survey
        /// <summary>
        /// 测量
        /// </summary>
        /// <param name="dataSource"></param>
        private void AddSurveyReport(ReportDataSource dataSource)
        {
            //SurveyToolProgram
            GetSurveyToolProgramInfos(dataSource);

            //survey
            GetSurveyInfos(dataSource);
        }

        private void GetSurveyToolProgramInfos(ReportDataSource dataSource)
        {
            // Survey tool program headers mirror the planned tool program, with an empty date and
            // depth units for top and bottom.
            dataSource.TempKeyValue.Add("STool_Date", "");
            dataSource.TempKeyValue.Add("USTool_top", GetUnit(StdUnitConverter.Instance().DEPTH));
            dataSource.TempKeyValue.Add("USTool_bot", GetUnit(StdUnitConverter.Instance().DEPTH));
            MemorySurveyToolProgram mSurveyToolProgram = new MemorySurveyToolProgram();
            dataSource.AddMemoryTable(mSurveyToolProgram);
        }

        private void GetSurveyInfos(ReportDataSource dataSource)
        {
            // Survey column headers; unlike the planned survey, TVD here uses the depth unit.
            dataSource.TempKeyValue.Add("USSurvey_md", GetUnit(StdUnitConverter.Instance().DEPTH));
            dataSource.TempKeyValue.Add("USSurvey_incl", GetUnit(StdUnitConverter.Instance().INC));
            dataSource.TempKeyValue.Add("USSurvey_azim", GetUnit(StdUnitConverter.Instance().AZIM));
            dataSource.TempKeyValue.Add("USSurvey_tvd", GetUnit(StdUnitConverter.Instance().DEPTH));
            dataSource.TempKeyValue.Add("USSurvey_NS", GetUnit(StdUnitConverter.Instance().NS));
            dataSource.TempKeyValue.Add("USSurvey_EW", GetUnit(StdUnitConverter.Instance().EW));
            dataSource.TempKeyValue.Add("USSurvey_sect", GetUnit(StdUnitConverter.Instance().VSection));
            dataSource.TempKeyValue.Add("USSurvey_dls", GetUnit(StdUnitConverter.Instance().DogLeg));
            dataSource.TempKeyValue.Add("USSurvey_build", GetUnit(StdUnitConverter.Instance().Build));
            dataSource.TempKeyValue.Add("USSurvey_rate", GetUnit(StdUnitConverter.Instance().TFace));
            // The survey rows table is created without arguments and registered after its unit
            // labels.
            MemorySurveySurvey mSurveySurvey = new MemorySurveySurvey();
            dataSource.AddMemoryTable(mSurveySurvey);
        }

        #endregion

        #region anticollision

        /// <summary>
        /// 防碰
        /// </summary>
        /// <param name="dataSource"></param>
        private void AddAnticollisionReport(ReportDataSource dataSource)
        {
            //title
            GetAntiTitleInfos(dataSource);

            //reference
            GetAntiReferenceInfos(dataSource);

            //summary
            GetAntiSummaryInfos(dataSource);

            //Offset
            GetAntiOffsetInfos(dataSource);
        }

        /// <summary>
        /// 防碰题头
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetAntiTitleInfos(ReportDataSource dataSource)
        {
            // Site and well may be null; their error values then go in as null.
            SITE site = m_ostProjectInterface.GetActivateSite();
            WellEntity well = m_ostProjectInterface.GetActivateWell();
            dataSource.TempKeyValue.Add("Plan_SiteError", site?.lateral_error);//区块误差
            dataSource.TempKeyValue.Add("Plan_WellError", well?.slot_radial_error);//井误差
            // The output and offset rule entries are left empty.
            dataSource.TempKeyValue.Add("Plan_Output", "");//规格
            dataSource.TempKeyValue.Add("Plan_Offset", "");//规则
        }

        private void GetAntiReferenceInfos(ReportDataSource dataSource)
        {
            // No null check: a missing active project makes the lookup lambda below throw when it
            // runs.
            ProjectEntity projectEntity = m_ostProjectInterface.GetActivateProject();

            List<PolicyEntity> policyEntityList;
            // Loads every policy entity of the project through an out parameter, then takes the
            // first one whose id matches the project's policy id.
            m_project.getAllEntityList(out policyEntityList);
            // FirstOrDefault gives null when no policy matches, and the indexing below then
            // throws, which ends report building.
            PolicyEntity policyEntity = policyEntityList.FirstOrDefault(d => d.policy_id == projectEntity.policy_id);
            // The reference, coordinate, depth, result and warning entries are added empty.
            dataSource.TempKeyValue.Add("Anti_reference", "");//参考
            dataSource.TempKeyValue.Add("Anti_inter", "");//相对坐标系统参考
            dataSource.TempKeyValue.Add("Anti_depth", "");//相对垂深参考
            dataSource.TempKeyValue.Add("Anti_result", "");//输出分析结果为
            dataSource.TempKeyValue.Add("Anti_warn", "");//所有结果小于警戒值

            // Scan method names come from the enum item list; the other three lists are fixed
            // here, and each policy field is used as a zero-based index into one of them.
            List<string> scanMethods = WellParamType.GetItems(typeof(ScanMethodEnum));
            List<string> errorModels = new List<string>() {"Cone of Error","ISCWSA","Systematic Ellipse"};
            List<string> errorSurfaces = new List<string>() { "Combined Pedal Curve", "Combined Separation", "Ellipsoid Separation", "Major Axis", "Pedal Curve" };
            List<string> useOffsets = new List<string>() { "Not Applied", "Added to Errors", "Subtract from CC",
                "TBR Borehole Radius", "Add and Subtract" };

            // error_model 1 selects "ISCWSA"; any value outside 0 to 2 throws an out-of-range
            // exception.
            dataSource.TempKeyValue.Add("Anti_error", errorModels[policyEntity.error_model]);
            // scan_method indexes the enum item list, so it has to stay within that list's count.
            dataSource.TempKeyValue.Add("Anti_scan", scanMethods[policyEntity.scan_method]);//扫描方法
            // error_surface 0 to 4 selects a surface name, e.g. 2 gives "Ellipsoid Separation".
            dataSource.TempKeyValue.Add("Anti_surface", errorSurfaces[policyEntity.error_surface]);//误差表面
            // use_casing 0 to 4 selects the offset rule, e.g. 0 gives "Not Applied".
            dataSource.TempKeyValue.Add("Anti_casing", useOffsets[policyEntity.use_casing]);//套管偏移

        }

        /// <summary>
        /// 摘要
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetAntiSummaryInfos(ReportDataSource dataSource)
        {
            // Only the MD header gets a unit label; the offset, centres and ellipses entries stay
            // empty.
            dataSource.TempKeyValue.Add("Sum_md", GetUnit(StdUnitConverter.Instance().DEPTH));
            dataSource.TempKeyValue.Add("Sum_offset", "");
            dataSource.TempKeyValue.Add("Sum_centres", "");
            dataSource.TempKeyValue.Add("Sum_ellipses", "");

            // The summary table is constructed without arguments and registered last in this
            // section.
            MemoryAntiSummary mAntiSummary = new MemoryAntiSummary();
            dataSource.AddMemoryTable(mAntiSummary);
        }

        /// <summary>
        /// 偏移井信息
        /// </summary>
        /// <param name="dataSource"></param>
        private void GetAntiOffsetInfos(ReportDataSource dataSource)
        {
            // The design, program, site and well entries are empty strings.
            dataSource.TempKeyValue.Add("Off_design", "");
            dataSource.TempKeyValue.Add("Off_program", "");
            dataSource.TempKeyValue.Add("Off_site", "");
            dataSource.TempKeyValue.Add("Off_well", "");
            // MD and TVD both take the depth unit; the offset MD and TVD columns stay empty.
            dataSource.TempKeyValue.Add("UOff_md", GetUnit(StdUnitConverter.Instance().DEPTH));
            dataSource.TempKeyValue.Add("UOff_tvd", GetUnit(StdUnitConverter.Instance().DEPTH));
            dataSource.TempKeyValue.Add("UOff_mdo", "");
            dataSource.TempKeyValue.Add("UOff_tvdo", "");
            dataSource.TempKeyValue.Add("UOff_axis", "");
            dataSource.TempKeyValue.Add("UOff_axiso", "");
            dataSource.TempKeyValue.Add("UOff_high", "");
            // Only the NS and EW columns, besides MD and TVD, get unit labels; the other offset
            // columns stay empty.
            dataSource.TempKeyValue.Add("UOff_NS", GetUnit(StdUnitConverter.Instance().NS));
            dataSource.TempKeyValue.Add("UOff_EW", GetUnit(StdUnitConverter.Instance().EW));
            dataSource.TempKeyValue.Add("UOff_centres", "");
            dataSource.TempKeyValue.Add("UOff_ellipses", "");
            dataSource.TempKeyValue.Add("UOff_min", "");

            // The offset table is the final table registered, after all planning, survey and
            // anticollision entries.
            MemoryAntiOffset mAntiOffset = new MemoryAntiOffset();
            dataSource.AddMemoryTable(mAntiOffset);
        }

        #endregion

    }
}
