/*
 * Data access for the employees table in PostgreSQL, through the connection string "Employees" of
 * Web.config. SaveEmployee updates optimistically: the UPDATE's WHERE compares every original
 * value, so a row that another writer changed since it was read affects no record. Such a row gets
 * a RowError and the other rows are still saved, either through the adapter's
 * ContinueUpdateOnError or through a RowUpdated handler that skips it.
 */
using System;
using System.Configuration;
using System.Data;
using Npgsql;
using NpgsqlTypes;

namespace ConcurrencyADONet2
{
	public class Employee
	{
		private const string SelectEmployees =
			"SELECT employeeid AS \"EmployeeID\", firstname AS \"FirstName\", lastname AS \"LastName\", title AS \"Title\", " +
			"birthdate AS \"BirthDate\", hiredate AS \"HireDate\", extension AS \"Extension\" FROM employees";

		private const string UpdateEmployee =
			"UPDATE employees SET firstname = @FirstName, lastname = @LastName, title = @Title, " +
			"birthdate = @BirthDate, hiredate = @HireDate, extension = @Extension " +
			"WHERE employeeid = @Original_EmployeeID AND firstname IS NOT DISTINCT FROM @Original_FirstName " +
			"AND lastname IS NOT DISTINCT FROM @Original_LastName AND title IS NOT DISTINCT FROM @Original_Title " +
			"AND birthdate IS NOT DISTINCT FROM @Original_BirthDate AND hiredate IS NOT DISTINCT FROM @Original_HireDate " +
			"AND extension IS NOT DISTINCT FROM @Original_Extension";

		private const string ConcurrencyError = "Concurrency violation: the UpdateCommand affected 0 of the expected 1 records.";

		private static string ConnectionString
		{
			get { return ConfigurationManager.ConnectionStrings["Employees"].ConnectionString; }
		}

		/// <summary>
		/// Every employee, ordered by id.
		/// </summary>
		public dsEmployee GetEmployee()
		{
			dsEmployee ds = new dsEmployee();
			using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(SelectEmployees + " ORDER BY employeeid", ConnectionString))
				adapter.Fill(ds.Employee);
			return ds;
		}

		/// <summary>
		/// The employee's row as it stands in the database now, or null when it is gone.
		/// </summary>
		public dsEmployee.EmployeeRow GetEmployee(int employeeID)
		{
			dsEmployee ds = new dsEmployee();
			using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(SelectEmployees + " WHERE employeeid = @EmployeeID", ConnectionString))
			{
				adapter.SelectCommand.Parameters.AddWithValue("EmployeeID", employeeID);
				adapter.Fill(ds.Employee);
			}
			return ds.Employee.Rows.Count > 0 ? (dsEmployee.EmployeeRow)ds.Employee.Rows[0] : null;
		}

		/// <summary>
		/// Sends the changed rows to the database and returns the same dataset, its failed rows
		/// carrying their RowError.
		/// </summary>
		public dsEmployee SaveEmployee(dsEmployee changes, bool continueUpdateOnError)
		{
			using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
			using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter())
			{
				NpgsqlCommand update = new NpgsqlCommand(UpdateEmployee, connection);
				update.UpdatedRowSource = UpdateRowSource.None;
				AddParameter(update, "EmployeeID", NpgsqlDbType.Integer, DataRowVersion.Original, "Original_");
				foreach (string column in new string[] { "FirstName", "LastName", "Title", "Extension" })
				{
					AddParameter(update, column, NpgsqlDbType.Varchar, DataRowVersion.Current, "");
					AddParameter(update, column, NpgsqlDbType.Varchar, DataRowVersion.Original, "Original_");
				}
				foreach (string column in new string[] { "BirthDate", "HireDate" })
				{
					AddParameter(update, column, NpgsqlDbType.Timestamp, DataRowVersion.Current, "");
					AddParameter(update, column, NpgsqlDbType.Timestamp, DataRowVersion.Original, "Original_");
				}
				adapter.UpdateCommand = update;

				if (continueUpdateOnError)
					adapter.ContinueUpdateOnError = true;
				else
					adapter.RowUpdated += new NpgsqlRowUpdatedEventHandler(OnRowUpdated);

				adapter.Update(changes.Employee);
			}
			return changes;
		}

		private static void AddParameter(NpgsqlCommand command, string column, NpgsqlDbType type, DataRowVersion version, string prefix)
		{
			NpgsqlParameter parameter = command.Parameters.Add(prefix + column, type);
			parameter.SourceColumn = column;
			parameter.SourceVersion = version;
		}

		/// <summary>
		/// A row whose UPDATE ran without error and found no record (which some adapters already
		/// report as a DBConcurrencyException) was changed by another writer: it keeps its edits and
		/// an error, and the update goes on with the next row. An UPDATE that the database refused is
		/// left to the adapter, which throws the database's exception.
		/// </summary>
		private static void OnRowUpdated(object sender, NpgsqlRowUpdatedEventArgs e)
		{
			if (e.StatementType == System.Data.StatementType.Update && (e.Errors == null || e.Errors is DBConcurrencyException) && e.RecordsAffected == 0)
			{
				e.Row.RowError = ConcurrencyError;
				e.Status = UpdateStatus.SkipCurrentRow;
			}
		}
	}
}
