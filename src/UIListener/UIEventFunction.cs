/*
 * Subscribes to the shared EventHelper for the navigation-module load-complete event and exposes
 * the report planning button action. The constructor registers the listener and Dispose removes
 * it, so an instance keeps receiving events until it is disposed. Invoke returns null for every
 * event key.
 */
using ModuleInteropData;
using System;
using TGS.ModuleInterface.EventCenter;
using TGSProjectManage;

namespace OSTReportManager.UIListener
{
    /// <summary>
    /// 窗体事件功能接口
    /// </summary>
    public class UIEventFunction : IListener, IDisposable
    {
        public UIEventFunction()
        {
            EventHelper.Instance.AddListener(this);
        }

        public int[] GetEventIDs()
        {
            // Only this event ID is requested from the event centre.
            return new[]
            {
                (int) EventType.NavModuleLoadComplete //加载完成
            };
        }

        public object Invoke(int key, object eArgs = null)
        {
            return null;
        }

        public void Dispose()
        {
            EventHelper.Instance.RemoveListener(this);
        }

        /// <summary>
        /// 报告规划
        /// 按钮按下
        /// </summary>
        public static bool btnDesignReport()
        {
            // Builds the planning report for the active project, and returns true once
            // CreatePlanReport returns.
            var helper = new PlanningReport.PlanningReportHelper();

            helper.CreatePlanReport(ProjectManager.ActiveProject);

            return true;
        }
    }
}
