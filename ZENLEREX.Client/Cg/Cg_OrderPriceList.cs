/*
 * Lists purchase order price records: the inherited list form runs the Cg_OrderPriceList_Query
 * server object and reads its ReturnTable. The Query button gets conditions from the
 * Cg_OrderPriceQc dialog, while refresh and load reuse the current ones as they stand. An optional
 * extra table in QueryOtherCondition is attached to each query that lacks one. Escape and the Exit
 * button close the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Model;

namespace ZENLEREX.Client.Cg
{
    /// <summary>
    /// 采购审批单querylist
    /// </summary>
    public class Cg_OrderPriceList : ZENLEREX.Win.Frm.FrmList
    {
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton QueryButton;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Null unless a caller assigns it; when set, a copy is added to each outgoing
        /// QueryCondition set.
        /// </summary>
        private System.Data.DataTable _QueryOtherCondition = null;
        //定义声明

        #region 构造窗体
        public Cg_OrderPriceList()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
        	System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZENLEREX.Client.Cg.Cg_OrderPriceList));
        	this.RefreshButton = new System.Windows.Forms.ToolBarButton();
        	this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
        	this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
        	this.ExitButton = new System.Windows.Forms.ToolBarButton();
        	this.QueryButton = new System.Windows.Forms.ToolBarButton();
        	((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
        	this.gridQuery1.Name = "gridQuery1";
        	this.gridQuery1.Rows.Count = 2;
        	this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
        	this.QueryButton,
        	this.RefreshButton,
        	this.toolBarButton4,
        	this.SysHelpButton,
        	this.ExitButton});
        	this.toolBarBase.Name = "toolBarBase";
        	this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
        	this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
        	this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
        	this.TitleBar.Name = "TitleBar";
        	// 
        	// RefreshButton
        	// 
        	this.RefreshButton.ImageIndex = 8;
        	this.RefreshButton.Tag = "RefreshButton";
        	this.RefreshButton.Text = "刷新";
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
        	// QueryButton
        	// 
        	this.QueryButton.ImageIndex = 11;
        	this.QueryButton.Tag = "QueryButton";
        	this.QueryButton.Text = "查询";
        	this.QueryButton.ToolTipText = "录入查询条件";
        	// 
        	// Cg_OrderPriceList
        	// 
        	this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
        	this.ClientSize = new System.Drawing.Size(592, 323);
        	this.InputControlsStylesCode = "Cg_OrderPriceList";
        	this.Name = "Cg_OrderPriceList";
        	this.QueryReturnTableName = "ReturnTable";
        	this.ServerQueryOperationObjectCode = "Cg_OrderPriceList_Query";
        	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        	this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cg_OrderPriceList_KeyDown);
        	this.Activated += new System.EventHandler(this.Cg_OrderPriceList_Activated);
        	this.Load += new System.EventHandler(this.Cg_OrderPriceList_Load);
        	((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
        }
        #endregion
        #endregion

        #region 属性
        /// <summary>
        /// 定义特殊的查询条件，而不管TitleBar怎么变化都存在的Table
        /// </summary>
        public System.Data.DataTable QueryOtherCondition
        {
            get{return _QueryOtherCondition;}
            set{_QueryOtherCondition = value;}
        }
        #endregion

        
		#region 事件
        /// <summary>
        /// 查询按钮操作
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            // With the dialog, a null QueryCondition on the dialog after it closes ends the
            // operation with no query and leaves this form's condition untouched. Otherwise the
            // new condition replaces this form's own, and its title text is shown in TitleBar.
            if (bShowDialog)
            {
                Cg_OrderPriceQc formConsult = new Cg_OrderPriceQc();
                formConsult.ShowDialog();
                if (formConsult.QueryCondition != null)
                {
                    this.QueryCondition = formConsult.QueryCondition;

                    CommonProcess Common = new CommonProcess();
                    Common.BrowseRowData(TitleBar, "QueryCondition", formConsult.TitleCondition);
                }
                else return;
            }
            // The extra table is copied because a DataTable can belong to only one DataSet. The
            // name check skips adding when a table named QueryOtherCondition is already present,
            // which matches the copy only if the supplied table carries that name.
            if (this.QueryCondition != null && this.QueryCondition.Tables["QueryOtherCondition"] == null && _QueryOtherCondition != null)
                this.QueryCondition.Tables.Add(_QueryOtherCondition.Copy());
            // With no condition at all, refresh and load run no query.
            if (this.QueryCondition != null) base.QueryOperation();
        }

        /// <summary>
        /// BaseSetToolBar单击事件操作
        /// </summary>
        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if(e.Button.Tag == null) return;
            switch(e.Button.Tag.ToString())
            {
                case "QueryButton": QueryButtonOperation(true);break;      //  查询
                case "RefreshButton": QueryButtonOperation(false); break; //  刷新
                case "SysHelpButton": SendKeys.Send("{F1}");break;       //  系统帮助按钮操作                
                case "ExitButton":  this.Close(); break;                //  系统退出
            }
        }

        /// <summary>
        /// 窗口Cg_OrderPriceList_KeyDown事件操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cg_OrderPriceList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch(e.KeyCode)
            {
                case Keys.Escape:this.Close();break;
            }
         
        }

        private void Cg_OrderPriceList_Activated(object sender, System.EventArgs e)
        {
            // While the inherited ShowFormQuery flag is set, activation does nothing. Otherwise
            // Refresh runs on the first activation only, since IsFirstLoad is cleared right after.
            if (base.ShowFormQuery) return;
            if (base.IsFirstLoad) 
            {
                this.Refresh();
                base.IsFirstLoad = false;
            }
        }

        private void Cg_OrderPriceList_Load(object sender, System.EventArgs e)
        {
            // Restores a normal window state, then runs the query without the dialog, so data
            // appears at load only if QueryCondition is already set.
            this.WindowState = FormWindowState.Normal;
            QueryButtonOperation(false);
        }
        #endregion

        



    }
}
