/*
 * Edit window for one accounting subject record, built on FrmCodeSchemeInput and configured in
 * InitializeComponent by the object codes the base class uses for queries, code schemes and
 * saving. When the form opens in state 1 or 2 or as a copy, it loads the record by sending the
 * shared QueryCondition table to the web service and filling the inputs from the returned main
 * table. The four navigation buttons rewrite the key in QueryCondition from rows of QueryData and
 * reload through that same path. In states 0 and 1, changes to the check boxes refresh the
 * auxiliary accounting flags.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 会计科目单表输入窗口
	/// </summary>
	public partial class Cwzz_AccCodeEdit : FrmCodeSchemeInput
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Reference to the AccName input, looked up by name when the form loads and again after
		/// the AccCode input loses focus.
		/// </summary>
		private MyInputText MyInputTextAccName;

		#region 构造器、析构器

		/// <summary>
		/// 构造器
		/// </summary>
		public Cwzz_AccCodeEdit()
		{
			// Windows 窗体设计器支持所必需的
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.CancelOperationButton.Name = "CancelOperationButton";
			this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			//
			// Cwzz_AccCodeEdit
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(392, 81);
			this.CodeInputObjectCode = "AccCode";
			this.CodeLevelObjectCode = "CodeLevel";
			this.CodeSchemeCode = "Cwzz_AccCode";
			this.CodeSchemeShowObjectCode = "ShowCodeScheme";
			this.InputControlsStylesCode = "Cwzz_AccCodeEdit";
			this.Name = "Cwzz_AccCodeEdit";
			this.ParentCodeObjectCode = "ParentCode";
			this.QueryConditionObjectCode = "TempCode";
			this.ServerInsertOperationObjectCode = "Cwzz_AccCode_Insert";
			this.ServerQueryOperationObjectCode = "Cwzz_AccCode_QueryOneReal";
			this.ServerUpdateOperationObjectCode = "Cwzz_AccCode_Update";
			this.Text = "会计科目";
			this.InputCheckBoxCheckedChanged += new System.EventHandler(this.Cwzz_AccCodeEdit_InputCheckBoxCheckedChanged);
			this.InputTextTextChangedLeave += new System.EventHandler(this.Cwzz_AccCodeEdit_InputTextTextChangedLeave);
			this.ButtonClick += new System.EventHandler(this.Cwzz_AccCodeEdit_ButtonClick);
			this.OperationStateChange += new System.EventHandler(this.Cwzz_AccCodeEdit_OperationStateChange);
			this.Load += new System.EventHandler(this.Cwzz_AccCodeEdit_Load);
		}
		#endregion

		#region 浏览记录
		/// <summary>
		/// 浏览记录
		/// </summary>
		private bool BrowseOperation()
		{
			DataSet OutDataSet;
			if(QueryOperation(ServerQueryOperationObjectCode,out OutDataSet))
			{
				// An empty main table means no server row matches the current key, so the user is
				// told the record was deleted and the inputs are left as they are.
				if(OutDataSet.Tables[MainTableName].Rows.Count == 0)
				{
					MessageWindow.Show("当前记录已被删除！",
						StaticVariable.MessageBoxTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return false;
				}
				CommonlyInputBrowseData(OutDataSet);
				return true;
			}
			return false;
		}
		#endregion

		#region 查询操作
		/// <summary>
		/// 查询操作
		/// </summary>
		private bool QueryOperation(string ObjectCode,out DataSet OutDataSet)
		{
			AccessDataSet objAccessDataSet = new AccessDataSet();
			DataSet InDataSet = objAccessDataSet.CreatInDataSet(ObjectCode);
			// QueryCondition is the form's shared condition table, and the Value in its first row
			// holds the current key; it is attached only for this call.
			InDataSet.Tables.Add(QueryCondition);
			if(!StaticVariable.sZENLEREXWebService.Execute(InDataSet,out OutDataSet))
			{
				// The condition table is detached on both paths because an ADO.NET DataTable can
				// belong to only one DataSet, and the next query adds the same table again.
				InDataSet.Tables.Remove("QueryCondition");
				InDataSet = null;
				// On failure the service returns its error text in the first row of an Exception
				// table.
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
					StaticVariable.MessageBoxTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return false;
			}
			InDataSet.Tables.Remove("QueryCondition");
			InDataSet = null;
			return true;
		}
		#endregion

		#region 事件响应
		/// <summary>
		/// 当加载时
		/// </summary>
		private void Cwzz_AccCodeEdit_Load(object sender, System.EventArgs e)
		{
			// States 1 and 2 and copy mode load the record first; if it cannot be read,
			// IsAllowOperation is cleared.
			if(OperationState == 1 || OperationState == 2 || Copy)
			{
				if(!BrowseOperation())
					IsAllowOperation = false;
			}
			GetCodeScheme(CodeSchemeCode,CodeSchemeShowObjectCode); 
			if(this.OperationState == 1 || this.OperationState == 0)
			{     
				AssCheck();  //获取辅助核算信息
			}

			this.InputCheckBoxCheckedChanged += new System.EventHandler(Cwzz_AccCodeEdit_InputCheckBoxCheckedChanged);
			// FindControl resolves the input by its name, "AccName".
			MyInputTextAccName=(MyInputText)FindControl("AccName");
			this.MyInputTextAccName.GotFocus += new System.EventHandler(MyInputTextAccName_GotFocus);
		}

		/// <summary>
		/// 当点击保存按钮
		/// </summary>
		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			// The state is written back only after a successful save, and for states 0 and 1 the
			// value assigned equals the current one.
			if(SaveOperation())
			{
				if(OperationState == 0)
				{
					OperationState = 0;
				}
				else if(OperationState == 1)
				{
					OperationState = 1;
				}
			}
		}

		/// <summary>
		/// 当点击取消按钮
		/// </summary>
		private void CancelOperationButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Cwzz_AccCodeEdit_OperationStateChange(object sender, System.EventArgs e)
		{
			// In state 2 the save button is disabled.
			if(OperationState == 2)
			{
				SaveButton.Enabled = false;
			}
		}
		/// <summary>
		/// 当选中辅助核算选项
		/// </summary>
		private void Cwzz_AccCodeEdit_InputCheckBoxCheckedChanged(object sender, System.EventArgs e)
		{
			if(this.OperationState == 1 || this.OperationState == 0)
			{     
				AssCheck();  //获取各个CheckBox_Change事件里的AssCheck，每次对辅助标识进行刷新。
			}
            
		}

		/// <summary>
		/// 按钮控件的事件响应
		/// </summary>
		private void Cwzz_AccCodeEdit_ButtonClick(object sender, System.EventArgs e)
		{
			// All four navigation buttons share this handler and are told apart by control name;
			// any other name does nothing.
			XPButton thisButton = (XPButton)sender;
			if(thisButton.Name == "TopRowButton")
			{
				TopRowButtonOperation();
			}
			else if(thisButton.Name == "DownRowButton")
			{
				DownRowButtonOperation();
			}
			else if(thisButton.Name == "HeadRowButton")
			{
				HeadRowButtonOperation();
			}
			else if(thisButton.Name == "EndRowButton")
			{
				EndRowButtonOperation();
			}
		}

		/// <summary>
		/// 定位到上一行
		/// </summary>
		private void TopRowButtonOperation()
		{
            // Any exception during the lookup leaves the current record in place, with no message.
            try
			{
				string sCode = QueryCondition.Rows[0]["Value"].ToString().Trim();
					if(QueryData!=null)
					{
				if(QueryData.Rows.Count != 0)
				{
					// Scans forward from index 1 for the row holding the current key; a match at
					// index 1 does not move, so index 0 is never chosen here.
					for(int i = 1; i<=QueryData.Rows.Count-1; i++)
						{
						if(QueryData.Rows[i][this.QueryConditionObjectCode].ToString().Trim() == sCode)
						{
								if(i - 1 > 0)
								{
                                    // A row that has a key but an empty AccCode is stepped over,
                                    // one row at most. Example: the current key is at index 5 and
                                    // row 4 has no AccCode, so i becomes 4 and row 3 is loaded.
                                    if(QueryData.Rows[i - 1][this.QueryConditionObjectCode].ToString().Trim()!=""&&QueryData.Rows[i - 1]["AccCode"].ToString().Trim()=="")
                                        i--;
								QueryCondition.Rows[0]["Value"] = QueryData.Rows[i - 1][this.QueryConditionObjectCode].ToString().Trim();
								BrowseOperation();
								break;
								}
						}
					}
				}
			}
			}
			catch{}
		}
		
		/// <summary>
		/// 定位到下一行
		/// </summary>
		private void DownRowButtonOperation()
		{
			try
			{
					string sCode = QueryCondition.Rows[0]["Value"].ToString().Trim();
					if(QueryData!=null)
					{
					if(QueryData.Rows.Count != 0)
					{
					// Scans backward from the last row, so when a key appears more than once, its
					// last occurrence is used.
					for(int i = (QueryData.Rows.Count - 1); i>=0; i--)
					{
						if(QueryData.Rows[i][this.QueryConditionObjectCode].ToString().Trim() == sCode)
						{
							if(i + 1 <= QueryData.Rows.Count - 1)
							{
                                // Same single-row skip as the previous-row move: with the key at
                                // index 3 and row 4 lacking an AccCode, row 5 is loaded.
                                if(QueryData.Rows[i + 1][this.QueryConditionObjectCode].ToString().Trim()!=""&&QueryData.Rows[i + 1]["AccCode"].ToString().Trim()=="")
                                    i++;
								QueryCondition.Rows[0]["Value"] = QueryData.Rows[i + 1][this.QueryConditionObjectCode].ToString().Trim();
								BrowseOperation();
								break;
							}
						}
					}
				}
			}
			}
			catch{}
		}

		/// <summary>
		/// 定位到首行
		/// </summary>
		private void HeadRowButtonOperation()
		{
			try
			{
					string sCode = QueryCondition.Rows[0]["Value"].ToString().Trim();
					if(QueryData!=null)
					{
					if(QueryData.Rows.Count != 0)
					{
					// The first row is taken as index 1, the lowest index the previous-row move
					// can reach; nothing reloads when that row is already current.
					if(QueryData.Rows[1][this.QueryConditionObjectCode].ToString().Trim()!= sCode)
				{
					QueryCondition.Rows[0]["Value"] = QueryData.Rows[1][this.QueryConditionObjectCode].ToString().Trim();
					BrowseOperation();
				}
			}
			}
			}
			catch{}
		}

		/// <summary>
		/// 定位到末行
		/// </summary>
		private void EndRowButtonOperation()
		{
			try
			{ 
					string sCode = QueryCondition.Rows[0]["Value"].ToString().Trim();
					if(QueryData!=null)
					{
					if(QueryData.Rows.Count != 0)
					{
						// Reloads only when the last row of QueryData is not already the current
						// key.
						if(QueryData.Rows[QueryData.Rows.Count - 1][this.QueryConditionObjectCode].ToString().Trim() != sCode)
					{
						QueryCondition.Rows[0]["Value"] = QueryData.Rows[QueryData.Rows.Count - 1][this.QueryConditionObjectCode].ToString().Trim();
						BrowseOperation();
					}
				}
			}
			}
			catch{}
		}

		/// <summary>
		/// 文本框编号文本变化事件
		/// </summary>
		private void Cwzz_AccCodeEdit_InputTextTextChangedLeave(object sender, System.EventArgs e)
		{
			MyInputText thisMyInputText=(MyInputText)sender;
			MyInputText ThisMyInputTextAccName=(MyInputText)FindControl("AccName");

			// Only the AccCode input's leave event is handled: the second character of its text is
			// selected, and the focus handler is attached to AccName again.
			if(thisMyInputText.Name=="AccCode")
			{
				if(ThisMyInputTextAccName.Text.ToString().Trim()!=""||ThisMyInputTextAccName.Text.ToString().Trim()!=null)
				{
					thisMyInputText.myTextBox1.baseTextBox1.SelectionStart=thisMyInputText.Text.Length;
				thisMyInputText.myTextBox1.baseTextBox1.SelectionLength=0;
					thisMyInputText.myTextBox1.baseTextBox1.Select(1,1);
					MyInputTextAccName=(MyInputText)FindControl("AccName");
					this.MyInputTextAccName.GotFocus += new System.EventHandler(MyInputTextAccName_GotFocus);
				}
			}
		}

		/// <summary>
		/// 科目名称获取焦点事件
		/// </summary>
		private void MyInputTextAccName_GotFocus(object sender, System.EventArgs e)
		{
			// When the name is not empty, the caret goes to the end of the name with nothing
			// selected.
			if(MyInputTextAccName.Text!="")
			{
				MyInputTextAccName.myTextBox1.baseTextBox1.SelectionStart=MyInputTextAccName.Text.Length;
				MyInputTextAccName.myTextBox1.baseTextBox1.SelectionLength=0;
			}
		}
		#endregion
    }
}
