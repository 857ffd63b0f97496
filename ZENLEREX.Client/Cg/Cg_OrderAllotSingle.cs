/*
 * A form that loads rows from the server for a caller-supplied query table, shows them for editing
 * and sends the edited grid back to be saved. On load it enables the save button, then runs a
 * query stored procedure through the web service with a copy of `OrderAllotQuery` and binds the
 * result through `BillBrowseData`. Saving, from the toolbar or F6, sends a copy of the grid's data
 * source to a save procedure and then closes the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.UserControl;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// Cg_OrderAllotSingle 的摘要说明。
	/// </summary>
	public class Cg_OrderAllotSingle : ZENLEREX.Win.Frm.FrmBill
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Must be set before the form loads, because loading runs the query from it; while it is
		/// null, both browsing and saving return without doing anything.
		/// </summary>
		private DataTable _OrderAllotQuery = null;

		public System.Data.DataTable OrderAllotQuery
		{
			get
			{
				return this._OrderAllotQuery;
			}
			set
			{
				this._OrderAllotQuery = value;
			}
		}
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;

		public Cg_OrderAllotSingle()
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
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cg_OrderAllotSingle));
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.SaveButton,
																						   this.toolBarButton1,
																						   this.SysHelpButton,
																						   this.ExitButton});
			this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(678, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			// 
			// SaveButton
			// 
			this.SaveButton.ImageIndex = 2;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			this.SaveButton.ToolTipText = "保存单据(F6)";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Pushed = true;
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 13;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 12;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// Cg_OrderAllotSingle
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.InputTextStylesCode = "Cg_OrderAllotSingle";
			this.Name = "Cg_OrderAllotSingle";
			this.Text = "FrmBill---新增";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cg_OrderAllotSingle_KeyDown);
			this.Load += new System.EventHandler(this.Cg_OrderAllotSingle_Load);

		}
		#endregion

		/// <summary>
		/// F6 saves only when this button is enabled, so this also turns on the keyboard shortcut.
		/// </summary>
		private void ToolState()
		{
			this.SaveButton.Enabled = true;//保存
		}

		/// <summary>
		/// Builds a request DataSet named after the procedure, appends the query table and executes
		/// it; on failure, the first row's Message in the result's "Exception" table is shown.
		/// </summary>
		private void BrowseOperation()
		{
			if(this._OrderAllotQuery == null)
				return;

			string tsSqlBroww = "Cg_Order_OrderAllotSingleQuery";//数据的查询过程
			AccessDataSet tAccessDataSetBrowse = new AccessDataSet();
			DataSet QuerDataSet = tAccessDataSetBrowse.CreatInDataSet(tsSqlBroww);
			// A DataTable can belong to only one DataSet, so a copy is added and the caller's
			// table is left unattached.
			QuerDataSet.Tables.Add(this._OrderAllotQuery.Copy());
            DataSet ResultDataSet=null;

			if(StaticVariable.sZENLEREXWebService.Execute(QuerDataSet, ref ResultDataSet))
				this.BillBrowseData(ResultDataSet,false);//从数据库中查询到了新的数据
			else
			{
				if(ResultDataSet != null)
					ZENLEREX.Win.Common.MessageWindow.Show(ResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
            if (ResultDataSet != null)
                ResultDataSet.Dispose();
            if (QuerDataSet != null)
                QuerDataSet.Dispose();
		}

		/// <summary>
		/// Returns early in Browse state, when validation fails, or when there is no query table;
		/// on success the state becomes Browse.
		/// </summary>
		private void SaveButtonOperation()
		{
			if(this.OperationState == ZENLEREX.Win.Common.OperationStates.Browse)//无数据需要保存
				return;

			if(!this.BillDataValidity())//数据格式不规范
				return;

			if(this._OrderAllotQuery == null)
				return;

			string tsSqlSave = "";//数据的保存过程
			string tsSqlQuery = "";//保存后数据的查询过程

			tsSqlSave   = "Cg_Order_OrderAllotSingleSave";
			AccessDataSet tAccessDataSetSave = new AccessDataSet();
			DataSet SaveDataSet = tAccessDataSetSave.CreatInDataSet(tsSqlSave);
			DataSet SaveResultDataSet=null;
            // The grid is looked up by the control name "Grid", and a copy of its data source is
            // sent.
            GridInput gridInput=(GridInput)this.FindControl("Grid");                       
            SaveDataSet.Tables.Add(gridInput.GridDataSource.Copy());//将要保存的数据添加到数据集中

			if(StaticVariable.sZENLEREXWebService.Execute(SaveDataSet, ref SaveResultDataSet))
			{
				ZENLEREX.Win.Common.MessageWindow.Show("保存成功！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
                this.OperationState = ZENLEREX.Win.Common.OperationStates.Browse;
			}
			else
			{
                ZENLEREX.Win.Common.MessageWindow.Show(SaveResultDataSet.Tables[0].Rows[0]["Message"].ToString(), ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
            if (SaveResultDataSet != null)
                SaveResultDataSet.Dispose();
            if (SaveDataSet != null)
                SaveDataSet.Dispose();
			// Runs after both success and failure, so the form closes whatever the save outcome.
			this.Close();  
		}

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separator buttons carry no Tag and are ignored.
			if(e.Button.Tag  == null)//Filler按键的标记
				return;

			switch (e.Button.Tag.ToString())
			{
                case "SaveButton"://保存单据
					this.SaveButtonOperation();
					break;
                case "SysHelpButton"://系统帮助
					// Help reuses the F1 key handling by sending that keystroke.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":            //退出单据
					this.Close();
					break;
			}

		}

		private void Cg_OrderAllotSingle_Load(object sender, System.EventArgs e)
		{
			this.ToolState();//工具栏状态
			this.BrowseOperation();

            // Set after loading, replacing the designer's title.
            this.Text = "采购订单逾期";
		}

		private void Cg_OrderAllotSingle_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//快捷键
			switch(e.KeyCode)
			{
				case Keys.F6://保存
					if(this.SaveButton.Enabled)
						this.SaveButtonOperation();
					break;
			
				default:
					break;

			}

		}



	}
}
