/*
 * Checks how period text maps to a billing unit and whether that text counts as a subscription.
 */
namespace QuareFen.Tests;

using QuareFen.Constants.Monetization;
using QuareFen.Core;

public class BillingPeriodHelperTests
{
    [Theory]
    [InlineData("Weekly", BillingPeriodUnit.Week)]
    [InlineData("MONTHLY", BillingPeriodUnit.Month)]
    [InlineData("yearly", BillingPeriodUnit.Year)]
    [InlineData("OneOff", BillingPeriodUnit.OneOff)]
    [InlineData(null, BillingPeriodUnit.Unspecified)]
    [InlineData(" monthly ", BillingPeriodUnit.Unspecified)]
    [InlineData("daily", BillingPeriodUnit.Unspecified)]
    public void PeriodTextMapsToItsUnit(string text, BillingPeriodUnit unit)
    {
        // Matching ignores case but not surrounding spaces, so " monthly " falls to Unspecified.
        Assert.Equal(unit, BillingPeriodHelper.ToBillingPeriod(text));
        // Every unit except OneOff, Unspecified included, counts as a subscription.
        Assert.Equal(unit != BillingPeriodUnit.OneOff, BillingPeriodHelper.IsSubscription(text));
    }
}
