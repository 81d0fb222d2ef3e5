// Stand-in for the commercial UI library (DevExpress.XtraEditors, DevExpress.XtraSplashScreen):
// hands on to Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public static class SplashScreenManager
    {
        private static Form _waitForm;

        /// <summary>
        /// Shows a plain Form on the calling thread, unlike DevExpress, whose wait form runs on its
        /// own thread.
        /// </summary>
        public static void ShowDefaultWaitForm(string caption, string description)
        {
            CloseDefaultWaitForm();
            _waitForm = new Form { Text = caption, Width = 320, Height = 100, StartPosition = FormStartPosition.CenterScreen };
            _waitForm.Controls.Add(new Label { Text = description, Dock = DockStyle.Fill });
            _waitForm.Show();
            Application.DoEvents();
        }

        public static void CloseDefaultWaitForm()
        {
            _waitForm?.Close();
            _waitForm = null;
        }
    }
}
