/*
 * xUnit checks of OrderPromocodeService over an in-memory front and a stub client holding the
 * given promocodes: how codes are kept on an order, and how a lookup becomes a status or details.
 */
using Clients.SailPlay;
using Clients.SailPlay.Models;
using Plugin.App.Enums;
using Plugin.App.Services.SailPlay;
using Plugin.Sdk.Services;
using Stubs;
using System.Collections.Generic;
using Xunit;

namespace Plugin.Tests
{
    public class OrderPromocodeServiceTests
    {
        private static OrderPromocodeService Service(params Promocode[] promocodes) =>
            new OrderPromocodeService(new SafeExternalDataService(new Front(), Serilog.Log.Logger), new PromocodeClient(promocodes), new Credentials());

        [Fact]
        public void PromocodesAreKeptOnTheOrder()
        {
            var service = Service();
            var order = new Order();
            // abc and ABC end up as one ABC, and xyz follows it as XYZ, so stored codes are
            // upper-cased, repeats are dropped and the order of adding is kept.
            service.AddPromocode(order, "abc");
            service.AddPromocode(order, "ABC");
            service.AddPromocode(order, "xyz");

            Assert.Equal(new[] { "ABC", "XYZ" }, service.GetPromocodes(order));
            Assert.Equal("XYZ", service.GetLastPromocode(order));
            // Setting replaces the whole list rather than appending to it.
            service.SetPromocodes(order, new List<string> { "NEW" });
            Assert.Equal(new[] { "NEW" }, service.GetPromocodes(order));
        }

        [Fact]
        public void PromocodeIsChecked()
        {
            var service = Service(new Promocode { Number = "SALE10", CanBeApplied = true }, new Promocode { Number = "OLD5" });

            // sale10 finds SALE10, so case is ignored.
            Assert.Equal(PromocodeStatus.Ok, service.CheckPromocode("sale10"));
            // A code that is found but has CanBeApplied false gives NotAvailable.
            Assert.Equal(PromocodeStatus.NotAvailable, service.CheckPromocode("OLD5"));
            Assert.Equal(PromocodeStatus.NotFound, service.CheckPromocode("NONE"));
            // The stub's substring search finds SALE10 for SALE, yet the status is NotFound and
            // the details below are null, so only a whole-number match counts.
            Assert.Equal(PromocodeStatus.NotFound, service.CheckPromocode("SALE"));
            Assert.Equal("SALE10", service.GetPromocodeInfo("sale10").Number);
            Assert.Null(service.GetPromocodeInfo("SALE"));
        }
    }
}
