namespace BriteNo.Models
{
    /// <summary>The notification banner the home screen shows after login (API GetNotificationBanner).</summary>
    public class NotificationBanner
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string BannerImage { get; set; }
    }
}
