/*
 * Declares keeping an order's promocodes as a list to read, append to or replace, and looking one
 * up, optionally with a phone, for its details or a status.
 */
using Clients.SailPlay.Models;
using Plugin.App.Enums;
using Resto.Front.Api.Data.Orders;
using System.Collections.Generic;

namespace Plugin.App.Interfaces
{
    public interface IOrderPromocodeService
    {
        string GetLastPromocode(IOrder order);
        void AddPromocode(IOrder order, string promocode);
        List<string> GetPromocodes(IOrder order);
        void SetPromocodes(IOrder order, List<string> promocodes);
        Promocode GetPromocodeInfo(string promocode, string phone = null);
        PromocodeStatus CheckPromocode(string promocode, string phone = null);
    }
}
