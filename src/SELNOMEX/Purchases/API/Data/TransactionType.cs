/*
 * Whether a successful purchase was a new buy or a restore.
 */
namespace SELNOMEX.Purchases.API.Data
{
    public enum TransactionType
    {
        Buy,
        Restore
    }
}
