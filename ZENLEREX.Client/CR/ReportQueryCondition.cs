/*
 * A query-condition dialog built on FrmQueryConditionInput for entering report parameters in a
 * grid. Before Load, callers may set _ParametersTable. When it is set, it becomes the grid's data
 * source, and a row-change handler reconfigures the ParameterValue column from the selected row's
 * DataType, help and validity-check fields. OK calls the inherited CreateQueryConditionString and,
 * only when that succeeds, sets ResultOK and closes the form. ResultOK therefore tells a confirmed
 * close apart from any other way the form was closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.CR
{
	/// <summary>
	/// 报表查询条件
	/// </summary>
	public class ReportQueryCondition : FrmQueryConditionInput
	{

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Read only in the Load handler, so it must be assigned before the form loads. Its rows
		/// supply the DataType, HelpCode, SqlString, JudgeCode and JudgeBase columns read on row
		/// change.
		/// </summary>
		public DataTable _ParametersTable					= null;   
		/// <summary>
		/// Stays false unless OK succeeds; closing the form any other way leaves it false.
		/// </summary>
		private bool _ResultOK                              = false;		//是否单击确定按钮

		public ReportQueryCondition()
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// DefaultButton
			// 
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Visible = false;
			// 
			// OkButton
			// 
			this.OkButton.Location = new System.Drawing.Point(336, 192);
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// ReportQueryCondition
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(434, 256);
			this.InputControlsStylesCode = "CR_ReportQueryCondition";
			this.Name = "ReportQueryCondition";
			this.StateExplain = false;
			this.Text = "查询条件";
			this.Load += new System.EventHandler(this.DynamicReportQc_Load);
		}
		#endregion

        #region 属性定义
        /// <summary>
		/// 是否单击确定按钮
		/// </summary>
        [Category("新增"),Description("是否单击确定按钮")]
        public bool ResultOK
        {
            get{ return(this._ResultOK);}
        }
		#endregion

		#region 窗体事件
		private void DynamicReportQc_Load(object sender,System.EventArgs e)
		{
			this.StateExplain					= false;
			// The grid is not a field of this class; it is looked up by name among the inherited
			// input controls.
			GridInput oGridInput					= (GridInput)this.FindControl("gridInputFixedRow");

			if(this._ParametersTable==null)
			{
				// Without a parameter table the grid gets one empty row and no row-change handler,
				// so ParameterValue keeps its default settings.
				oGridInput.Rows.Count			= 1;
			}
			else
			{
				oGridInput.GridDataSource		= this._ParametersTable;
				oGridInput.RowChange			+= new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this._GridInput_RowChange);
			}
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// When building the condition string fails, the form stays open and ResultOK stays
			// false.
			if(this.CreateQueryConditionString())
			{
				this._ResultOK				= true;
				this.Close();
			}
		}

		private void _GridInput_RowChange(object sender,GridInput.RowChangeEventArgs e)
		{
			GridInput oGridInput				= (GridInput)sender;

			//获得参数类型
			string aDataType					= oGridInput[e.Row,"DataType"].ToString().Trim();
			//获得帮助信息
			string aHelpCode					= oGridInput[e.Row,"HelpCode"]==null?"":oGridInput[e.Row,"HelpCode"].ToString().Trim();
			string aSqlString					= oGridInput[e.Row,"SqlString"]==null?"":oGridInput[e.Row,"SqlString"].ToString().Trim();
			string aJudgeCode					= oGridInput[e.Row,"JudgeCode"]==null?"":oGridInput[e.Row,"JudgeCode"].ToString().Trim();
			string aJudgeBase					= oGridInput[e.Row,"JudgeBase"]==null?"":oGridInput[e.Row,"JudgeBase"].ToString().Trim();
		
			// Each branch sets every ParameterValue property, so nothing carries over from the
			// previous row. A DataType other than "1", "2" or "3" leaves the column as the
			// previously selected row configured it.
			switch(aDataType)
			{
				case "1":
					//设置下拉与内容连动
					//根据帮助信息判断是否需要下拉显示 
					if(aHelpCode!="")
					{
						// A help code enables the "|..." combo list and passes the help SQL and
						// validity-check settings to the column. With no help code, the else
						// branch clears all of them.
						oGridInput.Cols["ParameterValue"].ComboList		= "|...";
						oGridInput.Colmns["ParameterValue"].DataType=(int)GridInput.EnumDataType.String;
						oGridInput.Colmns["ParameterValue"].DecimalLength=0;
						oGridInput.Colmns["ParameterValue"].IntLength=0;
						oGridInput.Colmns["ParameterValue"].ConsultCode				= aHelpCode;
						oGridInput.Colmns["ParameterValue"].ConsultSql				= aSqlString;
						oGridInput.Colmns["ParameterValue"].ValidityCheckCode		= aJudgeCode;
						oGridInput.Colmns["ParameterValue"].ValidityCheckSql		= aJudgeBase;
					}
					else
					{
						oGridInput.Cols["ParameterValue"].ComboList		= "";
						oGridInput.Colmns["ParameterValue"].DataType=(int)GridInput.EnumDataType.String;
						oGridInput.Colmns["ParameterValue"].DecimalLength=0;
						oGridInput.Colmns["ParameterValue"].IntLength=0;
						oGridInput.Colmns["ParameterValue"].ConsultCode				= "";
						oGridInput.Colmns["ParameterValue"].ConsultSql				= "";
						oGridInput.Colmns["ParameterValue"].ValidityCheckCode		= "";
						oGridInput.Colmns["ParameterValue"].ValidityCheckSql		= "";
					}
					break;
				case "2":
					// Date parameters always get the "|..." combo list and no help or check
					// settings.
					oGridInput.Cols["ParameterValue"].ComboList		= "|...";
					oGridInput.Colmns["ParameterValue"].DataType=(int)GridInput.EnumDataType.Date;
					oGridInput.Colmns["ParameterValue"].DecimalLength=0;
					oGridInput.Colmns["ParameterValue"].IntLength=0; 
					oGridInput.Colmns["ParameterValue"].ConsultCode				= "";
					oGridInput.Colmns["ParameterValue"].ConsultSql				= "";
					oGridInput.Colmns["ParameterValue"].ValidityCheckCode		= "";
					oGridInput.Colmns["ParameterValue"].ValidityCheckSql		= "";
					break;	
				case "3":	
					oGridInput.Cols["ParameterValue"].ComboList		= "";
					oGridInput.Colmns["ParameterValue"].DataType=(int)GridInput.EnumDataType.Float;
					oGridInput.Colmns["ParameterValue"].DecimalLength=0;
					// Numeric parameters allow up to 15 integer digits and zero decimal places,
					// with no combo list.
					oGridInput.Colmns["ParameterValue"].IntLength=15;
					oGridInput.Colmns["ParameterValue"].ConsultCode				= "";
					oGridInput.Colmns["ParameterValue"].ConsultSql				= "";
					oGridInput.Colmns["ParameterValue"].ValidityCheckCode		= "";
					oGridInput.Colmns["ParameterValue"].ValidityCheckSql		= "";
					break;
			}
		}
		#endregion

	}
}
