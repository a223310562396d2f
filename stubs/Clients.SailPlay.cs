// Stand-in for the SailPlay client and server: PromocodeClient searches the promocodes it is given.
using Clients.SailPlay.Base;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using System.Collections.Generic;
using System.Linq;

namespace Clients.SailPlay.Interfaces
{
    public interface IPromocodeClient
    {
        BaseResponse<PromocodesData> SearchPromocode(string promocode, KeyValuePair<UserIdParam, object> userId);
    }
}

namespace Clients.SailPlay.Base
{
    public class BaseResponse<T>
    {
        public int StatusCode { get; set; }
        public T Data { get; set; }
    }

    public enum Status
    {
        OK,
        Error
    }
}

namespace Clients.SailPlay.Models
{
    public class Promocode
    {
        public string Number { get; set; }
        public bool CanBeApplied { get; set; }
    }

    public class PromocodesData
    {
        public Status Status { get; set; }
        public List<Promocode> Promocodes { get; set; }
    }
}

namespace Clients.SailPlay.Params
{
    public enum UserIdParam
    {
        Phone
    }
}

namespace Clients.SailPlay
{
    public sealed class PromocodeClient : IPromocodeClient
    {
        private readonly Promocode[] _promocodes;

        public PromocodeClient(params Promocode[] promocodes)
        {
            _promocodes = promocodes;
        }

        public BaseResponse<PromocodesData> SearchPromocode(string promocode, KeyValuePair<UserIdParam, object> userId)
        {
            var found = _promocodes
                .Where(item => item.Number.ToUpper().Contains(promocode.ToUpper()))
                .ToList();

            return new BaseResponse<PromocodesData>
            {
                StatusCode = 200,
                Data = new PromocodesData { Status = found.Count > 0 ? Status.OK : Status.Error, Promocodes = found }
            };
        }
    }
}
