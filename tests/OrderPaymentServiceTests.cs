/*
 * xUnit checks of how OrderPaymentService totals points and discount payments, with Stubs.Front
 * deciding which payment types, and which keys on them, the service can see.
 */
using Plugin.App.Services.SailPlay;
using Stubs;
using Xunit;

namespace Plugin.Tests
{
    public class OrderPaymentServiceTests
    {
        private static OrderPaymentService Service(params PaymentType[] types) =>
            new OrderPaymentService(new Front(types), Serilog.Log.Logger);

        [Fact]
        public void PointsAreSummed()
        {
            var sailPlay = new PaymentType("sailplay", null);
            var points = new PaymentType("P", "sp_points");
            var order = new Order(new PaymentItem(sailPlay, 10), new PaymentItem(sailPlay, 5), new PaymentItem(points, 7));

            // With the sailplay type known to the front, its two items count, 10 + 5 = 15, and the
            // sp_points item does not.
            Assert.Equal(15, Service(points, sailPlay).GetPointsCount(order));
            // Without the sailplay type, the sp_points item counts instead, giving 7.
            Assert.Equal(7, Service(points).GetPointsCount(order));
            // A second type also keyed sp_points gives 0, though the order holds 7 paid with the
            // first.
            Assert.Equal(0, Service(points, new PaymentType("Q", "sp_points")).GetPointsCount(order));
        }

        [Fact]
        public void DiscountIsSummed()
        {
            var discount = new PaymentType("D", "sp_discount");
            var order = new Order(new PaymentItem(discount, 30), new PaymentItem(new PaymentType("Cash", null), 70));

            // Only the sp_discount item counts, 30 of the order's 100.
            Assert.Equal(30, Service(discount).GetDiscountCount(order));
            // With no types known to the front, the discount is 0 even though the discount item is
            // in the order.
            Assert.Equal(0, Service().GetDiscountCount(order));
        }
    }
}
