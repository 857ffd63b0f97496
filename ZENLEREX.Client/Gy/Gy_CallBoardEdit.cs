/*
 * Shows one notice read-only. Save is hidden and Cancel closes the form. On Load it runs
 * Gy_CallBoard_QueryOne with the QueryCondition the opener supplied and shows either the result or
 * the server's exception.
 */
using System.Data;

using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// 公告:由公告栏打开,按QueryCondition(CallBoardCode)浏览一条公告
	/// </summary>
	public class Gy_CallBoardEdit : FrmCommonlyInput
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 构造器
		/// </summary>
		public Gy_CallBoardEdit()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		private void InitializeComponent()
		{
			this.SaveButton.Visible = false;
			this.CancelOperationButton.Text = "关闭(&C)";
			this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
			this.ClientSize = new System.Drawing.Size(480, 300);
			this.InputControlsStylesCode = "Gy_CallBoardEdit";
			this.Name = "Gy_CallBoardEdit";
			this.QueryConditionObjectCode = "CallBoardCode";
			this.ServerQueryOperationObjectCode = "Gy_CallBoard_QueryOne";
			this.Text = "公告";
			this.Load += new System.EventHandler(this.Gy_CallBoardEdit_Load);
		}
		#endregion

		#region 事件响应
		/// <summary>
		/// 读取公告
		/// </summary>
		private void Gy_CallBoardEdit_Load(object sender, System.EventArgs e)
		{
			DataSet OutDataSet;
			// The opener must set QueryCondition (CallBoardCode) before the form loads; the table
			// is passed as it stands.
			if(FrmList.Execute(ServerQueryOperationObjectCode, new DataTable[] { QueryCondition }, out OutDataSet))
				CommonlyInputBrowseData(OutDataSet);
			else
				FrmList.ShowException(OutDataSet);
		}

		private void CancelOperationButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
