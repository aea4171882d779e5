/*
 * Example: the monthly payment for a 200,000 loan over 30 years at 6%, with 2,400 of yearly tax
 * and 1,200 of yearly insurance.
 */
using System;
using Teldetix.Utilities;

class Program
{
    static void Main()
    {
        MortgagePayments m = new MortgageCalc().CalculateMortgage(200000, 30, 6, 2400, 1200);
        Console.WriteLine("Principal and interest: {0:F2}", m.MonthlyPI);
        Console.WriteLine("Tax:                    {0:F2}", m.MonthlyTax);
        Console.WriteLine("Insurance:              {0:F2}", m.MonthlyInsurance);
        Console.WriteLine("Total:                  {0:F2}", m.MonthlyTotal);
    }
}
