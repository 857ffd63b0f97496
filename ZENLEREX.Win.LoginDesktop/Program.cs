using System;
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
            FrmLogin frmLogin = new FrmLogin();
            Application.Run(frmLogin);
            if (frmLogin.LoginOK)
                Application.Run(new FrmDesktop(frmLogin.ConnectInfo));
        }
    }
}
