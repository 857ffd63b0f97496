/*
 * A dialog for editing condition values and picking a query date. The caller assigns TabControls,
 * shows the form, then reads IsOk and QueryDate. The grid is bound straight to the assigned table,
 * so edits change that DataTable itself.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Client.Rep.DynamicReport
{
	/// <summary>
	/// 取数公式的查询条件：修改各条件(Name)的值(Value)和查询日期，确定时IsOk为true。
	/// </summary>
	public class frmQuery : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView gridCondition;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dtpQueryDate;
		private ZENLEREX.Win.UserControl.XPButton btnOK;
		private ZENLEREX.Win.UserControl.XPButton btnCancel;
		private DataTable dtTabControls = null;
		/// <summary>
		/// 点击了确定
		/// </summary>
		public bool IsOk = false;

		public frmQuery()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 查询条件(Name、Value)
		/// </summary>
		public DataTable TabControls
		{
			get { return dtTabControls; }
			set
			{
				dtTabControls = value;
				// The grid edits this same DataTable, so the caller sees the changed Value cells
				// without copying anything back.
				gridCondition.DataSource = value;
			}
		}

		/// <summary>
		/// 查询日期
		/// </summary>
		public string QueryDate
		{
			// The date comes back as a short date string in the current culture, not as a
			// DateTime.
			get { return dtpQueryDate.Value.ToShortDateString(); }
		}

		private void InitializeComponent()
		{
			this.gridCondition = new System.Windows.Forms.DataGridView();
			this.label1 = new System.Windows.Forms.Label();
			this.dtpQueryDate = new System.Windows.Forms.DateTimePicker();
			this.btnOK = new ZENLEREX.Win.UserControl.XPButton();
			this.btnCancel = new ZENLEREX.Win.UserControl.XPButton();
			this.gridCondition.SetBounds(8, 8, 380, 200);
			this.gridCondition.AllowUserToAddRows = false;
			this.gridCondition.AllowUserToDeleteRows = false;
			this.label1.Text = "查询日期：";
			this.label1.SetBounds(8, 220, 70, 18);
			this.dtpQueryDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpQueryDate.Value = ZENLEREX.Win.Common.StaticVariable.NewDateTime;
			this.dtpQueryDate.SetBounds(80, 216, 120, 21);
			this.btnOK.Text = "确定";
			this.btnOK.SetBounds(234, 216, 74, 23);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(314, 216, 74, 23);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(396, 248);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.gridCondition, this.label1, this.dtpQueryDate, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "查询条件";
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// This commits the cell still being edited, so the last typed value reaches the
			// DataTable before the form closes.
			gridCondition.EndEdit();
			IsOk = true;
			this.Close();
		}
	}
}
