using System.Collections.Generic;
using FenteRa.Shop.Data;

namespace FenteRa.Shop.API
{
    public interface IProductConfig
    {
        /// <summary>
        /// Returns every product at once; there is no lookup by id here.
        /// </summary>
        IEnumerable<InAppProduct> GetAllProducts();
    }
}
