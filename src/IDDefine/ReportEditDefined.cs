/*
 * Holds the static path settings for report planning: the report folder under the application base
 * directory, the planning template file name and the template file extension.
 */
using System;
using System.IO;

namespace OSTReportManager.IDDefine
{
    /// <summary>
    /// 报告编制相关路径定义类
    /// </summary>
    public class ReportEditDefined
    {
        public static readonly string REPORT_DIR = "Config\\ReportDataModule"; //报告规划路径

        /// <summary>
        /// Built once from the base directory with a trailing separator, so a file name such as
        /// PLAN_TEMPLATE_CONFIG can be appended to it directly.
        /// </summary>
        public static string
            REPORT_PATH = AppDomain.CurrentDomain.BaseDirectory + REPORT_DIR + Path.DirectorySeparatorChar; //报告规划路径

        public static string PLAN_TEMPLATE_CONFIG = "StandardPlanningReport.docx"; //测井报告规划配置文件

        public static readonly string TEMPLATE_SUFFIX_FILE = ".docx";
    }
}
