/*
 * A single Entity Framework entity for the FD_Payments table with no child lines. Unlike in
 * Invoice, PaymentType here is a string, and the amount is a double in PaymentAmount.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace AgentLib
{
    [Table("FD_Payments")]
    public class Payment
    {
        #region Properties

        /// <summary>
        /// Primary key by convention; LogoId and WebId below are plain ints that default to 0 on a
        /// new instance.
        /// </summary>
        public int Id { get; set; }

        public int LogoCompanyNr { get; set; }
        public int LogoPeriodNr { get; set; }
        public int LogoId { get; set; }
        public int WebId { get; set; }

        public string CustomerCode { get; set; }
        public string CustomerTitle { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddress { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerTc { get; set; }
        public string CustomerTax { get; set; }
        public string CustomerTaxOffice { get; set; }
        public string CustomerDistinct { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerEmail { get; set; }

        public DateTime Date { get; set; }
        public string Description { get; set; }

        public double PaymentAmount { get; set; }
        public string PaymentType { get; set; }
        public string PaymentCode { get; set; }

        public int Division { get; set; }

        #endregion
    }
}
