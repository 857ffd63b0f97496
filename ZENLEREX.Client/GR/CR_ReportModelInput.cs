/*
 * Edits the detail rows of one report model in a grid. On load it appends the model code and name
 * to the caption and queries rows for ReportModelCode. When the grid leaves an edited row, that
 * row is saved, and the grid stays on the row if the save fails. The Delete button removes the
 * current row. Every server operation code is the form's Name plus _QueryAll, _Update or _Delete,
 * so the opener must set ReportModelCode before the form loads.
 */
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.GR
{
	/// <summary>
	/// 报表模板的明细表格录入(数据集、参数),由模板列表打开:外观编码和各操作编码都取窗体名,
	/// 表格按模板编码查询(_QueryAll);离开修改过的行时以模板编码和该行保存(_Update);
	/// 删除按模板编码和该行的键列(KeyColumnName)删除(_Delete)
	/// </summary>
	public class CR_ReportModelInput : FrmBaseInput
	{
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;

		/// <summary>
		/// Sent as the ReportModelCode condition with every query, save and delete; if the opener
		/// leaves it empty, the calls carry an empty code.
		/// </summary>
		public string		ReportModelCode	="";
		public string		ReportModelName	="";
		/// <summary>
		/// 行的键列
		/// </summary>
		protected string KeyColumnName = string.Empty;

		public CR_ReportModelInput()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// Hides the grid's own insert and delete controls, so rows are removed only through the
		/// toolbar Delete button. It also hooks RowEditChange, so leaving an edited row runs
		/// SaveRow.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolBarBase = FrmList.NewToolBar();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删除";
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.DelButton,
																						this.ExitButton});
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			this.gridInputAddRow.Name = "gridInputAddRow";
			this.gridInputAddRow.Dock = DockStyle.Fill;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			this.ClientSize = new System.Drawing.Size(656, 360);
			this.Controls.Add(this.gridInputAddRow);
			this.Controls.Add(this.toolBarBase);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.CR_ReportModelInput_Load);
		}
		#endregion

		private void CR_ReportModelInput_Load(object sender, System.EventArgs e)
		{
			base.CommonlyInputInitialize(this.Name, 0);
			// For example, code A01 and name 月报 give a caption ending in ->[模板编码：A01,模板名称：月报].
			this.Text = this.Text +"->[模板编码："+ ReportModelCode + ",模板名称："+ReportModelName +"]";
			this.QueryOperation();
		}

		/// <summary>
		/// 模板编码条件,有键值时加上该行的键
		/// </summary>
		private DataTable ModelCondition(string KeyValue)
		{
			DataTable dtQueryCondition = FrmList.NewQueryConditionTable();
			dtQueryCondition.Rows.Add(new object[] { "ReportModelCode", ReportModelCode });
			// A null KeyValue gives only the model-code row, which query and save use; delete
			// passes the trimmed key so the condition names a single row.
			if (KeyValue != null)
				dtQueryCondition.Rows.Add(new object[] { KeyColumnName, KeyValue });
			return dtQueryCondition;
		}

		/// <summary>
		/// 按模板编码查询,结果显示在表格
		/// </summary>
		public void QueryOperation()
		{
			DataSet OutDataSet;
			// On success the BaseSetDataTable table of the result becomes the grid source; on
			// failure the returned dataset is handed to ShowException.
			if (FrmList.Execute(this.Name + "_QueryAll", new DataTable[] { ModelCondition(null) }, out OutDataSet))
				gridInputAddRow.GridDataSource = OutDataSet.Tables["BaseSetDataTable"];
			else
				FrmList.ShowException(OutDataSet);
		}

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag == null) return;
			switch (e.Button.Tag.ToString())
			{
				case "DelButton":
					this.DeleteRowOperation();
					break;
				case "ExitButton":
					// 移到标题行,使正在修改的行先保存
					this.gridInputAddRow.Row = 0;
					this.Close();
					break;
			}
		}

		private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			// 保存失败时停在当前行
			if (!this.SaveRow(e.Row))
			{
				// Cancelling the change and setting Row back keeps the user on the row with the
				// empty field or failed save.
				e.Cancel = true;
				this.gridInputAddRow.Row = e.Row;
			}
		}

		/// <summary>
		/// 该行不允许为空的列都有值时,以模板编码和该行保存
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{
			// Every NotAllowEmpty column is checked before any server call, and whitespace-only
			// text counts as empty.
			foreach (GridInputColumnAttribute a in this.gridInputAddRow.Colmns)
			{
				object o = this.gridInputAddRow[CurrentRow, a.Name];
				if (a.NotAllowEmpty && (o == null || o.ToString().Trim() == string.Empty))
				{
					// The reported number counts from the first data row: with one fixed row, grid
					// row 1 is reported as 第1行.
					MessageWindow.Show("第" + (CurrentRow - this.gridInputAddRow.Rows.Fixed + 1).ToString() + "行" + a.Caption + "不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			// The _Update input holds the model-code condition table first, then the row's data
			// table.
			DataSet InDataSet = new AccessDataSet().CreatInDataSet(this.Name + "_Update");
			InDataSet.Tables.Add(ModelCondition(null));
			InDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
			DataSet OutDataSet = null;
			if (!StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
			{
				FrmList.ShowException(OutDataSet);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 删除当前行:有键值的行先在服务器删除,成功后再从表格中删除
		/// </summary>
		private void DeleteRowOperation()
		{
			int iRow = this.gridInputAddRow.Row;
			// Does nothing when the current row is a fixed header row or lies above the data rows.
			if (iRow < this.gridInputAddRow.Rows.Fixed) return;
			object oKey = this.gridInputAddRow[iRow, KeyColumnName];
			// A row with an empty or blank key cell is only removed from the grid, with no server
			// call. Otherwise the grid row is removed only after _Delete succeeds.
			if (oKey != null && oKey.ToString().Trim() != string.Empty)
			{
				DataSet OutDataSet;
				if (!FrmList.Execute(this.Name + "_Delete", new DataTable[] { ModelCondition(oKey.ToString().Trim()) }, out OutDataSet))
				{
					FrmList.ShowException(OutDataSet);
					return;
				}
			}
			this.gridInputAddRow.DelRow(iRow);
		}
	}
}
