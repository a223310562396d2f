/*
 * Declares reading and writing a string stored on an order under a key; writes also take a public
 * flag and credentials.
 */
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;

namespace Plugin.Sdk.Interfaces
{
    public interface ISafeExternalDataService
    {
        string SafeGetExternalData(string key, IOrder order);
        void SafeSetExternalData(string key, string value, IOrder order, bool isPublic, ICredentials credentials);
    }
}
