namespace ZENLEREX.Client.Ar
{
	partial class Ar_NoteBillTurnOut
	{
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if( components != null ) components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ar_NoteBillTurnOut));
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageListBase.ImageStream" ) ) );
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange( new System.Windows.Forms.ToolBarButton[] { this.SaveButton, this.toolBarButton2, this.SysHelpButton, this.ExitButton} );
			this.toolBarBase.ButtonSize = new System.Drawing.Size( 27, 26 );
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size( 678, 43 );
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler( this.toolBarBase_ButtonClick );
			// 
			// SaveButton
			// 
			this.SaveButton.ImageIndex = 2;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			this.SaveButton.ToolTipText = "保存单据(F6)";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Pushed = true;
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 13;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 12;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// Ar_NoteBillTurnOut
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 );
			this.BillCodeObjectCode = "NoteCloseCode";
			this.BillIdNumberCode = "0241";
			this.BillIDObjectCode = "NoteCloseID";
			this.ClientSize = new System.Drawing.Size( 680, 403 );
			this.GetKyYearPeriodDateObjectCode = "BillDate";
			this.InputTextStylesCode = "Ar_NoteBillTurnOut";
			this.Name = "Ar_NoteBillTurnOut";
			this.QueryConditionComObjectCode = "";
			this.QueryConditionObjectCode = "";
			this.ServerInsertOperationObjectCode = "Ar_NoteTurnOut_Insert";
			this.ServerQueryOperationObjectCode = "Ar_NoteCh_QueryOne";
			this.Text = "FrmBill---新增";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Ar_NoteBillTurnOut_KeyDown );
			this.OperationStateChange += new System.EventHandler( this.Ar_NoteBillTurnOut_OperationStateChange );
			this.Load += new System.EventHandler( this.Ar_NoteBillTurnOut_Load );

		}
	}
}
