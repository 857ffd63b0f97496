/*
 * Logs in with Ui.Login against a fresh TestServer and checks the session it fills in
 * StaticVariable and CommonFunction. It also checks the refusal for a wrong password or a stopped
 * user, and that a changed password is the one the server accepts afterwards.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.LoginDesktop;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Tests
{
    public class LoginTests
    {
        [Fact]
        public void LoginFillsTheSessionFromTheServer()
        {
            using (TestServer server = new TestServer())
            using (new Messages())
            {
                FrmLogin login = Ui.Login(server.Url, "001", "001");
                Assert.True(login.LoginOK);
                // The user's name, company, accounting year, period and decimal places all come
                // from the server's answer to the login.
                Assert.Equal("张三", StaticVariable.OperationUserName);
                Assert.Equal("01", StaticVariable.OperationCompanyID);
                Assert.Equal("总公司", StaticVariable.OperationCompanyName);
                Assert.Equal(2026, StaticVariable.KjYear);
                Assert.Equal(12, StaticVariable.Period);
                Assert.Equal(4, StaticVariable.UnitPriceDecimalDigits);
                // MoneyDeci rounds to two places with the midpoint going up: 12.345 becomes 12.35,
                // not 12.34 as rounding to even would give.
                Assert.Equal(12.35m, CommonFunction.MoneyDeci(12.345m));
                Assert.Equal(string.Empty, StaticVariable.UsufructName);
                // Security answers from the rights granted to user 001: editing sales-return slips
                // is allowed, editing consignments is not.
                Assert.True(CommonFunction.Security("Kf_SellExit_Edit", false));
                Assert.False(CommonFunction.Security("Xs_Consign_Edit", false));
            }
        }

        [Fact]
        public void WrongPasswordOrStoppedUserDoesNotLogIn()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.False(Ui.Login(server.Url, "001", "999").LoginOK);
                Assert.False(Ui.Login(server.Url, "002", "002").LoginOK);
                // One attempt by stopped user 002 shows the stopped message twice, so two attempts
                // yield three texts.
                Assert.Equal(new[] { "密码错误！", "此用户已停用！", "此用户已停用！" }, messages.Texts.ToArray());
            }
        }

        [Fact]
        public void ChangedPasswordIsTheOneThatLogsIn()
        {
            using (TestServer server = new TestServer())
            using (Messages messages = new Messages())
            {
                Assert.True(Ui.Login(server.Url, "001", "001").LoginOK);
                FrmUserPassword frm = new FrmUserPassword();
                Ui.Field<MyInputText>(frm, "Password").TextBoxText = "001";
                Ui.Field<MyInputText>(frm, "NewPassword").TextBoxText = "abc";
                Ui.Field<MyInputText>(frm, "NewPasswordValidate").TextBoxText = "abd";
                // The first OK is refused because the confirmation differs from the new password;
                // the second, with matching text, changes it.
                Ui.Call(frm, "bOK_Click", null, System.EventArgs.Empty);
                Ui.Field<MyInputText>(frm, "NewPasswordValidate").TextBoxText = "abc";
                Ui.Call(frm, "bOK_Click", null, System.EventArgs.Empty);
                Assert.Equal(new[] { "新密码验证错误！", "密码更改成功！" }, messages.Texts.ToArray());
                // The old password no longer logs in; only the new one does.
                Assert.False(Ui.Login(server.Url, "001", "001").LoginOK);
                Assert.True(Ui.Login(server.Url, "001", "abc").LoginOK);
            }
        }
    }
}
