/*
 * Holds the shared connection settings and the relative API paths, and joins them into full
 * request URLs.
 */
namespace MiteDex.pda.util
{
    public class ConstantUrl
    {
        /// <summary>
        /// These are mutable static settings shared across the process. HttpUtil.post reads
        /// accessToken on every request and buildUrl reads baseUrl, so both must be assigned before
        /// any remote call.
        /// </summary>
        public static string accessToken = "";
        public static string defaultUserCode = "";
        public static string defaultUserPwd = "";
        public static string baseUrl = "";
        public static readonly string LOGIN = "emp/Login.ajax";
        public static readonly string SHOP = "base/getShopParams.ajax";
        public static readonly string FOOD = "base/getFoodLst.ajax";
        public static readonly string SOLD = "base/getSoldOutFoodLst.ajax";
        public static readonly string TABLE = "order/getTableStatusLst.ajax";
        public static readonly string NOTE = "base/getOrderNotesLst.ajax";
        public static readonly string OPEN_TABLE = "order/tableOperation.ajax";
        public static readonly string ORDER = "order/submitOrder.ajax";
        public static readonly string QUERY_ORDER = "order/getOrderByOrderKey.ajax";
        public static readonly string CANCEL_ORDER = "order/foodOperation.ajax";
        public static readonly string PRINT = "order/updatePrintCount.ajax";

        /// <summary>
        /// Inserts /saas/ between the base and the action, so a baseUrl B with LOGIN gives
        /// "B/saas/emp/Login.ajax". A baseUrl that ends in a slash produces a double slash.
        /// </summary>
        public static string buildUrl(string action)
        {
            return $"{baseUrl}/saas/{action}";
        }
    }
}
