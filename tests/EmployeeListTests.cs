/*
 * Drives the employee grid page over HTTP and checks it against a PostgreSQL table that is rebuilt
 * before each test. The constructor resets the table from its SQL script and then fetches the
 * page, so every test starts from the same rows and a fresh page. Sql and DbTitle open their own
 * connections to change or read the table behind the page's back. That is how the tests act as a
 * second writer and tell an in-memory edit from a saved one. Row picks a grid line by the employee
 * id in its second cell.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Npgsql;
using Xunit;

/// <summary>
/// 001 over HTTP against the running host, the database laid anew from the part's SQL file for
/// each test.
/// </summary>
public class EmployeeListTests
{
	const string Page = "http://localhost/ConcurrencyADONet2/EmployeeList.aspx";
	const string Db = "Host=localhost;Database=employees;Username=concurrency;Password=concurrency";
	readonly Browser browser = new Browser();

	public EmployeeListTests()
	{
		// Dropping the table first lets the script build it again, even when an earlier test left
		// rows edited or saved.
		Sql("DROP TABLE IF EXISTS employees; " + File.ReadAllText(Repo.PathOf("001_ConcurrencyADONet2", "db", "employees.sql")));
		// The first GET comes after the reset, so the page's first read of the table sees the
		// seeded rows.
		browser.Get(Page);
	}

	static void Sql(string sql)
	{
		using (var connection = new NpgsqlConnection(Db))
		using (var command = new NpgsqlCommand(sql, connection))
		{
			connection.Open();
			command.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// Reads the stored title straight from the table, bypassing the page, so a test can see
	/// whether an edit was saved or only held by the page.
	/// </summary>
	static string DbTitle(int id)
	{
		using (var connection = new NpgsqlConnection(Db))
		using (var command = new NpgsqlCommand("SELECT title FROM employees WHERE employeeid = @id", connection))
		{
			command.Parameters.AddWithValue("id", id);
			connection.Open();
			return (string)command.ExecuteScalar();
		}
	}

	/// <summary>The grid's row for this employee: its cells after the button column.</summary>
	List<string> Row(string grid, int id) => browser.Rows(grid).FirstOrDefault(r => r.Count > 1 && r[1] == id.ToString());

	/// <summary>
	/// Puts a row into edit mode and posts Update with a new title, adding a first name only when
	/// one is given. The Edit button index is id - 1, so this relies on the grid listing employees
	/// in id order from 1; for example, id 2 clicks the second Edit button.
	/// </summary>
	void EditTitle(int id, string title, string firstName = null)
	{
		browser.Click("Edit", id - 1);
		var fields = new Dictionary<string, string> { { "txtTitle", title } };
		if (firstName != null)
			fields["txtFirstName"] = firstName;
		browser.Click("Update", 0, fields);
	}

	[Fact]
	public void FirstRequestListsTheEmployees()
	{
		Assert.Equal(6, browser.Rows("grdEmployees").Count);
		// Row keeps the leading cell that comes before the id, so Skip(1) starts the comparison at
		// the id.
		Assert.Equal(new[] { "2", "Andrew", "Fuller", "Vice President, Sales", "1952-02-19", "1992-08-14", "3457" }, Row("grdEmployees", 2).Skip(1));
	}

	[Fact]
	public void EditAndUpdateChangeTheRowInMemoryOnly()
	{
		browser.Click("Edit", 1);
		Assert.Contains("txtTitle", browser.Html);
		browser.Click("Cancel");
		Assert.DoesNotContain("txtTitle", browser.Html);

		EditTitle(2, "Chief Executive");
		// Index 4 is the title, after the id and the two name cells.
		Assert.Equal("Chief Executive", Row("grdEmployees", 2)[4]);
		Assert.DoesNotContain("txtTitle", browser.Html);
		// The table still holds the old title, because Update only changes the page's copy until
		// Save.
		Assert.Equal("Vice President, Sales", DbTitle(2));
	}

	[Fact]
	public void DateThatDoesNotParseLeavesTheRowUnchanged()
	{
		browser.Click("Edit", 1);
		// The birth date is written day first, a form the page's date parse rejects, so Update
		// must report the error in the label instead of failing the request.
		browser.Click("Update", 0, new Dictionary<string, string> { { "txtTitle", "Chief Executive" }, { "txtBirthDate", "19/02/1952" } });
		Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
		Assert.Equal("String was not recognized as a valid DateTime.", browser.Text("lblMessage"));
		// The rejected value stays in the edit box, which shows the row is still in edit mode.
		Assert.Contains("value=\"19/02/1952\"", browser.Html);
		browser.Click("Cancel");
		// After Cancel, the title posted together with the bad date has not been kept.
		Assert.Equal("Vice President, Sales", Row("grdEmployees", 2)[4]);
	}

	[Fact]
	public void PostbackAfterTheSessionEndedReadsTheDatabaseAgain()
	{
		// The title is changed behind the page and the session is then dropped, so the next
		// postback shows the row as the database now holds it.
		Sql("UPDATE employees SET title = 'Retired' WHERE employeeid = 4");
		browser.EndSession();
		browser.Click("Cancel Changes");
		Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
		Assert.Equal("Retired", Row("grdEmployees", 4)[4]);
	}

	[Fact]
	public void CancelChangesRejectsEveryEdit()
	{
		EditTitle(2, "Chief Executive");
		EditTitle(3, "Sales Manager");
		browser.Click("Cancel Changes");
		Assert.Equal("Vice President, Sales", Row("grdEmployees", 2)[4]);
		Assert.Equal("Sales Representative", Row("grdEmployees", 3)[4]);
	}

	[Fact]
	public void ReloadFromDbShowsAnotherWritersChange()
	{
		Sql("UPDATE employees SET title = 'Retired' WHERE employeeid = 4");
		// Until it reloads, the page still shows the title it read before the outside change.
		Assert.Equal("Sales Representative", Row("grdEmployees", 4)[4]);
		browser.Click("Reload From DB");
		Assert.Equal("Retired", Row("grdEmployees", 4)[4]);
	}

	[Fact]
	public void SaveWritesTheEdits()
	{
		EditTitle(2, "Chief Executive");
		browser.Click("Save");
		Assert.Equal("Data Saved Successfully", browser.Text("lblMessage"));
		Assert.Equal("Chief Executive", DbTitle(2));
		// The modified-rows label is absent after a clean save.
		Assert.Null(browser.Text("lblModifiedAll"));
	}

	[Theory]
	[InlineData("optContinueUpdateOnError")]
	[InlineData("optRowUpdated")]
	public void RowChangedByAnotherWriterFailsAndTheOthersSave(string mode)
	{
		EditTitle(2, "Chief Executive");
		EditTitle(3, "Sales Manager");
		// Changing another column of row 3 behind the page makes the stored row differ from the
		// one the page read. The page's update for row 3 then matches no row, while row 2 still
		// saves.
		Sql("UPDATE employees SET extension = '9999' WHERE employeeid = 3");

		// Both update modes must give the same outcome: row 2 is saved and row 3 is reported.
		browser.Click("Save", 0, new Dictionary<string, string> { { "UpdateMode", mode } });

		Assert.Equal("Concurrency violation: the UpdateCommand affected 0 of the expected 1 records.", browser.Text("lblMessage"));
		Assert.Equal("Chief Executive", DbTitle(2));
		Assert.Equal("Sales Representative", DbTitle(3));
		Assert.NotNull(browser.Text("lblModifiedAll"));
		// Skip(1) drops each grid's header row, and column 0 holds the id.
		Assert.Equal(new[] { "2", "3" }, browser.Rows("grdModifiedAll").Skip(1).Select(r => r[0]));
		Assert.Equal(new[] { "2" }, browser.Rows("grdModifiedOK").Skip(1).Select(r => r[0]));
		// The three error grids show row 3 as the page first read it, as edited, and as the
		// database now holds it; in the last grid, cell 6 is the extension set above.
		Assert.Equal("Sales Representative", browser.Rows("grdErroredModifiedOriginal")[1][3]);
		Assert.Equal("Sales Manager", browser.Rows("grdErroredModifiedCurrent")[1][3]);
		List<string> inDb = browser.Rows("grdErroredInDB")[1];
		Assert.Equal(new[] { "3", "Sales Representative", "9999" }, new[] { inDb[0], inDb[3], inDb[6] });
	}

	[Theory]
	[InlineData("optContinueUpdateOnError")]
	[InlineData("optRowUpdated")]
	public void RowThatTheDatabaseRefusesShowsItsErrorNotAConcurrencyViolation(string mode)
	{
		// The first name has twelve characters, more than the column's varchar(10) allows, so the
		// database itself rejects the update.
		EditTitle(2, "Chief Executive", firstName: "Bartholomews");

		browser.Click("Save", 0, new Dictionary<string, string> { { "UpdateMode", mode } });

		// The label shows the PostgreSQL SQLSTATE and message. The title, sent in the same UPDATE,
		// is not stored either.
		Assert.Equal("22001: value too long for type character varying(10)", browser.Text("lblMessage"));
		Assert.Equal("Vice President, Sales", DbTitle(2));
	}
}
