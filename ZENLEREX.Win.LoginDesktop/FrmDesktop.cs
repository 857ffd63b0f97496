/*
 * The main MDI desktop. The constructor lays out the menu tree, splitter, report strip, call board
 * and status bar, then builds the tree from Menu.xml. Each leaf node carries its menu DataRow.
 * Double-click or Enter passes that row to OpenMenu, which creates the type by reflection, applies
 * MenuIndex and Parameters, then calls a method or shows the form modal or as a child.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.LoginDesktop
{
    /// <summary>
    /// 桌面:左边是Menu.xml生成的功能菜单,双击菜单项打开窗体;右边是公告栏,下方是我的报表;
    /// 不能最大化的对话框(如修改密码)以模式窗口打开,其他窗体作为子窗体
    /// </summary>
    public class FrmDesktop : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TreeView treeMenu;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.StatusBar statusBar1;

        public FrmDesktop(string sConnectInfo)
        {
            treeMenu = new TreeView();
            treeMenu.Dock = DockStyle.Left;
            treeMenu.Width = 220;
            treeMenu.Name = "treeMenu";
            treeMenu.DoubleClick += new EventHandler(treeMenu_DoubleClick);
            treeMenu.KeyDown += new KeyEventHandler(treeMenu_KeyDown);
            splitter1 = new Splitter();
            splitter1.Dock = DockStyle.Left;
            statusBar1 = new StatusBar();
            statusBar1.Text = StaticVariable.OperationUserName + "  " + StaticVariable.OperationCompanyName + "  "
                + StaticVariable.NewDateTime.ToString("yyyy-MM-dd") + "  " + sConnectInfo;
            IsMdiContainer = true;
            // 子窗体区域的下方是我的报表,右边是公告栏
            Controls.Add(new MyReport() { Dock = DockStyle.Bottom });
            Controls.Add(new FrmCallBoard() { Dock = DockStyle.Right });
            // Add order matters for docking: controls added last are laid out first. So the status
            // bar spans the full bottom, the tree takes the left edge with the splitter beside it,
            // and the report and call board share what remains.
            Controls.Add(splitter1);
            Controls.Add(treeMenu);
            Controls.Add(statusBar1);
            Text = StaticVariable.sDesktopTitle;
            Name = "FrmDesktop";
            Size = new Size(1024, 740);
            WindowState = FormWindowState.Maximized;
            LoadMenu();
        }

        /// <summary>
        /// 读取Menu.xml:每行有分组Group、标题Caption、类名TypeName,可选菜单索引MenuIndex、方法Method、参数Parameters(名称=值;...)
        /// </summary>
        private void LoadMenu()
        {
            DataSet dsMenu = new DataSet();
            // The file must exist beside the executable; its first table supplies one menu row per
            // entry.
            dsMenu.ReadXml(Application.StartupPath + @"\Menu.xml");
            TreeNode root = treeMenu.Nodes.Add(StaticVariable.sDesktopRootNode);
            foreach (DataRow dr in dsMenu.Tables[0].Rows)
            {
                TreeNode group = null;
                // Groups are matched by exact text, so rows (A,x), (B,y), (A,z) give group A with
                // x and z, and group B with y.
                foreach (TreeNode n in root.Nodes)
                {
                    if (n.Text == dr["Group"].ToString()) group = n;
                }
                if (group == null) group = root.Nodes.Add(dr["Group"].ToString());
                // Only leaf nodes get a DataRow Tag; root and group nodes keep a null Tag, so
                // double-clicking them does nothing.
                group.Nodes.Add(dr["Caption"].ToString()).Tag = dr;
            }
            treeMenu.ExpandAll();
        }

        private void treeMenu_DoubleClick(object sender, EventArgs e)
        {
            if (treeMenu.SelectedNode != null && treeMenu.SelectedNode.Tag != null) OpenMenu((DataRow)treeMenu.SelectedNode.Tag);
        }

        private void treeMenu_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter takes the same path as a double-click.
            if (e.KeyCode == Keys.Enter) treeMenu_DoubleClick(sender, e);
        }

        /// <summary>
        /// 按类名建立对象,设置菜单索引和参数,调用方法或作为子窗体显示
        /// </summary>
        public object OpenMenu(DataRow drMenu)
        {
            string sTypeName = drMenu["TypeName"].ToString().Trim();
            // The type is looked up first in ZENLEREX.Client, then by the bare name, which also
            // accepts an assembly-qualified name.
            Type type = Type.GetType(sTypeName + ", ZENLEREX.Client") ?? Type.GetType(sTypeName);
            if (type == null)
            {
                MessageWindow.Show("没有找到" + sTypeName + "！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            // The type needs a public parameterless constructor.
            object o = Activator.CreateInstance(type);
            if (o is IMenuIndex && Value(drMenu, "MenuIndex") != string.Empty) ((IMenuIndex)o).MenuIndex = Value(drMenu, "MenuIndex");
            // An empty Parameters value splits into one empty entry, which is skipped. "A=1;B=x=y"
            // sets A to "1" and B to "x=y", since only the first '=' splits.
            foreach (string sParameter in Value(drMenu, "Parameters").Split(';'))
            {
                int i = sParameter.IndexOf('=');
                if (i > 0) SetMember(o, sParameter.Substring(0, i).Trim(), sParameter.Substring(i + 1).Trim());
            }
            // A Method entry takes precedence, and the method is invoked with no arguments. An
            // object that is not a Form and has no Method is only created and returned.
            if (Value(drMenu, "Method") != string.Empty)
                type.GetMethod(Value(drMenu, "Method")).Invoke(o, null);
            else if (o is Form && !((Form)o).MaximizeBox)
                ((Form)o).ShowDialog(this);
            else if (o is Form)
            {
                ((Form)o).MdiParent = this;
                ((Form)o).Show();
            }
            return o;
        }

        private static string Value(DataRow dr, string sColumn)
        {
            // A missing column reads as empty, making every optional menu field safe to test
            // against string.Empty.
            return dr.Table.Columns.Contains(sColumn) ? dr[sColumn].ToString().Trim() : string.Empty;
        }

        /// <summary>
        /// 设置公共属性或字段;值KjYear、Period、NewDateTime、OperationCompanyID取登录信息,
        /// DataTable类型的值写作 名称:值,名称:值 ,成为条件表QueryCondition
        /// </summary>
        private static void SetMember(object o, string sName, string sValue)
        {
            sValue = UserControl.MyInputText.GetDefaultValue(sValue, 0);
            // Properties are looked up before fields; the name must match a public property or
            // field of the object.
            PropertyInfo p = o.GetType().GetProperty(sName);
            FieldInfo f = o.GetType().GetField(sName);
            Type t = p != null ? p.PropertyType : f.FieldType;
            object oValue;
            if (t == typeof(DataTable))
            {
                DataTable dt = new DataTable("QueryCondition");
                dt.Columns.Add("Name");
                dt.Columns.Add("Value");
                // Pairs split on ',' then at the first ':', so "CusCode:C01,Type:A" gives two
                // condition rows; entries without a name before ':' are dropped.
                foreach (string s in sValue.Split(','))
                {
                    int i = s.IndexOf(':');
                    if (i > 0) dt.Rows.Add(new object[] { s.Substring(0, i), s.Substring(i + 1) });
                }
                oValue = dt;
            }
            else
                oValue = Convert.ChangeType(sValue, t);
            if (p != null) p.SetValue(o, oValue, null);
            else f.SetValue(o, oValue);
        }
    }
}
