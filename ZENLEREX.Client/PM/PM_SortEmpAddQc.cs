/*
 * Dialog for entering query conditions on salary-category personnel, used either to add records or
 * to query them depending on state. The state value must be set before the form loads, because the
 * Load handler reads it once to choose the title. OK asks the base class to build the grid query
 * condition and closes the dialog only when that succeeds. Default resets the input controls and
 * the condition grid to their startup style.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.PM
{
	public class PM_SortEmpAddQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		/// <summary>
		/// 设置本实例的状态
		/// 状态（1）：用于增加记录
		/// 状态（9）：用于查询记录
		/// </summary>
		private string _state;

		/// <summary>
		/// Read only by the Load handler, so a value assigned after the form is shown does not
		/// change the title.
		/// </summary>
		public string state
		{
			set
			{
				_state=value;
			}
			get
			{
				return _state;
			}
		}
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PM_SortEmpAddQc()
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
		/// 设计器支持所需的方法 ，不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "PM_SortEmpAddQc";
			this.Name = "PM_SortEmpAddQc";
			this.QcInputGridName = "QcInputGrid";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.PM_SortEmpAddQc_Load);

		}

		/// <summary>
		/// The condition grid is found by QcInputGridName, which InitializeComponent sets to
		/// "QcInputGrid", and cast to GridInput before its style is reset.
		/// </summary>
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			//恢复程序启动时的初始化数据状态，如果是在在修改或浏览状态下，则一律恢复到编辑状态下
			//恢复输入控件风格至程序启动时的状态
			this.InputControlResume();
			ZENLEREX.Win.UserControl.GridInput GridGridBase;
			//将控制类型为GridInput的控件转换为实际的控件
			GridGridBase=FindControl(QcInputGridName) as ZENLEREX.Win.UserControl.GridInput;
			//恢复输入窗口网格表样式
			GridGridBase.GridResume();

		}

		/// <summary>
		/// When CreateGridQueryCondition returns false the dialog stays open so the user can
		/// correct the input.
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			//生成查询条件数组
			//如果生成查询条件数组失败，则进行错误处理
			if(!CreateGridQueryCondition())
				return;
			//完成并退出
            this.Close();
		}

        
		#endregion
		//初始化时，根据传入的状态设置本窗口的标题
		private void PM_SortEmpAddQc_Load(object sender, System.EventArgs e)
		{
			// Only the exact string "1" gives the add title; any other value, including an unset
			// null, gives the query title.
			if(_state=="1")
				this.Text="工资类别人员---增加";
			else			
				this.Text="工资类别人员---查询";			
		}
	}

}
