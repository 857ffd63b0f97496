/*
 * Dialog that collects a single quantity as text. OkButton_Click reads the "Quantity" input
 * control and accepts it when it is non-blank, parses as a decimal and is not negative. It then
 * stores the trimmed text and closes the form, and callers read it through Quantity.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/*------------------------使用到的命名空间的引用------------------------*/

using ZENLEREX.Win.Frm ;
using ZENLEREX.Win.Common ;
using ZENLEREX.Win.UserControl.InputText;
using ZENLEREX.Win.UserControl.InputBox;
using C1.Win.C1FlexGrid;
using ZENLEREX.Client.Gy.MultiCheck;
namespace ZENLEREX.Client.Xs
{
	public class Xs_ConAdjustQuan : FrmQueryConditionInput
	{
		private System.ComponentModel.Container components = null;

		public Xs_ConAdjustQuan( )
		{
			// Windows 窗体设计器支持所必需的
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region 窗体设计
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.DefaultButton.Enabled = false;
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Visible = false;
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Xs_ConAdjustQuan";
			this.Name = "Xs_ConAdjustQuan";
			this.StateExplain = false;
		}
		#endregion

		/*------------------------添加自己的方法和重载基类方法------------------------*/
		#region 初始化方法


		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			this.InputControlResume();
		}
		#endregion


		#region 属性
		/// <summary>
		/// 数量
		/// </summary>
		private string _Quantity;
		/// <summary>
		/// Stays null until OK succeeds and holds the trimmed input, so " 2.5 " comes back as
		/// "2.5"; "0" is accepted, because only values below zero are rejected.
		/// </summary>
		public string Quantity
		{
			get{return _Quantity;}

		}
		#endregion
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			decimal quantityValue;
			if(this.FindControl("Quantity").Text.ToString().Trim()==""||!decimal.TryParse(this.FindControl("Quantity").Text.ToString().Trim(), out quantityValue)||quantityValue<0)
			{
				// Also shown for blank or non-numeric text: for example, "abc" fails TryParse and
				// lands here too.
				MessageWindow.Show("数量不能小于零！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);	
			}
			else
			{
				_Quantity=this.FindControl("Quantity").Text.ToString().Trim();
				this.Close();
			}
		}


	}
}
