/*
 * Billing platforms and purchase validation results, both numbered from 1, so a zero value is
 * neither.
 */
namespace com.lantevan.iap
{
    public enum BillingType
    {
        GOOGLE = 1,
        APPLE = 2,
        AMAZON = 3,
    }

    public enum IAPResult
    {
        Valid = 1,
        Invalid = 2,
        AlreadyUsed = 3,
    }
}
