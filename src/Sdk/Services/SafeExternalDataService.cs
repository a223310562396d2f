/*
 * Wraps the operation service's read and write of an order's external data so that any exception
 * they throw is logged and not passed on. A read then gives null, and a write is dropped. With a
 * null logger the error is not logged anywhere.
 */
using Plugin.Sdk.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using System;

namespace Plugin.Sdk.Services
{
    public sealed class SafeExternalDataService : ISafeExternalDataService
    {
        private readonly IOperationService _operationService;
        private readonly Serilog.ILogger _logger;

        public SafeExternalDataService(
            IOperationService operationService,
            Serilog.ILogger logger)
        {
            _operationService = operationService;
            _logger = logger;
        }

        public string SafeGetExternalData(string key, IOrder order)
        {
            try
            {
                // Null therefore means either a failed read or, with the in-memory front, a key
                // never written, and callers cannot tell which.
                return _operationService.TryGetOrderExternalDataByKey(order, key);
            }
            catch (Exception ex)
            {
                _logger?.Error(ex, "Ошибка чтения данных заказа");
                return null;
            }
        }

        /// <summary>
        /// A failed write gives the caller no sign, so a later read may still see the old value.
        /// </summary>
        public void SafeSetExternalData(string key, string value, IOrder order, bool isPublic, ICredentials credentials)
        {
            try
            {
                _operationService.AddOrderExternalData(key, value, isPublic, order, credentials);
            }
            catch (Exception ex)
            {
                _logger?.Error(ex, "Ошибка записи данных заказа");
            }
        }
    }
}
