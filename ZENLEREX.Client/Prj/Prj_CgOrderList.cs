/*
 * Lists records from the inherited FrmList query, filtered by the name/value pair held in
 * ProjectCode and ProjectValue. As soon as the form loads, QueryButtonOperation puts that pair
 * into a one-row QueryCondition table and calls QueryOperation with the object code
 * Prj_CgOrderList_Query. A toolbar click is matched by the button's Tag string, and the exit
 * button or Escape closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using System.Data;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Prj
{
	/// <summary>
	/// 构件查询列表 的摘要说明。
	/// </summary>
	public class Prj_CgOrderList: ZENLEREX.Win.Frm.FrmList
	{
		private System.ComponentModel.IContainer components = null; //必需的设计器变量。
        System.Windows.Forms.ToolBarButton ExitButton;
        System.Windows.Forms.ToolBarButton SysHelpButton;
        /// <summary>
        /// Read only while the condition row is built, so a change after Load matters only to a
        /// later query.
        /// </summary>
        string _ProjectCode;
        string _ProjectValue;
        #region Windows 窗体设计器生成的代码
        public Prj_CgOrderList()
        {
         
            InitializeComponent();
        }
        #endregion



      /// <summary>
      /// 清理所有正在使用的资源。
      ///</summary>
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Prj_CgOrderList));
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 1;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1288, 43);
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
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 9;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            this.SysHelpButton.Visible = false;
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 10;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // Prj_CgOrderList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Prj_CgOrderList";
            this.Name = "Prj_CgOrderList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Prj_CgOrderList_Query";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prj_CgOrderList_KeyDown);
            this.Load += new System.EventHandler(this.Prj_CgOrderList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

      }
		#endregion
        public string ProjectCode
        {
            get { return _ProjectCode; }
            set { _ProjectCode = value; }
        }

        public string ProjectValue
        {
            get { return _ProjectValue; }
            set { _ProjectValue = value; }
        }
        
        /// <summary>
        /// Builds the whole condition anew per call: ProjectCode "D" with ProjectValue "4" gives
        /// table QueryCondition with the one row Name=D, Value=4.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            DataSet ds = new DataSet();

            DataTable table = new DataTable("QueryCondition");

            table.Columns.Add("Name");
            table.Columns.Add("Value");
            DataRow row = table.NewRow();

            row["Name"] = this._ProjectCode;
            row["Value"] = this._ProjectValue;
            table.Rows.Add(row);

            ds.Tables.Add(table);

            this.QueryCondition = ds;

            if (this.QueryCondition != null)
            
                base.QueryOperation();
            
        }

        private void BaseSettoolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Tag == null) return;
            switch (e.Button.Tag.ToString()) 
            {
                case "SysHelpButton":
                    // The help button starts hidden; if shown, it sends F1 as a keystroke instead
                    // of opening help itself.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    this.Close();
                    break;                
                case "QueryButton":
                    this.QueryButtonOperation(true);
                    break;
                default:
                    break;
            }
        }

        private void Prj_CgOrderList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode) {
            case Keys.Escape:
                // Escape closes the form the same way as the exit button.
                this.Close();
                break;
            }
        }

        private void Prj_CgOrderList_Load(object sender, EventArgs e)
        {
            this.QueryButtonOperation(false);
        }
    }
}
