using System;
using System.Drawing;
using System.Windows.Forms;
namespace ZENLEREX.Client.Xs
{
    public class Xs_BillCancelQC : ZENLEREX.Win.Frm.FrmQueryConditionInput
    {
        private System.ComponentModel.Container components = null;
        public Xs_BillCancelQC()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            DefaultButton.Name = "DefaultButton";
            DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            OkButton.Name = "OkButton";
            OkButton.Click += new System.EventHandler(this.OkButton_Click);
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.InputControlsStylesCode = "Xs_BillCancelQuery";
            this.Name = "Xs_BillCancelQC";
            this.StateExplain = false;
        }
        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            this.InputControlResume();
        }
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            if (this.CreateQueryConditionString()) this.Close();
        }
    }
}
