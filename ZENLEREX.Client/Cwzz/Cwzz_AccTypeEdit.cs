/*
 * Single-record edit form for account types, driven by the base form's OperationState. On load,
 * edit, browse and copy read the record and block further operation if the read fails or the
 * record is gone. Save validates the input, calls the insert or update server object depending on
 * the state, then re-reads the record into QueryData when that is set. QueryOperation borrows the
 * shared QueryCondition table for one request and detaches it afterwards.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 科目类型单表输入窗口:新增、复制、修改、浏览一个科目类型
	/// </summary>
	public class Cwzz_AccTypeEdit : FrmCommonlyInput
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 构造器
		/// </summary>
		public Cwzz_AccTypeEdit()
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
			this.ClientSize = new System.Drawing.Size(392, 120);
			this.InputControlsStylesCode = "Cwzz_AccTypeEdit";
			this.Name = "Cwzz_AccTypeEdit";
			this.QueryConditionObjectCode = "AccTypeCode";
			this.ServerInsertOperationObjectCode = "Cwzz_AccType_Insert";
			this.ServerQueryOperationObjectCode = "Cwzz_AccType_QueryOne";
			this.ServerUpdateOperationObjectCode = "Cwzz_AccType_Update";
			this.Text = "科目类型";
			this.OperationStateChange += new System.EventHandler(this.Cwzz_AccTypeEdit_OperationStateChange);
			this.Load += new System.EventHandler(this.Cwzz_AccTypeEdit_Load);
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
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// UpdateQueryCondition runs before the re-read. If the re-read fails, only its error
			// is shown, and the save is still reported as done.
			if(QueryData != null)
			{
				UpdateQueryCondition();
				if(QueryOperation(ServerQueryOperationObjectCode, out OutDataSet))
					UpdateQueryData(OutDataSet.Tables[MainTableName]);
			}
			MessageWindow.Show("保存完毕！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			return true;
		}

		/// <summary>
		/// 按QueryCondition读取记录;记录已被删除时返回false
		/// </summary>
		private bool BrowseOperation()
		{
			DataSet OutDataSet;
			if(!QueryOperation(ServerQueryOperationObjectCode, out OutDataSet))
				return false;
			// A successful query that returns no rows means the record was deleted, so the inputs
			// are not filled.
			if(OutDataSet.Tables[MainTableName].Rows.Count == 0)
			{
				MessageWindow.Show("当前记录已被删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			CommonlyInputBrowseData(OutDataSet);
			return true;
		}

		/// <summary>
		/// 查询:QueryCondition只在本次请求中,之后移出以便再次使用
		/// </summary>
		private bool QueryOperation(string ObjectCode, out DataSet OutDataSet)
		{
			DataSet InDataSet = new AccessDataSet().CreatInDataSet(ObjectCode);
			// A DataTable can belong to only one DataSet, so QueryCondition is removed before the
			// DataSet is disposed. Otherwise adding it to the next request would throw.
			InDataSet.Tables.Add(QueryCondition);
			OutDataSet = null;
			bool bReturn = StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet);
			InDataSet.Tables.Remove("QueryCondition");
			InDataSet.Dispose();
			if(!bReturn)
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return bReturn;
		}
		#endregion

		#region 事件响应
		private void Cwzz_AccTypeEdit_Load(object sender, System.EventArgs e)
		{
			// 修改、浏览和复制先读取当前记录
			if(OperationState == StaffFormOperationState.Edit || OperationState == StaffFormOperationState.Browse || Copy)
			{
				// IsAllowOperation is cleared when the read fails or the record no longer exists.
				if(!BrowseOperation())
					IsAllowOperation = false;
			}
		}

		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			// 新增保存后留在新增状态以便继续录入,修改保存后关闭
			if(SaveOperation())
			{
				if(OperationState == StaffFormOperationState.New)
					OperationState = StaffFormOperationState.New;
				else
					this.Close();
			}
		}

		private void CancelOperationButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Cwzz_AccTypeEdit_OperationStateChange(object sender, System.EventArgs e)
		{
			// Save is disabled only on entering Browse; nothing here enables it again for other
			// states.
			if(OperationState == StaffFormOperationState.Browse)
				SaveButton.Enabled = false;
		}
		#endregion
	}
}
