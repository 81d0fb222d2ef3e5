/*
 * Registers the report manager as a CommonModule; initialisation defers to the base class, and
 * neither creating a window nor opening a file produces a window.
 */
using TGS.ModuleInterface.Module;
using TGS.ModuleInterface.Window;
using TGSProjectManage;

namespace OSTReportManager.Module
{
    /// <summary>
    /// 模块类,需实现此类
    /// </summary>
    public class OSTReportModule : CommonModule
    {
        /// <summary>
        /// 模块初始化
        /// </summary>
        protected override void InitModule()
        {
            base.InitModule();
        }

        public override IGSWindow NewWindow(object[] args)
        {
            // Callers always receive null, so no window is opened through this module.
            return null;
        }

        protected override IGSWindow OnOpenFile(string filePath, params object[] args)
        {
            return null;
        }
    }
}
