/*
 * Runs a server-side query as soon as the form loads and shows the results in the inherited grid.
 * The caller sets two properties beforehand that become the query condition. QueryButtonOperation
 * packs ProjectCode and ProjectValue into a one-row Name/Value table, stores it in the inherited
 * QueryCondition and calls the inherited QueryOperation. Toolbar buttons are dispatched by their
 * Tag text, and both the Exit button and the Escape key close the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Prj
{
	/// <summary>
	/// 系统功能：物料适用项目查询
	/// 程序编号：Prj_PPMateOutList
	/// 程序功能：物料适用项目查询
	/// </summary>
	public class Prj_PPMateOutList : ZENLEREX.Win.Frm.FrmList
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		public Prj_PPMateOutList()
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
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region 部件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Prj_PPMateOutList));
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 1;
			this.gridQuery1.Rows.DefaultSize = 18;
			this.gridQuery1.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.None; 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {this.SysHelpButton, this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1288, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			this.TitleBar.Name = "TitleBar";
			this.SysHelpButton.ImageIndex = 9;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			this.SysHelpButton.Visible = false; 
			this.ExitButton.ImageIndex = 10;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "Prj_PPMateOutList";
			this.Name = "Prj_PPMateOutList";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "Prj_PPMateOutList_Query";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized; 
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prj_PPMateOutList_KeyDown);
			this.Load += new System.EventHandler(this.Prj_PPMateOutList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}

		#endregion
		/// <summary>
		/// Must be set before the form loads, because Load runs the query at once; the value goes
		/// into the Name column of the condition row.
		/// </summary>
		private string _ProjectCode;
		public string ProjectCode
		{
			get{return _ProjectCode;}
			set{_ProjectCode=value;}
		}
		
		private string _ProjectValue; 
		public string ProjectValue
		{
			get{return _ProjectValue;}
			set{_ProjectValue=value;}
		}

		/// <summary>
		/// 查询按钮操作函数
		/// </summary>
		/// <param name="bShowDialog">True为显示对话框后在点击查询，False为直接查询到主界面（不显示条件查询框）</param>
		private void QueryButtonOperation(bool bShowDialog)
		{
			 
			// Each call builds a new DataSet with one table named QueryCondition holding a single
			// row, so no earlier condition is carried over.
			System.Data.DataSet QueryCondition = new DataSet();
			System.Data.DataTable dtQueryCondition = new DataTable("QueryCondition");
			dtQueryCondition.Columns.Add("Name");
			dtQueryCondition.Columns.Add("Value");
			System.Data.DataRow dr;
			dr = dtQueryCondition.NewRow();
			dr["Name"] = _ProjectCode;
			dr["Value"] = _ProjectValue;
			dtQueryCondition.Rows.Add(dr);
			QueryCondition.Tables.Add(dtQueryCondition);
			// The condition is stored on the inherited property first, and only then is the
			// inherited QueryOperation called.
			this.QueryCondition = QueryCondition;
			if (this.QueryCondition != null)
			{
				this.QueryOperation();
			}
		}
		#region 实现父类的方法
		/// <summary>
		/// 功能栏按钮内容处理
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// A button is matched by its Tag string rather than by reference, so a button without
			// a Tag does nothing.
			if (e.Button.Tag != null ) 
			{
				switch (e.Button.Tag.ToString())
				{
					case "SysHelpButton":
						// Help works by sending an F1 keystroke to the focused window; the button
						// itself is hidden in InitializeComponent.
						System.Windows.Forms.SendKeys.Send("{F1}");
						break;
					case "ExitButton":
						this.Close();						
						break;
					case "QueryButton":
						QueryButtonOperation(true);
						break;
					default:	
						break;
				}
			}
		}

        #endregion

        private void Prj_PPMateOutList_KeyDown(object sender, KeyEventArgs e)
        {//在窗体上按键的处理过程
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    this.Close();
                    break;
                default:
                    break;
            }
        }

        private void Prj_PPMateOutList_Load(object sender, EventArgs e)
        {
            // The query runs here, so ProjectCode and ProjectValue take effect only if they are
            // set before the form is shown.
            QueryButtonOperation(false);
        }
	}
}
