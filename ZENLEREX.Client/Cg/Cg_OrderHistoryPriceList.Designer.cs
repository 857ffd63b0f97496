using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// Cg_OrderHistoryPriceList 的摘要说明。
	/// </summary>
	public class Cg_OrderHistoryPriceList : ZENLEREX.Win.Frm.FrmList
	{

		private System.Windows.Forms.ToolBarButton toolBarButton4;

		#region 定义变量名称以及属性
		private string _ConditionCode;
		public string ConditionCode
		{
			get { return _ConditionCode;}
			set { _ConditionCode=value;}
		}
		private string _ConditionName;
		public string ConditionName
		{
			get { return _ConditionName;}
			set { _ConditionName=value;}
		}

		private System.Windows.Forms.ToolBarButton OkButton;
		private System.Windows.Forms.ToolBarButton CancleButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton ExitButton;
		#endregion

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Cg_OrderHistoryPriceList()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cg_OrderHistoryPriceList));
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.OkButton = new System.Windows.Forms.ToolBarButton();
			this.CancleButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			this.gridQuery1.Location = new System.Drawing.Point(0, 72);
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
			this.gridQuery1.Size = new System.Drawing.Size(538, 296);
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.toolBarButton4,
																						   this.OkButton,
																						   this.CancleButton,
																						   this.toolBarButton1,
																						   this.ExitButton});
			this.toolBarBase.Location = new System.Drawing.Point(4, 1);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(309, 44);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Location = new System.Drawing.Point(0, 39);
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Size = new System.Drawing.Size(538, 33);
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton4.Visible = false;
			// 
			// OkButton
			// 
			this.OkButton.ImageIndex = 13;
			this.OkButton.Tag = "OkButton";
			this.OkButton.Text = "确定";
			this.OkButton.ToolTipText = "确定";
			// 
			// CancleButton
			// 
			this.CancleButton.ImageIndex = 12;
			this.CancleButton.Tag = "CancleButton";
			this.CancleButton.Text = "取消";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 9;
			this.toolBarButton1.Text = "帮助";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 10;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// Cg_OrderHistoryPriceList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "OLDORDERCODE";
			this.ClientSize = new System.Drawing.Size(538, 368);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.InputControlsStylesCode = "Cg_OrderHistoryPriceList";
			this.Name = "Cg_OrderHistoryPriceList";
			this.QueryReturnTableName = "ReturnDataTableName";
			this.ServerQueryOperationObjectCode = "Cg_OrderHistoryPriceBill_Query";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.Xs_OrderExeSList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion

		
		
		/// <summary>
		/// 确定按钮
		/// </summary>
		/// <param name="bShowDialog"></param>
		private void OkButtonOperation(bool bShowDialog)
		{
			DataSet myDataSet = new DataSet();
			DataTable myTable =new DataTable("QueryCondition");
			myTable.Columns.Add("Name");
			myTable.Columns.Add("Value");

			DataRow myDataRow = myTable.NewRow();
			myDataRow["Name"] = ConditionCode;
			myDataRow["Value"] = ConditionName;
			myTable.Rows.Add(myDataRow);
			myDataSet.Tables.Add(myTable);
			this.QueryCondition = myDataSet;
			if(this.QueryCondition!=null)
				this.QueryOperation();//查询
		}
		

		private void BaseSettoolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if ( e.Button.Tag == null)
			{
				return;
			}
			switch( e.Button.Tag.ToString())
			{
				case "SysHelpButton"://帮助文档
				{
					SendKeys.Send("{F1}");
					break;
				}
					
				case "ExitButton":
				{
					this.Close();
					break;
				}
				case "OkButton":
				{
					this.DialogResult=DialogResult.OK;
					break;
				}
				case "CancleButton":
				{
					this.DialogResult=DialogResult.Cancel;
					break;
				}
			}


		}



		private void Xs_OrderExeSList_Load(object sender, System.EventArgs e)
		{
			OkButtonOperation( false ); 
		}

	}
}
