// Stand-in for iikoFront's API: the members the plugin calls, and Stubs.Front, an in-memory front.
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Security;
using System;
using System.Collections.Generic;

namespace Resto.Front.Api
{
    public interface IOperationService
    {
        IReadOnlyList<IPaymentType> GetPaymentTypes();
        string GetPaymentSystemKey(IPaymentType paymentType);
        string TryGetOrderExternalDataByKey(IOrder order, string key);
        void AddOrderExternalData(string key, string value, bool isPublic, IOrder order, ICredentials credentials);
    }
}

namespace Resto.Front.Api.Data.Orders
{
    public interface IOrder
    {
        IReadOnlyList<IPaymentItem> Payments { get; }
    }
}

namespace Resto.Front.Api.Data.Payments
{
    public interface IPaymentItem
    {
        IPaymentType Type { get; }
        decimal Sum { get; }
    }

    public interface IPaymentType
    {
        Guid Id { get; }
        string Name { get; }
    }
}

namespace Resto.Front.Api.Data.Security
{
    public interface ICredentials
    {
    }
}

namespace Stubs
{
    public sealed class Front : IOperationService
    {
        private readonly PaymentType[] _paymentTypes;
        private readonly Dictionary<(IOrder, string), string> _externalData = new Dictionary<(IOrder, string), string>();

        public Front(params PaymentType[] paymentTypes)
        {
            _paymentTypes = paymentTypes;
        }

        public IReadOnlyList<IPaymentType> GetPaymentTypes() => _paymentTypes;

        public string GetPaymentSystemKey(IPaymentType paymentType) => ((PaymentType)paymentType).Key;

        public string TryGetOrderExternalDataByKey(IOrder order, string key)
            => _externalData.TryGetValue((order, key), out var value) ? value : null;

        /// <summary>
        /// This stub ignores isPublic and credentials and keeps values in memory per Order object
        /// and key, whereas iikoFront's API saves the data with the order itself, so it outlives
        /// any one order object.
        /// </summary>
        public void AddOrderExternalData(string key, string value, bool isPublic, IOrder order, ICredentials credentials)
            => _externalData[(order, key)] = value;
    }

    public sealed class PaymentType : IPaymentType
    {
        public PaymentType(string name, string key)
        {
            Name = name;
            Key = key;
        }

        public Guid Id { get; } = Guid.NewGuid();
        public string Name { get; }
        public string Key { get; }
    }

    public sealed class PaymentItem : IPaymentItem
    {
        public PaymentItem(IPaymentType type, decimal sum)
        {
            Type = type;
            Sum = sum;
        }

        public IPaymentType Type { get; }
        public decimal Sum { get; }
    }

    public sealed class Order : IOrder
    {
        public Order(params IPaymentItem[] payments)
        {
            Payments = payments;
        }

        public IReadOnlyList<IPaymentItem> Payments { get; }
    }

    public sealed class Credentials : ICredentials
    {
    }
}
