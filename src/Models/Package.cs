using Models.Constants;

namespace Models
{
    /// <summary>
    /// A package sold in the market: its SKU, price (toman) and, for coin packages, the coins it gives.
    /// </summary>
    public class Package
    {
        public PackageType PackageType { get; set; }

        public string Sku { get; set; }

        public int Price { get; set; }

        public int CoinAmount { get; set; }
    }
}
