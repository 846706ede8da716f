/*
 * A plain data holder for one bank or credit entry, with every value kept as text. All six values
 * are auto-properties, so assigning them raises no change notification.
 */
using BriteNo.Models;
using System;

namespace BriteNo.ViewModels.Cashier
{
    class Cashier : ChangePropertyClass
    {

        public string BankName { get; set; }
        public string AccountNumber { get; set; }
        public string CreditName { get; set; }
        public string Credit { get; set; }
        public string DateTime { get; set; }
        public string Statement { get; set; }

    }
}
