/*
 * Shows a dialog that lists banks fetched through the web service in a tree, and returns the
 * chosen bank's code and name. On load it sends a request dataset, adds a fixed leading node and
 * then one node per result row, each tagged with its bank code. OK copies the selected node's tag
 * and text into the backing fields, Cancel blanks them, and both close the form. Callers read
 * BankCode and BankName after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.PM
{
	public class PM_EmpBank : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both start empty, so a cancelled dialog yields "" rather than null.
		/// </summary>
		private string _BankCode = "";
		private string _BankName = "";
		public string BankCode 
		{ 
			get {return _BankCode;}
			set {_BankCode = value;}
		}
		public string BankName 
		{ 
			get {return _BankName;}
			set {_BankName = value;}
		}

		private ZENLEREX.Win.UserControl.XPButton CancelOperationButton;
		private System.Windows.Forms.TreeView tvwBank;
		private ZENLEREX.Win.UserControl.XPButton OkButton;
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PM_EmpBank()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PM_EmpBank));
			this.tvwBank = new System.Windows.Forms.TreeView();
			this.OkButton = new ZENLEREX.Win.UserControl.XPButton();
			this.CancelOperationButton = new ZENLEREX.Win.UserControl.XPButton();
			this.SuspendLayout();
			// 
			// tvwBank
			// 
			this.tvwBank.FullRowSelect = true;
			this.tvwBank.ImageIndex = -1;
			this.tvwBank.Location = new System.Drawing.Point(0, -1);
			this.tvwBank.Name = "tvwBank";
			this.tvwBank.SelectedImageIndex = -1;
			this.tvwBank.ShowLines = false;
			this.tvwBank.ShowPlusMinus = false;
			this.tvwBank.ShowRootLines = false;
			this.tvwBank.Size = new System.Drawing.Size(200, 168);
			this.tvwBank.TabIndex = 0;
			// 
			// OkButton
			// 
			this.OkButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Stand;
			this.OkButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
			this.OkButton.Location = new System.Drawing.Point(42, 172);
			this.OkButton.Name = "OkButton";
			this.OkButton.OperationState = ZENLEREX.Win.UserControl.emunType.Operation.Browse;
			this.OkButton.Size = new System.Drawing.Size(77, 22);
			this.OkButton.StateAdd = false;
			this.OkButton.StateBrowse = false;
			this.OkButton.StateUpdate = false;
			this.OkButton.TabIndex = 1;
			this.OkButton.Text = "确定(&O)";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// CancelOperationButton
			// 
			this.CancelOperationButton.BtnShape = ZENLEREX.Win.UserControl.emunType.BtnShape.Stand;
			this.CancelOperationButton.BtnStyle = ZENLEREX.Win.UserControl.emunType.XPStyle.Default;
			this.CancelOperationButton.Location = new System.Drawing.Point(122, 172);
			this.CancelOperationButton.Name = "CancelOperationButton";
			this.CancelOperationButton.OperationState = ZENLEREX.Win.UserControl.emunType.Operation.Browse;
			this.CancelOperationButton.Size = new System.Drawing.Size(77, 22);
			this.CancelOperationButton.StateAdd = false;
			this.CancelOperationButton.StateBrowse = false;
			this.CancelOperationButton.StateUpdate = false;
			this.CancelOperationButton.TabIndex = 2;
			this.CancelOperationButton.Text = "取消(&C)";
			this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
			// 
			// PM_EmpBank
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(200, 199);
			this.Controls.Add(this.CancelOperationButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.tvwBank);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PM_EmpBank";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "代发银行";
			this.Load += new System.EventHandler(this.PM_EmpBank_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void PM_EmpBank_Load(object sender, System.EventArgs e)
		{
			DataSet MyDataSet = new AccessDataSet().CreatInDataSet("PM_SortEmpBank_Bank");
			DataSet ResultDataSet = new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(MyDataSet,ref ResultDataSet))
			{
				string BankCode = "";
				string BankName = "";
				// Without this table the tree stays completely empty, with not even the leading
				// node.
				if(ResultDataSet.Tables["BaseSetDataTable"] != null)
				{
					TreeNode tvwNode = new TreeNode("清空代发银行");
					tvwNode.Tag = "清空";
					tvwBank.Nodes.Add(tvwNode);

					// Nodes follow the returned row order, so three rows give four nodes counting
					// the leading one.
					for(int i=0;i<=ResultDataSet.Tables["BaseSetDataTable"].Rows.Count-1;i++)
					{
						BankCode = ResultDataSet.Tables["BaseSetDataTable"].Rows[i]["BankCode"].ToString().Trim();
						BankName = ResultDataSet.Tables["BaseSetDataTable"].Rows[i]["BankName"].ToString().Trim();

						tvwNode = new TreeNode(BankName);
						tvwNode.Tag = BankCode;
						tvwBank.Nodes.Add(tvwNode);
					}
				}
			}
			else
				MessageWindow.Show(ResultDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// More than one node means at least one bank row was loaded; choosing the leading node
			// returns its fixed tag as the code.
			if(tvwBank.Nodes.Count > 1)
			{
				_BankCode = tvwBank.SelectedNode.Tag.ToString().Trim();
				_BankName = tvwBank.SelectedNode.Text;
			}
			else
			{
				_BankCode = "";
				_BankName = "";
			}
			this.Close();
		}

		/// <summary>
		/// Clears both fields so a value picked earlier is not kept.
		/// </summary>
		private void CancelOperationButton_Click(object sender, System.EventArgs e)
		{
			_BankCode = "";
			_BankName = "";
			this.Close();
		}
	}
}
