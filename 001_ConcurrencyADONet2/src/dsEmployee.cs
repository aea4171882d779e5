/*
 * Typed dataset of the employees that EmployeeList edits: one table, "Employee", keyed by
 * EmployeeID, whose rows are EmployeeRows. Clone and GetChanges keep both types, since the table
 * creates its own kind of instance and row.
 */
using System;
using System.Data;

namespace ConcurrencyADONet2
{
	public class dsEmployee : DataSet
	{
		public dsEmployee()
		{
			Tables.Add(new EmployeeDataTable());
		}

		public EmployeeDataTable Employee
		{
			get { return (EmployeeDataTable)Tables["Employee"]; }
		}

		public class EmployeeDataTable : DataTable
		{
			public EmployeeDataTable() : base("Employee")
			{
				DataColumn id = Columns.Add("EmployeeID", typeof(int));
				Columns.Add("FirstName", typeof(string));
				Columns.Add("LastName", typeof(string));
				Columns.Add("Title", typeof(string));
				Columns.Add("BirthDate", typeof(DateTime));
				Columns.Add("HireDate", typeof(DateTime));
				Columns.Add("Extension", typeof(string));
				PrimaryKey = new DataColumn[] { id };
			}

			protected override DataTable CreateInstance()
			{
				return new EmployeeDataTable();
			}

			protected override Type GetRowType()
			{
				return typeof(EmployeeRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new EmployeeRow(builder);
			}
		}

		public class EmployeeRow : DataRow
		{
			internal EmployeeRow(DataRowBuilder builder) : base(builder)
			{
			}

			public int EmployeeID
			{
				get { return (int)this["EmployeeID"]; }
				set { this["EmployeeID"] = value; }
			}
		}
	}
}
