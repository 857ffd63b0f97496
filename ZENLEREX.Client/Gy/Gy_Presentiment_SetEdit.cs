/*
 * Edits one message-setting record through the base input form, whose settings here name the
 * server object codes for insert, update and single-record query. On load, update, browse and copy
 * modes fetch the record with BrowseOperation. Saving validates the inputs, fills a request
 * DataSet for the current mode, sends it through the shared web service, and refreshes QueryData
 * when present. A MsgMode radio choice switches between two groups of scheduling fields, clearing
 * and disabling whichever group is not in use, and browse mode disables the save button.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// Gy_Presentiment_SetEdit 的摘要说明。
	/// </summary>
	public class Gy_Presentiment_SetEdit : ZENLEREX.Win.Frm.FrmCommonlyInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Gy_Presentiment_SetEdit()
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
			this.CancelOperationButton.Location = new System.Drawing.Point(303, 14);
			this.CancelOperationButton.Name = "CancelOperationButton";
			this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
			this.SaveButton.Location = new System.Drawing.Point(221, 14);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(410, 271);
			this.InputControlsStylesCode = "Gy_Presentiment_SetEdit";
			this.Name = "Gy_Presentiment_SetEdit";
			this.QueryConditionObjectCode = "MsgCode";
			this.ServerInsertOperationObjectCode = "Gy_Presentiment_Set_Insert";
			this.ServerQueryOperationObjectCode = "Gy_Presentiment_Set_QueryOne";
			this.ServerUpdateOperationObjectCode = "Gy_Presentiment_Set_Update";
			this.Text = "FrmCommonlyInput---新增";
			this.OperationStateChange += new System.EventHandler(this.Gy_Presentiment_SendObjectEdit_OperationStateChange);
			this.RadioButtonCheckedChanged += new System.EventHandler(this.Gy_Presentiment_SetEdit_RadioButtonCheckedChanged);
			this.Load += new System.EventHandler(this.Gy_Presentiment_SendObjectEdit_Load);

		}
		#endregion
		
		
		/// <summary>
		/// Returns true only when validation passes and the server call succeeds; a failed
		/// validation returns false early without showing a message here.
		/// </summary>
		private bool SaveOperation()
		{
			bool Result;
			System.Data.DataSet InDataSet,OutDataSet;
			
			if (CommonlyInputDataValidity() == false)
			{
				return false;
			}
			
			Result = false;
			InDataSet = null;
			OutDataSet = null;
			
			//======================================================
			// 录入窗体数据更新有效，可以进行 Server 更新          
			//======================================================
			if (OperationState == (int)OperationStateEnum.INSERTINPUT)
			{
				// Insert and update each build a request from their own object code, then copy the
				// input controls into it.
				InDataSet = new Win.Common.AccessDataSet().CreatInDataSet(ServerInsertOperationObjectCode);
				CommonlyInputGetData(InDataSet);
			}
			if (OperationState == (int)OperationStateEnum.UPDATEINPUT)
			{
				InDataSet = new Win.Common.AccessDataSet().CreatInDataSet(ServerUpdateOperationObjectCode);
				CommonlyInputGetData(InDataSet);
			}
			
			// Execute fills OutDataSet; on failure, the first row of its Exception table carries
			// the message shown below.
			if (Win.Common.StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{
				//=============================================
				// 查询条件不为空，更新成功后 QueryData 需要更新 
				//=============================================
				if (QueryData != null)
				{
					// UpdateQueryCondition runs before the re-query because QueryOperation sends
					// QueryCondition as it stands at that moment.
					UpdateQueryCondition();
					System.Data.DataSet ResultDataSet;
					if (QueryOperation(ServerQueryOperationObjectCode,out ResultDataSet))
						UpdateQueryData(ResultDataSet.Tables[MainTableName]);
				}
				
				Result = true;
				MessageWindow.Show(
					"保存完毕！",
					StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
			else
			{
				Win.Common.MessageWindow.Show(
					OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			return Result;
		}			
		private bool BrowseOperation()
		{
			System.Data.DataSet OutDataSet;
			if (QueryOperation(ServerQueryOperationObjectCode,out OutDataSet))
			{
				// A successful query with zero rows in the main table is reported as a deleted
				// record and counts as failure.
				if (OutDataSet.Tables[MainTableName].Rows.Count == 0)
				{
					Win.Common.MessageWindow.Show(
						"当前记录已被删除！",
						StaticVariable.MessageBoxTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return false;
				}
				else 
				{
					CommonlyInputBrowseData(OutDataSet);
					return true;
				}
			}
			else
				return false;
		}
		/// <summary>
		/// Sends QueryCondition under the given object code; OutDataSet is null until Execute fills
		/// it.
		/// </summary>
		private bool QueryOperation(string ObjectCode,out System.Data.DataSet OutDataSet)
		{
			System.Data.DataSet InDataSet;
			InDataSet = new Win.Common.AccessDataSet().CreatInDataSet(ObjectCode);
			InDataSet.Tables.Add(QueryCondition);
			OutDataSet = null;
			if (Win.Common.StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
			{
				// QueryCondition is detached by name on both paths, since a DataTable can belong
				// to only one DataSet and later queries add it again; this relies on its table
				// name being QueryCondition.
				InDataSet.Tables.Remove("QueryCondition");
				InDataSet.Dispose();
				return true;
			}
			else
			{
				InDataSet.Tables.Remove("QueryCondition");
				InDataSet.Dispose();
				
				Win.Common.MessageWindow.Show(
				OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				
				return false;
			}
		}
		
		
		private void Gy_Presentiment_SendObjectEdit_Load(object sender, System.EventArgs e)
		{
			// Copy mode loads the existing record too, even while inserting; a failed load sets
			// IsAllowOperation to false.
			if (OperationState == (int)OperationStateEnum.UPDATEINPUT || OperationState == (int)OperationStateEnum.BROWSEINPUT  || Copy == true)
			{
				if (!this.BrowseOperation())
					this.IsAllowOperation = false;
			}
			if (OperationState == (int)OperationStateEnum.BROWSEINPUT)
			{
				FindControl("CycUnit").Enabled = false;
			}
			
		}
		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			if (SaveOperation())
			{
				// After a successful insert the form stays open in insert state; after an update
				// it closes.
				if (OperationState == (int)OperationStateEnum.INSERTINPUT)
				{
					OperationState = (int)OperationStateEnum.INSERTINPUT;
					//新增窗口启用
				}
				else
				{
					Close();
				}

			}
		}
		private void CancelOperationButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Value "0" enables the cycle fields (MsgCyc, CycUnit, begin and end hour and minute) and
		/// clears and disables TimeDistance, ExecHour and ExecMinute; any other value, such as "1",
		/// does the reverse.
		/// </summary>
		private void Gy_Presentiment_SetEdit_RadioButtonCheckedChanged(object sender, System.EventArgs e)
		{
			ZENLEREX.Win.UserControl.GroupRadioButton MsgMode = (ZENLEREX.Win.UserControl.GroupRadioButton)FindControl("MsgMode");
			string value = MsgMode.value;
			if (value == "0")
			{
				FindControl("TimeDistance").Text = null;
				FindControl("TimeDistance").Enabled = false;
				FindControl("ExecHour").Text = null;
				FindControl("ExecHour").Enabled = false;
				FindControl("ExecMinute").Text = null;
				FindControl("ExecMinute").Enabled = false;
				FindControl("MsgCyc").Enabled = true;
				FindControl("CycUnit").Enabled = true;
				FindControl("BeginHour").Enabled = true;
				FindControl("BeginMinute").Enabled = true;
				FindControl("EndHour").Enabled = true;
				FindControl("EndMinute").Enabled = true;

			}
			else
			{
				FindControl("MsgCyc").Text = null;
				FindControl("MsgCyc").Enabled = false;
				FindControl("CycUnit").Text = null;
				FindControl("CycUnit").Enabled = false;
				FindControl("BeginHour").Text = null;
				FindControl("BeginHour").Enabled = false;
				FindControl("BeginMinute").Text = null;
				FindControl("BeginMinute").Enabled = false;
				FindControl("EndHour").Text = null;
				FindControl("EndHour").Enabled = false;
				FindControl("EndMinute").Text = null;
				FindControl("EndMinute").Enabled = false;
				FindControl("TimeDistance").Enabled = true;
				FindControl("ExecHour").Enabled = true;
				FindControl("ExecMinute").Enabled = true;
			}
		}

		/// <summary>
		/// This handler only disables; nothing in this form re-enables SaveButton when the state
		/// leaves browse.
		/// </summary>
		private void Gy_Presentiment_SendObjectEdit_OperationStateChange(object sender, System.EventArgs e)
		{
			if (OperationState == (int)OperationStateEnum.BROWSEINPUT)
				SaveButton.Enabled = false;
		  
		}
	}
}
