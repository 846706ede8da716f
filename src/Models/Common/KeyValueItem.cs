namespace BriteNo.Models.Common
{
    /// <summary>One of the player's saved bank accounts: KeyName the bank, KeyValue its index, KeyCardNo the masked account; the rest fill the withdraw form.</summary>
    public class KeyValueItem
    {
        public string KeyName { get; set; }
        public string KeyValue { get; set; }
        public string KeyCardNo { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string AccountNumber { get; set; }
        public string BankID { get; set; }
        public string BankName { get; set; }
        public string DocumentID { get; set; }
    }
}
