/*
 * A login dialog built in code and used in two steps. Download puts the shared client from Service
 * into the static wsDorvitecGeneric and checks the server once, reporting on an optional splash
 * form. Then OK validates the user code and calls Login, keeps the result in globalDorvitec and
 * closes the dialog with OK. Download must run first, because btnOK_Click calls the client it
 * sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvitec.Comm;
using Dorvitec.Common;
using Dorvitec.CommBusiness;
using Torvoza.Fgs.Agent;

namespace Dorvitec.PosOne
{
    /// <summary>
    /// POS 登录窗口
    /// </summary>
    public class FormLoginPos : Form
    {
        /// <summary>
        /// POS 服务客户端，交给主窗口使用
        /// </summary>
        public static WebServiceDorvitecGeneric wsDorvitecGeneric;
        /// <summary>
        /// Null until a login succeeds; callers read it after ShowDialog returns OK.
        /// </summary>
        public GlobalDorvitec globalDorvitec;

        private TextBox txtUserCode = new TextBox();
        private TextBox txtPassword = new TextBox();

        public FormLoginPos()
        {
            this.Text = "SPos 登录";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(280, 130);
            Label lblUserCode = new Label();
            lblUserCode.Text = "用户编号";
            lblUserCode.SetBounds(20, 20, 70, 20);
            Label lblPassword = new Label();
            lblPassword.Text = "密码";
            lblPassword.SetBounds(20, 55, 70, 20);
            // Tests look up these names through Controls[...], so renaming them breaks those
            // lookups.
            txtUserCode.Name = "txtUserCode";
            txtUserCode.SetBounds(95, 17, 160, 20);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.SetBounds(95, 52, 160, 20);
            Button btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "确定";
            btnOK.SetBounds(95, 90, 75, 25);
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            // Because the button has a DialogResult, a click closes a modal dialog with Cancel
            // without any handler.
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(180, 90, 75, 25);
            this.Controls.AddRange(new Control[] { lblUserCode, lblPassword, txtUserCode, txtPassword, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// 登录前的准备：取服务客户端并连接一次服务；连接不上时提示错误并释放窗口
        /// </summary>
        public void Download(FormLoading formLoading)
        {
            ShowStep(formLoading, "正在连接 POS 服务...", 50);
            wsDorvitecGeneric = Service.GetCommonService();
            try
            {
                // The returned time is discarded; the call only proves that the service answers,
                // and any exception goes to the catch.
                wsDorvitecGeneric.GetServerTime();
            }
            catch (Exception ee)
            {
                ExceptionManager.ShowMessage("无法连接 POS 服务：" + ee.Message, "错误", ee.ToString());
                // The method returns nothing, so callers can tell that it failed only through
                // IsDisposed.
                this.Dispose();
                return;
            }
            ShowStep(formLoading, "正在打开登录窗口...", 100);
        }

        private static void ShowStep(FormLoading formLoading, string sText, int iPercent)
        {
            if (formLoading != null)
            {
                formLoading.SetInfoText(sText, iPercent);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtUserCode.Text.Trim() == "")
            {
                MessageBox.Show("请输入用户编号！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtUserCode.Focus();
                return;
            }
            // The code is trimmed, but the password is sent exactly as typed.
            globalDorvitec = wsDorvitecGeneric.Login(txtUserCode.Text.Trim(), txtPassword.Text);
            if (globalDorvitec == null)
            {
                MessageBox.Show("用户编号或密码错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtPassword.Focus();
                return;
            }
            // Setting DialogResult closes the modal dialog with OK; on a failed login the dialog
            // stays open for another try.
            this.DialogResult = DialogResult.OK;
        }
    }
}
