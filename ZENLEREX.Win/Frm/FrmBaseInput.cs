/*
 * Gives table-entry forms a one-call setup from a style code, plus print helpers, and adds a list
 * form that creates its own toolbar and title bar. Setup builds the controls on the form itself,
 * restores their defaults and applies the operation state. It then hands the header input controls
 * to every grid in the control tree.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// 外观初始化的状态
    /// </summary>
    public class Resume
    {
        /// <summary>
        /// Numbering matches the states SetInputControlsState understands: 0 add, 1 update, and 2
        /// or above read-only.
        /// </summary>
        public class OperationType
        {
            public const int Add = 0;
            public const int Update = 1;
            public const int Browse = 2;
        }
    }

    /// <summary>
    /// 表格录入窗体:工具栏和表格由派生窗体设计,CommonlyInputInitialize按外观编码生成输入控件和表格列
    /// </summary>
    public class FrmBaseInput : FrmBase
    {
        /// <summary>
        /// 按外观编码生成控件;iOperationState为2时只读。生成的输入控件是各表格的表头,其值随行数据返回
        /// </summary>
        public void CommonlyInputInitialize(string sStylesCode, int iOperationState)
        {
            // Order matters: defaults are restored before locking, and grids receive the header
            // list only after BuildStyles has filled it.
            BuildStyles(sStylesCode, this);
            ResumeInputControls();
            SetInputControlsState(iOperationState);
            SetHeadControls(this);
        }

        private void SetHeadControls(Control parent)
        {
            // Searches the whole control tree but does not descend into a grid; every grid found
            // gets alInputControl as its header controls.
            foreach (Control c in parent.Controls)
            {
                if (c is GridInput) ((GridInput)c).HeadControls = alInputControl;
                else SetHeadControls(c);
            }
        }

        /// <summary>
        /// 打印设置
        /// </summary>
        public void PrintSetupOperation(string sStylesCode)
        {
            PageSetupDialog dlg = new PageSetupDialog();
            // Each call starts the dialog from fresh default page settings, and nothing chosen in
            // it is kept here.
            dlg.PageSettings = new PageSettings();
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// 打印预览表格
        /// </summary>
        public void PrintViewOperation(string sStylesCode, Control control)
        {
            // Preview and print both call ShowPrint with the form caption and the given control;
            // they differ only in the two flags.
            new CommonProcess().ShowPrint(Text, this, control, true, false);
        }

        /// <summary>
        /// 打印表格
        /// </summary>
        public void PrintOperation(string sStylesCode, Control control)
        {
            new CommonProcess().ShowPrint(Text, this, control, false, true);
        }
    }

    /// <summary>
    /// 列表录入窗体:工具栏、标题栏,表格和查询由派生窗体定义
    /// </summary>
    public class FrmBaseList : FrmBaseInput
    {
        public System.Windows.Forms.ToolBar toolBarBase;
        public System.Windows.Forms.ImageList imageListBase;
        public System.Windows.Forms.Panel TitleBar;
        /// <summary>
        /// 显示打印按钮
        /// </summary>
        public bool ShowPrintButton = false;

        public FrmBaseList()
        {
            // The toolbar and title bar come from FrmList factories, and the image list is
            // attached empty for derived forms to fill.
            toolBarBase = FrmList.NewToolBar();
            imageListBase = new ImageList();
            toolBarBase.ImageList = imageListBase;
            TitleBar = FrmList.NewTitleBar();
            Controls.Add(TitleBar);
            Controls.Add(toolBarBase);
        }
    }
}
