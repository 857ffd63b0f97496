/*
 * Shows query results in a grid and routes toolbar clicks and keyboard shortcuts to operations on
 * the selected row. Clicks are dispatched by each button's Tag string after SecurityOperation
 * checks permission. Add, copy and browse open an Xs_StartConsign editor with the row condition
 * and the result table. Query takes its conditions from Xs_StartConsignQC, and refresh reruns the
 * stored condition. Execution status opens Xs_ConsignExeSList for the current row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
    /// Xs_StartConsignList 期初销售发货单列表
	/// </summary>
	public class Xs_StartConsignList : ZENLEREX.Win.Frm.FrmList
	{
        /// <summary>
        /// Each button's Tag, set in InitializeComponent, is the string that
        /// BaseSettoolBar_ButtonClick and SecurityOperation switch on, so renaming a Tag changes
        /// which action runs; the separators have no Tag and their clicks are ignored.
        /// </summary>
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton CopyButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton BrowseButton;
        private System.Windows.Forms.ToolBarButton QueryButton;
        private System.Windows.Forms.ToolBarButton ExecSButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;

        private System.ComponentModel.IContainer components = null;
		public Xs_StartConsignList()
		{	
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
					components.Dispose();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Xs_StartConsignList));
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.BrowseButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.ExecSButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.toolBarButton5,
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.ExecSButton,
            this.toolBarButton2,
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
            // 
            // CopyButton
            // 
            this.CopyButton.ImageIndex = 7;
            this.CopyButton.Tag = "CopyButton";
            this.CopyButton.Text = "复制";
            this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 3;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Pushed = true;
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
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
            // BrowseButton
            // 
            this.BrowseButton.ImageIndex = 6;
            this.BrowseButton.Tag = "BrowseButton";
            this.BrowseButton.Text = "浏览";
            this.BrowseButton.ToolTipText = "浏览当前单据详细内容";
            // 
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "查询(Ctrl+F)";
            // 
            // ExecSButton
            // 
            this.ExecSButton.ImageIndex = 12;
            this.ExecSButton.Tag = "ExecSButton";
            this.ExecSButton.Text = "执行";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Xs_StartConsignList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "ConsignMainID";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Xs_StartConsignList";
            this.Name = "Xs_StartConsignList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Xs_Consign_ConditionQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Xs_StartConsignList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion


		/// <summary>
		/// Unlike BrowseRowOperation it runs no grid-row check, so it also works on an empty grid;
		/// the editor opens in state 0 with the refreshed browse condition and the list's result
		/// table as QueryData.
		/// </summary>
		private void AddRowOperation()
		{
			//刷新BrowseRowQueryCondition
			this.UpdateBrowseRowQueryCondition();
			Xs_StartConsign Child=new Xs_StartConsign();
			//传递QueryCondition集给编辑窗体
			Child.QueryCondition=this.BrowseRowQueryCondition;

			Child.QueryData=this.QueryReturnTable;
            Child.OperationState = 0;

			// With an MDI parent the editor opens as a sibling child and this method returns at
			// once; otherwise ShowDialog blocks until the editor closes.
			if(this.MdiParent!=null)
			{
				Child.MdiParent=this.MdiParent;
				Child.Show();
			}
			else
			{
				 Child.ShowDialog();
			}
		}

		/// <summary>
		/// OperationState and Copy go to the editor unchanged; callers use 0 with true for copying
		/// and 2 with false for browsing. The guards return silently when the grid holds only fixed
		/// rows, when the current row is the last fixed row, or when the key cell is null or "0".
		/// </summary>
		private void BrowseRowOperation(int OperationState,bool Copy)
		{
		
				//判断是否无数据单据 或者无当前行
			if(gridQuery1.Rows.Count==gridQuery1.Rows.Fixed||gridQuery1.Row==gridQuery1.Rows.Fixed-1)
				return;
			//当指定条件代码列值为空或者为零（无纪录）退出
			if(gridQuery1[gridQuery1.Row,this.BrowseQueryConditionColmnsCode]==null|| gridQuery1[gridQuery1.Row,this.BrowseQueryConditionColmnsCode].ToString().Trim()=="0")
				return;

		
			//刷新BrowseRowQueryCondition为行条件
			this.UpdateBrowseRowQueryCondition();
			Xs_StartConsign Child=new Xs_StartConsign();
			Child.Copy=Copy;
			//传递QueryCondition到新窗体
			Child.QueryCondition=this.BrowseRowQueryCondition;
			Child.OperationState=OperationState;

			Child.QueryData=this.QueryReturnTable;
			if(this.MdiParent!=null)
			{
				Child.MdiParent=this.MdiParent;
				Child.Show();
			}
			else
			{
				Child.ShowDialog();;
			}
		}
		/// <summary>
		/// With bShowDialog false, as Refresh uses it, the stored QueryCondition is rerun, and
		/// nothing happens before a first query; with true, a null QueryCondition from the dialog
		/// leaves the previous condition and grid unchanged.
		/// </summary>
		private void QueryButtonOperation(bool bShowDialog)
		{
			//如果显示条件录入
			if (bShowDialog)
			{
				Xs_StartConsignQC QC=new Xs_StartConsignQC();
				QC.ShowDialog();
				//如果录入条件集不为空
				if(QC.QueryCondition!=null)
				{
					this.QueryCondition=QC.QueryCondition;
					if(this.QueryCondition!=null)
						//查询
						this.QueryOperation();
				}
			}
			else
			{
				//如果条件集索引不为空
				if(this.QueryCondition!=null)
					//查询
					this.QueryOperation();
			}
		}

		//当双击网格
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			//调入编辑浏览窗口
			BrowseRowOperation(2,false);
		}

		//当工具条按下时
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			//验证按钮是否可以操作
			if(e.Button.Tag==null)
				return;
			//验证用户操作权限
			if(false==this.SecurityOperation(sender,e.Button.Tag.ToString()))
				return;
				
			//根据标志判断进行何功能操作
			switch (e.Button.Tag.ToString()) 
			{
				case "CopyButton":
					//复制行
					this.BrowseRowOperation(0,true);break;
				case "AddButton":
					//插入行
					this.AddRowOperation();break;
				case "BrowseButton":
					//浏览
					this.BrowseRowOperation(2,false);break;
				case "RefreshButton":
					//刷新查询
					QueryButtonOperation(false);break;
				case "ExecSButton":
					//执行情况
					this.ExecSButtonOperation();break;
				case "SysHelpButton":
					//帮助
					SendKeys.Send("{F1}");break;
				case "ExitButton":
					//退出
					this.Close();break;
				case "QueryButton":
					//查询
					QueryButtonOperation(true) ;break;
			}
		}

		/// <summary>
		/// Shortcuts mirror the toolbar: F5 adds, Ctrl+F queries and Ctrl+C copies, each gated on a
		/// button's Enabled state; Ctrl+F checks BrowseButton, while F5 and Ctrl+C run the same
		/// permission check as the toolbar.
		/// </summary>
		private void Xs_StartConsignList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		
			switch (e.KeyCode)
			{
			

				case System.Windows.Forms.Keys.F5:
					if (this.AddButton.Enabled)
					{
						if(false==this.SecurityOperation(sender,this.AddButton.Tag.ToString()))
							return;
						else
							this.AddRowOperation();
					}break;
				case System.Windows.Forms.Keys.F: //查询
					if (((System.Windows.Forms.Control.ModifierKeys&(System.Windows.Forms.Keys.Control)) == System.Windows.Forms.Keys.Control) && (this.BrowseButton.Enabled))
						this.QueryButtonOperation(true);break;
				case System.Windows.Forms.Keys.C://复制行
					if (((System.Windows.Forms.Control.ModifierKeys&(System.Windows.Forms.Keys.Control)) == System.Windows.Forms.Keys.Control) && (this.CopyButton.Enabled))
					{
						if(false==this.SecurityOperation(sender,this.CopyButton.Tag.ToString()))
							return;
						else
							this.BrowseRowOperation(0,true) ;
					}
					break;
			}
		}

		//安全操作
		private bool SecurityOperation(object sender,string KeyString)
		{
			//验证按钮是否可以操作
			if(KeyString=="")
				return true;
			//获取当前界面权限名称
			string SecurityFormName="Xs_StartDataInput_Edit";;
			//根据标志判断进行何功能操作
			switch (KeyString) 
			{
				// Copy and Add are both checked against the permission of
				// "Xs_StartDataInput_Edit"; every other Tag, and an empty one, passes without a
				// check.
				case "CopyButton":
					//复制行
					return ZENLEREX.Win.Common.CommonFunction.Security(SecurityFormName);
				case "AddButton":
					//插入行
					return ZENLEREX.Win.Common.CommonFunction.Security(SecurityFormName);
			}
			//返回真
			return true;
		}
        /// <summary>
        /// 执行情况
        /// </summary>
        private void ExecSButtonOperation()
        {
            //判断是否无数据单据
            if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed)
                return;

            //判断是否有当前行
            if (this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1)
                return;

            //当指定条件代码列值为空或者为零（无纪录）退出
            if (gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString().Trim() == "0")
                return;

            //判断是否有当前行
            if (this.gridQuery1.Row > this.gridQuery1.Rows.Fixed-1)
            {
                // The execution list reads ConsignMainID, CusName, ConsignCode and ForeignCurrName
                // by column name, so the query result must contain all of them; a null cell in any
                // of these is passed on as an empty string.
                Xs_ConsignExeSList Child = new Xs_ConsignExeSList();
                // ConditionCode carries the column name and ConditionName the row's ID value; the
                // plain ToString on ConsignMainID meets no null while
                // BrowseQueryConditionColmnsCode is "ConsignMainID", as InitializeComponent sets
                // it, because the guard above checked that column.
                Child.ConditionCode = this.BrowseQueryConditionColmnsCode;
                Child.ConditionName = this.gridQuery1[this.gridQuery1.Row, "ConsignMainID"].ToString().Trim();
                Child.CusName = Convert.ToString(this.gridQuery1[this.gridQuery1.Row, "CusName"]).Trim();
                Child.ConsignCode = Convert.ToString(this.gridQuery1[this.gridQuery1.Row, "ConsignCode"]).Trim();
                Child.ForeignCurrName = Convert.ToString(this.gridQuery1[this.gridQuery1.Row, "ForeignCurrName"]).Trim();
                Child.LabTitle = "期初销售发货单列表_执行情况";
                Child.Show();
            }
            else 
                ZENLEREX.Win.Common.MessageWindow.Show("网格当前行无数据！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
	}
}
