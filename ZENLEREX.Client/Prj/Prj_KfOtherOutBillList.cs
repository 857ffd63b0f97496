/*
 * Lists records in a maximized grid, filtered by one name/value pair set by the caller. When the
 * form loads, QueryButtonOperation puts ProjectCode and ProjectValue into a single-row
 * QueryCondition table. It assigns that table to the inherited QueryCondition property and then
 * runs the inherited QueryOperation. The exit button, a button tagged QueryButton, and the Escape
 * key route through handlers that either close the form or repeat the query.
 */
#region 引用命名空间
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;
#endregion

namespace ZENLEREX.Client.Prj
{
    #region Prj_KfOtherOutBillList（类）
    /// <summary>
    /// Prj_KfOtherOutBillList（类）
    /// </summary>
    public class Prj_KfOtherOutBillList : FrmList
    {
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        /// <summary>
        /// Holds designer-created components and starts as null, which is why Dispose checks it
        /// first.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 主函数
        /// <summary>
        /// 主函数
        /// </summary>
        public Prj_KfOtherOutBillList()
        {
            InitializeComponent();
        }
		#endregion
        #region 自动生成代码
		/// <summary>
        /// 清理所有正在使用的资源
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs in both cases so the inherited form releases its own controls as well.
			base.Dispose( disposing );
		}

        /// <summary>
        /// Windows 窗体设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Prj_KfOtherOutBillList));
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 1;
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.SysHelpButton,
            this.ExitButton});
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

            //
            // Prj_KfOtherOutBillList
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Prj_KfOtherOutBillList";
            this.Name = "Prj_KfOtherOutBillList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Prj_KfOtherOutBillList_Query";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prj_KfOtherOutBillList_KeyDown);
            this.Load += new System.EventHandler(this.Prj_KfOtherOutBillList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
		#endregion

        #region 属性变量
        /// <summary>
        /// This field supplies the Name cell of the condition row. It must be set before the form
        /// loads to affect the first query.
        /// </summary>
        private String _ProjectCode;
        public String ProjectCode
        {
            get { return _ProjectCode; }
            set { _ProjectCode = value; }
        }
        private String _ProjectValue;
        public String ProjectValue
        {
            get { return _ProjectValue; }
            set { _ProjectValue = value; }
        }
        #endregion

        #region QueryButtonOperation（函数）查询

        /// <summary>
        /// QueryButtonOperation（函数）查询
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            //增加查询条件数据集(规定，表的增加固定为：QueryCondition)
            //注意：本查询的表结构名称必须与本窗体的查询条件控件数值相同，如查询客户名称为CustomerName
            //这样命名：CustomerName
            DataSet dsCondition = new DataSet();
            // A single table named QueryCondition with Name and Value columns is the condition
            // layout the inherited query receives.
            DataTable dtCondition = new DataTable("QueryCondition");
            dtCondition.Columns.Add("Name");
            dtCondition.Columns.Add("Value");
            DataRow dtRow = dtCondition.NewRow();
            // With ProjectCode "X" and ProjectValue "7", the row reads Name = "X", Value = "7".
            dtRow["Name"] = _ProjectCode;
            dtRow["Value"] = _ProjectValue;
            dtCondition.Rows.Add(dtRow);
            dsCondition.Tables.Add(dtCondition);

            QueryCondition = dsCondition;
            // The inherited query runs only after the property, read back through the base class,
            // holds a condition set.
            if (base.QueryCondition != null)
            {
                base.QueryOperation();
            }
        }
        #endregion

        #region BaseSettoolBar_ButtonClick（函数）菜单按钮单击事件
        /// <summary>
        /// BaseSettoolBar_ButtonClick（函数）菜单按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseSettoolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // An untagged button returns early, because the switch below needs the tag as a
            // string.
            if (e.Button.Tag == null)
            {
                return;
            }
            switch (e.Button.Tag.ToString())
            {
                case "SysHelpButton":
                    // Raises F1 as a keystroke, matching the F1 hint in the button's tooltip.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    this.Close();
                    break;
                case "QueryButton":
                    QueryButtonOperation(true);
                    break;
            }
        }
        #endregion

        #region Prj_KfOtherOutBillList_KeyDown（函数）退出
        /// <summary>
        /// Prj_KfOtherOutBillList_KeyDown（函数）退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Prj_KfOtherOutBillList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only Escape closes the form; every other key is left alone.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
        #endregion

        #region Prj_KfOtherOutBillList_Load（函数）新装入时加载查询信息
        /// <summary>
        /// Prj_KfOtherOutBillList_Load（函数）新装入时加载查询信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Prj_KfOtherOutBillList_Load(object sender, EventArgs e)
        {
            // Loads the list immediately, so the two properties must already hold their values.
            QueryButtonOperation(false);
        }
        #endregion
    }
    #endregion
}
