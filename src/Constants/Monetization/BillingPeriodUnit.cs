/*
 * Billing period kinds; Unspecified is what null or unrecognised period text maps to.
 */
namespace QuareFen.Constants.Monetization;

public enum BillingPeriodUnit
{
    Unspecified,
    Week,
    Month,
    Year,
    OneOff
}
