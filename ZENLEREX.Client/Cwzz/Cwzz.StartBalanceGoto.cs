/*
 * A small dialog for locating an account by code. OK copies the trimmed text of the AccCode
 * control into AccCode and closes the dialog, and the caller reads that property afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cwzz 
{
	/// <summary>
	/// Cwzz_StartBalanceGoto 的摘要说明。
	/// </summary>
    public class Cwzz_StartBalanceGoto : ZENLEREX.Win.Frm.FrmQueryConditionInput
    {
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

        #region 私有变量
        /// <summary>
        /// Stays empty unless OK is pressed with text in the field. An empty AccCode therefore
        /// means the dialog was closed without a choice or with a blank entry.
        /// </summary>
        private string _AccCode = "";
        #endregion

        #region 属性
        /// <summary>
        /// 获得选择科目编码
        /// </summary>
        [CategoryAttribute("新增"), Description("获得选择科目编码")]
        public string AccCode
        {
            get { return _AccCode; }
        }
        #endregion

        #region 予处理
        /// <summary>
        /// Trimming means a code typed with surrounding spaces comes back without them.
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            _AccCode = FindControl("AccCode").Text.Trim();
            this.Close();
        }
        #endregion

        #region 窗体缺省生成代码
        public Cwzz_StartBalanceGoto()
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
            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            this.DefaultButton.Name = "DefaultButton";
            this.StateExplain = false;
            // 
            // Cwzz_StartBalanceGoto
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.InputControlsStylesCode = "Cwzz_StartBalanceGoto";
            this.Name = "Cwzz_StartBalanceGoto";
            this.Text = "科目编码定位";

        }

        #endregion

        #endregion
    }
}
