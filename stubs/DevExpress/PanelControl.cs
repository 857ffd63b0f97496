// Replaces DevExpress.XtraEditors.PanelControl from the commercial DevExpress XtraEditors
// library, which is not available here. This is a small stand-in written from this project's
// calls (FrmCallBoard.cs, MyReport.cs in folder 009): a plain Panel that accepts the designer's
// BeginInit/EndInit.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
