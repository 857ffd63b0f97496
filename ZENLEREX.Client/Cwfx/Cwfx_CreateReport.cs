/*
 * Sets up an input form on a shared input-form base class. The constructor runs
 * InitializeComponent, which renames the inherited Save and Cancel buttons, sets the size and
 * styles code, and hooks the Load and click handlers. On Load the form hides the control named
 * "Creating". Save then runs ComputeCostOperation and Cancel closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cwfx
{
    /// <summary>
    /// Cwfx_CreateReport 的摘要说明。
    /// </summary>
    public partial class Cwfx_CreateReport : ZENLEREX.Win.Frm.FrmCommonlyInput
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region "视图共通"
        public Cwfx_CreateReport()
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
            // Only an explicit dispose releases the designer container. Calls on the finalizer
            // path skip it and go straight to the base.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // CancelOperationButton
            // 
            this.CancelOperationButton.Name = "CancelOperationButton";
            this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Text = "生成(&S)";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(392, 127);
            this.InputControlsStylesCode = "Cwfx_CreateReport";
            this.Name = "Cwfx_CreateReport";
            this.StateExplain = false;
            this.Text = "生成报表";
            this.Load += new System.EventHandler(this.Cwfx_CreateReport_Load);

        }
        #endregion

        private void Cwfx_CreateReport_Load(object sender, EventArgs e)
        {
            // The control is looked up by name at load time and starts hidden, so it shows only
            // after other code makes it visible.
            this.FindControl("Creating").Visible = false;
            this.FindControl("Creating").ForeColor = Color.Blue;
        }
        #region "生成报表"
        #region "生成按钮"
        private void SaveButton_Click(object sender, EventArgs e)
        {
            ComputeCostOperation();
        }
        #endregion
        #region "退出按钮"
        private void CancelOperationButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
        #endregion
    }
}
