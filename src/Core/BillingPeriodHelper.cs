/*
 * Classifies billing-period strings by comparing them, ignoring case, against four fixed words.
 * ToBillingPeriod runs the same checks in turn to pick a BillingPeriodUnit.
 */
using QuareFen.Constants.Monetization;

namespace QuareFen.Core;

public class BillingPeriodHelper
{
    /// <summary>
    /// Both "Monthly" and "MONTHLY" match. A null input returns false rather than throwing.
    /// </summary>
    public static bool IsMonthly(string billingPeriod) => string.Equals(billingPeriod, "monthly", StringComparison.OrdinalIgnoreCase);
    public static bool IsYearly(string billingPeriod) => string.Equals(billingPeriod, "yearly", StringComparison.OrdinalIgnoreCase);
    public static bool IsOneOff(string billingPeriod) => string.Equals(billingPeriod, "oneoff", StringComparison.OrdinalIgnoreCase);
    public static bool IsWeekly(string billingPeriod) => string.Equals(billingPeriod, "weekly", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Anything other than "oneoff" counts as a subscription, including null, empty or unknown text
    /// such as "daily".
    /// </summary>
    public static bool IsSubscription(string billingPeriod) => IsOneOff(billingPeriod) == false;
    public static BillingPeriodUnit ToBillingPeriod(string billingPeriod)
    {
        if (IsMonthly(billingPeriod))
            return BillingPeriodUnit.Month;
        if (IsYearly(billingPeriod))
            return BillingPeriodUnit.Year;
        if (IsOneOff(billingPeriod))
            return BillingPeriodUnit.OneOff;
        if (IsWeekly(billingPeriod))
            return BillingPeriodUnit.Week;

        // Reached for null, empty or unmatched input, such as "monthly " with a trailing space.
        return BillingPeriodUnit.Unspecified;
    }
}
