namespace ZENLEREX.Client.Ft
{
	public class Ft_ExportBrowseQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Ft_ExportBrowseQc()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// Ft_ExportBrowseQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Ft_ExportBrowseQc";
			this.Name = "Ft_ExportBrowseQc";
			this.StateExplain = false;
			this.Text = "外销情况一览表";
		}
		#endregion

		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			// Restores the inputs to their defaults without closing the dialog.
			InputControlResume();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// The dialog stays open until a condition string is built, so the caller only sees a
			// condition after a successful build.
			if(this.CreateQueryConditionString())
				this.Close();		
		}
	}
}
