/*
 * Shows a custom report as one grid tab per dataset of a template. On load, QueryModelOperation
 * reads the template's datasets and builds a tab for each one; the tab holds a GridQuery and
 * carries the dataset code in Tag. It then reads the template parameters into _ParametersTable.
 * QueryOperation sends a Name/Value condition table, asking for parameter values first when there
 * are any, and fills each tab from the response table named by its Tag. ModelCode, ReportCode,
 * CompanyID, ModelName and EditType must be set before the form loads, and editing the datasets
 * clears every tab and repeats the whole load sequence.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.CR
{
	/// <summary>
	/// 自定义报表:按模板编码读取模板的数据集和参数,有参数时先在查询条件(ReportQueryCondition)中输入参数值,
	/// 再按模板、报表和参数取数(CR_ReportData_Query),应答中以数据集编码为名的表显示在该数据集的一页表格中;
	/// 由模板列表打开模板(编辑方式1)时还可以定义模板的数据集
	/// </summary>
	public class CommonReport : FrmBase
	{
		private System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton DataSetButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		/// <summary>
		/// Each page holds exactly one GridQuery at Controls[0] and its dataset code in Tag, and
		/// QueryOperation casts and looks up by both.
		/// </summary>
		private System.Windows.Forms.TabControl tabControlData;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 编辑方式(ReportCommon.ReportEditState)
		/// </summary>
		public int EditType = 0;
		/// <summary>
		/// 状态(ReportCommon.TableOperationState)
		/// </summary>
		public int OperationState = 0;
		/// <summary>
		/// 模板编码
		/// </summary>
		public string ModelCode = string.Empty;
		/// <summary>
		/// 模板名称或报表名称,显示在标题上
		/// </summary>
		public string ModelName = string.Empty;
		/// <summary>
		/// 报表编码(我的报表打开时)
		/// </summary>
		public string ReportCode = string.Empty;
		/// <summary>
		/// 模板类型
		/// </summary>
		public string ReportModelTypeCode = string.Empty;
		/// <summary>
		/// 机构ID
		/// </summary>
		public string CompanyID = string.Empty;
		/// <summary>
		/// 由菜单打开
		/// </summary>
		public bool bFromMenu = false;
		/// <summary>
		/// 模板的参数,查询后保留输入的参数值
		/// </summary>
		private DataTable _ParametersTable = null;

		public CommonReport()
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

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.toolBarBase = FrmList.NewToolBar();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.DataSetButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.tabControlData = new System.Windows.Forms.TabControl();
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			this.QueryButton.ToolTipText = "输入参数重新查询";
			this.DataSetButton.Tag = "DataSetButton";
			this.DataSetButton.Text = "数据集";
			this.DataSetButton.ToolTipText = "定义模板的数据集";
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.QueryButton,
																						this.DataSetButton,
																						this.ExitButton});
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			this.tabControlData.Name = "tabControlData";
			this.tabControlData.Dock = DockStyle.Fill;
			this.ClientSize = new System.Drawing.Size(760, 480);
			this.Controls.Add(this.tabControlData);
			this.Controls.Add(this.toolBarBase);
			this.Name = "CommonReport";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.CommonReport_Load);
		}
		#endregion

		#region 窗体事件
		private void CommonReport_Load(object sender, System.EventArgs e)
		{
			this.Text = ModelName;
			DataSetButton.Visible = EditType == 1;
			// When the datasets or parameters cannot be read, the error has already been shown and
			// no data query follows.
			if(!QueryModelOperation())
				return;
			QueryOperation();
		}

		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are told apart by their Tag string, so a button without a Tag is ignored.
			if(e.Button.Tag == null) return;
			switch(e.Button.Tag.ToString())
			{
				case "QueryButton":
					QueryOperation();
					break;
				case "DataSetButton":
					DataSetOperation();
					break;
				case "ExitButton":
					this.Close();
					break;
			}
		}
		#endregion

		#region 查询
		/// <summary>
		/// 模板编码为条件的查询,失败时提示并返回null
		/// </summary>
		private DataTable QueryModel(string ObjectCode)
		{
			DataTable oQueryConditionTable = new CreatorQueryConditionTable().Creator();
			oQueryConditionTable.Rows.Add(new object[] { "ReportModelCode", ModelCode });
			DataSet OutDataSet;
			// On failure the response carries the error, which is shown before returning null, and
			// callers stop on null.
			if(!FrmList.Execute(ObjectCode, new DataTable[] { oQueryConditionTable }, out OutDataSet))
			{
				FrmList.ShowException(OutDataSet);
				return null;
			}
			return OutDataSet.Tables["BaseSetDataTable"];
		}

		/// <summary>
		/// 读取模板的数据集(每个数据集一页表格)和参数
		/// </summary>
		private bool QueryModelOperation()
		{
			DataTable dtDataset = QueryModel("CR_ReportModelDatasetList_QueryAll");
			if(dtDataset == null)
				return false;
			foreach(DataRow dr in dtDataset.Rows)
			{
				TabPage oTabPage = new TabPage(dr["DatasetName"].ToString().Trim());
				oTabPage.Tag = dr["DatasetCode"].ToString().Trim();
				GridQuery oGridQuery = new GridQuery();
				oGridQuery.Dock = DockStyle.Fill;
				oTabPage.Controls.Add(oGridQuery);
				tabControlData.TabPages.Add(oTabPage);
			}
			// Parameters are read after the tabs exist, so if this read fails the tabs stay empty
			// and QueryOperation is not run.
			_ParametersTable = QueryModel("CR_ModelParameter_QueryAll");
			return _ParametersTable != null;
		}

		/// <summary>
		/// 有参数时先输入参数值(取消时不查询),再按模板、报表、机构和各参数取数
		/// </summary>
		private void QueryOperation()
		{
			DataTable oQueryConditionTable = new CreatorQueryConditionTable().Creator();
			oQueryConditionTable.Rows.Add(new object[] { "ReportModelCode", ModelCode });
			oQueryConditionTable.Rows.Add(new object[] { "ReportID", ReportCode });
			oQueryConditionTable.Rows.Add(new object[] { "CompanyID", CompanyID });
			// Without parameters the query runs at once; with parameters, cancelling the dialog
			// ends the method with no query.
			if(_ParametersTable.Rows.Count > 0)
			{
				ReportQueryCondition oReportQueryCondition = new ReportQueryCondition();
				oReportQueryCondition._ParametersTable = _ParametersTable;
				oReportQueryCondition.ShowDialog(this);
				if(!oReportQueryCondition.ResultOK)
					return;
				// 确定时仍在编辑的参数值也要取到
				GridInput oGridInput = (GridInput)oReportQueryCondition.FindControl("gridInputFixedRow");
				oGridInput.FinishEditing();
				// Storing the grid's table back makes the next query open the dialog with these
				// values.
				_ParametersTable = oGridInput.GridDataSource;
				// Each parameter is added after the three fixed rows; for example, ParameterCode
				// Dept with ParameterValue ' A01 ' becomes the row (Dept, A01).
				foreach(DataRow dr in _ParametersTable.Rows)
					oQueryConditionTable.Rows.Add(new object[] { dr["ParameterCode"].ToString().Trim(), dr["ParameterValue"].ToString().Trim() });
			}
			DataSet OutDataSet;
			if(!FrmList.Execute("CR_ReportData_Query", new DataTable[] { oQueryConditionTable }, out OutDataSet))
			{
				FrmList.ShowException(OutDataSet);
				return;
			}
			// Tabs are only refilled here and never added or removed, so they must already match
			// the template's datasets.
			foreach(TabPage oTabPage in tabControlData.TabPages)
				((GridQuery)oTabPage.Controls[0]).DataInitialize(OutDataSet.Tables[oTabPage.Tag.ToString()]);
		}

		/// <summary>
		/// 定义模板的数据集,之后按新的数据集重新查询
		/// </summary>
		private void DataSetOperation()
		{
			CR_ReportModelDatasetList thisForm = new CR_ReportModelDatasetList();
			thisForm.ReportModelCode = ModelCode;
			thisForm.ReportModelName = ModelName;
			thisForm.ShowDialog(this);
			// Clearing before QueryModelOperation, which adds a tab per dataset, keeps old and new
			// tabs from mixing; this rebuild runs after the modal dialog closes, whatever its
			// result.
			tabControlData.TabPages.Clear();
			if(QueryModelOperation())
				QueryOperation();
		}
		#endregion
	}
}
