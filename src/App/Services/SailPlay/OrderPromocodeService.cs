/*
 * Keeps each order's list of promocodes as indented JSON in the order's external data, and asks
 * the promocode client to look up and validate codes. GetPromocodes reads and deserializes the
 * stored list. AddPromocode reads it, appends a new code and writes it back, while SetPromocodes
 * replaces the whole list. GetPromocodeInfo and CheckPromocode both search by code with the phone
 * as the user id, then pick the returned entry whose number matches the requested code.
 */
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.App.Services.SailPlay
{
    public sealed class OrderPromocodeService : IOrderPromocodeService
    {
        /// <summary>
        /// All reads and writes share this external data key, so they all see the same list for an
        /// order.
        /// </summary>
        private const string _promocodesKey = "promocodes";

        private readonly ISafeExternalDataService _externalDataService;
        private readonly IPromocodeClient _promocodeClient;
        private readonly ICredentials _credentials;

        public OrderPromocodeService(
            ISafeExternalDataService externalDataService,
            IPromocodeClient promocodeClient,
            ICredentials credentials)
        {
            _externalDataService = externalDataService;
            _promocodeClient = promocodeClient;
            _credentials = credentials;
        }

        public string GetLastPromocode(IOrder order)
        {
            var promocodes = GetPromocodes(order);

            if (promocodes != null)
            {
                // GetPromocodes returns a list here, and LastOrDefault on an empty list yields
                // null rather than string.Empty.
                return promocodes.LastOrDefault();
            }

            return string.Empty;
        }

        public void AddPromocode(IOrder order, string promocode)
        {
            // Upper-casing means "abc" and "ABC" become one entry, but only relative to codes
            // stored in upper case; SetPromocodes stores codes as given.
            promocode = promocode.ToUpper();
            var promocodes = GetPromocodes(order);
            if (!promocodes.Contains(promocode))
            {
                promocodes.Add(promocode);
                // The list is written back only when it changed, so adding a duplicate leaves the
                // external data untouched.
                _externalDataService.SafeSetExternalData(_promocodesKey, promocodes.ToJson(Newtonsoft.Json.Formatting.Indented), order, true, _credentials);
            }
        }

        public List<string> GetPromocodes(IOrder order)
        {
            var result = new List<string>();
            string externalDataValue = _externalDataService.SafeGetExternalData(_promocodesKey, order);

            // A missing, empty or whitespace-only value yields an empty list.
            if (!string.IsNullOrWhiteSpace(externalDataValue))
            {
                result
                    .AddRange(externalDataValue
                    .GetObjectFromJson<List<string>>());
            }

            return result;
        }

        public void SetPromocodes(IOrder order, List<string> promocodes)
        {
            // Overwrites the stored list as given, with no case change or duplicate removal.
            _externalDataService.SafeSetExternalData(_promocodesKey, promocodes.ToJson(Newtonsoft.Json.Formatting.Indented), order, true, _credentials);
        }


        public Promocode GetPromocodeInfo(string promocode, string phone = null)
        {
            var response = _promocodeClient.SearchPromocode(promocode, userId: new KeyValuePair<Clients.SailPlay.Params.UserIdParam, object>(Clients.SailPlay.Params.UserIdParam.Phone, phone));
            // A reply counts only if it exists, has a nonzero StatusCode and carries promocodes.
            // Matching compares trimmed, upper-cased numbers, so " abc " finds "ABC". Any other
            // case returns null.
            if (response != null && response.StatusCode != 0 && response.Data?.Promocodes != null)
            {
                return response.Data.Promocodes.FirstOrDefault(x => x.Number.ToUpper().Trim() == promocode.ToUpper().Trim());
            }
            return null;
        }

        public PromocodeStatus CheckPromocode(string promocode, string phone = null)
        {
            var response = _promocodeClient.SearchPromocode(
                promocode,
                userId: new KeyValuePair<Clients.SailPlay.Params.UserIdParam, object>(
                    Clients.SailPlay.Params.UserIdParam.Phone,
                    phone));

            if (
                response != null &&
                response.StatusCode != 0)
            {
                // A null reply or a StatusCode of 0 falls through to NotFound below, and so do
                // missing Data or a status other than OK here.
                if (response.Data == null || response.Data.Status != Clients.SailPlay.Base.Status.OK)
                {
                    return PromocodeStatus.NotFound;
                }

                // This comparison ignores case but does not trim, so padded input can be NotFound
                // here yet found by GetPromocodeInfo.
                var promocodeItem = response.Data.Promocodes.FirstOrDefault(item =>
                    item.Number.Equals(promocode, System.StringComparison.OrdinalIgnoreCase));

                if (promocodeItem == null)
                {
                    return PromocodeStatus.NotFound;
                }

                // A code that is found but has CanBeApplied false is reported as NotAvailable
                // rather than NotFound.
                if (promocodeItem.CanBeApplied)
                {
                    return PromocodeStatus.Ok;
                }
                else
                {
                    return PromocodeStatus.NotAvailable;
                }
            }

            return PromocodeStatus.NotFound;
        }
    }
}
