using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.LoginDesktop
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labVersion;
		private System.Windows.Forms.Label labVersionInfo;
		private System.Windows.Forms.Label labCopyRight;
		private System.Windows.Forms.Label labCopyRightInfo;
		private System.Windows.Forms.Label labWarning;
		private System.Windows.Forms.PictureBox picBitmap;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnZENLEREX;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label RegistrationCo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the value given to AboutZENLEREXAddress; an empty string makes the click handler
		/// substitute its built-in default.
		/// </summary>
		private string _AboutZENLEREXAddress="";
		public About()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(About));
			this.labVersion = new System.Windows.Forms.Label();
			this.labVersionInfo = new System.Windows.Forms.Label();
			this.labCopyRight = new System.Windows.Forms.Label();
			this.labCopyRightInfo = new System.Windows.Forms.Label();
			this.labWarning = new System.Windows.Forms.Label();
			this.picBitmap = new System.Windows.Forms.PictureBox();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnZENLEREX = new ZENLEREX.Win.UserControl.XPButton();
			this.label1 = new System.Windows.Forms.Label();
			this.RegistrationCo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labVersion
			// 
			this.labVersion.AutoSize = true;
			this.labVersion.BackColor = System.Drawing.Color.Transparent;
			this.labVersion.Location = new System.Drawing.Point(80, 24);
			this.labVersion.Name = "labVersion";
			this.labVersion.Size = new System.Drawing.Size(79, 17);
			this.labVersion.TabIndex = 0;
			this.labVersion.Text = "系统版本信息";
			// 
			// labVersionInfo
			// 
			this.labVersionInfo.AutoSize = true;
			this.labVersionInfo.BackColor = System.Drawing.Color.Transparent;
			this.labVersionInfo.Location = new System.Drawing.Point(80, 44);
			this.labVersionInfo.Name = "labVersionInfo";
			this.labVersionInfo.Size = new System.Drawing.Size(246, 17);
			this.labVersionInfo.TabIndex = 1;
			this.labVersionInfo.Text = "新世纪/ERP.net For Windows 2000/XP/2003";
			// 
			// labCopyRight
			// 
			this.labCopyRight.AutoSize = true;
			this.labCopyRight.BackColor = System.Drawing.Color.Transparent;
			this.labCopyRight.Location = new System.Drawing.Point(80, 70);
			this.labCopyRight.Name = "labCopyRight";
			this.labCopyRight.Size = new System.Drawing.Size(72, 17);
			this.labCopyRight.TabIndex = 2;
			this.labCopyRight.Text = "版权所有(C)";
			// 
			// labCopyRightInfo
			// 
			this.labCopyRightInfo.AutoSize = true;
			this.labCopyRightInfo.BackColor = System.Drawing.Color.Transparent;
			this.labCopyRightInfo.Location = new System.Drawing.Point(80, 90);
			this.labCopyRightInfo.Name = "labCopyRightInfo";
			this.labCopyRightInfo.Size = new System.Drawing.Size(177, 17);
			this.labCopyRightInfo.TabIndex = 3;
			this.labCopyRightInfo.Text = "示例软件股份有限公司";
			// 
			// labWarning
			// 
			this.labWarning.BackColor = System.Drawing.Color.Transparent;
			this.labWarning.Location = new System.Drawing.Point(16, 168);
			this.labWarning.Name = "labWarning";
			this.labWarning.Size = new System.Drawing.Size(248, 56);
			this.labWarning.TabIndex = 4;
			this.labWarning.Text = "警告：本软件受版权法及国际公约保护,若未经合法授权而擅自复制此软件的全部或部分,将承担严厉的法" +
				"律责任。";
			// 
			// picBitmap
			// 
			this.picBitmap.BackColor = System.Drawing.Color.Transparent;
			this.picBitmap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picBitmap.Image = ((System.Drawing.Image)(resources.GetObject("picBitmap.Image")));
			this.picBitmap.Location = new System.Drawing.Point(16, 24);
			this.picBitmap.Name = "picBitmap";
			this.picBitmap.Size = new System.Drawing.Size(48, 48);
			this.picBitmap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picBitmap.TabIndex = 5;
			this.picBitmap.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rect;
			this.btnOK.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
			this.btnOK.Location = new System.Drawing.Point(272, 168);
			this.btnOK.Name = "btnOK";
			this.btnOK.OperationState = 0;
			this.btnOK.Size = new System.Drawing.Size(96, 24);
			this.btnOK.StateAdd = false;
			this.btnOK.StateBrowse = false;
			this.btnOK.StateUpdate = false;
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnZENLEREX
			// 
			this.btnZENLEREX.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Rect;
			this.btnZENLEREX.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
			this.btnZENLEREX.Location = new System.Drawing.Point(272, 200);
			this.btnZENLEREX.Name = "btnZENLEREX";
			this.btnZENLEREX.OperationState = 0;
			this.btnZENLEREX.Size = new System.Drawing.Size(96, 24);
			this.btnZENLEREX.StateAdd = false;
			this.btnZENLEREX.StateBrowse = false;
			this.btnZENLEREX.StateUpdate = false;
			this.btnZENLEREX.TabIndex = 9;
			this.btnZENLEREX.Text = "公司主页";
			this.btnZENLEREX.Click += new System.EventHandler(this.btnZENLEREX_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(80, 116);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "本产品使用权属于:";
			this.label1.Visible = false;
			// 
			// RegistrationCo
			// 
			this.RegistrationCo.AutoSize = true;
			this.RegistrationCo.Location = new System.Drawing.Point(80, 136);
			this.RegistrationCo.Name = "RegistrationCo";
			this.RegistrationCo.Size = new System.Drawing.Size(0, 17);
			this.RegistrationCo.TabIndex = 11;
			this.RegistrationCo.Visible = false;
			// 
			// About
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(376, 237);
			this.Controls.Add(this.RegistrationCo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnZENLEREX);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.picBitmap);
			this.Controls.Add(this.labWarning);
			this.Controls.Add(this.labCopyRightInfo);
			this.Controls.Add(this.labCopyRight);
			this.Controls.Add(this.labVersionInfo);
			this.Controls.Add(this.labVersion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "新世纪/ERP.net";
			this.Load += new System.EventHandler(this.About_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.About_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnZENLEREX_Click(object sender, System.EventArgs e)
		{
			// The default is written back into the field, so later clicks reuse it instead of
			// testing again.
			if(_AboutZENLEREXAddress=="")
				_AboutZENLEREXAddress="www.company.example";
			// The address is passed as a command-line argument to IExplore.exe rather than opened
			// through the shell's default browser.
			System.Diagnostics.Process.Start("IExplore.exe",_AboutZENLEREXAddress);
		}

		private void About_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics	DCGraphics = e.Graphics;
			Pen			DarkPen = new Pen(Color.Black,0.4F);
			Pen			LightPen;

			// Draws a dark line and then a white line two pixels lower, 15 and 13 pixels above the
			// warning label, to form an engraved separator. The lines run from x=4 to Width-10,
			// and Width is the outer form width, not the client width.
			DCGraphics.DrawLine(DarkPen,4,labWarning.Top - 15,this.Width-10,labWarning.Top-15);
			LightPen = new Pen(Color.White,0.4F);
			DCGraphics.DrawLine(LightPen,4,labWarning.Top - 13,this.Width-10,labWarning.Top-13);					
		}

		private void About_Load(object sender, System.EventArgs e)
		{
			// Both this label and label1 start with Visible set to false in InitializeComponent,
			// so the text loads on every Load but shows only if something makes them visible.
			RegistrationCo.Text = StaticVariable.UsufructName;
		}		
		#region 公开属性
		[Category("新增"),Description("窗口显示信息")]
		public string AboutWindowCaption
		{
			set
			{
				this.Text = value;
			}
		}
		[Category("新增"),Description("版本信息")]
		public string AboutVersionInfo
		{
			set
			{
				this.labVersionInfo.Text = value;
			}
		}
		[Category("新增"),Description("窗口显示图标")]
		public Icon AboutWindowIcon
		{
			set
			{
				this.Icon = value;
			}
		}
		[Category("新增"),Description("显示系统图标")]
		public Bitmap AboutSystemBitmap
		{
			set
			{
				this.picBitmap.Image = value;
			}
		}
		[Category("新增"),Description("窗口显示图标索引1:新世纪ERP.NET 2:系统管理 3:开发工具 4:打印设计工具")]
		public int AboutWindowIconIndex
		{
			set
			{
				// Values outside 1 to 4 fall back to 1; for example, 7 loads the resource named
				// with "1.ico".
				if(value<1 || value>4)	value=1;
                this.Icon = CommonFunction.LoadIcon(this.GetType(),"ZENLEREX.Win.LoginDesktop.res." + value.ToString() + ".ico");
			}
		}
		[Category("新增"),Description("显示系统图标索引1:新世纪ERP.NET 2:系统管理 3:开发工具 4:打印设计工具")]
		public int AboutSystemBitmapIndex
		{
			set
			{
				if(value<1 || value>4)	value=1;
                // Uses the same clamping as AboutWindowIconIndex, but the result goes to the
                // picture box instead of the form icon.
                picBitmap.Image = (Image)CommonFunction.LoadBitmap(this.GetType(), "ZENLEREX.Win.LoginDesktop.res." + value.ToString() + ".bmp", false, new Point(77, 27));
			}
		}
		[Category("新增"),Description("版本提示")]
		public string LabelVersion
		{
			set
			{
				this.labVersion.Text = value;
			}
		}
		[Category("新增"),Description("版权提示")]
		public string LabelCopyRight
		{
			set
			{
				this.labCopyRight.Text = value;
			}
		}
		[Category("新增"),Description("版权信息")]
		public string AboutCopyRightInfo
		{
			set
			{
				this.labCopyRightInfo.Text = value;
			}
		}
		[Category("新增"),Description("警告信息")]
		public string AboutWarningInfo
		{
			set
			{
				this.labWarning.Text = value;
			}
		}
		[Category("新增"),Description("公司网址")]
		public string AboutZENLEREXAddress
		{
			set
			{
				_AboutZENLEREXAddress = value;
			}
		}
		[Category("新增"),Description("窗体背景色")]
		public Color AboutWindowBGColor
		{
			set
			{
				this.BackColor=value;
			}
		}
		[Category("新增"),Description("按钮背景色")]
		public Color AboutButtonBGColor
		{
			// Both buttons always get the same colour; there is no setter for just one of them.
			set
			{
				this.btnOK.BackColor=value;
				this.btnZENLEREX.BackColor=value;
			}
		}
		#endregion
	}
}
