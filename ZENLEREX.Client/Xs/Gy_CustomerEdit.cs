/*
 * Edits one customer record through the web service, using the insert, update and query object
 * codes set in InitializeComponent. On load it wires five detail buttons found by name. In Modify,
 * Browse or copy mode it also reads the record through BrowseOperation, which sends QueryCondition
 * via QueryOperation, and blocks further operation if that read fails. Saving validates input and
 * builds an insert or update request by OperationState. When the form was opened from a query
 * list, saving then re-queries the record to refresh that list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 客户编辑页面
	/// </summary>
	public class Gy_CustomerEdit:ZENLEREX.Win.Frm.FrmCommonlyInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container 	components = null;
		#region 构造，释放
		public Gy_CustomerEdit()
		{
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
				{ components.Dispose(); }
			}
			base.Dispose( disposing );
		}
		#endregion


		#region Designer generated code	
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.CancelOperationButton.Visible = true;
			this.CancelOperationButton.Click+=new EventHandler(CancelOperationButton_Click);
			this.SaveButton.Visible=true;
			this.SaveButton.Click+=new EventHandler(SaveButton_Click);

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {	
																		  this.CancelOperationButton, 
																		  this.SaveButton
																	  });
			this.InputControlsStylesCode = "Gy_CustomerEdit";
			this.Name = "Gy_CustomerEdit";
			this.QueryConditionObjectCode ="CusCode";
			this.ServerInsertOperationObjectCode = "Gy_Customer_Insert";
			this.ServerQueryOperationObjectCode ="Gy_Customer_QueryOne";
			this.ServerUpdateOperationObjectCode = "Gy_Customer_Update";
			this.OperationStateChange+=new EventHandler(Gy_CustomerEdit_OperationStateChange);
			this.Load += new System.EventHandler(this.Gy_CustomerEdit_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region 数据更新
		/// <summary>
		/// 保存的数据操作
		/// </summary>
		/// <returns></returns>
		private bool SaveOperation()
		{
			// Failed validation returns before any request is built, so nothing reaches the
			// server.
			if(!CommonlyInputDataValidity())  {  return false; }
			bool flag=false;
			DataSet sendDataset=null;
			DataSet outDataSet=null;

			// The operation state picks the insert or the update object code; CommonlyInputGetData
			// then fills that request dataset from the input controls.
			if(this.OperationState==OperationListState.New )//新建
			{
				sendDataset= new AccessDataSet().CreatInDataSet(this.ServerInsertOperationObjectCode);
				CommonlyInputGetData(sendDataset);
			}
			if(this.OperationState==OperationListState.Modify)//修改
			{
				sendDataset= new AccessDataSet().CreatInDataSet(this.ServerUpdateOperationObjectCode);
				CommonlyInputGetData(sendDataset);
			}
		
			// On failure the service returns an Exception table, and the message in its first row
			// is shown to the user.
			if(StaticVariable.sZENLEREXWebService.Execute(sendDataset, ref outDataSet))
			{
				// The condition is refreshed before the re-query, and the returned main table then
				// updates the matching rows of the list the form was opened from.
				if(QueryData!=null) //当界面从查询数据集中加载，保存后修改列表上的相对数据
				{
					UpdateQueryCondition();
					DataSet outData;
					if (QueryOperation(this.ServerQueryOperationObjectCode,out outData)) 
						UpdateQueryData(outData.Tables[MainTableName]); 
				}
				flag=true;
				MessageWindow.Show("保存完毕！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);			
			}
			else
				MessageWindow.Show(outDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,  MessageBoxButtons.OK, MessageBoxIcon.Error);
			// True only when the service call succeeded; the Save handler uses it to decide
			// whether to close or stay open.
			return flag;

		}


		/// <summary>
		/// 从数据库中读取数据（修改、浏览、复制）
		/// </summary>
		/// <returns></returns>
		private bool BrowseOperation()
		{
			DataSet outDataSet;
			if(this.QueryOperation(this.ServerQueryOperationObjectCode,out outDataSet))
			{
				// A successful query with no main-table rows means the record no longer exists;
				// returning false makes the Load handler set IsAllowOperation to false.
				if(outDataSet.Tables[MainTableName].Rows.Count==0)
				{
					MessageWindow.Show("当前记录已被删除！",StaticVariable.MessageBoxTitle,  MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				else
				{
					CommonlyInputBrowseData(outDataSet);
					return true;
				}
			}
			else
				return false;
		}

		/// <summary>
		///  查询
		/// </summary>
		/// <param name="ObjectCode">不同的操作名代码</param>
		/// <param name="OutDataSet">输出的数据集</param>
		/// <returns></returns>
		private bool QueryOperation(string ObjectCode,out DataSet OutDataSet)
		{
			// Out parameters must be assigned on every path, so the result starts as null.
			OutDataSet=null;
			DataSet inDataSet=new AccessDataSet().CreatInDataSet(ObjectCode);
			// A DataTable can belong to only one DataSet, so QueryCondition is removed again on
			// both paths; this lets the same table be added to the next request.
			inDataSet.Tables.Add(this.QueryCondition);
			if(StaticVariable.sZENLEREXWebService.Execute(inDataSet, ref OutDataSet))
			{
				inDataSet.Tables.Remove("QueryCondition"); 
				inDataSet.Dispose();
					return true;
			}
			else 
			{inDataSet.Tables.Remove("QueryCondition");
				inDataSet.Dispose();
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,  MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;}
		}
		#endregion

		#region 事件处理
		/// <summary>
		/// 载入时触发的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Gy_CustomerEdit_Load(object sender, System.EventArgs e)
		{
			// Each button is cast from the control found by name and must exist, or the load
			// fails; each is wired to its detail dialog and brought to the front.
			Button _CusContactButton=(Button)this.FindControl("CusContactButton");
			_CusContactButton.Click += new EventHandler(_CusContactButton_Click);
			_CusContactButton.BringToFront();
			Button _CusMaterialButton=(Button)this.FindControl("CusMaterialButton");
			_CusMaterialButton.Click += new EventHandler(_CusMaterialButton_Click);
			_CusMaterialButton.BringToFront();
			Button _CusChangeButton=(Button)this.FindControl("CusChangeButton");
			_CusChangeButton.Click += new EventHandler(_CusChangeButton_Click);
			_CusChangeButton.BringToFront();
			Button _CusComeInfoButton=(Button)this.FindControl("CusComeInfoButton");
			_CusComeInfoButton.Click += new EventHandler(_CusComeInfoButton_Click);
			_CusComeInfoButton.BringToFront();
			Button _CusMoneyButton=(Button)this.FindControl("CusMoneyButton");
			_CusMoneyButton.Click += new EventHandler(_CusMoneyButton_Click);
			_CusMoneyButton.BringToFront();
			//当打开的窗体是修改、浏览或复制时，自动加载数据
			if(this.OperationState==OperationListState.Modify ||this.OperationState==OperationListState.Browse ||this.Copy)
			{
				if(!BrowseOperation())
					this.IsAllowOperation=false;
			}
		}

		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			if(SaveOperation())
			{	
				// After a new record is saved, the state is set to New again and the form stays
				// open for the next entry; saves in other states close the form.
				if(OperationState==OperationListState.New)
				{
					this.OperationState=OperationListState.New;
				}
				else
					Close();
			}
		}

		private void CancelOperationButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// 浏览状态下禁用保存按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Gy_CustomerEdit_OperationStateChange(object sender, EventArgs e)
		{
			// Only Browse disables Save; this handler never re-enables it.
			if(OperationState==OperationListState.Browse)
				SaveButton.Enabled=false;
		}

		#endregion
		/// <summary>
		/// Each detail handler passes the trimmed CusCode and CusName texts as the dialog's query
		/// conditions and shows it modally; the five handlers differ only in the dialog type.
		/// </summary>
		private void _CusContactButton_Click(object sender, System.EventArgs e)
		{
			Gy_CusContact ds=new Gy_CusContact();
			ds.QueryConditionCodeText=CommonFunction.FindControl(this,"CusCode").Text.ToString().Trim();
			ds.QueryConditionNameText=CommonFunction.FindControl(this,"CusName").Text.ToString().Trim();
			ds.ShowDialog();
		}	
		private void _CusMaterialButton_Click(object sender, System.EventArgs e)
		{
			Gy_CusMaterial ds=new Gy_CusMaterial();
			ds.QueryConditionCodeText=CommonFunction.FindControl(this,"CusCode").Text.ToString().Trim();
			ds.QueryConditionNameText=CommonFunction.FindControl(this,"CusName").Text.ToString().Trim();
			ds.ShowDialog();
		}	
		private void _CusMoneyButton_Click(object sender, System.EventArgs e)
		{
			Gy_CusMoney ds=new Gy_CusMoney();
			ds.QueryConditionCodeText=CommonFunction.FindControl(this,"CusCode").Text.ToString().Trim();
			ds.QueryConditionNameText=CommonFunction.FindControl(this,"CusName").Text.ToString().Trim();
			ds.ShowDialog();
		}	
		private void _CusChangeButton_Click(object sender, System.EventArgs e)
		{
			Gy_CusChange ds=new Gy_CusChange();
			ds.QueryConditionCodeText=CommonFunction.FindControl(this,"CusCode").Text.ToString().Trim();
			ds.QueryConditionNameText=CommonFunction.FindControl(this,"CusName").Text.ToString().Trim();
			ds.ShowDialog();
		}	
		private void _CusComeInfoButton_Click(object sender, System.EventArgs e)
		{
			Gy_CusComeInfo ds=new Gy_CusComeInfo();
			ds.QueryConditionCodeText=CommonFunction.FindControl(this,"CusCode").Text.ToString().Trim();
			ds.QueryConditionNameText=CommonFunction.FindControl(this,"CusName").Text.ToString().Trim();
			ds.ShowDialog();
		}	




	}

}
