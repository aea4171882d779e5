/*
 * Keeps a typed employee dataset in Session["oDs"] across postbacks and lets the user edit its
 * rows through grdEmployees without touching the database until Save is pressed. The first request
 * loads every employee through Employee.GetEmployee and stores the dataset in session. Later
 * requests restore it in Page_Load, and each handler writes it back before calling BindGrid, which
 * always rebinds from session. On save, only the changed rows go to Employee.SaveEmployee and the
 * result is merged back. If rows failed, ShowConcurrency fills five diagnostic grids that compare
 * all edits, accepted edits, the original and edited values of failed rows, and their current
 * database values.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;

/// <summary>
/// Pagina che espone elenco di impiegati
/// </summary>
namespace ConcurrencyADONet2
{
	public class EmployeeList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid grdEmployees;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.Button btnReloadFromDB;
		protected System.Web.UI.WebControls.Button btnCancelChanges;
		protected System.Web.UI.WebControls.DataGrid grdErroredInDB;
		protected System.Web.UI.WebControls.Label lblModifiedOK;
		protected System.Web.UI.WebControls.DataGrid grdModifiedOK;
		protected System.Web.UI.WebControls.Label lblErroredModifiedOriginal;
		protected System.Web.UI.WebControls.Label lblErroredModifiedCurrent;
		protected System.Web.UI.WebControls.DataGrid grdErroredModifiedOriginal;
		protected System.Web.UI.WebControls.Label lblErroredInDB;
		protected System.Web.UI.WebControls.DataGrid grdErroredModifiedCurrent;
		protected System.Web.UI.WebControls.Label lblModifiedAll;
		protected System.Web.UI.WebControls.DataGrid grdModifiedAll;
		protected System.Web.UI.WebControls.RadioButton optContinueUpdateOnError;
		protected System.Web.UI.WebControls.RadioButton optRowUpdated;
		/// <summary>
		/// The instance created in InitializeComponent is replaced on every request, from session
		/// in Page_Load or from the database in GetEmployees, so handlers always work on the
		/// session copy.
		/// </summary>
		protected dsEmployee oDsAllEmployees;

		/// <summary>
		/// La pagina č stata inizializzata e si preparano 
		/// l'elenco degli impiegati
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request reads the database; postbacks reuse the session dataset so
			// in-memory edits survive between requests.
			if(!Page.IsPostBack)
			{
				//	recupera l'elenco degli impiegati dal database
				GetEmployees();
				//	valorizza la griglia con l'elenco
				BindGrid(true);
			}
			else
			{	//	in caso di postback riusa il dataset precaricato in sessione
				lblMessage.Text = "";
				// If the session entry is gone (the session expired), the dataset is read again
				// from the database, as on the first request.
				if(Session["oDs"] == null)
					GetEmployees();
				oDsAllEmployees = (dsEmployee)Session["oDs"];
				DataView oView = new DataView(oDsAllEmployees.Employee);
				// The data source is set without binding; the click and grid handlers that run
				// after Load rebind through BindGrid.
				grdEmployees.DataSource = oView;

				//curiosita' interessante: 
				//	se non azzero la data view esporrŕ il rowfilter del datagrid dedicato agli aggiornamenti smarriti
				//	che č diverso dai filtri del datagrid
				grdModifiedAll.DataSource = null;
				// Binding null clears rows rendered by an earlier save, so diagnostic grids stay
				// empty unless ShowConcurrency refills them in this same request.
				grdModifiedAll.DataBind();
				//se non azzero la data view esporrŕ il rowfilter del datagrid dedicato agli aggiornamenti confirmati
				//che č diverso dai filtri del datagrid
				grdModifiedOK.DataSource = null;
				grdModifiedOK.DataBind();
				//se non azzero la data view esporrŕ il rowfilter del datagrid dedicato alle modifiche smarrite
				//che č diverso dai filtri del datagrid
				grdErroredModifiedOriginal.DataSource = null;
				grdErroredModifiedOriginal.DataBind();
				//se non azzero la data view esporrŕ il rowfilter del datagrid dedicato alle modifiche smarrite
				//che č diverso dai filtri del datagrid
				grdErroredModifiedCurrent.DataSource = null;
				grdErroredModifiedCurrent.DataBind();
				//se non azzero la data view esporrŕ il rowfilter del datagrid dedicato ai valori nel database
				//che č diverso dai filtri del datagrid
				grdErroredInDB.DataSource = null;
				grdErroredInDB.DataBind();
            }
			// The labels are hidden on every request; ShowConcurrency runs after Load and turns
			// them back on only when a save reports row errors.
			lblModifiedAll.Visible = false;			
			lblModifiedOK.Visible = false;			
			lblErroredModifiedCurrent.Visible = false;			
			lblErroredModifiedOriginal.Visible = false;			
			lblErroredInDB.Visible = false;			
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Inizializza i componenti grafici
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.oDsAllEmployees = new dsEmployee();
            ((System.ComponentModel.ISupportInitialize)(this.oDsAllEmployees)).BeginInit();
            this.oDsAllEmployees.DataSetName = "oDsAllEmployees";
            this.oDsAllEmployees.Locale = new System.Globalization.CultureInfo("en-US");
            this.grdEmployees.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grdEmployees_CancelCommand);
            this.grdEmployees.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grdEmployees_EditCommand);
            this.grdEmployees.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grdEmployees_UpdateCommand);
            this.btnCancelChanges.Click += new System.EventHandler(this.btnCancelChanges_Click);
            this.btnReloadFromDB.Click += new System.EventHandler(this.btnReloadFromDB_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            ((System.ComponentModel.ISupportInitialize)(this.oDsAllEmployees)).EndInit();
        }
		#endregion

		/// <summary>
		/// Inizia edit del datagrid
		/// Per il record specificato dal datagrid applica modalitŕ di update
		/// </summary>
		protected void grdEmployees_EditCommand(object source, DataGridCommandEventArgs e) 
		{
			// Set the ItemIndex property to the Item index of the DataGrid
			// item that was clicked. This item will be displayed in editing
			// mode.
			grdEmployees.EditItemIndex = e.Item.ItemIndex; 

			// Rebind the data to the grid to show the data in edit mode
			BindGrid(false);
		}

		/// <summary>
		/// Aggiorna record in memoria per il record corrente del datagrid
		/// 
		/// Recupera il dataset in memoria e poi agisce sul record
		/// che stava modificando l'utente
		/// </summary>
		protected void grdEmployees_UpdateCommand(object source, DataGridCommandEventArgs e) 
		{
			//	recupera il ds precaricato in memoria
			oDsAllEmployees = (dsEmployee)Session["oDs"];
			//
			// Extract the values in the DataGrid row
			//
			Label lblEmployeeID = (Label)e.Item.FindControl("lblEmployeeID");
			// The key comes from a label rather than a text box, so the user cannot change which
			// row gets updated.
			int employeeID = Convert.ToInt32(lblEmployeeID.Text);
			TextBox txtFirstName = (TextBox)e.Item.FindControl("txtFirstName");
			string strFirstName = txtFirstName.Text;
			TextBox txtLastName = (TextBox)e.Item.FindControl("txtLastName");
			string strLastName = txtLastName.Text;
			TextBox txtTitle = (TextBox)e.Item.FindControl("txtTitle");
			string strTitle = txtTitle.Text;
			TextBox txtBirthDate = (TextBox)e.Item.FindControl("txtBirthDate");
			// Text that cannot be parsed as a date is reported through lblMessage before any row
			// value is assigned, so the in-memory row stays unchanged and the row stays in edit.
			DateTime datBirthDate, datHireDate;
			try
			{
				datBirthDate = Convert.ToDateTime(txtBirthDate.Text);
				TextBox txtHireDate = (TextBox)e.Item.FindControl("txtHireDate");
				datHireDate = Convert.ToDateTime(txtHireDate.Text);
			}
			catch (FormatException exc)
			{
				lblMessage.Text = exc.Message;
				return;
			}
			TextBox txtExtension = (TextBox)e.Item.FindControl("txtExtension");
			string strExtension = txtExtension.Text;
				
			//	trova la riga nel dataset con la pk specificata e 
			//	massaggia i valori in memoria
			dsEmployee.EmployeeRow row = 
                (dsEmployee.EmployeeRow)oDsAllEmployees.Employee.Rows.Find(employeeID);
			// Rows.Find looks up the table's primary key and returns null when no row matches.
			// These assignments mark the row Modified and keep its Original version, which the
			// save later compares against the database.
			row["FirstName"] = strFirstName;
			row["LastName"] = strLastName;
			row["Title"] = strTitle;
			row["BirthDate"] = datBirthDate;
			row["HireDate"] = datHireDate;
			row["Extension"] = strExtension;

			//	salva il dataset alla fine delle modifiche
			//	in modo che abbiano vita le modifiche fatte
			Session["oDs"] = oDsAllEmployees;

			//	flag per grid refresh, tutte le modifiche 
			//	vengono fatte solo in memoria, senza update al DB
			BindGrid(true);
		}

		/// <summary>
		/// la modifica č stata cancellata
		/// </summary>
		protected void grdEmployees_CancelCommand(object source, DataGridCommandEventArgs e) 
		{
			// Only grid edit mode is dropped; the dataset is not touched, so earlier in-memory
			// edits remain.
			BindGrid(true);
		}

		/// <summary>
		/// annulla tutte le modifiche fatte in memoria 
		/// </summary>
		private void btnCancelChanges_Click(object sender, System.EventArgs e)
		{
			//	reject di tutte le modifiche fatte in memoria (anche quelle annullate)
			oDsAllEmployees.Employee.RejectChanges();

			// RejectChanges restores every row in the table to its Original version and clears the
			// Modified state, so a following save finds nothing to send.
			Session["oDs"] = oDsAllEmployees;
			BindGrid(true);
		}

		/// <summary>
		/// recupera newdata dal database
		/// </summary>
		private void btnReloadFromDB_Click(object sender, System.EventArgs e)
		{
			//	reject di tutte le modifiche fatte in memoria (anche quelle annullate)
			oDsAllEmployees.Employee.RejectChanges();

			// GetEmployees replaces both the dataset and the session entry with fresh database
			// rows, so the rejected copy stored here is only kept until that call.
			Session["oDs"] = oDsAllEmployees;

			//	riempi dataset dal database
			GetEmployees();
			//	aggiorna griglia
			BindGrid(true);
		}

		/// <summary>
		/// salva tutte le modifiche fatte 
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Any exception raised during the save is reported through lblMessage instead of
			// escaping the page.
			try
			{
				//	recupera il dataset in sessione
				oDsAllEmployees = (dsEmployee)Session["oDs"];

				// controlla se ci sono modifiche da fare
				if(!oDsAllEmployees.HasChanges())
					return;

				// If neither radio button is checked, the flag stays false, the same as choosing
				// optRowUpdated.
				bool bContinueUpdate = false;
				if(optContinueUpdateOnError.Checked)
					bContinueUpdate = true;
				else if(optRowUpdated.Checked)
					bContinueUpdate = false;

				Employee oEmployee = new Employee();
				// GetChanges returns only added, modified and deleted rows. It would return null
				// with no changes, which the HasChanges guard above rules out.
				dsEmployee oDsChanges = (dsEmployee)oDsAllEmployees.GetChanges();
				// The returned dataset replaces the change set, and rows that clashed carry a
				// RowError.
				oDsChanges = oEmployee.SaveEmployee(oDsChanges, bContinueUpdate); 
				oEmployee = null;

				if(oDsChanges.HasErrors)
				{//	ci sono stati problemi di concorrenza su certe righe
					//	quindi lancia il confronto fra i valori in memoria ed 
					//	i valori freschi del db
					ShowConcurrency(oDsChanges.Employee);
					// Only the first failed row's message is shown, even when several rows failed.
					lblMessage.Text = oDsChanges.Employee.GetErrors()[0].RowError;
				}
				else
					lblMessage.Text = "Data Saved Successfully";
						
				//	il result set č parziale, visto che in alcuni casi
				//	sono state saltate righe con errori di concorrenza
				//	per cui resituisce results parziale e poi esegue il merge
				//	con altri pickup che vengono fatti da un'altra parte
				//	mi riferisco in questo caso a ShowConcurrency
				//
				//	altro problema:
				//	dopo una update le modifiche che non sono state incluse 
				//	nel risulatato diventano smarrite ed anche se sono 
				//	ancora in memoria risultano smarrite
				oDsAllEmployees.Merge(oDsChanges.Employee);
				// Merge has already matched the returned rows by primary key and copied their
				// values, row states and errors into the session dataset, so the change set is no
				// longer needed.
				oDsChanges.Dispose();

				// salva il dataset alla fine delle modifiche
				// in modo che abbiano vita le modifiche fatte
				Session["oDs"] = oDsAllEmployees;

				// Rebinding drops edit mode and shows the merged values.
				BindGrid(true);
			}
			catch (Exception exc)
			{
				// Only the message is shown, and the session is not rewritten.
				lblMessage.Text = exc.Message;
			}
		}

		/// <summary>
		/// Gestione errori di concorrenza
		/// </summary>
		private void ShowConcurrency(dsEmployee.EmployeeDataTable oTblEmp)
		{
			// oDsAllEmployees has not been merged yet here, so its GetChanges still holds every
			// pending edit, both the ones that saved and the ones that clashed.
			if(oTblEmp.HasErrors)
			{//	ci sono stati problemi di concorrenza su certe righe 
				//	quindi lancia il confronto fra i valori in memoria ed
				//	i valori freschi del db
				//
				//	i non processati restano in oTblEmp, da cui derivano altri due insiemi
				//	uno contiene i nuovi valori del database che non sono stati incorporati
				//	l'altro contiene i valori che erano in memoria
				//	visto che oTblEmp continene i valori modificati che devono essere usati nel 
				//	valido result set per il merge in seguito

				//	preleva il ds con tutte le modifiche fatte e resettate nel result set
				dsEmployee oDsCaller = (dsEmployee)oDsAllEmployees.GetChanges();
				//	crea una copia del dataset
				dsEmployee oDsCallerSuspended = new dsEmployee();
				//	crea una copia del dataset
				dsEmployee oDsDbSuspended = new dsEmployee();

				//	ciclo di housekeeping, perchč le righe con errori sono da eliminare per
				//	aver la possibilitŕ di risottomettere un update con le righe pulite
				foreach(DataRow oRow in oTblEmp.GetErrors())
				{
					// For each failed row, the loop removes the row from oDsCaller so that it
					// keeps only accepted edits. It imports the row into oDsCallerSuspended,
					// keeping its original and edited versions. It imports the row's current
					// database state into oDsDbSuspended.
					dsEmployee.EmployeeRow oRowWithError = (dsEmployee.EmployeeRow)oRow;

					//	risottomette solo le righe che possono essere sottomesse di nuovo per un nuovo
					//	tentativo di update
					oDsCaller.Employee.Rows.Remove(oDsCaller.Employee.Rows.Find(oRowWithError.EmployeeID));

					//	la riga salvata in memoria, ed ora in errore per un'incoerenza di concorrenza
					oDsCallerSuspended.Employee.ImportRow(oRowWithError);

					// A new Employee is created for each failed row, so each failed row costs one
					// database read.
					Employee oEmployee = new Employee();
					//	la riga salvata sul database nel caso in cui la possa vedere e non sia stata cancellata
					oDsDbSuspended.Employee.ImportRow(oEmployee.GetEmployee(oRowWithError.EmployeeID));
					oEmployee = null;
				}

				//	attiva funzioni di debug
				lblModifiedAll.Visible = true;			
				// Turning the labels on here overrides the hiding done in Page_Load for this
				// request only.
				lblModifiedOK.Visible = true;			
				lblErroredModifiedCurrent.Visible = true;			
				lblErroredModifiedOriginal.Visible = true;			
				lblErroredInDB.Visible = true;			

				//	prepara griglia modifiche totali in memoria
				DataView oView = new DataView();
				// Example: rows 3 and 7 were edited and row 7 was changed by someone else. This
				// grid lists 3 and 7, grdModifiedOK lists only 3, the two errored grids show 7
				// before and after the user's edit, and grdErroredInDB shows 7 as currently
				// stored.
				oView.Table = oDsAllEmployees.Employee;
				oView.RowStateFilter = DataViewRowState.ModifiedCurrent;
				grdModifiedAll.DataSource = oView;
				grdModifiedAll.DataBind();

				//	prepara griglia modifiche OK
				oView = new DataView();
				// oDsCaller has already had the failed rows removed, so this view lists only edits
				// that were accepted.
				oView.Table = oDsCaller.Employee;
				oView.RowStateFilter = DataViewRowState.ModifiedCurrent;
				grdModifiedOK.DataSource = oView;
				grdModifiedOK.DataBind();

				//	prepara griglia con valori originali smarriti
				oView = new DataView();
				oView.Table = oDsCallerSuspended.Employee;
				// ModifiedOriginal shows the values read before editing, which no longer match the
				// database for these rows.
				oView.RowStateFilter = DataViewRowState.ModifiedOriginal;
				grdErroredModifiedOriginal.DataSource = oView;
				grdErroredModifiedOriginal.DataBind();

				//	prepara griglia con modifiche in memoria smarrite
				oView = new DataView();
				oView.Table = oDsCallerSuspended.Employee;
				// The same suspended rows, shown with the user's edited values.
				oView.RowStateFilter = DataViewRowState.ModifiedCurrent;
				grdErroredModifiedCurrent.DataSource = oView;
				grdErroredModifiedCurrent.DataBind();

				//	prepara griglia con i valori attuali nel database
				oView = new DataView();
				oView.Table = oDsDbSuspended.Employee;
				// CurrentRows shows the database values as just fetched, row by row against the
				// suspended edits.
				oView.RowStateFilter = DataViewRowState.CurrentRows;
				grdErroredInDB.DataSource = oView;
				grdErroredInDB.DataBind();
            }
		}

		/// <summary>
		/// Gestisce il binding del datagrid
		/// </summary>
		private void BindGrid(bool bCancelEdits)
		{
			// Default the edit item index to -1 (no edit)
			//	per sicurezza annullo tutti i tentativi di modifica
			//	delle righe in edit
			if (bCancelEdits)
				grdEmployees.EditItemIndex = -1;
			
			// BindGrid always rereads the session entry, so a handler must store its changes in
			// session before calling it, or the grid shows stale data.
			oDsAllEmployees = (dsEmployee)Session["oDs"];
			DataView oView= new DataView(oDsAllEmployees.Employee);
			grdEmployees.DataSource = oView;
			// The view has no filter or row state setting, so it shows the current version of
			// every row that is not deleted.
			grdEmployees.DataBind();
		}

		/// <summary>
		/// riempi dataset di impiegati 
		/// </summary>
		private void GetEmployees()
		{
			// The parameterless GetEmployee returns the whole employee dataset, unlike the
			// overload that takes an ID in ShowConcurrency.
			Employee oEmployees = new Employee();
			oDsAllEmployees = oEmployees.GetEmployee();

			//	precarica dataset in memoria in modo che sia sicuramente disponibile
			//	per i cicli di postback
			Session["oDs"] = oDsAllEmployees;
		}
	}
}
