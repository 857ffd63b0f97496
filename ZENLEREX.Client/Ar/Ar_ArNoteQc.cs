/*
 * Query-condition dialog for the note list. OK closes the dialog only after
 * CreateQueryConditionString succeeds, and Default resets the inputs. The caller reads
 * QueryCondition and TitleCondition after ShowDialog returns.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ZENLEREX.Client.Ar
{
	/// <summary>
	/// Ar_ArNoteQc 的摘要说明。
	/// </summary>
	public class Ar_ArNoteQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Ar_ArNoteQc()
		{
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
					components.Dispose();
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
            // Ar_ArNoteQc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.OkButton,
            this.DefaultButton});
            this.InputControlsStylesCode = "Ar_ArNoteQc";
            this.Name = "Ar_ArNoteQc";
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Restores the input controls through InputControlResume and leaves the dialog open.
        /// </summary>
        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            this.InputControlResume();
        }

        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // If the condition cannot be built, the dialog stays open for correction.
            if (this.CreateQueryConditionString())
                this.Close();
        }
    }
}
