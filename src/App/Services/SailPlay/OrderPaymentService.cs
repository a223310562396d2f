/*
 * Sums how much an order has already been paid with two special payment types, one for discounts
 * and one for points. Each lookup asks the operation service for the full list of payment types on
 * every call, so nothing is cached between calls. The discount type is found by its payment system
 * key, and the points type first by name and then by key. The count methods return 0 when their
 * type is not found.
 */
using Plugin.App.Interfaces;
using Plugin.Sdk.Extensions;
using Resto.Front.Api;
using System;
using System.Linq;

namespace Plugin.App.Services.SailPlay
{
    public sealed class OrderPaymentService : IOrderPaymentService
    {
        private readonly IOperationService _operationService;
        private readonly Serilog.ILogger _logger;
        public OrderPaymentService(
            IOperationService operationService,
            Serilog.ILogger logger)
        {
            _operationService = operationService;
            _logger = logger;
        }
        /// <summary>
        /// The result is the total Sum of the order's payments whose type Id equals the discount
        /// type's Id. For example, discount payments of 50 and 30 give 80, and an order with no
        /// such payments gives 0.
        /// </summary>
        public decimal GetDiscountCount(Resto.Front.Api.Data.Orders.IOrder order)
        {
            var paymentType = GetDiscountPaymentType();

            if (paymentType == null)
            {
                return 0;
            }

            var paymentSum = order.Payments
                .Where(item => item.Type.Id == paymentType.Id)
                .Sum(item => item.Sum);


            return paymentSum;
        }
        public Resto.Front.Api.Data.Payments.IPaymentType GetDiscountPaymentType()
        {
            // Takes the first type whose system key is "sp_discount" and returns null if none has
            // it. Several types with this key are not reported here, unlike in the points lookup.
            var paymentType = _operationService
                .GetPaymentTypes()
                .FirstOrDefault(item => _operationService.GetPaymentSystemKey(item) == "sp_discount");

            return paymentType;
        }

        public Resto.Front.Api.Data.Payments.IPaymentType GetPointPaymentType()
        {
            // A type named "SailPlay" in any letter case wins over any type keyed "sp_points", so
            // the key is only consulted when no name matches.
            var paymentType = _operationService
                .GetPaymentTypes()
                .FirstOrDefault(i => i.Name.Equals("SailPlay", StringComparison.OrdinalIgnoreCase));

            if (paymentType == null)
            {
                try
                {
                    // SingleOrDefault throws InvalidOperationException when two or more types
                    // carry the "sp_points" key; the catch turns that into a null result and logs
                    // that more than one payment was set up with the bonus key.
                    paymentType = _operationService
                        .GetPaymentTypes()
                        .SingleOrDefault(item => _operationService.GetPaymentSystemKey(item) == "sp_points");
                }
                catch (InvalidOperationException ex)
                {
                    paymentType = null;
                    // The null-conditional call skips logging when no logger was supplied.
                    _logger?
                        .WithoutSentry()
                        .Error(
                            ex,
                            "Ошибка получения бонусного типа оплаты. По ключу бонусного типа оплаты настроено более одного платежа в iikoOffice");
                }
            }

            return paymentType;
        }
        /// <summary>
        /// Uses the same summation as GetDiscountCount, but for the points type, and returns 0 when
        /// that type is not found.
        /// </summary>
        public decimal GetPointsCount(Resto.Front.Api.Data.Orders.IOrder order)
        {

            var paymentType = GetPointPaymentType();

            if (paymentType == null)
            {
                return 0;
            }

            var paymentSum = order.Payments
                .Where(item => item.Type.Id == paymentType.Id)
                .Sum(item => item.Sum);

            return paymentSum;
        }
    }
}
