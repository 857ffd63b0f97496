/*
 * Lets the user pick an .xls file for import and submit the form's conditions. The browse button
 * opens a file dialog and writes the chosen path into the input control named "ImportSource". The
 * base class's OK button is renamed and wired to SaveButton_Click, which closes the form only when
 * the base class builds the condition string successfully.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;
namespace ZENLEREX.Client.Gdzc
{
	/// <summary>
	/// Gdzc_CardImport 卡片导入窗口
	/// </summary>
	public class Gdzc_CardImport:FrmQueryConditionInput
	{
		private System.ComponentModel.IContainer components;
		private ZENLEREX.Win.UserControl.XPButton ImportSourceButton;
		private System.Windows.Forms.ImageList imageList1;

        #region 构造函数
        public Gdzc_CardImport():base()
		{
			InitializeComponent();
		}
        #endregion
        
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gdzc_CardImport));
            this.ImportSourceButton = new ZENLEREX.Win.UserControl.XPButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // SaveButton
            // 
            this.OkButton.Name = "SaveButton";
            this.OkButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // ImportSourceButton
            // 
            this.ImportSourceButton.Location = new System.Drawing.Point(232, 88);
            this.ImportSourceButton.Name = "ImportSourceButton";
            this.ImportSourceButton.Text = "浏览";
            this.ImportSourceButton.Size = new System.Drawing.Size(24, 24);
            this.ImportSourceButton.TabIndex = 12;
            this.ImportSourceButton.Click += new System.EventHandler(this.ImportSourceButton_Click);
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.Controls.Add(this.ImportSourceButton);
            this.InputControlsStylesCode = "Gdzc_CardImport";
            this.Name = "Gdzc_CardImport";
            this.StateExplain = false;
            this.Controls.SetChildIndex(this.ImportSourceButton, 0);
            this.Controls.SetChildIndex(this.DefaultButton, 0);
            this.Controls.SetChildIndex(this.OkButton, 0);
            this.ResumeLayout(false);

		}
		#endregion
		private void SaveButton_Click(object sender, EventArgs e)
        {
			 // When CreateQueryConditionString returns false the form stays open, so the user can
			 // correct the input.
			 if(base.CreateQueryConditionString())
				 this.Close();
		}
		private void ImportSourceButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1=new OpenFileDialog();
			openFileDialog1.Title="导入数据";
			openFileDialog1.Filter="EXCEL文件(*.xls)|*.xls";
			openFileDialog1.FilterIndex=1;
			// On cancel, the ImportSource text keeps its current value.
			if(openFileDialog1.ShowDialog()!=DialogResult.OK)
				return;
			// The control is found by name, so this string must match the input control's name
			// exactly.
			MyInputText tempTextControl=(MyInputText)CommonFunction.FindControl(this,"ImportSource");
			tempTextControl.Text=openFileDialog1.FileName;
		}
	}
}
