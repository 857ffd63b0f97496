/*
 * Dialog for entering query conditions, built on a base query-input form that supplies the OK and
 * Default buttons and the input controls selected by the style code set in InitializeComponent.
 */
namespace ZENLEREX.Client.Ar
{
	public class Ar_BillCancelQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		private System.ComponentModel.Container components = null;

		public Ar_BillCancelQc()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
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
			// Ar_BillCancelQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.OkButton,
																		  this.DefaultButton});
			this.InputControlsStylesCode = "Ar_BillCancelQuery";
			this.Name = "Ar_BillCancelQc";
			this.ResumeLayout(false);

		}
		#endregion

		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			InputControlResume();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// The form closes only when this returns true; on false it stays open.
			if(CreateQueryConditionString())
			{
				Close();
			}
		}
	}
}
