/*
 * Runs the login form to completion. Only if it reports success does it start a second message
 * loop for the desktop, passing along the connection info gathered at login.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace ZENLEREX.Win.LoginDesktop
{
    /// <summary>
    /// 程序入口:先登录,登录成功后打开桌面
    /// </summary>
    public class Program
    {
        [STAThread]
        public static void Main()
        {
            // 窗体事件中未处理的异常如Windows默认那样显示异常对话框,可继续操作(Mono此时关闭所有窗口)
            Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
            {
                // An Abort result ends the application; any other choice lets the user keep
                // working.
                if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort) Application.Exit();
            };
            FrmLogin frmLogin = new FrmLogin();
            Application.Run(frmLogin);
            if (frmLogin.LoginOK)
                Application.Run(new FrmDesktop(frmLogin.ConnectInfo));
        }
    }
}
