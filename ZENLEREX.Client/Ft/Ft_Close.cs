/*
 * Dialog that sends a close request for one approval record to the web service. Before showing it,
 * the caller sets sApproveMainID, and Load copies that value into the ApproveMainID input. OK
 * builds a Name/Value condition table and submits it as operation "Ft_Approve_Close". On success,
 * it copies the entered closer, date and reason, together with their display names, into the
 * public fields. On failure, it shows the service's exception message. The dialog closes in both
 * cases, so after failure the output fields keep their earlier values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Ft
{
	public class Ft_Close : FrmQueryConditionInput
	{
        /// <summary>
        /// Input set by the caller; the fields below are outputs filled only after a successful
        /// Execute.
        /// </summary>
        public string sApproveMainID;
        public string sCloser;
        public string sCloserName;
        public string sCloseDate;
        public string sCloseReasonCode;
        public string sCloseReasonName;

        
        /// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Ft_Close()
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
				if (components != null) 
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
            this.DefaultButton.Name = "DefaultButton";
            this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // Ft_Close
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.InputControlsStylesCode = "Ft_Close";
            this.Name = "Ft_Close";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Ft_Close_Load);
		}
		#endregion

        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            this.InputControlResume();
        }

        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // Validation failure returns before any service call and leaves the dialog open.
            if (!CreateQueryConditionString()) return;

            AccessDataSet AccessDataSetClass = new AccessDataSet();

            // QueryCondition
            // 设置调用服务的数据集
            DataSet AccessDataSet = AccessDataSetClass.CreatInDataSet("Ft_Approve_Close");
            // Four Name/Value rows are sent: ApproveMainID, Closer, CloseDate and CloseReasonCode.
            // CloserName and CloseReasonName are read back afterwards but never sent.
            DataTable QueryCondition = new DataTable("QueryCondition");
            QueryCondition.Columns.Add("Name");
            QueryCondition.Columns.Add("Value");
            DataRow QueryConditionRow;
            QueryConditionRow = QueryCondition.NewRow();
            QueryConditionRow["Name"] = "ApproveMainID";
            QueryConditionRow["Value"] = this.FindControl("ApproveMainID").Text.ToString().Trim(); ;
            QueryCondition.Rows.Add(QueryConditionRow);
            QueryConditionRow = QueryCondition.NewRow();
            QueryConditionRow["Name"] = "Closer";
            QueryConditionRow["Value"] = this.FindControl("Closer").Text.ToString().Trim(); ;
            QueryCondition.Rows.Add(QueryConditionRow);
            QueryConditionRow = QueryCondition.NewRow();
            QueryConditionRow["Name"] = "CloseDate";
            QueryConditionRow["Value"] = this.FindControl("CloseDate").Text.ToString().Trim(); 
            QueryCondition.Rows.Add(QueryConditionRow);
            QueryConditionRow = QueryCondition.NewRow();
            QueryConditionRow["Name"] = "CloseReasonCode";
            QueryConditionRow["Value"] = this.FindControl("CloseReasonCode").Text.ToString().Trim();
            QueryCondition.Rows.Add(QueryConditionRow);

            AccessDataSet.Tables.Add(QueryCondition);

            DataSet ReturnDataSet = new DataSet();
            // Execute reports success as a bool and fills ReturnDataSet through ref. On failure,
            // the message is taken from the first row of its "Exception" table.
            if (StaticVariable.sZENLEREXWebService.Execute(AccessDataSet, ref ReturnDataSet))
            {
                this.sCloser = this.FindControl("Closer").Text.ToString().Trim();
                this.sCloserName = this.FindControl("CloserName").Text.ToString().Trim();
                this.sCloseDate = this.FindControl("CloseDate").Text.ToString().Trim();
                this.sCloseReasonCode = this.FindControl("CloseReasonCode").Text.ToString().Trim();
                this.sCloseReasonName = this.FindControl("CloseReasonName").Text.ToString().Trim();

            }
            else
                MessageWindow.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Reached after both success and failure, so the caller must check the output fields
            // rather than assume the close happened.
            this.Close();

        }

        /// <summary>
        /// Runs after the caller has had the chance to set sApproveMainID, which is why the ID is
        /// copied here and not in the constructor.
        /// </summary>
        private void Ft_Close_Load(object sender, EventArgs e)
        {
            this.FindControl("ApproveMainID").Text = this.sApproveMainID;
        }



    }
}
