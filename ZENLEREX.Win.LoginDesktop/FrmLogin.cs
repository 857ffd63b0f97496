/*
 * Shows a borderless login window that collects a business server address, a data server, an
 * account set, a company, a user and a password, then logs in through a web service wrapper and
 * stores the session in shared static variables. On its first activation it reads the last login
 * from a "LoginInfo" XML file and connects. Connecting fills the data server list; choosing a data
 * server fills the account set list; choosing an account set fills the company list. At each level
 * the remembered name is reselected when it is found. The user table that comes with the company
 * list lets the user name box reject unknown or stopped users before login. On success LoginOK is
 * set and the form closes, while a server version mismatch saves the login and starts the updater
 * before exiting.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Net;
using System.Xml;
namespace ZENLEREX.Win.LoginDesktop
{
    /// <summary>
    /// 登录
    /// </summary>
    public class FrmLogin : System.Windows.Forms.Form
    {
      
        #region 定义控件
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Address of the business server; pressing Enter in it calls WebConnect, and its trimmed
        /// text builds the web service wrapper.
        /// </summary>
        private UserControl.MyInputText BRServer;
        private UserControl.MyInputText UserName;
        private UserControl.MyInputText Password;
        private UserControl.MyInputText OperationDate;
        private System.Windows.Forms.Label laOperationDate;
        private System.Windows.Forms.Label laPassword;
        private System.Windows.Forms.Label laUserName;
        private System.Windows.Forms.ComboBox CountingRoom;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox DataServer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel bExit;
        private ZENLEREX.Win.UserControl.XPButton bOK;
        private ZENLEREX.Win.UserControl.XPButton bCancel;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label labUsufructName;
        private System.Windows.Forms.ComboBox CoFramework;
        private System.Windows.Forms.Label label4;
        #endregion
       
        #region 变量
        /// <summary>
        /// 错误消息
        /// </summary>
        string sErrorMessage = string.Empty;
        /// <summary>
        /// 业务服务器,数据服务器,账套,公司机构
        /// </summary>
        public string ConnectInfo = string.Empty;
        /// <summary>
        /// 临时数据服务器
        /// </summary>
        string sDataServer = string.Empty;
        /// <summary>
        /// 临时账套名称
        /// </summary>
        string sCountingRoom = string.Empty;
        /// <summary>
        /// 临时公司名称
        /// </summary>
        string sCoFramework = string.Empty;
        /// <summary>
        /// Copy of the Gy_User table from the last company fetch, which UserName_TextChangedLeave
        /// searches by UserCode; while it is null that check is skipped.
        /// </summary>
        private System.Data.DataTable dtUser;

        #endregion
        #region 自定义变量
        /// <summary>
        /// 账套索引对账套名称的Hashtable
        /// </summary>
        Hashtable htCountingRoom = new Hashtable();
        /// <summary>
        /// 公司行索引对账公司Id的Hashtable
        /// </summary>
        Hashtable htCoFramework = new Hashtable();
        /// <summary>
        /// 标题
        /// </summary>
        string sTitle = string.Empty;
        /// <summary>
        /// Set at the end of FrmLogin_Load and cleared on the first Activated, so the saved login
        /// is restored and the first connection made only once, after the title settings are read.
        /// </summary>
        bool bBegin = false;
        /// <summary>
        /// Wrapper built by WebConnect for the typed server; it is copied into the shared static
        /// wrapper only after a successful login.
        /// </summary>
        ZENLEREX.Win.Common.ZENLEREXWebService temZENLEREXWebService = null;
        /// <summary>
        /// Server text captured by WebConnect; WriteLogin saves this value rather than the current
        /// box text.
        /// </summary>
        string sBRServer = string.Empty;
        /// <summary>
        /// Window message and hit-test codes used by WndProc so the borderless form can be dragged.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;
        private const int HTCLIENT = 1;
        private const int HTCAPTION = 2;
        /// <summary>
        /// Result of the last user name check: 0 found and active, 1 not found or not unique, 2
        /// stopped; bOK_Click uses it to word the error when no company is selected.
        /// </summary>
        private int iForbidType = 0;
        #endregion

        public FrmLogin()
        {
            // The icon is chosen by LoginType 0, 1 or 2; any other value keeps the designer icon.
            InitializeComponent();
            if (Win.Common.StaticVariable.LoginType == 0)
                this.Icon = Win.Common.CommonFunction.LoadIcon(this.GetType(), "ZENLEREX.Win.LoginDesktop.res.1.ico");
            else if (Win.Common.StaticVariable.LoginType == 1)
                this.Icon = Win.Common.CommonFunction.LoadIcon(this.GetType(), "ZENLEREX.Win.LoginDesktop.res.3.ico");
            else if (Win.Common.StaticVariable.LoginType == 2)
                this.Icon = Win.Common.CommonFunction.LoadIcon(this.GetType(), "ZENLEREX.Win.LoginDesktop.res.4.ico");
            try
            {
                // Reads the client version from ClientVersion.xml in the working directory; a
                // missing file or a missing Version node throws into the empty catch, leaving
                // ClientVersion unchanged.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load("ClientVersion.xml");
                XmlNode xmlNode = xmlDoc.SelectSingleNode("//Version");
                Win.Common.StaticVariable.ClientVersion = xmlNode.InnerText;
            }
            catch
            {
            }
            // An optional Login.bmp in the startup folder replaces the designer background;
            // FrmLogin_Load may replace it again from TitleInfo.xml.
            string sLoginBmp = Application.StartupPath + @"\Login.bmp";
            if (File.Exists(sLoginBmp))
            {
                Bitmap bimpLogin = new Bitmap(sLoginBmp);
                this.BackgroundImage = bimpLogin;
            }
        }

        /// <summary>
        /// 超时重新登录,用户名只读
        /// </summary>
        /// <param name="bOvertime"></param>
        public FrmLogin(bool bOvertime)
        {
            // Skips the icon, version and bitmap steps of the default constructor; a read-only
            // user name also makes bOK_Click ask before exiting on an update reply instead of
            // starting the updater.
            InitializeComponent();
            if (bOvertime) UserName.ReadOnly = true;
        }
        #region VS自动生成
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmLogin));
            this.bCancel = new ZENLEREX.Win.UserControl.XPButton();
            this.bOK = new ZENLEREX.Win.UserControl.XPButton();
            this.DataServer = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.laPassword = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.OperationDate = new ZENLEREX.Win.UserControl.MyInputText();
            this.laUserName = new System.Windows.Forms.Label();
            this.BRServer = new ZENLEREX.Win.UserControl.MyInputText();
            this.Password = new ZENLEREX.Win.UserControl.MyInputText();
            this.CountingRoom = new System.Windows.Forms.ComboBox();
            this.laOperationDate = new System.Windows.Forms.Label();
            this.UserName = new ZENLEREX.Win.UserControl.MyInputText();
            this.label1 = new System.Windows.Forms.Label();
            this.bExit = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.labUsufructName = new System.Windows.Forms.Label();
            this.CoFramework = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bCancel
            // 
            this.bCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(199)), ((System.Byte)(213)), ((System.Byte)(235)));
            this.bCancel.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Standard;
            this.bCancel.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
            this.bCancel.Location = new System.Drawing.Point(380, 279);
            this.bCancel.Name = "bCancel";
            this.bCancel.OperationState = 0;
            this.bCancel.Size = new System.Drawing.Size(85, 22);
            this.bCancel.StateAdd = false;
            this.bCancel.StateBrowse = false;
            this.bCancel.StateUpdate = false;
            this.bCancel.TabIndex = 9;
            this.bCancel.Text = "取消(&C)";
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bOK
            // 
            this.bOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(199)), ((System.Byte)(213)), ((System.Byte)(235)));
            this.bOK.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Standard;
            this.bOK.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
            this.bOK.Location = new System.Drawing.Point(274, 279);
            this.bOK.Name = "bOK";
            this.bOK.OperationState = 0;
            this.bOK.Size = new System.Drawing.Size(85, 22);
            this.bOK.StateAdd = false;
            this.bOK.StateBrowse = false;
            this.bOK.StateUpdate = false;
            this.bOK.TabIndex = 8;
            this.bOK.Text = "确定(&O)";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // DataServer
            // 
            this.DataServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DataServer.ItemHeight = 12;
            this.DataServer.Location = new System.Drawing.Point(275, 117);
            this.DataServer.Name = "DataServer";
            this.DataServer.Size = new System.Drawing.Size(188, 20);
            this.DataServer.TabIndex = 2;
            this.DataServer.SelectedIndexChanged += new System.EventHandler(this.DataServer_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(199, 121);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "数据服务器:";
            // 
            // laPassword
            // 
            this.laPassword.AutoSize = true;
            this.laPassword.BackColor = System.Drawing.Color.Transparent;
            this.laPassword.Location = new System.Drawing.Point(199, 225);
            this.laPassword.Name = "laPassword";
            this.laPassword.Size = new System.Drawing.Size(35, 17);
            this.laPassword.TabIndex = 8;
            this.laPassword.Text = "密码:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(199, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 17);
            this.label3.TabIndex = 4;
            this.label3.Text = "账套:";
            // 
            // OperationDate
            // 
            this.OperationDate.BackColor = System.Drawing.Color.Transparent;
            this.OperationDate.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(145)), ((System.Byte)(175)));
            this.OperationDate.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.OperationDate.ConsultCode = "";
            this.OperationDate.ConsultParameter = null;
            this.OperationDate.ConsultSql = "";
            this.OperationDate.CopyData = true;
            this.OperationDate.DataType = 3;
            this.OperationDate.DecimalLength = 4;
            this.OperationDate.DefaultValue = "NewDateTime";
            this.OperationDate.ErrorMessageName = "";
            this.OperationDate.ExpressionCode = "";
            this.OperationDate.FieldName = "";
            this.OperationDate.HelpButton = true;
            this.OperationDate.HelpButtonEnabled = true;
            this.OperationDate.InputAllChar = false;
            this.OperationDate.IntLength = 7;
            this.OperationDate.LabelAlign = true;
            this.OperationDate.LabelText = "";
            this.OperationDate.Location = new System.Drawing.Point(275, 247);
            this.OperationDate.MaxLength = 32767;
            this.OperationDate.MaxLimit = 0;
            this.OperationDate.MaxValue = new System.Decimal(new int[] {
                                                                                                            0,
                                                                                                            0,
                                                                                                            0,
                                                                                                            0});
            this.OperationDate.MinLimit = 0;
            this.OperationDate.MinValue = new System.Decimal(new int[] {
                                                                                                            0,
                                                                                                            0,
                                                                                                            0,
                                                                                                            0});
            this.OperationDate.MoveFocus = "";
            this.OperationDate.Multiline = false;
            this.OperationDate.Name = "OperationDate";
            this.OperationDate.NotAllowEmpty = false;
            this.OperationDate.OperationState = 0;
            this.OperationDate.PasswordChar = '\0';
            this.OperationDate.Positive = true;
            this.OperationDate.QueryConnectionType = 0;
            this.OperationDate.ReadOnly = false;
            this.OperationDate.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(227)), ((System.Byte)(239)));
            this.OperationDate.ReferenceFieldName = "";
            this.OperationDate.ReferenceMerge = false;
            this.OperationDate.Resume = true;
            this.OperationDate.ReturnData = true;
            this.OperationDate.ReturnNull = false;
            this.OperationDate.ShowDefaultValue = false;
            this.OperationDate.ShowValidityMessage = true;
            this.OperationDate.Size = new System.Drawing.Size(189, 21);
            this.OperationDate.StateAdd = false;
            this.OperationDate.StateUpdate = false;
            this.OperationDate.TabIndex = 7;
            this.OperationDate.TextBoxEnabled = true;
            this.OperationDate.TextBoxReadOnly = false;
            this.OperationDate.TextBoxText = "";
            this.OperationDate.ValidityCheckCode = "";
            this.OperationDate.ValidityCheckParameter = null;
            this.OperationDate.ValidityCheckSql = "";
            this.OperationDate.ValidityValue = "";
            this.OperationDate.ZeroClear = true;
            // 
            // laUserName
            // 
            this.laUserName.AutoSize = true;
            this.laUserName.BackColor = System.Drawing.Color.Transparent;
            this.laUserName.Location = new System.Drawing.Point(199, 171);
            this.laUserName.Name = "laUserName";
            this.laUserName.Size = new System.Drawing.Size(48, 17);
            this.laUserName.TabIndex = 6;
            this.laUserName.Text = "用户名:";
            // 
            // BRServer
            // 
            this.BRServer.BackColor = System.Drawing.Color.Transparent;
            this.BRServer.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(145)), ((System.Byte)(175)));
            this.BRServer.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.BRServer.ConsultCode = "";
            this.BRServer.ConsultParameter = null;
            this.BRServer.ConsultSql = "";
            this.BRServer.CopyData = true;
            this.BRServer.DataType = 0;
            this.BRServer.DecimalLength = 4;
            this.BRServer.DefaultValue = "";
            this.BRServer.ErrorMessageName = "";
            this.BRServer.ExpressionCode = "";
            this.BRServer.FieldName = "";
            this.BRServer.HelpButton = false;
            this.BRServer.HelpButtonEnabled = true;
            this.BRServer.InputAllChar = false;
            this.BRServer.IntLength = 7;
            this.BRServer.LabelAlign = true;
            this.BRServer.LabelText = "";
            this.BRServer.Location = new System.Drawing.Point(275, 91);
            this.BRServer.MaxLength = 32767;
            this.BRServer.MaxLimit = 0;
            this.BRServer.MaxValue = new System.Decimal(new int[] {
                                                                                                           0,
                                                                                                           0,
                                                                                                           0,
                                                                                                           0});
            this.BRServer.MinLimit = 0;
            this.BRServer.MinValue = new System.Decimal(new int[] {
                                                                                                           0,
                                                                                                           0,
                                                                                                           0,
                                                                                                           0});
            this.BRServer.MoveFocus = "";
            this.BRServer.Multiline = false;
            this.BRServer.Name = "BRServer";
            this.BRServer.NotAllowEmpty = false;
            this.BRServer.OperationState = 0;
            this.BRServer.PasswordChar = '\0';
            this.BRServer.Positive = true;
            this.BRServer.QueryConnectionType = 0;
            this.BRServer.ReadOnly = false;
            this.BRServer.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(227)), ((System.Byte)(239)));
            this.BRServer.ReferenceFieldName = "";
            this.BRServer.ReferenceMerge = false;
            this.BRServer.Resume = true;
            this.BRServer.ReturnData = true;
            this.BRServer.ReturnNull = false;
            this.BRServer.ShowDefaultValue = false;
            this.BRServer.ShowValidityMessage = true;
            this.BRServer.Size = new System.Drawing.Size(188, 21);
            this.BRServer.StateAdd = false;
            this.BRServer.StateUpdate = false;
            this.BRServer.TabIndex = 1;
            this.BRServer.TextBoxEnabled = true;
            this.BRServer.TextBoxReadOnly = false;
            this.BRServer.TextBoxText = "";
            this.BRServer.ValidityCheckCode = "";
            this.BRServer.ValidityCheckParameter = null;
            this.BRServer.ValidityCheckSql = "";
            this.BRServer.ValidityValue = "";
            this.BRServer.ZeroClear = true;
            this.BRServer.TextBoxKeyDown += new System.Windows.Forms.KeyEventHandler(this.BRServer_TextBoxKeyDown);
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
            this.Password.DataType = 0;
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
            this.Password.Location = new System.Drawing.Point(275, 221);
            this.Password.MaxLength = 32767;
            this.Password.MaxLimit = 0;
            this.Password.MaxValue = new System.Decimal(new int[] {
                                                                                                           0,
                                                                                                           0,
                                                                                                           0,
                                                                                                           0});
            this.Password.MinLimit = 0;
            this.Password.MinValue = new System.Decimal(new int[] {
                                                                                                           0,
                                                                                                           0,
                                                                                                           0,
                                                                                                           0});
            this.Password.MoveFocus = "bOK";
            this.Password.Multiline = false;
            this.Password.Name = "Password";
            this.Password.NotAllowEmpty = false;
            this.Password.OperationState = 0;
            this.Password.PasswordChar = '*';
            this.Password.Positive = true;
            this.Password.QueryConnectionType = 0;
            this.Password.ReadOnly = false;
            this.Password.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(227)), ((System.Byte)(239)));
            this.Password.ReferenceFieldName = "";
            this.Password.ReferenceMerge = false;
            this.Password.Resume = true;
            this.Password.ReturnData = true;
            this.Password.ReturnNull = false;
            this.Password.ShowDefaultValue = false;
            this.Password.ShowValidityMessage = true;
            this.Password.Size = new System.Drawing.Size(188, 21);
            this.Password.StateAdd = false;
            this.Password.StateUpdate = false;
            this.Password.TabIndex = 6;
            this.Password.TextBoxEnabled = true;
            this.Password.TextBoxReadOnly = false;
            this.Password.TextBoxText = "";
            this.Password.ValidityCheckCode = "";
            this.Password.ValidityCheckParameter = null;
            this.Password.ValidityCheckSql = "";
            this.Password.ValidityValue = "";
            this.Password.ZeroClear = true;
            // 
            // CountingRoom
            // 
            this.CountingRoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CountingRoom.ItemHeight = 12;
            this.CountingRoom.Location = new System.Drawing.Point(275, 143);
            this.CountingRoom.Name = "CountingRoom";
            this.CountingRoom.Size = new System.Drawing.Size(188, 20);
            this.CountingRoom.TabIndex = 3;
            this.CountingRoom.SelectedIndexChanged += new System.EventHandler(this.CountingRoom_SelectedIndexChanged);
            // 
            // laOperationDate
            // 
            this.laOperationDate.AutoSize = true;
            this.laOperationDate.BackColor = System.Drawing.Color.Transparent;
            this.laOperationDate.Location = new System.Drawing.Point(199, 251);
            this.laOperationDate.Name = "laOperationDate";
            this.laOperationDate.Size = new System.Drawing.Size(60, 17);
            this.laOperationDate.TabIndex = 10;
            this.laOperationDate.Text = "操作日期:";
            // 
            // UserName
            // 
            this.UserName.BackColor = System.Drawing.Color.Transparent;
            this.UserName.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(145)), ((System.Byte)(175)));
            this.UserName.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.UserName.ConsultCode = "";
            this.UserName.ConsultParameter = null;
            this.UserName.ConsultSql = "";
            this.UserName.CopyData = true;
            this.UserName.DataType = 0;
            this.UserName.DecimalLength = 4;
            this.UserName.DefaultValue = "";
            this.UserName.ErrorMessageName = "";
            this.UserName.ExpressionCode = "";
            this.UserName.FieldName = "";
            this.UserName.HelpButton = false;
            this.UserName.HelpButtonEnabled = true;
            this.UserName.InputAllChar = false;
            this.UserName.IntLength = 7;
            this.UserName.LabelAlign = true;
            this.UserName.LabelText = "";
            this.UserName.Location = new System.Drawing.Point(275, 169);
            this.UserName.MaxLength = 32767;
            this.UserName.MaxLimit = 0;
            this.UserName.MaxValue = new System.Decimal(new int[] {
                                                                                                           0,
                                                                                                           0,
                                                                                                           0,
                                                                                                           0});
            this.UserName.MinLimit = 0;
            this.UserName.MinValue = new System.Decimal(new int[] {
                                                                                                           0,
                                                                                                           0,
                                                                                                           0,
                                                                                                           0});
            this.UserName.MoveFocus = "CoFramework";
            this.UserName.Multiline = false;
            this.UserName.Name = "UserName";
            this.UserName.NotAllowEmpty = false;
            this.UserName.OperationState = 0;
            this.UserName.PasswordChar = '\0';
            this.UserName.Positive = true;
            this.UserName.QueryConnectionType = 0;
            this.UserName.ReadOnly = false;
            this.UserName.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(227)), ((System.Byte)(239)));
            this.UserName.ReferenceFieldName = "";
            this.UserName.ReferenceMerge = false;
            this.UserName.Resume = true;
            this.UserName.ReturnData = true;
            this.UserName.ReturnNull = false;
            this.UserName.ShowDefaultValue = false;
            this.UserName.ShowValidityMessage = true;
            this.UserName.Size = new System.Drawing.Size(188, 21);
            this.UserName.StateAdd = false;
            this.UserName.StateUpdate = false;
            this.UserName.TabIndex = 4;
            this.UserName.TextBoxEnabled = true;
            this.UserName.TextBoxReadOnly = false;
            this.UserName.TextBoxText = "";
            this.UserName.ValidityCheckCode = "";
            this.UserName.ValidityCheckParameter = null;
            this.UserName.ValidityCheckSql = "";
            this.UserName.ValidityValue = "";
            this.UserName.ZeroClear = true;
            this.UserName.TextChangedLeave += new System.EventHandler(this.UserName_TextChangedLeave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(199, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "业务服务器:";
            // 
            // bExit
            // 
            this.bExit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bExit.BackgroundImage")));
            this.bExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bExit.Location = new System.Drawing.Point(464, 16);
            this.bExit.Name = "bExit";
            this.bExit.Size = new System.Drawing.Size(17, 15);
            this.bExit.TabIndex = 21;
            this.toolTip1.SetToolTip(this.bExit, "关闭");
            this.bExit.Visible = false;
            this.bExit.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(221)), ((System.Byte)(231)));
            // 
            // labUsufructName
            // 
            this.labUsufructName.AutoSize = true;
            this.labUsufructName.BackColor = System.Drawing.Color.Transparent;
            this.labUsufructName.ForeColor = System.Drawing.Color.White;
            this.labUsufructName.Location = new System.Drawing.Point(23, 328);
            this.labUsufructName.Name = "labUsufructName";
            this.labUsufructName.Size = new System.Drawing.Size(0, 17);
            this.labUsufructName.TabIndex = 23;
            // 
            // CoFramework
            // 
            this.CoFramework.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CoFramework.Location = new System.Drawing.Point(275, 195);
            this.CoFramework.Name = "CoFramework";
            this.CoFramework.Size = new System.Drawing.Size(188, 20);
            this.CoFramework.TabIndex = 5;
            this.CoFramework.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CoFramework_KeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(199, 199);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 17);
            this.label4.TabIndex = 25;
            this.label4.Text = "公司机构:";
            // 
            // FrmLogin
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(500, 358);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.laOperationDate);
            this.Controls.Add(this.laPassword);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.laUserName);
            this.Controls.Add(this.CoFramework);
            this.Controls.Add(this.labUsufructName);
            this.Controls.Add(this.bExit);
            this.Controls.Add(this.UserName);
            this.Controls.Add(this.DataServer);
            this.Controls.Add(this.OperationDate);
            this.Controls.Add(this.BRServer);
            this.Controls.Add(this.Password);
            this.Controls.Add(this.CountingRoom);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新世纪/ERP.net系统登录";
            this.Load += new System.EventHandler(this.FrmLogin_Load);
            this.Activated += new System.EventHandler(this.FrmLogin_Activated);
            this.ResumeLayout(false);
        }
        #endregion
        #region 拖动
        /// <summary>
        /// Lets the default handler compute the hit test, then reports client-area hits as caption
        /// hits so Windows moves the form when it is dragged anywhere not covered by a child
        /// control; border and other results pass through unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_NCHITTEST:
                    base.WndProc(ref m);
                    if ((int)m.Result == HTCLIENT) m.Result = (IntPtr)HTCAPTION;
                    return;
            }
            base.WndProc(ref m);
        }
        #endregion
        #endregion
        #region 属性
        /// <summary>
        /// Stays false until a login succeeds, so a caller that reads LoginOK after the form closes
        /// can tell success from cancel.
        /// </summary>
        private bool _LoginOK = false;
        /// <summary>
        /// 登录成功
        /// </summary>
        [Category("新增")]
        [Description("登录成功")]
        public bool LoginOK
        {
            get { return _LoginOK; }
            set { _LoginOK = value; }
        }
        private int _LoginType = 0;
        #endregion
        /// <summary>
        /// Checks the fields in screen order; the first failure shows a message, focuses that field
        /// and ends the handler without contacting the server.
        /// </summary>
        private void bOK_Click(object sender, System.EventArgs e)
        {
            string sCompanyID = string.Empty;
            if (BRServer.TextBoxText.Trim() == "")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("业务服务器错误！",Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                BRServer.Focus();
            }
            else if (DataServer.SelectedIndex == -1)
            {
                ZENLEREX.Win.Common.MessageWindow.Show("请选择数据服务器！", Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DataServer.Focus();
            }
            else if (CountingRoom.SelectedIndex == -1)
            {
                ZENLEREX.Win.Common.MessageWindow.Show("请选择账套！", Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CountingRoom.Focus();
            }
            else if (UserName.TextBoxText.Trim() == "")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("用户错误！", Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                UserName.Focus();
            }
            else if (CoFramework.SelectedIndex == -1 && UserName.TextBoxText.Trim() != "000")
            {
                // Reached when no company is selected and the user is not "000", the one code
                // allowed to log in without a company; for example iForbidType 2 gives the
                // stopped-user message.
                string sMessage = string.Empty;
                if (iForbidType == 1)
                {
                    sMessage = "此用户不存在！";
                }
                else if (iForbidType == 2)
                {
                    sMessage = "此用户已停用！";
                }
                else 
                {
                    sMessage = "此用户没有公司权限！";
                }
                ZENLEREX.Win.Common.MessageWindow.Show(sMessage, Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CoFramework.Focus();
            }
            else
            {
                // htCoFramework is filled in the same loop as the company items, so the list index
                // maps to the CompanyID; user "000" with no selection sends an empty company ID.
                sCompanyID = CoFramework.SelectedIndex == -1 ? string.Empty : htCoFramework[CoFramework.SelectedIndex].ToString();
                if (OperationDate.TextBoxText.Trim() == "")
                {
                    ZENLEREX.Win.Common.MessageWindow.Show("操作日期错误！", Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    OperationDate.Focus();
                }
                else
                {
                    // Joins every address of the host with "||", e.g. addresses A and B give
                    // "A||B||", and the last two characters are then cut to leave "A||B".
                    string sHostName = Dns.GetHostName();
                    string sClientIP = string.Empty;
                    System.Net.IPAddress[] ipList = System.Net.Dns.GetHostByName(sHostName).AddressList;
                    for (int x = 0; x < ipList.Length; x++)
                        sClientIP = sClientIP + ipList[x].ToString() + "||";
                    sClientIP = sClientIP.Substring(0, sClientIP.Length - 2);
                    DataSet outDataSet = null;
                    // The wrapper fills outDataSet on success and on failure; on failure its
                    // Exception table carries the Code and Message read below.
                    if (temZENLEREXWebService.Login(sCompanyID, UserName.TextBoxText.Trim(), Password.TextBoxText.Trim(),
                        OperationDate.TextBoxText.Trim(), Common.StaticVariable.ClientVersion, sHostName, sClientIP, ref outDataSet))
                    {
                        // The tested connection becomes the shared one only now, so a failed
                        // attempt never replaces a session that already works.
                        Common.StaticVariable.sZENLEREXWebService = temZENLEREXWebService;
                        DataTable dtUser = outDataSet.Tables["Gy_User"];
                        // Display name from the first Gy_User row; the server is expected to
                        // return at least one row on success.
                        Common.StaticVariable.OperationUserName = dtUser.Rows[0]["UserName"].ToString().Trim();
                        dtUser.Dispose();
                        // Account settings are kept as a shared table; each digit setting read
                        // from it must parse as an integer, or int.Parse throws out of this
                        // handler.
                        Common.StaticVariable.dtAccInformation = outDataSet.Tables["Gy_Information"];
                        Common.StaticVariable.MoneyIntDigits = int.Parse(Common.StaticVariable.GetAccInformation("Gy_MoneyIntDigits"));
                        Common.StaticVariable.MoneyDecimalDigits = int.Parse(Common.StaticVariable.GetAccInformation("Gy_MoneyDecimalDigits"));
                        Common.StaticVariable.NumberIntDigits = int.Parse(Common.StaticVariable.GetAccInformation("Gy_NumberIntDigits"));
                        Common.StaticVariable.NumberDecimalDigits = int.Parse(Common.StaticVariable.GetAccInformation("Gy_NumberDecimalDigits"));
                        Common.StaticVariable.UnitPriceIntDigits = int.Parse(Common.StaticVariable.GetAccInformation("Gy_UnitPriceIntDigits"));
                        Common.StaticVariable.UnitPriceDecimalDigits = int.Parse(Common.StaticVariable.GetAccInformation("Gy_UnitPriceDecimalDigits"));
                        // Builds a slash-joined summary, e.g. server "srv", data server "db1",
                        // account set "Acc" and company "HQ" give "srv/db1/Acc/HQ".
                        ConnectInfo = BRServer.TextBoxText.Trim() + "/" + DataServer.Text.Trim() + "/" + CountingRoom.Text.Trim() + "/" + CoFramework.Text.Trim();
                        DataTable dtForeignCurrency = outDataSet.Tables["Gy_ForeignCurrency"];
                        // The foreign currency table is optional and only its first row is used.
                        if (dtForeignCurrency != null)
                        {
                            if (dtForeignCurrency.Rows.Count > 0)
                            {
                                Common.StaticVariable.ForeignCurrCode = dtForeignCurrency.Rows[0]["ForeignCurrCode"].ToString().Trim();
                                Common.StaticVariable.ForeignCurrName = dtForeignCurrency.Rows[0]["ForeignCurrName"].ToString().Trim();
                            }
                            dtForeignCurrency.Dispose();
                        }
                        Common.StaticVariable.OperationCompanyName = CoFramework.Text;//机构名称                    
                        Common.StaticVariable.OperationCompanyID = sCompanyID;//机构ID
                        Common.StaticVariable.OperationUserCode = UserName.TextBoxText.Trim();//用户ID
                        // The operation date is parsed again for the year and month, so a date in
                        // March gives Period 3; the text must be a valid date or DateTime.Parse
                        // throws.
                        Common.StaticVariable.NewDateTime = DateTime.Parse(OperationDate.TextBoxText);//操作日期
                        Common.StaticVariable.KjYear = DateTime.Parse(OperationDate.TextBoxText).Year;//年
                        Common.StaticVariable.Period = DateTime.Parse(OperationDate.TextBoxText).Month;//月
                        Common.StaticVariable.sHostName = sHostName;//客户端计算机名
                        Common.StaticVariable.sClientIP = sClientIP;//客户端ip
                        //操作日志
                        if (Common.StaticVariable.sinDataSet != null)
                        {
                            // A pending log dataset is sent only once the shared wrapper has been
                            // set just above; its result goes into the shared return flag.
                            Common.StaticVariable.soutDataSet = null;
                            Common.StaticVariable.bReturnValue = Common.StaticVariable.sZENLEREXWebService.Execute(Common.StaticVariable.sinDataSet, ref Common.StaticVariable.soutDataSet);
                        }
                        // LoginOK is set before Close so the caller sees it once the form is gone.
                        LoginOK = true;
                        this.Close();
                    }
                    else
                    {
                        // The failure Code chooses the handling: an update request, a field to
                        // focus, or a session reset.
                        string sCode = outDataSet.Tables["Exception"].Rows[0]["Code"].ToString();
                        string sMessage = outDataSet.Tables["Exception"].Rows[0]["Message"].ToString();
                        if (sCode == "ClientUpdater")
                        {
                            // In timeout mode the user is asked; Yes exits the application, and
                            // either answer returns without saving the login.
                            if (UserName.ReadOnly)
                            {
                                DialogResult d = ZENLEREX.Win.Common.MessageWindow.Show(sMessage, Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (d == DialogResult.Yes)
                                {
                                    Application.Exit();
                                    return;
                                }
                                return;
                            }
                            else
                            {
                                // In normal mode the login is saved first, then the updater
                                // executable in the working directory is started and the
                                // application exits; a start failure is shown and the form stays
                                // open.
                                ZENLEREX.Win.Common.MessageWindow.Show(sMessage, Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                try
                                {
                                    WriteLogin();
                                    System.Diagnostics.Process.Start("ZENLEREX.Client.ClientUpdater.exe");
                                    Application.Exit();
                                    this.Close();
                                }
                                catch (System.Exception er)
                                {
                                    ZENLEREX.Win.Common.MessageWindow.Show(er.Message.ToString(), Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                return;
                            }
                        }
                        else
                        {
                            // For "user" or "password" focus moves to that field; "overtime"
                            // clears the server-dependent lists so the user reconnects from the
                            // server box with Enter.
                            ZENLEREX.Win.Common.MessageWindow.Show(sMessage, Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            if (sCode == "user") UserName.Focus();
                            if (sCode == "password") Password.Focus();
                            if (sCode == "overtime")
                            {
                                DataServer.Items.Clear();
                                CountingRoom.Items.Clear();
                                BRServer.Focus();
                            }
                            // Every failure branch returns here, so only a successful login
                            // reaches the WriteLogin call below; it runs after Close and still
                            // reads the values in the controls.
                            return;
                        }
                    }
                    //记录最后一次登录
                    WriteLogin();
                }
            }
        }
        /// <summary>
        /// 记录最后一次登录
        /// </summary>
        private void WriteLogin()
        {
            // Writes a one-row dataset named Login with table Info and five string columns to the
            // file "LoginInfo" in the working directory, which FrmLogin_Activated reads back; any
            // error is swallowed so saving never blocks a login or an update.
            try
            {
                DataSet dsWirte = new DataSet("Login");
                DataTable dtWirte = dsWirte.Tables.Add("Info");
                dtWirte.Columns.Add("BRServer", System.Type.GetType("System.String"));
                dtWirte.Columns.Add("DataServer", System.Type.GetType("System.String"));
                dtWirte.Columns.Add("CountingRoom", System.Type.GetType("System.String"));
                dtWirte.Columns.Add("CoFramework", System.Type.GetType("System.String"));
                dtWirte.Columns.Add("UserName", System.Type.GetType("System.String"));
                DataRow dr = dtWirte.NewRow();
                // Saves the server captured at the last WebConnect, so text typed afterwards
                // without pressing Enter is not saved.
                dr["BRServer"] = sBRServer;
                dr["DataServer"] = DataServer.Text.Trim();
                dr["CountingRoom"] = CountingRoom.Text.Trim();
                dr["CoFramework"] = CoFramework.Text.Trim();
                dr["UserName"] = UserName.TextBoxText.Trim();
                dtWirte.Rows.Add(dr);
                dsWirte.WriteXml("LoginInfo");
                dsWirte.Dispose();
            }
            catch
            { }
        }

        private void FrmLogin_Load(object sender, System.EventArgs e)
        {
            // Loads branding and service settings from the first row of the first table in
            // TitleInfo.xml; a missing file changes nothing, and a missing required column stops
            // the reading at that point without an error.
            try
            {
                DataSet dsTitleInfo = new DataSet();
                string sTitleInfo = Application.StartupPath + @"\TitleInfo.xml";
                if (File.Exists(sTitleInfo))
                {
                    dsTitleInfo.ReadXml(sTitleInfo);
                    if (dsTitleInfo.Tables.Count > 0)
                    {
                        DataTable dt = dsTitleInfo.Tables[0];
                        Common.StaticVariable.MessageBoxTitle = dt.Rows[0]["MessageBoxTitle"].ToString();
                        Common.StaticVariable.sDesktopTitle = dt.Rows[0]["DesktopTitle"].ToString();
                        Common.StaticVariable.sDesktopRootNode = dt.Rows[0]["DesktopRootNode"].ToString();
                        Common.StaticVariable.sWebServerAsmx = dt.Rows[0]["WebServerAsmx"].ToString();
                        Common.StaticVariable.HelpNamespace = dt.Rows[0]["HelpNamespace"].ToString();
                        Common.StaticVariable.sDesignTitle = dt.Rows[0]["DesignTitle"].ToString();
                        Common.StaticVariable.sPrintDesignTitle = dt.Rows[0]["PrintDesignTitle"].ToString();
                        // ConnectType and LoginImageFileName are optional columns; the image is
                        // taken from the Resource subfolder only when that file exists.
                        if (dt.Columns.Contains("ConnectType")) Common.ZENLEREXWebService.ConnectType = int.Parse(dt.Rows[0]["ConnectType"].ToString());
                        if (dt.Columns.Contains("LoginImageFileName"))
                        {
                            string sImagePath = Application.StartupPath + @"\Resource\" + dt.Rows[0]["LoginImageFileName"].ToString().Trim();
                            if (File.Exists(sImagePath))
                                this.BackgroundImage = System.Drawing.Image.FromFile(sImagePath);
                        }
                    }
                }
            }
            catch
            {
            }
            // The title depends on LoginType; any value other than 0, 1 or 2 leaves the title
            // empty.
            if (Common.StaticVariable.LoginType == 0)
                sTitle = Common.StaticVariable.sDesktopTitle + "登录";
            else if (Common.StaticVariable.LoginType == 1)
                sTitle = Common.StaticVariable.sDesignTitle + "登录";
            else if (Common.StaticVariable.LoginType == 2)
                sTitle = Common.StaticVariable.sPrintDesignTitle + "登录";
            this.Text = sTitle;
            // Arms the one-time work in FrmLogin_Activated, which runs after Load.
            bBegin = true;
        }
        /// <summary>
        /// 连接WebService
        /// </summary>
        private void WebConnect()
        {
            // Creates a new wrapper for the typed server and asks it for the data servers, then
            // handles the version check and the usufruct label; any exception clears every list
            // and shows a fixed message.
            DataSet outDataSet = null;
            try
            {
                temZENLEREXWebService = new ZENLEREX.Win.Common.ZENLEREXWebService(BRServer.TextBoxText.Trim());
                // With ConnectType 1 the wrapper keeps the typed address, while the box Text, and
                // so sBRServer and the saved login, become localhost.
                if (Common.ZENLEREXWebService.ConnectType == 1) BRServer.Text = "http://localhost";
                if (temZENLEREXWebService.GetDataServer(ref outDataSet))
                {
                    // Clearing resets the selection to -1, so setting an index below always raises
                    // DataServer_SelectedIndexChanged and starts the cascade.
                    DataServer.Items.Clear();
                    CountingRoom.Items.Clear();
                    DataTable dtDataServer = outDataSet.Tables["Table"];
                    for (int x = 0; x < dtDataServer.Rows.Count; x++)
                    {
                        DataRow r = dtDataServer.Rows[x];
                        DataServer.Items.Add(r["DataServerName"].ToString().Trim());
                    }
                    // The remembered name is matched with FindString, which takes the first item
                    // starting with that text; if nothing matches, the first item is selected.
                    if (DataServer.Items.Count > 0)
                    {
                        if (sDataServer == string.Empty)
                        {
                            DataServer.SelectedIndex = 0;
                        }
                        else
                        {
                            int iSelectIndex = DataServer.FindString(sDataServer);
                            if (iSelectIndex == -1) DataServer.SelectedIndex = 0;
                            else DataServer.SelectedIndex = iSelectIndex;
                        }

                    }
                    // The registration table is optional; without it the shared registration text
                    // is reset to empty.
                    DataTable dt = outDataSet.Tables["Registration"];
                    if (dt != null)
                        ZENLEREX.Win.Common.StaticVariable.RegistrationInfo = dt.Rows[0]["RegistrationInfo"].ToString();
                    else
                        ZENLEREX.Win.Common.StaticVariable.RegistrationInfo = string.Empty;
                    sBRServer = BRServer.Text.Trim();

                    DataTable dtVersion = outDataSet.Tables["Version"];
                    // A server version that differs from the one read from ClientVersion.xml saves
                    // the login, starts the updater and exits; if starting fails, the error is
                    // shown and the method goes on.
                    if (dtVersion != null && dtVersion.Rows[0]["Version"].ToString() != ZENLEREX.Win.Common.StaticVariable.ClientVersion)
                    {
                        ZENLEREX.Win.Common.MessageWindow.Show("当前使用的应用程序不是最新版本,需要升级！", Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        try
                        {
                            WriteLogin();
                            System.Diagnostics.Process.Start("ZENLEREX.Client.ClientUpdater.exe");
                            Application.Exit();
                            return;
                        }
                        catch (System.Exception er)
                        {
                            ZENLEREX.Win.Common.MessageWindow.Show(er.Message.ToString(), Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    // The server answered with a failure, so all three lists are emptied and its
                    // first exception message is shown.
                    DataServer.Items.Clear();
                    CountingRoom.Items.Clear();
                    CoFramework.Items.Clear();
                    ZENLEREX.Win.Common.MessageWindow.Show(outDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The shared key is set only for the Decrypto call and cleared right after it; the
                // result is shown in the usufruct label.
                Common.StaticVariable.Key = "KEY_PLACEHOLDER";
                ZENLEREX.Win.Common.StaticVariable.UsufructName = ZENLEREX.Win.Common.CommonFunction.Decrypto(false);
                Common.StaticVariable.Key = string.Empty;
                // Runs whether or not data servers were returned, so a failed reply still updates
                // the server that will be saved.
                sBRServer = BRServer.Text.Trim();
                labUsufructName.Text = "使用权:" + ZENLEREX.Win.Common.StaticVariable.UsufructName;
            }
            catch 
            {
                // Reached for unreachable or malformed addresses as well as missing tables in the
                // reply; sErrorMessage keeps the text shown.
                DataServer.Items.Clear();
                CountingRoom.Items.Clear();
                CoFramework.Items.Clear();
                sErrorMessage = "连接业务服务器失败,请输入正确的业务服务器！";
                ZENLEREX.Win.Common.MessageWindow.Show(sErrorMessage.ToString(), Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Also handles the hidden close panel. When LoginApplicationExit is set, Yes exits the
        /// whole application and No leaves the form open; otherwise the form just closes with
        /// LoginOK still false.
        /// </summary>
        private void bCancel_Click(object sender, System.EventArgs e)
        {
            if (Common.StaticVariable.LoginApplicationExit)
            {//谨防自动登录退出系统
                string sLog = "你是否要退出本系统？";
                DialogResult d = ZENLEREX.Win.Common.MessageWindow.Show(sLog, Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (d == DialogResult.Yes) Application.Exit();
            }
            else
                this.Close();
        }
        /// <summary>
        /// 数据服务器二级联动
        /// </summary>
        private void DataServer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                DataSet outDataSet = null;//由服务器端输出数据集定义
                // Asks for the account sets of the selected data server; the list shows
                // CountingRoomName, while htCountingRoom maps each index to the DataBasesName that
                // CountingRoom_SelectedIndexChanged sends.
                if (temZENLEREXWebService.GetCountingRoomName(DataServer.Text.Trim(), ref outDataSet))
                {
                    CountingRoom.Items.Clear();
                    CoFramework.Items.Clear();
                    //得到账套行对账套名
                    DataTable dtCountingRoom = outDataSet.Tables["HDSystem_DataBases"];
                    // Hashtable.Add throws on a duplicate key, so the map is cleared before it is
                    // filled again with indexes 0, 1, 2 and so on.
                    htCountingRoom.Clear();
                    for (int x = 0; x < dtCountingRoom.Rows.Count; x++)
                    {
                        DataRow r = dtCountingRoom.Rows[x];
                        CountingRoom.Items.Add(r["CountingRoomName"].ToString().Trim());
                        htCountingRoom.Add(x, r["DataBasesName"].ToString().Trim());
                    }
                    // Selecting an account set raises CountingRoom_SelectedIndexChanged, which
                    // loads the companies.
                    if (CountingRoom.Items.Count > 0)
                    {
                        if (sCountingRoom == string.Empty)
                        {
                            CountingRoom.SelectedIndex = 0;
                        }
                        else
                        {
                            int iSelectIndex = CountingRoom.FindString(sCountingRoom);
                            if (iSelectIndex == -1) CountingRoom.SelectedIndex = 0;
                            else CountingRoom.SelectedIndex = iSelectIndex;
                        } 
                    }
                }
                else
                {
                    // On a failure reply or an exception both lower lists are emptied so no stale
                    // company can be submitted.
                    CountingRoom.Items.Clear();
                    CoFramework.Items.Clear();
                    ZENLEREX.Win.Common.MessageWindow.Show(outDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (System.Exception er)
            {
                CountingRoom.Items.Clear();
                CoFramework.Items.Clear();
                ZENLEREX.Win.Common.MessageWindow.Show(er.Message.ToString(), Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CountingRoom_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Loads the companies for the selected account set: GetCoWithUser when a user name is
            // typed, otherwise GetCoFramework. Both store the Gy_User table, then the company list
            // and the htCoFramework index-to-CompanyID map are rebuilt. Its sender is not used, so
            // UserName_TextChangedLeave also calls it.
            DataSet outDataSet = new DataSet();
            try
            {
                if (UserName.Text.Trim() != "")
                {
                    if (!temZENLEREXWebService.GetCoWithUser(htCountingRoom[CountingRoom.SelectedIndex].ToString(), UserName.Text.Trim(), ref outDataSet))
                    {
                        CoFramework.Items.Clear();
                        ZENLEREX.Win.Common.MessageWindow.Show(outDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Copied because outDataSet is disposed in the finally block while dtUser must
                    // outlive it.
                    dtUser = outDataSet.Tables["Gy_User"].Copy();
                }
                else
                {
                    if (!temZENLEREXWebService.GetCoFramework(htCountingRoom[CountingRoom.SelectedIndex].ToString(), ref outDataSet))
                    {
                        CoFramework.Items.Clear();
                        ZENLEREX.Win.Common.MessageWindow.Show(outDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    dtUser = outDataSet.Tables["Gy_User"].Copy();
                }
                // Both the map and the list are cleared together so their indexes stay aligned.
                htCoFramework.Clear();
                CoFramework.Items.Clear();
                //得到公司名称
                DataTable dtCoFramework = outDataSet.Tables["Gy_Company"];
                for (int x = 0; x < dtCoFramework.Rows.Count; x++)
                {
                    DataRow r = dtCoFramework.Rows[x];
                    CoFramework.Items.Add(r["CompanyName"].ToString().Trim());
                    htCoFramework.Add(x, r["CompanyID"].ToString().Trim());
                }
                // The same restore rule as the other lists: first item by default, otherwise the
                // first entry starting with the remembered company name.
                if (CoFramework.Items.Count > 0)
                {
                    if (sCoFramework == string.Empty)
                    {
                        CoFramework.SelectedIndex = 0;
                    }
                    else
                    {
                        int iSelectIndex = CoFramework.FindString(sCoFramework);
                        if (iSelectIndex == -1) CoFramework.SelectedIndex = 0;
                        else CoFramework.SelectedIndex = iSelectIndex;
                    }
                }
            }
            catch (System.Exception er)
            {
                ZENLEREX.Win.Common.MessageWindow.Show(er.Message.ToString(), Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                outDataSet.Dispose();
            }
        }

        private void BRServer_TextBoxKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Key value 13 is Enter; apart from the first activation this is the only trigger for
            // connecting.
            if (e.KeyValue == 13) WebConnect();
        }
        /// <summary>
        /// 第一次连接
        /// </summary>
        private void FrmLogin_Activated(object sender, System.EventArgs e)
        {
            // Activated fires on every activation, so bBegin limits this block to the first one.
            if (bBegin)
            {
                bBegin = false;
                this.Refresh();
                DataSet dsRead = new DataSet();
                try
                {
                    // A missing or unreadable LoginInfo file goes to the catch, which sets the
                    // date default and skips connecting; an empty dataset returns before the date
                    // default is set.
                    dsRead.ReadXml("LoginInfo");
                    if (dsRead.Tables.Count == 0) return;
                    DataTable dt = dsRead.Tables[0];
                    BRServer.TextBoxText = dt.Rows[0]["BRServer"].ToString();
                    UserName.TextBoxText = dt.Rows[0]["UserName"].ToString();
                    // Remembered names are kept rather than selected now, because the lists are
                    // empty until WebConnect and the cascade fill them.
                    sDataServer = dt.Rows[0]["DataServer"].ToString();
                    sCountingRoom = dt.Rows[0]["CountingRoom"].ToString();
                    sCoFramework = dt.Rows[0]["CoFramework"].ToString();
                }
                catch
                {
                    OperationDate.ResumeDefaultValue();
                    return;
                }
                this.Refresh();
                // Connects to the restored server, which starts the cascade that reselects the
                // remembered data server, account set and company.
                WebConnect();
                OperationDate.ResumeDefaultValue();
            }
        }

        private void UserName_TextChangedLeave(object sender, System.EventArgs e)
        {
            // Looks up the typed code in dtUser, doubling apostrophes for the Select filter, e.g.
            // O'Neil becomes 'O''Neil'. Exactly one active match reloads the user's companies; a
            // stopped match or no unique match empties the company list and keeps focus here.
            UserControl.MyInputText txtSender = (UserControl.MyInputText)sender;
            if (txtSender.Name == "UserName" && txtSender.Text.Trim() != string.Empty && dtUser != null)
            {
                DataRow[] drs = dtUser.Select("UserCode='" + txtSender.Text.Trim().Replace("'", "''") + "'");
                if (drs.Length == 1)
                {
                    // StopFlag must read "True" or "False", since bool.Parse throws on other text.
                    if (!bool.Parse(drs[0]["StopFlag"].ToString()))
                    {
                        iForbidType = 0;
                        CountingRoom_SelectedIndexChanged(sender, e);
                    }
                    else
                    {
                        iForbidType = 2;
                        CoFramework.Items.Clear();
                        txtSender.Focus();
                        ZENLEREX.Win.Common.MessageWindow.Show("此用户已停用！", Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    iForbidType = 1;
                    CoFramework.Items.Clear();
                    txtSender.Focus();
                    ZENLEREX.Win.Common.MessageWindow.Show("此用户不存在！", Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void CoFramework_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter in the company list moves on to the password, in step with the user name box
            // moving focus to the company list.
            if (e.KeyValue == 13) Password.Focus();
        }
    }
}
