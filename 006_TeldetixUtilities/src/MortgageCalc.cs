/*
 * Builds a monthly mortgage payment: compounds the monthly rate over the term, truncates each part
 * to cents and sums them.
 */
using System;

namespace Teldetix.Utilities
{
    public class MortgageCalc
    {
        /// <summary>
        /// Truncates down to cents: 12.349 gives 12.34; the count of cents is first rounded to nine
        /// places, so a share such as 3.48 / 12 that lands just below 0.29 still gives 0.29.
        /// </summary>
        private double floor(double num) => Math.Floor(Math.Round(num * 100, 9)) / 100;
        
        public MortgagePayments CalculateMortgage(
            double amount, double years, double interest,
            double annualTax, double annualInsurance)
        {
            double monthlyInterest = interest / (12 * 100);
            double powerFactor = 1.0;
            double baseFactor = 1.0 + monthlyInterest;
            // Raises (1 + monthly rate) to the number of months; a fractional month count adds one
            // more whole month, so 2.51 years gives 31.
            for (int i = 0; i < (years*12); i++)
                powerFactor *= baseFactor;

            MortgagePayments m = new MortgagePayments();
            m.MonthlyInsurance = floor(annualInsurance / 12);
            m.MonthlyTax = floor(annualTax / 12);
            // Without interest the amount is shared evenly over the months counted above.
            m.MonthlyPI = floor(monthlyInterest == 0 ? amount / Math.Ceiling(years*12) :
                amount * monthlyInterest / (1.0-(1.0 / powerFactor)));
            // Must run after the three parts are set, since it sums them.
            m.Total();
            return m;
        }
    }

    public class MortgagePayments
    {
        public double MonthlyPI;
        public double MonthlyTax;
        public double MonthlyInsurance;
        public double MonthlyTotal;

        public void Total() => MonthlyTotal = MonthlyPI + 
            MonthlyTax + MonthlyInsurance;
    }
}
