/*
 * Drives the report module end to end under X11. A static constructor points REPORT_PATH at the
 * test output directory before any test runs. The button tests build a sample project folder, make
 * it the active project and call the report entry point through Press. While that call blocks on
 * its modal Save As dialog, a background task finds the dialog with xdotool and types the output
 * path. After that the test inspects the .docx that was written, or checks that nothing was
 * written. WaitFor and XDoTool are the polling and process helpers that Press uses.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using ModuleInteropData;
using OSTReportManager.IDDefine;
using OSTReportManager.Module;
using OSTReportManager.PlanningReport;
using OSTReportManager.UIListener;
using TGS.ModuleInterface.EventCenter;
using TGSProjectManage;
using Xunit;

namespace OSTReportManager.Tests
{
    public class ModuleTests
    {
        /// <summary>
        /// Runs once, before the first test in this class touches ReportEditDefined, so every
        /// report path built during the tests resolves under the runner's directory.
        /// </summary>
        static ModuleTests()
        {
            // The host's base directory ends with a separator, which REPORT_PATH relies on; the
            // AppDomain that the test runner makes under Mono has none.
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
            ReportEditDefined.REPORT_PATH = baseDirectory + ReportEditDefined.REPORT_DIR + "/";
        }

        [Fact]
        public void ModuleOpensNoWindow()
        {
            var module = new OSTReportModule();
            module.Load();

            // After Load the module is expected to return null from both entry points: it opens no
            // window and claims no document.
            Assert.Null(module.NewWindow(new object[0]));
            Assert.Null(module.OpenFile("plan.docx"));
        }

        [Fact]
        public void LoadCompleteReachesTheListenerUntilItIsDisposed()
        {
            var loadComplete = (int)EventType.NavModuleLoadComplete;
            var listener = new UIEventFunction();

            // Constructing UIEventFunction registers one handler, so raising the event yields one
            // result; Dispose must remove it, leaving none.
            Assert.Single(EventHelper.Instance.Raise(loadComplete));
            listener.Dispose();
            Assert.Empty(EventHelper.Instance.Raise(loadComplete));
        }

        [Fact]
        public void ButtonWritesThePlanningReportOfTheActiveProject()
        {
            var folder = ProjectFolder.Sample();
            folder.Activate();
            var output = Path.Combine(folder.Path, "plan.docx");

            // In the dialog, ctrl+a selects the current file name so the typed path replaces it,
            // and Return saves.
            var pressed = Press(() => UIEventFunction.btnDesignReport(), "Save As",
                "key ctrl+a", "type " + output, "key Return");

            Assert.True(pressed);
            // A .docx is a zip archive, and Root.Value joins the text of every node, so phrases
            // split across runs still match as one string.
            var text = XDocument.Load(ZipFile.OpenRead(output).GetEntry("word/document.xml").Open()).Root.Value;
            Assert.Contains("Well Name: BZ25-1-A3", text);
            // The month is recomputed at test time with the same helper, so the check holds on any
            // day.
            Assert.Contains(DateTimeHelper.GetUpperMonth(DateTime.Now) + "月", text);
            Assert.Contains("1234.5", text);
            Assert.Contains("2345.6", text);
            Assert.Contains("USect dls: deg/100ft", text);
            Assert.Contains("Anti error: ISCWSA", text);
            Assert.Contains("Anti scan: Travelling Cylinder", text);
            Assert.Contains("Stop Drilling", text);
            // No double-brace marker may survive in the text.
            Assert.DoesNotContain("{{", text);
        }

        [Fact]
        public void CancellingTheSaveDialogWritesNothing()
        {
            var folder = ProjectFolder.Sample();
            folder.Activate();
            var output = Path.Combine(folder.Path, "plan.docx");

            // Escape dismisses the dialog, so CreatePlanReport is expected to return false and
            // create no file.
            Assert.False(Press(() => new PlanningReportHelper().CreatePlanReport(ProjectManager.ActiveProject), "Save As",
                "key ctrl+a", "type " + output, "key Escape"));
            Assert.False(File.Exists(output));
        }

        [Fact]
        public void AFailureWhileGatheringTheDataIsShownAndClosesTheWaitForm()
        {
            // Add with no items overwrites the sample's CRSElement.xml with an empty list, so
            // gathering the report data fails.
            var folder = ProjectFolder.Sample().Add<TGS.Config.CRSElement>();
            folder.Activate();
            var output = Path.Combine(folder.Path, "plan.docx");

            // The call is still expected to return true, and the driver confirms the OK box that
            // reports the failure.
            Assert.True(Press(() => new PlanningReportHelper().CreatePlanReport(ProjectManager.ActiveProject), "Save As",
                "key ctrl+a", "type " + output, "key Return"));
            Assert.False(File.Exists(output));
            Assert.Empty(System.Windows.Forms.Application.OpenForms);
        }

        /// <summary>
        /// Runs the button while xdotool answers its dialog, then confirms the message box that
        /// follows where no application opens the written document.
        /// </summary>
        private static bool Press(Func<bool> button, string dialog, params string[] steps)
        {
            var done = false;
            var driver = Task.Run(() =>
            {
                // Waits for the dialog without a stop condition, for up to the full WaitFor
                // timeout.
                var window = WaitFor(dialog, () => false);
                foreach (var step in steps)
                {
                    // Each step is "command rest", for example "key Return" becomes "key --window
                    // <id> Return"; a step without a space would fail the split.
                    var words = step.Split(new[] { ' ' }, 2);
                    XDoTool(words[0] + " --window " + window + " " + words[1]);
                }
                // Polls for the notice only until the button call has returned, then gives up with
                // an empty id.
                var notice = WaitFor("^OK$", () => done);
                if (notice != "")
                    XDoTool("key --window " + notice + " Return");
            });
            try
            {
                return button();
            }
            finally
            {
                // Setting done ends the driver's polling, and Wait keeps xdotool from acting
                // during the next test and rethrows any fault from the driver.
                done = true;
                driver.Wait();
            }
        }

        private static string WaitFor(string title, Func<bool> stop)
        {
            // 300 tries at 100 ms give about 30 seconds; stop is checked before each try.
            for (var i = 0; i < 300 && !stop(); i++)
            {
                // xdotool search prints one window id per line and treats the name as a regular
                // expression, which is why "^OK$" matches only an exact title.
                var window = XDoTool("search --name \"" + title + "\"").Split('\n')[0].Trim();
                if (window != "")
                    return window;
                Thread.Sleep(100);
            }
            return "";
        }

        private static string XDoTool(string arguments)
        {
            var info = new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(info))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the child while the test waits for it.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
