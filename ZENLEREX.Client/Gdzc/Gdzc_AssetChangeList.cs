/*
 * A list form that shows the change records of one asset card. The caller sets CardID, AssetCode,
 * AssetName and Model before showing it. On Load it writes a caption into the "AssetName" control.
 * It then sends a one-row query condition holding CardID to the shared web service and binds the
 * returned "BaseSetDataTable" to the grid, or shows the server's message on failure. The toolbar
 * only offers help, which sends F1, and exit.
 */
using System;

using System.Data ;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZENLEREX.Win.Frm ;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Gdzc
{
	/// <summary>
	/// Gdzc_AssetChangeList 的摘要说明。
	/// </summary>
	public class Gdzc_AssetChangeList : ZENLEREX.Win.Frm.FrmList
	{
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Card id used as the only query condition on load; it must be set before the form loads,
		/// or an empty string is sent.
		/// </summary>
		private string sCardID = string.Empty;
        private string _AssetCode = string.Empty;
        private string _AssetName = string.Empty;
        private string _Model = string.Empty;

		public Gdzc_AssetChangeList()
		{
			InitializeComponent();
		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gdzc_AssetChangeList));
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			// 
			// gridQuery1
			// 
			this.gridQuery1.Location = new System.Drawing.Point(0, 90);
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
			this.gridQuery1.Size = new System.Drawing.Size(616, 267);
			// 
			// toolBarBase
			// 

			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.SysHelpButton,
																							this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1176, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Size = new System.Drawing.Size(616, 48);
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 9;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 10;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// Gdzc_AssetChangeList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "CardID";
			this.ClientSize = new System.Drawing.Size(616, 357);
			this.InputControlsStylesCode = "Gdzc_CardVarList";
			this.Name = "Gdzc_CardVarList";
			this.ServerQueryOperationObjectCode = "Gdzc_CardAddnew_Query";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.Model_OrderStatList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}

		#endregion
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are told apart by their Tag string; a button without a Tag does nothing.
			if(e.Button.Tag == null) return;
			switch(e.Button.Tag.ToString())
			{
					//系统帮助
				case "SysHelpButton":
					System.Windows.Forms.SendKeys.Send("{F1}");
					break;
					//退出
				case "ExitButton":
					Close();
					break;
				default: break;
			}
		}

		private void Model_OrderStatList_Load(object sender, System.EventArgs e)
		{
            // Example: AssetCode "A01", AssetName "Desk", Model "M1" gives "资产:(A01)Desk
            // 规格型号:M1".
            string sAssetName = "资产:(" + this.AssetCode + ")" + this.AssetName + "   规格型号:" + this.Model;
            CommonFunction.FindControl(this,"AssetName").Text=sAssetName;

			string ServerOperationName=  "Gdzc_CardAddnew_Query";
			// Conditions go in as Name/Value rows, one row per condition, here a single "CardID"
			// row.
			DataTable dt = new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			DataRow drNew = dt.NewRow();
			drNew["Name"]="CardID";
			drNew["Value"]=this.CardID;
			dt.Rows.Add(drNew);

			// The request set is created for the operation name, and the condition table is then
			// attached to it.
			DataSet dsSubmit= new AccessDataSet().CreatInDataSet(ServerOperationName);
			dsSubmit.Tables.Add(dt);
			DataSet dsReceive  ;
			if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(dsSubmit,out dsReceive))
			{
				// The condition table is detached before the request set is disposed, on both the
				// success and failure paths.
				dsSubmit.Tables.Remove(dt);
				dsSubmit.Dispose();
				this.gridQuery1.DataInitialize(dsReceive.Tables["BaseSetDataTable"]);
			}
			else
			{
				dsSubmit.Tables.Remove(dt);
				dsSubmit.Dispose();
				// On failure the message is read from the first row of the first returned table.
				MessageBox.Show(dsReceive.Tables[0].Rows[0]["Message"].ToString(), ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}


		}
		public string CardID
		{
			get{return sCardID;}
			set{sCardID = value;}
		}

        public string AssetCode
        {
            get { return _AssetCode; }
            set { _AssetCode = value; }
        }

        public string AssetName
        {
            get { return _AssetName; }
            set { _AssetName = value; }
        }

        public string Model
        {
            get { return _Model; }
            set { _Model = value; }
        }

    }
}
