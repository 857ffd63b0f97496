/*
 * Edits one record, keyed by SortCode, through a web service. On load in Edit or Browse state, or
 * in copy mode, it queries the record and fills the inputs; if that query fails or returns no row,
 * further operations are blocked. Saving validates the inputs and sends an insert or an update
 * request, chosen by the operation state. After a successful save it queries the record again to
 * refresh QueryData when that is set. Each query request borrows the shared QueryCondition table
 * and must detach it before the request is disposed.
 */
using System ;
using System.Drawing ;
using System.ComponentModel ;
using System.Windows.Forms ;
using ZENLEREX.Win.Common ;
using System.Data ;
namespace ZENLEREX.Client.PM
{
	public class PM_SortEdit : ZENLEREX.Win.Frm.FrmCommonlyInput
	{

		#region Components Designer generated code
		private System.ComponentModel.Container components = null ;
		public PM_SortEdit()
		{
			InitializeComponent();
		}
		
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null ) components.Dispose() ;
			base.Dispose( disposing ) ;
		}

		private void InitializeComponent()
		{
			CancelOperationButton.Location = new System.Drawing.Point( 349, 14 ) ;
			CancelOperationButton.Name = "CancelOperationButton" ;
			CancelOperationButton.Size = new System.Drawing.Size ( 80, 18 ) ;
			CancelOperationButton.Click += new System.EventHandler( CancelOperationButton_Click ) ;
			SaveButton.Location = new System.Drawing.Point( 270, 14 ) ;
			SaveButton.Name = "SaveButton" ;
			SaveButton.Click += new System.EventHandler( SaveButton_Click ) ;
			this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 ) ;
			this.ClientSize = new System.Drawing.Size( 418, 271 ) ;
			this.InputControlsStylesCode = "PM_SortEdit" ;
			this.Name = "PM_SortEdit" ;
			this.QueryConditionObjectCode = "SortCode" ;
			this.ServerInsertOperationObjectCode = "PM_Sort_Insert" ;
			this.ServerQueryOperationObjectCode = "PM_Sort_QueryOne" ;
			this.ServerUpdateOperationObjectCode = "PM_Sort_Update" ;
			this.Text = "FrmCommonlyInput---新增" ;
			this.OperationStateChange += new System.EventHandler( PM_SortEdit_OperationStateChange ) ;
			this.Load += new System.EventHandler(PM_SortEdit_Load);
		}

		#endregion
		private bool SaveOperation()
		{
			// Returns false before any server call when input validation fails.
			if ( !CommonlyInputDataValidity() ) return false ;
			bool ReturnValue = false ;
			DataSet ServerInDataSet = null ;
			if ( OperationState == StaffFormOperationState.New )
			{
				ServerInDataSet = new AccessDataSet().CreatInDataSet( ServerInsertOperationObjectCode ) ;
				CommonlyInputGetData( ServerInDataSet ) ;
			}
			
			if ( OperationState == StaffFormOperationState.Edit )
			{
				ServerInDataSet = new AccessDataSet().CreatInDataSet( ServerUpdateOperationObjectCode ) ;
				CommonlyInputGetData( ServerInDataSet ) ;
			}

			DataSet ServerOutDataSet = null ;
			// On failure the message shown comes from the first row of the output's Exception
			// table.
			if ( StaticVariable.sZENLEREXWebService.Execute( ServerInDataSet, ref ServerOutDataSet ) )
			{
				if ( QueryData != null )
				{
					// Runs only when QueryData is set, and passes the main table from the re-query
					// to UpdateQueryData.
					UpdateQueryCondition() ;
					DataSet TempDataSet ;
					if ( QueryOperation( ServerQueryOperationObjectCode, out TempDataSet ) )
					{
						UpdateQueryData( TempDataSet.Tables[MainTableName] ) ;
					}
				}
				// The save counts as successful once Execute succeeds, even if the refresh query
				// after it fails.
				ReturnValue = true ;

				MessageWindow.Show ( "保存完毕！", StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Information ) ;
			}
			else
			{
				MessageWindow.Show ( ServerOutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Error ) ;
			}
			return ReturnValue ;
		}
		private bool BrowseOperation()
		{
			DataSet ServerOutDataSet ;
			if ( QueryOperation( this.ServerQueryOperationObjectCode, out ServerOutDataSet ) )
			{
				// 检查删除
				if ( ServerOutDataSet.Tables[MainTableName].Rows.Count == 0 )
				{
					MessageWindow.Show ( "当前记录已被删除！", StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Error ) ;
					return false ;
				}
				else
				{
					// Fills the inputs from the whole output data set, not only its main table.
					CommonlyInputBrowseData( ServerOutDataSet ) ;
					return true ;
				}
			}
			else
			{
				return false ;
			}
		}
		private bool QueryOperation( string ObjectCode, out DataSet OutDataSet )
		{
			DataSet ServerInDataSet = new AccessDataSet().CreatInDataSet( ObjectCode ) ;
			// 将 QueryCondition 放到ServerIn DataSet中
			ServerInDataSet.Tables.Add ( this.QueryCondition ) ;
			OutDataSet = null ;
			if ( StaticVariable.sZENLEREXWebService.Execute( ServerInDataSet, ref OutDataSet ) )
			{
				// 重要：注意，需要将QueryCondition 在ServerInDataSet中移除，否则InDataSet.dispose()后 QueryCondition也将被清除
				ServerInDataSet.Tables.Remove ( "QueryCondition" ) ;
				ServerInDataSet.Dispose () ;
				return true ;
			}
			else
			{
				// The table is detached on the failure path too, and before the message is shown,
				// for the same reason as above.
				ServerInDataSet.Tables.Remove ( "QueryCondition" ) ;
				ServerInDataSet.Dispose () ;
				MessageWindow.Show ( OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Error ) ;
				return false ;
			}
		}
		private void PM_SortEdit_Load(object sender, System.EventArgs e)
		{
			// Copy mode loads the existing record into the inputs even when the state is not Edit
			// or Browse.
			if ( this.OperationState == StaffFormOperationState.Edit || this.OperationState == StaffFormOperationState.Browse || this.Copy )
			{
				if ( !BrowseOperation() )
				{
					// A failed load, or a load that finds no row, clears IsAllowOperation.
					this.IsAllowOperation = false ;
				}
			}
		}
		private void SaveButton_Click( object sender, System.EventArgs e )
		{
			if ( SaveOperation() )
			{				
				// After a save in New state the form stays open for another entry; in any other
				// state it closes.
				if ( OperationState == StaffFormOperationState.New )
					OperationState = StaffFormOperationState.New ;//重置为NEW，否则会报出客户方法错误
				else
					this.Close() ;
			}
		}
		private void CancelOperationButton_Click( object sender, System.EventArgs e )
		{
			this.Close() ;
		}
		private void PM_SortEdit_OperationStateChange(object sender, System.EventArgs e)
		{
			// Save is only disabled here, on a change to Browse; changes to other states leave its
			// enabled state as it is.
			if ( this.OperationState == StaffFormOperationState.Browse )
				SaveButton.Enabled = false ;
		}
	}
}
