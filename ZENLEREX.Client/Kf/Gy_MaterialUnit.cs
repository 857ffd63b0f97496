/*FormText:控件组外观窗体内核源代码头****************************/
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Kf
{
	public partial class Gy_MaterialUnit :FrmBaseInput
    {
		#region 实例变量
		/// <summary>
		/// Panel docked at the top that holds the toolbar over a background image.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Toolbar whose button clicks go to toolBarBase_ButtonClick, which dispatches on each
		/// button's Tag string rather than on the button object.
		/// </summary>
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		public System.Windows.Forms.ImageList imageListBase;
		/// <summary>
		/// Delete-row button; Gy_MaterialUnit_Load disables it when the user lacks the edit
		/// permission or OperationState is 2.
		/// </summary>
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		/// <summary>
		/// Editable grid of unit rows; each row is written to the server when the cursor leaves it,
		/// through gridInputAddRow_RowEditChange and SaveRow.
		/// </summary>
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
        #endregion
        #region 全局变量
		/// <summary>
		/// Style code passed to CommonlyInputInitialize and to the print setup, preview and print
		/// calls; Load sets it to "Gy_MaterialUnit".
		/// </summary>
		private string _InputControlsStylesCode=string.Empty;
		private string _QueryConditionCode=string.Empty;
		private string _QueryConditionName=string.Empty;
		/// <summary>
		/// Value for the QueryConditionCode column; it is the only filter value QueryOperation
		/// sends, and it is also shown in the matching read-only header control.
		/// </summary>
		private string _QueryConditionCodeText=string.Empty;
		private string _QueryConditionNameText=string.Empty;
		private string _QueryConditionContent1=string.Empty;
		private string _QueryConditionContent2=string.Empty;
		private string _QueryConditionContent3=string.Empty;
		/// <summary>
		/// When this is 2, Load makes the grid read-only and disables DelButton, whatever the
		/// user's permission.
		/// </summary>
		private int _OperationState=0;
		private string _ServerQueryOperationObjectCode=string.Empty;
		private string _ServerInsertOperationObjectCode=string.Empty;
		private string _ServerUpdateOperationObjectCode=string.Empty;
		private string _ServerDelOperationObjectCode=string.Empty;
		/// <summary>
		/// Name of the grid column holding the server row ID; a null cell in it marks a row not yet
		/// saved, which decides insert versus update in SaveRow and server versus local delete in
		/// DeleteRowOperation.
		/// </summary>
		private string _OperationColumnID=string.Empty;
		#endregion
		public Gy_MaterialUnit()
		{
			InitializeComponent();
		}

        #region OperationCode
        [global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("控件组外观编码")]
		public string InputControlsStylesCode
		{
			get { return this._InputControlsStylesCode; }
			set { this._InputControlsStylesCode = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("操作表唯一ID标识,要求网格列ID与表中ID名称相同")]
		public string OperationColumnID
		{
			get { return this._OperationColumnID; }
			set { this._OperationColumnID = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("查询条件代码")]
		public string QueryConditionCode
		{
			get { return this._QueryConditionCode; }
			set { this._QueryConditionCode = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("查询条件名称")]
		public string QueryConditionName
		{
			get { return this._QueryConditionName; }
			set { this._QueryConditionName = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("查询条件代码内容")]
		public string QueryConditionCodeText
		{
			get { return this._QueryConditionCodeText; }
			set { this._QueryConditionCodeText = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("查询条件名称内容")]
		public string QueryConditionNameText
		{
			get { return this._QueryConditionNameText; }
			set { this._QueryConditionNameText = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("查询辅助内容1")]
		public string QueryConditionContent1
		{
			get { return this._QueryConditionContent1; }
			set { this._QueryConditionContent1 = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("查询辅助内容2")]
		public string QueryConditionContent2
		{
			get { return this._QueryConditionContent2; }
			set { this._QueryConditionContent2 = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("查询辅助内容3")]
		public string QueryConditionContent3
		{
			get { return this._QueryConditionContent3; }
			set { this._QueryConditionContent3 = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("操作状态")]
		public int OperationState
		{
			get { return this._OperationState; }
			set { this._OperationState = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("Server端进行查询操作的对象代码")]
		public string ServerQueryOperationObjectCode
		{
			get { return this._ServerQueryOperationObjectCode; }
			set { this._ServerQueryOperationObjectCode = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("Server端进行插入操作的对象代码")]
		public string ServerInsertOperationObjectCode
		{
			get { return this._ServerInsertOperationObjectCode; }
			set { this._ServerInsertOperationObjectCode = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("Server端进行修改操作的对象代码")]
		public string ServerUpdateOperationObjectCode
		{
			get { return this._ServerUpdateOperationObjectCode; }
			set { this._ServerUpdateOperationObjectCode = value; }
		}

		[global::System.ComponentModel.CategoryAttribute("新增"), global::System.ComponentModel.DescriptionAttribute("Server端进行删除操作的对象代码")]
		public string ServerDelOperationObjectCode
		{
			get { return this._ServerDelOperationObjectCode; }
			set { this._ServerDelOperationObjectCode = value; }
		}
        #endregion
		#region Class Method
		/// <summary>
		/// Assigns the column names and server object codes first, because CommonlyInputInitialize
		/// and QueryOperation read them; only then does it load the rows and fill the header
		/// controls from the values the caller put in the QueryCondition* properties, which stay
		/// empty if never set.
		/// </summary>
		private void Gy_MaterialUnit_Load(object sender, System.EventArgs e)
		{
			this.QueryConditionCode = "MaterialCode";
			this.QueryConditionName = "MaterialName";
			
			this.OperationColumnID = "AutoID";
			this.ServerQueryOperationObjectCode = "Gy_MaterialUnit_QueryAll";
			this.ServerInsertOperationObjectCode = "Gy_MaterialUnit_Insert";
			this.ServerUpdateOperationObjectCode = "Gy_MaterialUnit_Update";
			this.ServerDelOperationObjectCode = "Gy_MaterialUnit_Delete";
			
			this.InputControlsStylesCode = "Gy_MaterialUnit";
			base.CommonlyInputInitialize(this.InputControlsStylesCode, 0);
			this.QueryOperation();
			CommonFunction.FindControl(this,this.QueryConditionCode).Text = this.QueryConditionCodeText;
			CommonFunction.FindControl(this,this.QueryConditionName).Text = this.QueryConditionNameText;
			CommonFunction.FindControl(this,"Model").Text = this.QueryConditionContent1;
			CommonFunction.FindControl(this,"PrimaryUnitCode").Text = this.QueryConditionContent2;
			CommonFunction.FindControl(this,"PrimaryUnitName").Text = this.QueryConditionContent3;
			// The header fields only show the material these units belong to, so they are locked
			// against editing.
			CommonFunction.FindControl(this,this.QueryConditionCode).Enabled = false;
			CommonFunction.FindControl(this,this.QueryConditionName).Enabled = false;
			CommonFunction.FindControl(this,"Model").Enabled = false;
			CommonFunction.FindControl(this,"PrimaryUnitCode").Enabled = false;
			CommonFunction.FindControl(this,"PrimaryUnitName").Enabled = false;
			// Combined effect of the two checks: without permission the grid stays read-only; with
			// permission it is read-only only when OperationState is 2, and editable otherwise.
			if(!this.SecurityOperation()){
				this.gridInputAddRow.AllowEditing = false;
				this.DelButton.Enabled = false;
			}
			if(this.OperationState == 2)
			{
				this.gridInputAddRow.AllowEditing = false;
				this.DelButton.Enabled = false;
			}
			else if(this.SecurityOperation())
			{
				this.gridInputAddRow.AllowEditing = true;
				this.DelButton.Enabled = true;
			}
		}

		/// <summary>
		/// Sends one QueryCondition row, Name = QueryConditionCode and Value =
		/// QueryConditionCodeText, with the query object code; e.g. Name "MaterialCode" with the
		/// caller's material code. On success the returned BaseSetDataTable becomes the grid
		/// source; on failure the first Exception row's message is shown and the grid is left as it
		/// was.
		/// </summary>
		public void QueryOperation()
		{
			AccessDataSet ADataSet=new AccessDataSet();
			DataSet InDataSet = ADataSet.CreatInDataSet(ServerQueryOperationObjectCode);
			
			DataTable QConditionDataTable=new DataTable("QueryCondition");
			QConditionDataTable.Columns.Add("Name");
			QConditionDataTable.Columns.Add("Value");
			DataRow QConditionDataRow=QConditionDataTable.NewRow();
			QConditionDataRow["Name"]=this.QueryConditionCode;
			QConditionDataRow["Value"]=this.QueryConditionCodeText;
			QConditionDataTable.Rows.Add(QConditionDataRow);
			
			InDataSet.Tables.Add(QConditionDataTable);
			DataSet OutDataSet=new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
				gridInputAddRow.GridDataSource=OutDataSet.Tables["BaseSetDataTable"];
			else
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
		}
		#endregion
		#region OperationClassMethod
		
		/// <summary>
		/// Separator buttons have no Tag, so the early return skips them; any unknown tag falls
		/// through the switch and does nothing.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Tag == null) return;
			switch(e.Button.Tag.ToString())
			{
				case "DelButton":
					this.DeleteRowOperation();	
					break;
				case "SysHelpButton":
					// Help is raised by sending an F1 keystroke to the focused control instead of
					// opening help directly.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					// Moving the cursor to row 0 forces the current row to be saved through
					// gridInputAddRow_RowEditChange; if that save fails the move is cancelled, Row
					// stays off 0 and the form is not closed, so unsaved edits are not lost
					// silently.
					this.gridInputAddRow.Row=0;
					if(this.gridInputAddRow.Row != 0)
						break;
					this.Close();
					break;
				case "PrintSetButton":
					this.PrintSetButtonOperation(); 
					break;
				case "PrintButton":
					this.PrintButtonOperation(); 
					break;
				case "PrintViewButton":
					this.PrintViewButtonOperation(); 
					break;
			}
		}
		/// <summary>
		/// The three print actions pass the same style code; preview and print also pass the grid
		/// whose contents are printed.
		/// </summary>
		private void PrintSetButtonOperation()
		{
			base.PrintSetupOperation(this.InputControlsStylesCode);//打印设置
		}

		private void PrintViewButtonOperation()
		{
			base.PrintViewOperation(this.InputControlsStylesCode,this.gridInputAddRow);//打印预览
		}

		private void PrintButtonOperation()
		{
			base.PrintOperation(this.InputControlsStylesCode,this.gridInputAddRow);//打印
		}
        #region Row Operation
        /// <summary>
        /// Runs when the cursor leaves a row; if SaveRow fails, cancelling and putting the cursor
        /// back on e.Row keeps the user on the row that did not save.
        /// </summary>
        private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{			
			//停在当前行
			if(!this.SaveRow(e.Row))
			{
				e.Cancel = true;
				this.gridInputAddRow.Row = e.Row;
			}
		}
		
		/// <summary>
		/// Inserts when the ID cell is null and updates otherwise, sending the row's data as
		/// returned by GetGridRowData. Returns false after showing the server's Exception message,
		/// which makes the caller keep the cursor on the row.
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{
			if(this.gridInputAddRow[CurrentRow, OperationColumnID] == null)//插入
			{
				AccessDataSet ADataSet=new AccessDataSet();
				DataSet InDataSet=ADataSet.CreatInDataSet(ServerInsertOperationObjectCode);
				InDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));		
				DataSet OutDataSet=new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
				{
					// Writing the returned CurrentID into the ID cell means the next save of this
					// same row takes the update branch instead of inserting a second copy.
					this.gridInputAddRow[CurrentRow, OperationColumnID]=OutDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
					return true;
				}
				else
				{
					MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}
			else //修改
			{
				AccessDataSet ADataSet=new AccessDataSet();
				DataSet InDataSet=ADataSet.CreatInDataSet(ServerUpdateOperationObjectCode);
				InDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
				DataSet OutDataSet=new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
					return true;
				else
				{
					MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}
		}
		
		/// <summary>
		/// Deletes the row under the cursor: an unsaved row is only removed from the grid, while a
		/// saved one is deleted on the server by its ID and removed from the grid only if that call
		/// succeeds.
		/// </summary>
		private void DeleteRowOperation()
		{
			// Nothing to delete when the grid has only fixed rows, or when the cursor is on the
			// last fixed row; e.g. with Fixed = 1, Count 1 or Row 0 returns at once.
			if(this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed ||
				this.gridInputAddRow.Row == this.gridInputAddRow.Rows.Fixed-1 ) return;

			if(this.gridInputAddRow[this.gridInputAddRow.Row,OperationColumnID] == null)
				this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
			else
			{
				AccessDataSet ADataSet=new AccessDataSet();
				DataSet InDataSet = ADataSet.CreatInDataSet(ServerDelOperationObjectCode);
				DataTable QConditionDataTable=new DataTable("QueryCondition");
				QConditionDataTable.Columns.Add("Name");
				QConditionDataTable.Columns.Add("Value");
				DataRow QConditionDataRow=QConditionDataTable.NewRow();
				QConditionDataRow["Name"]=this.OperationColumnID;
				// The row's ID is sent under the ID column's name, so the server deletes by the
				// same key that SaveRow stored.
				QConditionDataRow["Value"]=this.gridInputAddRow[this.gridInputAddRow.Row,OperationColumnID];
				QConditionDataTable.Rows.Add(QConditionDataRow);
				InDataSet.Tables.Add(QConditionDataTable);
				DataSet OutDataSet=new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
					this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
				else
					MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Decides whether the IsDefault cell of CurrentRow may be edited: always if that row is
		/// already "True", so it can be cleared; otherwise only when no data row is "True". E.g.
		/// rows 1 to 3 with row 2 set: editing row 2 is allowed, editing row 3 is refused until row
		/// 2 is cleared.
		/// </summary>
		private bool ThisBillDataValidity(int CurrentRow)
		{
			bool Flag=true;
			int fixedCount=this.gridInputAddRow.Rows.Fixed;
			int IsDefaultCounts=0;
			if(this.gridInputAddRow[CurrentRow,"IsDefault"] != null &&
				this.gridInputAddRow[CurrentRow,"IsDefault"].ToString().Trim()=="True")
				return true;
			else
			{
				// Counts from the first non-fixed row, so header rows never count as a default;
				// the cell value is compared as trimmed text "True".
				for( int i=fixedCount;i<this.gridInputAddRow.Rows.Count;i++)
					if(this.gridInputAddRow[i,"IsDefault"] != null &&
					this.gridInputAddRow[i,"IsDefault"].ToString().Trim()=="True")
					IsDefaultCounts=IsDefaultCounts+1;
				if(IsDefaultCounts > 0)
					return false;
				else
					return Flag;
			}
		}
		#endregion

		/// <summary>
		/// Only the IsDefault column is checked; cancelling the edit is how the grid keeps at most
		/// one default unit marked by the user.
		/// </summary>
		private void gridInputAddRow_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if(this.gridInputAddRow.Cols[e.Col].Name.Trim()=="IsDefault"
				&& !this.ThisBillDataValidity(e.Row))
				e.Cancel=true;
		}
		
		/// <summary>
		/// Edit rights for this form are checked under the material edit permission code, not a
		/// code of its own; Load calls this to decide whether the grid and DelButton can be used.
		/// </summary>
		private bool SecurityOperation()
		{
			string SecurityCode="Gy_Material_Edit";
			return CommonFunction.Security(SecurityCode, false);
		}
		#endregion
    }
}
