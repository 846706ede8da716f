using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The lobby's advertising banners, from GetBannerList.</summary>
    public class AdvertiseBanner
    {
        public List<string> Banners { get; set; }
    }
}
