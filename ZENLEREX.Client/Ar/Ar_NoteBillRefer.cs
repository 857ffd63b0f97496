/*
 * Selection dialog whose only code runs the designer setup in its constructor.
 */
namespace ZENLEREX.Client.Ar
{
    public partial class Ar_NoteBillRefer : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
    {
        public Ar_NoteBillRefer()
        {
            InitializeComponent();
        }
    }
}
