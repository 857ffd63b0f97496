/*
 * Collects the KjYear and Period inputs, sends them to the server operation
 * KQ_AtendenceStat_AtendenceStat and reports the outcome. Conditions travel as Name/Value rows in
 * a QueryCondition table that is added to the request DataSet. A successful call that returns no
 * tables counts as a finished analysis. Any returned table is treated as error data, which can be
 * opened in KQ_ErrorDataList. The list form opens this dialog modally from its analysis button.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.KQ
{
	/// <summary>
	/// KQ_AtendenceStatAns 的摘要说明。
	/// </summary>
	public class KQ_AtendenceStatAns : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		private System.ComponentModel.Container components = null;

		#region 属性
		private string _DeptName = String.Empty;
		public string DeptName
		{
			get
			{
				return _DeptName;
			}
			set
			{
				_DeptName = value;
			}
		}
		#endregion

		public KQ_AtendenceStatAns()
		{
			// 该调用是 Windows 窗体设计器所必需的。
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
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Visible = true;
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// DefaultButton
			// 
			this.DefaultButton.Visible = true;
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			// 
			// KQ_AtendenceStatAns
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "KQ_AtendenceStatAns";
			this.Name = "KQ_AtendenceStatAns";
			this.ResumeLayout(false);

		}
		#endregion

		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			base.InputControlResume();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			//创建通讯协议的DataSet
			DataSet defset = new AccessDataSet().CreatInDataSet("KQ_AtendenceStat_AtendenceStat");
			//创建查询条件Table
			DataTable QCTable = new DataTable("QueryCondition");
			QCTable.Columns.Add("Name");
			QCTable.Columns.Add("Value");

			DataRow row = QCTable.NewRow();
			row["Name"]="KjYear";
			// The form must hold input controls named KjYear and Period; their text is trimmed
			// before it is sent.
			row["Value"]=this.FindControl("KjYear").Text.Trim();
			QCTable.Rows.Add(row);

			row = QCTable.NewRow();
			row["Name"]="Period";
			row["Value"]=this.FindControl("Period").Text.Trim();
			QCTable.Rows.Add(row);

			defset.Tables.Add(QCTable);
			DataSet returnSet = null;
			if(StaticVariable.sZENLEREXWebService.Execute(defset,ref returnSet))
			{
				// Any table at all counts as error data, so a clean analysis must come back with
				// zero tables.
				if(returnSet.Tables.Count>0)
				{
					DialogResult ret = MessageBox.Show("存在非法数据！是否显示？",StaticVariable.MessageBoxTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Error);
					if(ret==DialogResult.Yes)
					{
						KQ_ErrorDataList QCInput = new KQ_ErrorDataList();
						QCInput.QueryCondition = returnSet.Copy();
						QCInput.ShowDialog();
						// The dialog closes only on Yes; choosing No leaves it open with the same
						// inputs.
						this.Close();
					}
				}
				else
				{
					MessageBox.Show("考勤分析成功！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
					this.Close();
				}
			}
			else
			{
				// On failure the server's message is read from the first row of its Exception
				// table.
				MessageBox.Show(returnSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

	}
}
