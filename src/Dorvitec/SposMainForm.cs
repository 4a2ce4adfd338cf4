/*
 * The main window; when it loads, it shows the logged-in user's name and code and
 * GlobalObject.VersionMode in one label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvitec.Comm;
using Dorvitec.CommBusiness;
using Torvoza.Common;

namespace Dorvitec.Main
{
    /// <summary>
    /// POS 主窗口
    /// </summary>
    public class SposMainForm : Form
    {
        /// <summary>
        /// GlobalDorvitecObject must be set before the form loads, since OnLoad reads it.
        /// </summary>
        public GlobalDorvitec GlobalDorvitecObject;
        public WebServiceDorvitecGeneric DorvitecGeneric;

        private Label lblUser = new Label();

        public SposMainForm()
        {
            this.Text = "SPos";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(640, 400);
            lblUser.Name = "lblUser";
            lblUser.SetBounds(20, 20, 600, 25);
            this.Controls.Add(lblUser);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Example: user 张三 with code 1001 gives "用户：张三（1001）    版本：POS".
            lblUser.Text = "用户：" + GlobalDorvitecObject.UserName + "（" + GlobalDorvitecObject.UserCode + "）    版本：" + GlobalObject.VersionMode;
            base.OnLoad(e);
        }
    }
}
