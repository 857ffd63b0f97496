/*
 * Single-record edit form for report templates; server calls go through FrmList.Execute and errors
 * through FrmList.ShowException. Load reads the current template for edit, browse and copy.
 * Otherwise it fills the category fields from myModelSortCode and myModelSortName, which the
 * caller sets. Save validates the input, inserts or updates depending on OperationState, re-reads
 * the row into QueryData when that is set, and closes the form.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.GR
{
	/// <summary>
	/// 报表模板单表输入窗口:新增、复制、修改、浏览一个报表模板;新增时类别取模板列表选中的类别
	/// </summary>
	public class CR_ReportModelEdit : FrmCommonlyInput
	{
		private System.ComponentModel.Container components = null;

		//TreeView树形结构自定义内容 begin
		public string myModelSortCode = "";
		public string myModelSortName = "";
		//TreeView树形结构自定义内容 end

		/// <summary>
		/// 构造器
		/// </summary>
		public CR_ReportModelEdit()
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
			this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			this.ClientSize = new System.Drawing.Size(392, 150);
			this.InputControlsStylesCode = "CR_ReportModelEdit";
			this.Name = "CR_ReportModelEdit";
			this.QueryConditionObjectCode = "ReportModelCode";
			this.ServerInsertOperationObjectCode = "CR_ReportModel_Insert";
			this.ServerQueryOperationObjectCode = "CR_ReportModel_QueryOne";
			this.ServerUpdateOperationObjectCode = "CR_ReportModel_Update";
			this.Text = "报表模板";
			this.OperationStateChange += new System.EventHandler(this.CR_ReportModelEdit_OperationStateChange);
			this.Load += new System.EventHandler(this.CR_ReportModelEdit_Load);
		}
		#endregion

		#region 保存、浏览
		/// <summary>
		/// 保存:新增或修改后把记录写回列表的结果
		/// </summary>
		private bool SaveOperation()
		{
			if(!CommonlyInputDataValidity())
				return false;
			// New uses the insert object; any other state uses the update object.
			DataSet InDataSet = new AccessDataSet().CreatInDataSet(OperationState == StaffFormOperationState.New ? ServerInsertOperationObjectCode : ServerUpdateOperationObjectCode);
			CommonlyInputGetData(InDataSet);
			DataSet OutDataSet = null;
			if(!StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
			{
				FrmList.ShowException(OutDataSet);
				return false;
			}
			if(QueryData != null)
			{
				UpdateQueryCondition();
				// The re-read result is applied only when the call succeeds; a failed re-read does
				// not undo the save.
				if(FrmList.Execute(ServerQueryOperationObjectCode, new DataTable[] { QueryCondition }, out OutDataSet))
					UpdateQueryData(OutDataSet.Tables[MainTableName]);
			}
			return true;
		}

		/// <summary>
		/// 按QueryCondition读取模板;模板已被删除时返回false
		/// </summary>
		private bool BrowseOperation()
		{
			DataSet OutDataSet;
			// The error is shown here, and Load then blocks further operation.
			if(!FrmList.Execute(ServerQueryOperationObjectCode, new DataTable[] { QueryCondition }, out OutDataSet))
			{
				FrmList.ShowException(OutDataSet);
				return false;
			}
			// A successful query with no rows means the template was deleted.
			if(OutDataSet.Tables[MainTableName].Rows.Count == 0)
			{
				MessageWindow.Show("当前记录已被删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			CommonlyInputBrowseData(OutDataSet);
			return true;
		}
		#endregion

		#region 事件响应
		private void CR_ReportModelEdit_Load(object sender, System.EventArgs e)
		{
			// 修改、浏览和复制先读取当前模板,新增时类别取列表选中的类别
			if(OperationState == StaffFormOperationState.Edit || OperationState == StaffFormOperationState.Browse || Copy)
			{
				if(!BrowseOperation())
					IsAllowOperation = false;
			}
			else
			{
				FindControl("ReportModelSortCode").Text = myModelSortCode;
				FindControl("ReportModelSortName").Text = myModelSortName;
			}
		}

		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			// Every successful save closes the form, new templates included.
			if(SaveOperation())
				this.Close();
		}

		private void CancelOperationButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void CR_ReportModelEdit_OperationStateChange(object sender, System.EventArgs e)
		{
			// Save is disabled only on entering Browse.
			if(OperationState == StaffFormOperationState.Browse)
				SaveButton.Enabled = false;
		}
		#endregion
	}
}
