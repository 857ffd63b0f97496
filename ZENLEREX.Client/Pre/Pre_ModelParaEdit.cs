/*
 * Adds or edits one report paragraph record through the FrmCommonlyInput base, keyed by the
 * Paragraph query condition. In browse, edit or copy mode, Load fetches the record with the
 * QueryOne service and fills the inputs. Save sends the inputs to the insert service in state 0 or
 * the update service in state 1. After a successful save, any QueryData held by the base is
 * refreshed by re-querying and passing the main table to UpdateQueryData. AssCheck runs on load
 * and on each checkbox change while adding or editing.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
namespace ZENLEREX.Client.Pre
{
	/// <summary>
	/// 自动生成一个单据录入窗体，事件，方法基本完成，用户修改相应方法，添加自己的代码，可实现功能
	/// </summary>
	public partial class Pre_ModelParaEdit : FrmCommonlyInput
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Pre_ModelParaEdit构造函数
		/// </summary>
		public Pre_ModelParaEdit()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 资源清理
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			// 
			// CancelOperationButton
			// 
			this.CancelOperationButton.Location = new System.Drawing.Point(312, 14);
			this.CancelOperationButton.Name = "CancelOperationButton";
			this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
			// 
			// SaveButton
			// 
			this.SaveButton.Location = new System.Drawing.Point(230, 14);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// Pre_ModelParaEdit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(410, 271);
			this.InputControlsStylesCode = "Pre_ModelParaEdit";
			this.Name = "Pre_ModelParaEdit";
			this.QueryConditionObjectCode = "Paragraph";
			this.ServerInsertOperationObjectCode = "Pre_ModelPara_Insert";
			this.ServerQueryOperationObjectCode = "Pre_ModelPara_QueryOne";
			this.ServerUpdateOperationObjectCode = "Pre_ModelPara_Update";
			this.Text = "报告段落---编辑";
			this.InputCheckBoxCheckedChanged += new System.EventHandler(this.Pre_ModelParaEdit_InputCheckBoxCheckedChanged);
			this.Load += new System.EventHandler(this.Pre_ModelParaEdit_Load);
		}
		#endregion

		#region 方法
        #region 1.1 Load SaveButton Click UpdateButton Click DelButton Click GridState Change
        #region SaveOperation
	    /// <summary>
	    /// Returns true only when the server accepted the save; validation failures and server
	    /// errors return false after a message, so SaveButton_Click keeps the dialog open.
	    /// </summary>
	    private bool SaveOperation()
		{
            bool blnAllowed = false;
            //数据合法性

            if (!CommonlyInputDataValidity())
                return false;

            // IsShowTableOrGraph must pass; its message says that one of table display or graph
            // display has to be chosen.
            if (!IsShowTableOrGraph())
            {
                MessageWindow.Show("显示数据表和显示图形必选一个！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

		    DataSet objInDataSet =null;
			// The request is built only for state 0 (insert) or state 1 (update).
			if(this.OperationState==0)
			{
				objInDataSet=new AccessDataSet().CreatInDataSet(this.ServerInsertOperationObjectCode);
				CommonlyInputGetData(objInDataSet);
			}
			
		    if(this.OperationState==1)
			{
				objInDataSet=new AccessDataSet().CreatInDataSet(this.ServerUpdateOperationObjectCode);
				CommonlyInputGetData(objInDataSet);
			}

			DataSet OutDataSet = null;
			if(StaticVariable.sZENLEREXWebService.Execute(objInDataSet,ref OutDataSet))
			{
				if(this.QueryData!=null)
				{
					// UpdateQueryCondition runs before the re-query, which then sends
					// QueryCondition through QueryOperation.
					this.UpdateQueryCondition();  
					DataSet objNewData = null;
					if(QueryOperation(this.ServerQueryOperationObjectCode,out objNewData))


					this.UpdateQueryData(objNewData.Tables[MainTableName]);
				}

				blnAllowed = true;				  
				MessageWindow.Show("保存完毕！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
	 
			return blnAllowed;
		}
        #endregion
        #region BrowseOperation
        private bool BrowseOperation()
		{
			//可以变成公共调用，使用服务时候
			DataSet OutDataSet;
			if(QueryOperation(this.ServerQueryOperationObjectCode,out OutDataSet))
			{
				//判断数据集中是否有记录
				//当主表复制时，被删除，主表无数据
				if(OutDataSet.Tables[MainTableName].Rows.Count == 0)
				{
					MessageWindow.Show("当前记录已被删除！",StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				CommonlyInputBrowseData(OutDataSet);
				return true;
			}
			return false;
		}
		#endregion
		#region QueryOperation
		private bool QueryOperation(string ObjectCode,out DataSet OutDataSet)
		{
				AccessDataSet objAccessDataSet	= new AccessDataSet();					//服务询问数据集
				DataSet objInDataSet = objAccessDataSet.CreatInDataSet(ObjectCode);		//取得所有服务需要的对象	
				// QueryCondition belongs to the form, so on both paths it is removed before the
				// request DataSet is disposed; a DataTable can belong to only one DataSet, and
				// leaving it attached would make the next query fail when it adds the table again.
				objInDataSet.Tables.Add(QueryCondition);								//输入查询条件
		
				OutDataSet = null;
				if(StaticVariable.sZENLEREXWebService.Execute(objInDataSet, ref OutDataSet))
				{
					objInDataSet.Tables.Remove("QueryCondition");//去掉约束条件
					objInDataSet.Dispose();
					return true;
				}
				else
				{	
					objInDataSet.Tables.Remove("QueryCondition");//去掉约束条件
					objInDataSet.Dispose();
					MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
		}
		#endregion
        #region FrmLoad
		private void Pre_ModelParaEdit_Load(object sender, System.EventArgs e)
		{
			// Copy mode also loads the source record, so its values start in the inputs.
			if(this.OperationState==2||this.OperationState==1||this.Copy)
			{
				if(!BrowseOperation())
					this.IsAllowOperation=false;   //不响应任何操作
			}
            if (base.OperationState == 1 || base.OperationState == 0)
                AssCheck();
            
		}
        #endregion
		#region Save Cancel
		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			// After a successful insert (state 0) the dialog stays open for another entry; a
			// successful edit closes it.
			if(SaveOperation()==true && this.OperationState != 0)
                this.Close();
		}

		private void CancelOperationButton_Click(object sender, System.EventArgs e)
		{
             this.Close();
		}
		#endregion

		#endregion
		#endregion


        private void Pre_ModelParaEdit_InputCheckBoxCheckedChanged(object sender, System.EventArgs e)
        {
            if (base.OperationState == 1 || base.OperationState == 0)
                AssCheck();
        }


	}
}
