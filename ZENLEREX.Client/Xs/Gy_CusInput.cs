/*
 * A grid editor for one customer's attached records. The opener sets the customer code and name,
 * and on Load the form name picks the layout and queries that customer's rows. Leaving an edited
 * row saves it immediately, inserting or updating by whether AutoID is empty. Delete removes the
 * server row before the grid row. Without the customer edit right, the grid is read-only.
 */
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 客户附属资料的表格录入(由客户编辑窗体打开):表头显示打开者给出的客户编码和名称,
	/// 表格按客户编码查询(窗体名_QueryAll);离开修改过的行时逐行新增(_Insert)或修改(_Update),
	/// 新增后服务器返回的ID写入AutoID列;删除按行的AutoID删除(_Delete)
	/// </summary>
	public class Gy_CusInput : FrmBaseInput
	{
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		/// <summary>
		/// This one name serves as the header control, the grid column and the query condition key.
		/// </summary>
		private string _QueryConditionCode = "CusCode";
		private string _QueryConditionName = "CusName";
		private string _QueryConditionCodeText = string.Empty;
		private string _QueryConditionNameText = string.Empty;
		/// <summary>
		/// This is the grid column holding the server ID; a null cell marks a row that has never
		/// been saved.
		/// </summary>
		private string _OperationColumnID = "AutoID";

		public Gy_CusInput()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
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
			this.gridInputAddRow.Location = new System.Drawing.Point(0, 72);
			this.gridInputAddRow.Size = new System.Drawing.Size(560, 248);
			this.gridInputAddRow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			this.ClientSize = new System.Drawing.Size(560, 320);
			this.Controls.Add(this.gridInputAddRow);
			this.Controls.Add(this.toolBarBase);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.Gy_CusInput_Load);
		}
		#endregion

		#region 属性
		/// <summary>
		/// 查询条件代码内容(客户编码)
		/// </summary>
		public string QueryConditionCodeText
		{
			get { return _QueryConditionCodeText; }
			set { _QueryConditionCodeText = value; }
		}

		/// <summary>
		/// 查询条件名称内容(客户名称)
		/// </summary>
		public string QueryConditionNameText
		{
			get { return _QueryConditionNameText; }
			set { _QueryConditionNameText = value; }
		}
		#endregion

		private void Gy_CusInput_Load(object sender, System.EventArgs e)
		{
			// 外观编码和各操作编码都取窗体名,如Gy_CusContact、Gy_CusContact_QueryAll
			base.CommonlyInputInitialize(this.Name, 0);
			// This runs after CommonlyInputInitialize because the header controls it fills are
			// created there.
			CommonFunction.FindControl(this, _QueryConditionCode).Text = _QueryConditionCodeText;
			CommonFunction.FindControl(this, _QueryConditionName).Text = _QueryConditionNameText;
			this.QueryOperation();
			// 没有客户编辑权限时只能查看
			if (!CommonFunction.Security("Xs_Customer_Edit", false))
			{
				this.gridInputAddRow.AllowEditing = false;
				this.DelButton.Enabled = false;
			}
		}

		/// <summary>
		/// 按客户编码查询,结果显示在表格
		/// </summary>
		public void QueryOperation()
		{
			DataTable dtQueryCondition = FrmList.NewQueryConditionTable();
			// The query has one condition: CusCode equals the customer code set by the opener.
			dtQueryCondition.Rows.Add(new object[] { _QueryConditionCode, _QueryConditionCodeText });
			DataSet OutDataSet;
			if (FrmList.Execute(this.Name + "_QueryAll", new DataTable[] { dtQueryCondition }, out OutDataSet))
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
				// Cancelling the row change and returning to the row keeps the user on the unsaved
				// data.
				e.Cancel = true;
				this.gridInputAddRow.Row = e.Row;
			}
		}

		/// <summary>
		/// 保存一行:没有AutoID的行新增,并写入服务器返回的ID;有AutoID的行修改
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{
			// Each saved row is stamped with the opened customer's code, so new rows always belong
			// to that customer.
			this.gridInputAddRow[CurrentRow, _QueryConditionCode] = _QueryConditionCodeText;
			// A row just typed in has a null AutoID, so on Gy_CusContact it is sent through
			// Gy_CusContact_Insert; a loaded row goes through _Update.
			bool bInsert = this.gridInputAddRow[CurrentRow, _OperationColumnID] == null;
			DataSet InDataSet = new AccessDataSet().CreatInDataSet(this.Name + (bInsert ? "_Insert" : "_Update"));
			InDataSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
			DataSet OutDataSet = null;
			if (!StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
			{
				FrmList.ShowException(OutDataSet);
				return false;
			}
			if (bInsert)
				this.gridInputAddRow[CurrentRow, _OperationColumnID] = OutDataSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
			return true;
		}

		/// <summary>
		/// 删除当前行:未保存的行只从表格中删除,已保存的行按AutoID在服务器删除成功后再删除
		/// </summary>
		private void DeleteRowOperation()
		{
			int iRow = this.gridInputAddRow.Row;
			// Indexes below Rows.Fixed are header rows, so nothing is deleted there.
			if (iRow < this.gridInputAddRow.Rows.Fixed) return;
			if (this.gridInputAddRow[iRow, _OperationColumnID] != null)
			{
				DataTable dtQueryCondition = FrmList.NewQueryConditionTable();
				dtQueryCondition.Rows.Add(new object[] { _OperationColumnID, this.gridInputAddRow[iRow, _OperationColumnID].ToString() });
				DataSet OutDataSet;
				// If the server delete fails, the grid row is kept, so the grid never drops a
				// record that still exists on the server.
				if (!FrmList.Execute(this.Name + "_Delete", new DataTable[] { dtQueryCondition }, out OutDataSet))
				{
					FrmList.ShowException(OutDataSet);
					return;
				}
			}
			this.gridInputAddRow.DelRow(iRow);
		}
	}
}
