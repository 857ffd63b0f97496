/*
 * Collects send-record query conditions in a dialog. OK closes it only when
 * CreateQueryConditionString succeeds, and Default restores the inputs through InputControlResume.
 * The list form reads QueryCondition and TitleCondition after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
namespace ZENLEREX.Client.Ft
{
	public class Ft_SendRecordQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		#region Init

		#region WindowsFormDesigner generated variables and methods
		private System.ComponentModel.Container components = null;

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




		private void InitializeComponent()
		{
			// 
			// OkButton
			// 

			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// DefaultButton
			// 

			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			// 
			// Ft_SendRecordQc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "Ft_SendRecordQc";
			this.Name = "Ft_SendRecordQc";
			this.StateExplain = false;
		}
		#endregion

		public Ft_SendRecordQc()
		{
			InitializeComponent();
		}

		#endregion Init


		#region BaseButtonsOperations
		//缺省条件
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			this.InputControlResume();
		}

		//确定
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// When building the condition fails, the dialog stays open so the input can be
			// corrected.
			if (this.CreateQueryConditionString()) 
				this.Close();
		}

		#endregion BaseButtonsOperations

	}
}
