using Models.Constants;

namespace Models
{
    /// <summary>
    /// One ad unit: its provider, type, the action it serves and its place in the fallback order.
    /// </summary>
    public class StatisticAdvertise
    {
        public AdvertiseProvider AdvertiseProvider { get; set; }

        public AdvertiseType AdvertiseType { get; set; }

        public AdvertiseAction AdvertiseAction { get; set; }

        public string UnitCode { get; set; }

        public int AdvertiseOrder { get; set; }

        public bool IsActive { get; set; }
    }
}
