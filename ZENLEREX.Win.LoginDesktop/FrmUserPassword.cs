/*
 * A fixed-size dialog for changing the current user's password, with old, new and confirmation
 * boxes that mask input with '*'. Clicking OK first checks that the new and confirmation texts are
 * equal. It then sends the user code and both passwords as an "UpdateUserPassWord" request through
 * StaticVariable.sZENLEREXWebService. The form closes only after a successful reply. Cancel or Esc
 * closes it through its DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using ZENLEREX.Win.Common;
namespace ZENLEREX.Win.LoginDesktop
{
    /// <summary>
    /// FrmUserPassword 的摘要说明。
    /// </summary>
    public class FrmUserPassword : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label laPassword;
        private ZENLEREX.Win.UserControl.MyInputText Password;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;
        private ZENLEREX.Win.UserControl.MyInputText NewPassword;
        private ZENLEREX.Win.UserControl.MyInputText NewPasswordValidate;
        /// <summary>
        /// bOK has no DialogResult, unlike bCancel, so clicking it leaves the form open unless
        /// bOK_Click calls Close.
        /// </summary>
        private ZENLEREX.Win.UserControl.XPButton bOK;
        private ZENLEREX.Win.UserControl.XPButton bCancel;

        public FrmUserPassword()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(FrmUserPassword));
            this.laPassword = new System.Windows.Forms.Label();
            this.Password = new ZENLEREX.Win.UserControl.MyInputText();
            this.label1 = new System.Windows.Forms.Label();
            this.NewPassword = new ZENLEREX.Win.UserControl.MyInputText();
            this.label2 = new System.Windows.Forms.Label();
            this.NewPasswordValidate = new ZENLEREX.Win.UserControl.MyInputText();
            this.bCancel = new ZENLEREX.Win.UserControl.XPButton();
            this.bOK = new ZENLEREX.Win.UserControl.XPButton();
            this.SuspendLayout();
            // 
            // laPassword
            // 
            this.laPassword.AutoSize = true;
            this.laPassword.BackColor = System.Drawing.Color.Transparent;
            this.laPassword.Location = new System.Drawing.Point(18, 8);
            this.laPassword.Name = "laPassword";
            this.laPassword.Size = new System.Drawing.Size(48, 17);
            this.laPassword.TabIndex = 10;
            this.laPassword.Text = "旧密码:";
            // 
            // Password
            // 
            this.Password.BackColor = System.Drawing.Color.Transparent;
            this.Password.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(145)), ((System.Byte)(175)));
            this.Password.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.Password.ConsultCode = "";
            this.Password.ConsultParameter = null;
            this.Password.ConsultSql = "";
            this.Password.CopyData = true;
            this.Password.DataType = ZENLEREX.Win.UserControl.emunType.DataValueType.CHAR;
            this.Password.DecimalLength = 4;
            this.Password.DefaultValue = "";
            this.Password.ErrorMessageName = "";
            this.Password.ExpressionCode = "";
            this.Password.FieldName = "";
            this.Password.HelpButton = false;
            this.Password.HelpButtonEnabled = true;
            this.Password.InputAllChar = false;
            this.Password.IntLength = 7;
            this.Password.LabelAlign = true;
            this.Password.LabelText = "";
            this.Password.Location = new System.Drawing.Point(72, 4);
            this.Password.MaxLength = 32767;
            this.Password.MaxLimit = 0;
            this.Password.MaxValue = new Decimal(new int[] {
                                                               0,
                                                               0,
                                                               0,
                                                               0});
            this.Password.MinLimit = 0;
            this.Password.MinValue = new Decimal(new int[] {
                                                               0,
                                                               0,
                                                               0,
                                                               0});
            this.Password.MoveFocus = "NewPassword";
            this.Password.Multiline = false;
            this.Password.Name = "Password";
            this.Password.NotAllowEmpty = false;
            this.Password.OperationState = ZENLEREX.Win.Common.Lookup.Add;
            this.Password.PasswordChar = '*';
            this.Password.Positive = true;
            this.Password.QueryConnectionType = ZENLEREX.Win.UserControl.emunType.QueryConnectionType.Client;
            this.Password.ReadOnly = false;
            this.Password.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(227)), ((System.Byte)(239)));
            this.Password.ReferenceFieldName = "";
            this.Password.ReferenceMerge = false;
            this.Password.Resume = true;
            this.Password.ReturnData = true;
            this.Password.ReturnNull = false;
            this.Password.ShowValidityMessage = true;
            this.Password.Size = new System.Drawing.Size(188, 21);
            this.Password.StateAdd = false;
            this.Password.StateUpdate = false;
            this.Password.TabIndex = 9;
            this.Password.TextBoxEnabled = true;
            this.Password.TextBoxReadOnly = false;
            this.Password.TextBoxText = "";
            this.Password.ValidityCheckCode = "";
            this.Password.ValidityCheckParameter = null;
            this.Password.ValidityCheckSql = "";
            this.Password.ValidityValue = "";
            this.Password.ZeroClear = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(18, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 17);
            this.label1.TabIndex = 12;
            this.label1.Text = "新密码:";
            // 
            // NewPassword
            // 
            this.NewPassword.BackColor = System.Drawing.Color.Transparent;
            this.NewPassword.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(145)), ((System.Byte)(175)));
            this.NewPassword.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.NewPassword.ConsultCode = "";
            this.NewPassword.ConsultParameter = null;
            this.NewPassword.ConsultSql = "";
            this.NewPassword.CopyData = true;
            this.NewPassword.DataType = ZENLEREX.Win.UserControl.emunType.DataValueType.CHAR;
            this.NewPassword.DecimalLength = 4;
            this.NewPassword.DefaultValue = "";
            this.NewPassword.ErrorMessageName = "";
            this.NewPassword.ExpressionCode = "";
            this.NewPassword.FieldName = "";
            this.NewPassword.HelpButton = false;
            this.NewPassword.HelpButtonEnabled = true;
            this.NewPassword.InputAllChar = false;
            this.NewPassword.IntLength = 7;
            this.NewPassword.LabelAlign = true;
            this.NewPassword.LabelText = "";
            this.NewPassword.Location = new System.Drawing.Point(72, 26);
            this.NewPassword.MaxLength = 32767;
            this.NewPassword.MaxLimit = 0;
            this.NewPassword.MaxValue = new Decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  0});
            this.NewPassword.MinLimit = 0;
            this.NewPassword.MinValue = new Decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  0});
            this.NewPassword.MoveFocus = "NewPasswordValidate";
            this.NewPassword.Multiline = false;
            this.NewPassword.Name = "NewPassword";
            this.NewPassword.NotAllowEmpty = false;
            this.NewPassword.OperationState = ZENLEREX.Win.Common.Lookup.Add;
            this.NewPassword.PasswordChar = '*';
            this.NewPassword.Positive = true;
            this.NewPassword.QueryConnectionType = ZENLEREX.Win.UserControl.emunType.QueryConnectionType.Client;
            this.NewPassword.ReadOnly = false;
            this.NewPassword.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(227)), ((System.Byte)(239)));
            this.NewPassword.ReferenceFieldName = "";
            this.NewPassword.ReferenceMerge = false;
            this.NewPassword.Resume = true;
            this.NewPassword.ReturnData = true;
            this.NewPassword.ReturnNull = false;
            this.NewPassword.ShowValidityMessage = true;
            this.NewPassword.Size = new System.Drawing.Size(188, 21);
            this.NewPassword.StateAdd = false;
            this.NewPassword.StateUpdate = false;
            this.NewPassword.TabIndex = 11;
            this.NewPassword.TextBoxEnabled = true;
            this.NewPassword.TextBoxReadOnly = false;
            this.NewPassword.TextBoxText = "";
            this.NewPassword.ValidityCheckCode = "";
            this.NewPassword.ValidityCheckParameter = null;
            this.NewPassword.ValidityCheckSql = "";
            this.NewPassword.ValidityValue = "";
            this.NewPassword.ZeroClear = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(18, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 17);
            this.label2.TabIndex = 14;
            this.label2.Text = "验证:";
            // 
            // NewPasswordValidate
            // 
            this.NewPasswordValidate.BackColor = System.Drawing.Color.Transparent;
            this.NewPasswordValidate.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(145)), ((System.Byte)(175)));
            this.NewPasswordValidate.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.NewPasswordValidate.ConsultCode = "";
            this.NewPasswordValidate.ConsultParameter = null;
            this.NewPasswordValidate.ConsultSql = "";
            this.NewPasswordValidate.CopyData = true;
            this.NewPasswordValidate.DataType = ZENLEREX.Win.UserControl.emunType.DataValueType.CHAR;
            this.NewPasswordValidate.DecimalLength = 4;
            this.NewPasswordValidate.DefaultValue = "";
            this.NewPasswordValidate.ErrorMessageName = "";
            this.NewPasswordValidate.ExpressionCode = "";
            this.NewPasswordValidate.FieldName = "";
            this.NewPasswordValidate.HelpButton = false;
            this.NewPasswordValidate.HelpButtonEnabled = true;
            this.NewPasswordValidate.InputAllChar = false;
            this.NewPasswordValidate.IntLength = 7;
            this.NewPasswordValidate.LabelAlign = true;
            this.NewPasswordValidate.LabelText = "";
            this.NewPasswordValidate.Location = new System.Drawing.Point(72, 48);
            this.NewPasswordValidate.MaxLength = 32767;
            this.NewPasswordValidate.MaxLimit = 0;
            this.NewPasswordValidate.MaxValue = new Decimal(new int[] {
                                                                          0,
                                                                          0,
                                                                          0,
                                                                          0});
            this.NewPasswordValidate.MinLimit = 0;
            this.NewPasswordValidate.MinValue = new Decimal(new int[] {
                                                                          0,
                                                                          0,
                                                                          0,
                                                                          0});
            this.NewPasswordValidate.MoveFocus = "bOK";
            this.NewPasswordValidate.Multiline = false;
            this.NewPasswordValidate.Name = "NewPasswordValidate";
            this.NewPasswordValidate.NotAllowEmpty = false;
            this.NewPasswordValidate.OperationState = ZENLEREX.Win.Common.Lookup.Add;
            this.NewPasswordValidate.PasswordChar = '*';
            this.NewPasswordValidate.Positive = true;
            this.NewPasswordValidate.QueryConnectionType = ZENLEREX.Win.UserControl.emunType.QueryConnectionType.Client;
            this.NewPasswordValidate.ReadOnly = false;
            this.NewPasswordValidate.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(227)), ((System.Byte)(239)));
            this.NewPasswordValidate.ReferenceFieldName = "";
            this.NewPasswordValidate.ReferenceMerge = false;
            this.NewPasswordValidate.Resume = true;
            this.NewPasswordValidate.ReturnData = true;
            this.NewPasswordValidate.ReturnNull = false;
            this.NewPasswordValidate.ShowValidityMessage = true;
            this.NewPasswordValidate.Size = new System.Drawing.Size(188, 21);
            this.NewPasswordValidate.StateAdd = false;
            this.NewPasswordValidate.StateUpdate = false;
            this.NewPasswordValidate.TabIndex = 13;
            this.NewPasswordValidate.TextBoxEnabled = true;
            this.NewPasswordValidate.TextBoxReadOnly = false;
            this.NewPasswordValidate.TextBoxText = "";
            this.NewPasswordValidate.ValidityCheckCode = "";
            this.NewPasswordValidate.ValidityCheckParameter = null;
            this.NewPasswordValidate.ValidityCheckSql = "";
            this.NewPasswordValidate.ValidityValue = "";
            this.NewPasswordValidate.ZeroClear = true;
            // 
            // bCancel
            // 
            this.bCancel.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rectangle;
            this.bCancel.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(186, 72);
            this.bCancel.Name = "bCancel";
            this.bCancel.OperationState = ZENLEREX.Win.Common.Lookup.Add;
            this.bCancel.StateAdd = false;
            this.bCancel.StateBrowse = false;
            this.bCancel.StateUpdate = false;
            this.bCancel.TabIndex = 22;
            this.bCancel.Text = "取消(&C)";
            // 
            // bOK
            // 
            this.bOK.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rectangle;
            this.bOK.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
            this.bOK.Location = new System.Drawing.Point(98, 72);
            this.bOK.Name = "bOK";
            this.bOK.OperationState = ZENLEREX.Win.Common.Lookup.Add;
            this.bOK.StateAdd = false;
            this.bOK.StateBrowse = false;
            this.bOK.StateUpdate = false;
            this.bOK.TabIndex = 21;
            this.bOK.Text = "确定(&O)";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // FrmUserPassword
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(272, 98);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.laPassword);
            this.Controls.Add(this.NewPasswordValidate);
            this.Controls.Add(this.NewPassword);
            this.Controls.Add(this.Password);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUserPassword";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "修改密码";
            this.ResumeLayout(false);

        }
        #endregion

        private void bOK_Click(object sender, System.EventArgs e)
        {
            // Plain string comparison, so two empty boxes match and an empty new password still
            // goes to the service.
            if (NewPassword.Text != NewPasswordValidate.Text)
            {
                string sMsg = "新密码验证错误！";
                MessageWindow.Show(sMsg, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // Focus returns to the confirmation box, and no request is sent.
                NewPasswordValidate.Focus();
                return;
            }
            AccessDataSet ads = new AccessDataSet();

            DataSet dsInSet = ads.CreatInDataSet("UpdateUserPassWord");
            // The table name InParameter and its three column names are sent as they stand, so
            // renaming any of them changes the request.
            DataTable dtIn = new DataTable("InParameter");
            dtIn.Columns.Add("UserCode");
            dtIn.Columns.Add("PassWord");
            dtIn.Columns.Add("NewPassWord");
            DataRow drIn = dtIn.NewRow();
            // The user code comes from shared static state, not from this form, so it must be set
            // before the dialog opens.
            drIn["UserCode"] = StaticVariable.OperationUserCode;
            drIn["PassWord"] = Password.Text;
            drIn["NewPassWord"] = NewPassword.Text;
            dtIn.Rows.Add(drIn);
            dsInSet.Tables.Add(dtIn);

            DataSet dsOut = new DataSet();
            // On false, the reply is read from the first row of the "Exception" table.
            if (StaticVariable.sZENLEREXWebService.Execute(dsInSet, ref dsOut))
            {
                MessageWindow.Show("密码更改成功！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            else
                MessageWindow.Show(dsOut.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            // Reached on both the success and failure branches, but not on the mismatch return
            // above.
            dsInSet.Dispose();
        }
    }
}
