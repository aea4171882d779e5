/*
 * Checks the loan calculator's monthly figures, then runs the built example program and looks for
 * the same figures in its output.
 */
using Teldetix.Utilities;
using Xunit;

public class MortgageCalcTests
{
	[Fact]
	public void MonthlyPartsAreCutToCentsAndSummed()
	{
		// Annual tax of 2400 and insurance of 1200 become 200 and 100 a month, so the total is
		// 1199.10 + 200 + 100.
		MortgagePayments m = new MortgageCalc().CalculateMortgage(200000, 30, 6, 2400, 1200);
		Assert.Equal(200, m.MonthlyTax);
		Assert.Equal(100, m.MonthlyInsurance);
		// 1199.1010... is cut, not rounded
		Assert.Equal(1199.10, m.MonthlyPI, 6);
		Assert.Equal(m.MonthlyPI + 200 + 100, m.MonthlyTotal, 6);
	}

	[Fact]
	public void ZeroInterestSpreadsTheAmountOverTheMonths()
	{
		// With no interest, the payment is 12000 / 120 months = 100.
		MortgagePayments m = new MortgageCalc().CalculateMortgage(12000, 10, 0, 0, 0);
		Assert.Equal(100, m.MonthlyPI);
		Assert.Equal(100, m.MonthlyTotal);
	}

	[Fact]
	public void ExamplePrintsThePayments()
	{
		string output = Repo.Run(Repo.PathOf("006_TeldetixUtilities", "example", "bin", "Debug", "net48", "MortgageExample.exe"), "");
		Assert.Contains("1199.10", output);
		Assert.Contains("1499.10", output);
	}
}
