/*
 * Material query-condition dialog built on FrmQueryConditionInput. It shows the inherited OK and
 * Default buttons and hooks up their clicks. Default restores the input controls, and OK builds
 * the query condition and closes the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Kf
{
	/// <summary>
	/// Gy_MaterialQueryCondition 的摘要说明。
	/// </summary>
    public class Gy_MaterialQuery : ZENLEREX.Win.Frm.FrmQueryConditionInput
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public Gy_MaterialQuery()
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
            // Components are released only on an explicit Dispose, not during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base form releases its own resources after this class's components.
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
			this.SuspendLayout();
			//---------------------!!Visible!!------------------------
			this.OkButton.Visible=true;//确定按钮,可见
			this.OkButton.Click+=new EventHandler(OkButton_Click);
			this.DefaultButton.Visible=true;//默认按钮,可看见
			this.DefaultButton.Click+=new EventHandler(DefaultButton_Click);
			//----------------------------------------------------------
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.OkButton,this.DefaultButton});
			this.InputControlsStylesCode="Gy_MaterialQuery";
			this.Name = "Gy_MaterialQueryCondition";
			this.ResumeLayout(false);
		}
		#endregion

		private void DefaultButton_Click(object sender, EventArgs e)
		{
			// Puts every input control back to its default value.
			this.InputControlResume();//恢复默认值
		}
		private void OkButton_Click(object sender, EventArgs e)
		{
			//创建查询条件
			if(this.CreateQueryConditionString())
			{
				// Closes only when CreateQueryConditionString returns true, so if building the
				// condition fails the dialog stays open for correction.
				this.Close();
			}
		}
    }
}
