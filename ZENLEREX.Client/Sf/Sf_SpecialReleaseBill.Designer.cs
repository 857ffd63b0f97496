namespace ZENLEREX.Client.Sf
{
    partial class Sf_SpecialReleaseBill
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton UpdateButton;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton QuitButton;
        private System.Windows.Forms.ToolBarButton HeadRowButton;
        private System.Windows.Forms.ToolBarButton TopRowButton;
        private System.Windows.Forms.ToolBarButton DownRowButton;
        private System.Windows.Forms.ToolBarButton EndRowButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
        private System.Windows.Forms.ToolBarButton AbandonCheckButton;
        private System.Windows.Forms.ToolBarButton CheckButton;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton ReexamineButton;//复审

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Sf_SpecialReleaseBill));
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.UpdateButton = new System.Windows.Forms.ToolBarButton();
            this.DelButton = new System.Windows.Forms.ToolBarButton();
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.QuitButton = new System.Windows.Forms.ToolBarButton();
            this.HeadRowButton = new System.Windows.Forms.ToolBarButton();
            this.TopRowButton = new System.Windows.Forms.ToolBarButton();
            this.DownRowButton = new System.Windows.Forms.ToolBarButton();
            this.EndRowButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.AbandonCheckButton = new System.Windows.Forms.ToolBarButton();
            this.CheckButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ReexamineButton = new System.Windows.Forms.ToolBarButton();
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.AddButton,
            this.UpdateButton,
            this.DelButton,
            this.SaveButton,
            this.QuitButton,
            this.toolBarButton3,
            this.CheckButton,
            this.AbandonCheckButton,
            this.ReexamineButton,//复审
            this.toolBarButton4,
            this.HeadRowButton,
            this.TopRowButton,
            this.DownRowButton,
            this.EndRowButton,
            this.toolBarButton2,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(622, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 0;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            // 
            // UpdateButton
            // 
            this.UpdateButton.ImageIndex = 1;
            this.UpdateButton.Tag = "UpdateButton";
            this.UpdateButton.Text = "修改";
            this.UpdateButton.ToolTipText = "修改当前单据(F3)";
            // 
            // DelButton
            // 
            this.DelButton.ImageIndex = 3;
            this.DelButton.Tag = "DelButton";
            this.DelButton.Text = "删除";
            // 
            // SaveButton
            // 
            this.SaveButton.ImageIndex = 2;
            this.SaveButton.Tag = "SaveButton";
            this.SaveButton.Text = "保存";
            this.SaveButton.ToolTipText = "保存单据(F6)";
            // 
            // QuitButton
            // 
            this.QuitButton.ImageIndex = 4;
            this.QuitButton.Tag = "QuitButton";
            this.QuitButton.Text = "放弃";
            // 
            // HeadRowButton
            // 
            this.HeadRowButton.ImageIndex = 8;
            this.HeadRowButton.Tag = "HeadRowButton";
            this.HeadRowButton.Text = "首张";
            this.HeadRowButton.ToolTipText = "定位首张单据(Ctrl+Home)";
            // 
            // TopRowButton
            // 
            this.TopRowButton.ImageIndex = 9;
            this.TopRowButton.Tag = "TopRowButton";
            this.TopRowButton.Text = "上张";
            this.TopRowButton.ToolTipText = "定位上张单据(Ctrl+PageUp)";
            // 
            // DownRowButton
            // 
            this.DownRowButton.ImageIndex = 10;
            this.DownRowButton.Tag = "DownRowButton";
            this.DownRowButton.Text = "下张";
            this.DownRowButton.ToolTipText = "定位下张单据(Ctrl+PageDown)";
            // 
            // EndRowButton
            // 
            this.EndRowButton.ImageIndex = 11;
            this.EndRowButton.Tag = "EndRowButton";
            this.EndRowButton.Text = "末张";
            this.EndRowButton.ToolTipText = "定位末张单据(Ctrl+End)";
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
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // AbandonCheckButton
            // 
            this.AbandonCheckButton.ImageIndex = 6;
            this.AbandonCheckButton.Tag = "AbandonCheckButton";
            this.AbandonCheckButton.Text = "弃审";
            // 
            // CheckButton
            // 
            this.CheckButton.ImageIndex = 5;
            this.CheckButton.Tag = "CheckButton";
            this.CheckButton.Text = "审核";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 12;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ReexamineButton
            // 
            this.ReexamineButton.ImageIndex = 16;
            this.ReexamineButton.Tag = "ReexamineButton";
            this.ReexamineButton.Text = "复审";
            // 
            // AutoScaleBaseSize
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "SpecialReleaseCode";
            this.BillIdNumberCode = "3506";
            this.BillIDObjectCode = "ProveID";
            this.CheckObjectCode = "Checker";
            this.ClientSize = new System.Drawing.Size(641, 408);
            this.InputTextStylesCode = "Sf_SpecialReleaseBill";
            this.Name = "Sf_SpecialReleaseBill";
            this.QueryConditionObjectCode = "ProveID";
            this.ServerAbandonCheckOperationObjectCode = "Sf_SpecialRelease_AbandonCheck";
            this.ServerCheckOperationObjectCode = "Sf_SpecialRelease_Check";
            this.ServerDelOperationObjectCode = "Sf_SpecialRelease_Delete";
            this.ServerInsertOperationObjectCode = "Sf_SpecialRelease_Insert";
            this.ServerQueryOperationObjectCode = "Sf_SpecialRelease_QueryOne";
            this.ServerUpdateOperationObjectCode = "Sf_SpecialRelease_Update";
            this.Text = "FrmBill---新增";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Sf_SpecialReleaseBill_KeyDown);
            this.OperationStateChange += new System.EventHandler(this.Sf_SpecialReleaseBill_OperationStateChange);
            this.Load += new System.EventHandler(this.Sf_SpecialReleaseBill_Load);

        }

        #endregion
    }
}
