/*
 * Holds one settable key and value text pair, both plain strings.
 */
namespace BriteNo.Views.Cashier
{   
    public class WithdrawData
    {
        public string DisplayKey { get; set; }
        public string DisplayValue { get; set; }
    }
}
