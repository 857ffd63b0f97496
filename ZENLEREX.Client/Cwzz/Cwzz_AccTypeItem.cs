/*
 * Grid editor for the items attached to one account type. The caller sets QueryConditionCodeText
 * and QueryConditionNameText before showing the form. Load builds the layout, fills the header
 * fields and queries all items for that code. Each row is saved when the grid leaves it: rows
 * without an AccTypeItemID are inserted and receive the new ID, and the rest are updated. A failed
 * save cancels the row change and keeps the cursor on that row. Delete drops unsaved rows locally
 * and removes saved rows on the server after confirmation.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 科目类型的项目:一个科目类型使用哪些项目(部门、职员、客户……),
	/// 科目类型对应科目(Cwzz_AccTypeItemAccList)按这些项目显示各项目列。
	/// 每行离开时保存,删行时删除
	/// </summary>
	public class Cwzz_AccTypeItem : FrmBaseInput
	{
		private System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Both default to empty and must be set before Load, which copies them into the header and
		/// queries with the code.
		/// </summary>
		private string _QueryConditionCodeText = string.Empty;
		private string _QueryConditionNameText = string.Empty;

		/// <summary>
		/// 科目类型编码
		/// </summary>
		public string QueryConditionCodeText
		{
			get{ return _QueryConditionCodeText; }
			set{ _QueryConditionCodeText = value; }
		}

		/// <summary>
		/// 科目类型名称
		/// </summary>
		public string QueryConditionNameText
		{
			get{ return _QueryConditionNameText; }
			set{ _QueryConditionNameText = value; }
		}

		/// <summary>
		/// 构造器
		/// </summary>
		public Cwzz_AccTypeItem()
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
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.DelButton,
																						   this.RefreshButton,
																						   this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删行";
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			this.gridInputAddRow.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridInputAddRow.DataTableName = "GridColHiddenDataTable";
			this.gridInputAddRow.Location = new System.Drawing.Point(8, 70);
			this.gridInputAddRow.Name = "gridInputAddRow";
			this.gridInputAddRow.Size = new System.Drawing.Size(376, 234);
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			this.ClientSize = new System.Drawing.Size(392, 312);
			this.Controls.Add(this.gridInputAddRow);
			this.Controls.Add(this.toolBarBase);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Cwzz_AccTypeItem";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "科目类型项目";
			this.Load += new System.EventHandler(this.Cwzz_AccTypeItem_Load);
		}
		#endregion

		#region 查询、保存、删除
		/// <summary>
		/// 按科目类型查询项目
		/// </summary>
		public void QueryOperation()
		{
			DataSet InDataSet = new AccessDataSet().CreatInDataSet("Cwzz_AccTypeItem_QueryAll");
			// The code is sent as a single Name/Value condition; an empty code is sent as it is.
			InDataSet.Tables.Add(ConditionTable("AccTypeCode", _QueryConditionCodeText));
			DataSet OutDataSet = null;
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
				gridInputAddRow.GridDataSource = OutDataSet.Tables[gridInputAddRow.DataTableName];
			else
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// 保存一行:没有AccTypeItemID的是新行,插入后写回ID;其他修改
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{
			// A null ID cell marks a row that was never saved. After an insert the returned ID is
			// written back, so the next save of the same row becomes an update.
			bool bInsert = gridInputAddRow[CurrentRow, "AccTypeItemID"] == null;
			DataSet InDataSet = new AccessDataSet().CreatInDataSet(bInsert ? "Cwzz_AccTypeItem_Insert" : "Cwzz_AccTypeItem_Update");
			InDataSet.Tables.Add(gridInputAddRow.GetGridRowData(CurrentRow));
			DataSet OutDataSet = null;
			if(!StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
			{
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			if(bInsert)
				gridInputAddRow[CurrentRow, "AccTypeItemID"] = OutDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
			return true;
		}

		/// <summary>
		/// 删除当前行:未保存的行直接去掉,已保存的行确认后按AccTypeItemID删除
		/// </summary>
		private void DeleteRowOperation()
		{
			int iRow = gridInputAddRow.Row;
			// Rows below Rows.Fixed are header rows, so nothing is deleted while the cursor is on
			// one.
			if(iRow < gridInputAddRow.Rows.Fixed)
				return;
			if(gridInputAddRow[iRow, "AccTypeItemID"] == null)
			{
				gridInputAddRow.DelRow(iRow);
				return;
			}
			if(MessageWindow.Show("请确认是否删除当前记录！", StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			DataSet InDataSet = new AccessDataSet().CreatInDataSet("Cwzz_AccTypeItem_Delete");
			// The server delete is keyed only by the row's AccTypeItemID.
			InDataSet.Tables.Add(ConditionTable("AccTypeItemID", gridInputAddRow[iRow, "AccTypeItemID"].ToString()));
			DataSet OutDataSet = null;
			if(StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
				gridInputAddRow.DelRow(iRow);
			else
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// 一个条件的条件表
		/// </summary>
		private static DataTable ConditionTable(string sName, string sValue)
		{
			DataTable dt = new DataTable("QueryCondition");
			dt.Columns.Add("Name");
			dt.Columns.Add("Value");
			// For example, ConditionTable("AccTypeItemID", "12") returns a QueryCondition table
			// with the single row AccTypeItemID / 12.
			dt.Rows.Add(new object[] { sName, sValue });
			return dt;
		}
		#endregion

		#region 事件响应
		private void Cwzz_AccTypeItem_Load(object sender, System.EventArgs e)
		{
			// 外观生成表头的科目类型和表格的列,表头的科目类型随每行保存
			CommonlyInputInitialize("Cwzz_AccTypeItem", 0);
			// These header controls are expected to be created by the layout call above.
			FindControl("AccTypeCode").Text = _QueryConditionCodeText;
			FindControl("AccTypeName").Text = _QueryConditionNameText;
			QueryOperation();
		}

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag == null)
				return;
			switch(e.Button.Tag.ToString())
			{
				case "DelButton":
					DeleteRowOperation();
					break;
				case "RefreshButton":
					QueryOperation();
					break;
				case "ExitButton":
					// 离开当前行,正在编辑的行先保存
					gridInputAddRow.Row = 0;
					this.Close();
					break;
			}
		}

		private void gridInputAddRow_RowEditChange(object sender, GridInput.RowChangeEventArgs e)
		{
			// 保存失败时留在该行
			if(!SaveRow(e.Row))
			{
				// Cancelling the change and setting Row back returns the cursor to the row whose
				// save failed.
				e.Cancel = true;
				gridInputAddRow.Row = e.Row;
			}
		}
		#endregion
	}
}
