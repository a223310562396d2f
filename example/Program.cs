#:project ../src/Plugin.csproj
// Plays iikoFront's part with the stand-ins from stubs/: counts an order's SailPlay payments,
// then checks the promocode given as the first argument and adds it to the order when it is Ok.
using Clients.SailPlay;
using Clients.SailPlay.Models;
using Plugin.App.Enums;
using Plugin.App.Services.SailPlay;
using Plugin.Sdk.Services;
using Stubs;

// The points type is found by its name "SailPlay" and the discount type by its "sp_discount" key,
// so this prints Points: 150, discount: 50.
var points = new PaymentType("SailPlay", null);
var discount = new PaymentType("Скидка SailPlay", "sp_discount");
var front = new Front(points, discount);
var order = new Order(new PaymentItem(points, 150), new PaymentItem(discount, 50));
var payments = new OrderPaymentService(front, Serilog.Log.Logger);
Console.WriteLine($"Points: {payments.GetPointsCount(order)}, discount: {payments.GetDiscountCount(order)}");

var promocodes = new OrderPromocodeService(
    new SafeExternalDataService(front, Serilog.Log.Logger),
    new PromocodeClient(new Promocode { Number = "WELCOME", CanBeApplied = true }, new Promocode { Number = "EXPIRED" }),
    new Credentials());
// Needs one argument. Without it, args[0] throws IndexOutOfRangeException.
var status = promocodes.CheckPromocode(args[0]);
if (status == PromocodeStatus.Ok)
{
    promocodes.AddPromocode(order, args[0]);
}

Console.WriteLine($"{status}; order's promocodes: {string.Join(", ", promocodes.GetPromocodes(order))}");
