/*
 * Outcomes of a promocode check: usable, unknown, or known but unusable.
 */
namespace Plugin.App.Enums
{
    public enum PromocodeStatus
    {
        Ok,
        NotFound,
        NotAvailable
    }
}
