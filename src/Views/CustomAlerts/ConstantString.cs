/*
 * Expression-bodied properties translate again on every read, so the texts follow the current
 * language.
 */
namespace BriteNo.Views.CustomAlerts
{
    /// <summary>Texts of the app's alert popups.</summary>
    public static class ConstantString
    {
        public static string TITLE_ALERT => App.translateExtension.TranslateTextValue("lblAlert");
        public static string MSG_ALERT_CLOSE_PAGE => App.translateExtension.TranslateTextValue("lblPaymentPopupBodyMsg");
    }
}
