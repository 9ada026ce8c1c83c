/*
 * Defines the invoice header and its lines as Entity Framework entities stored in FD_Invoices and
 * FD_InvoiceLines. Each InvoiceLine points back to its Invoice through InvoiceId, and Invoice
 * holds its lines in InvoiceLines. Adding a line to that collection and saving therefore sets the
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace AgentLib
{
    [Table("FD_Invoices")]
    public sealed class Invoice
    {
        /// <summary>
        /// Starts with an empty list so lines can be added to a new invoice without a null check.
        /// </summary>
        public Invoice() => InvoiceLines = new List<InvoiceLine>();

        /// <summary>
        /// Not virtual, and the class is sealed, so no lazy-loading proxy is made for Invoice;
        /// lines load only when included or loaded explicitly.
        /// </summary>
        public ICollection<InvoiceLine> InvoiceLines { get; set; }

        /// <summary>
        /// Primary key by the Id naming convention.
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
        public string CustomerPostCode { get; set; }
        public string CustomerDistinct { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerEmail { get; set; }
        public string DocNumber { get; set; }

        public string ShipLocCode { get; set; }
        public DateTime Date { get; set; }

        public int Source { get; set; }
        public int Division { get; set; }

        public string Description { get; set; }

        public double DiscountTotal { get; set; }
        public int SendType { get; set; }
        public int PaymentType { get; set; }
        public string Paymentor { get; set; }
        public DateTime PaymentDate { get; set; }
        public string ServiceNumber { get; set; }
        public string SalesmanCode { get; set; }
        public string Currency { get; set; }

        public double CurrencyRate { get; set; }
        public string PaymentPlan { get; set; }
        public string Carrier { get; set; }
    }

    [Table("FD_InvoiceLines")]
    public class InvoiceLine
    {
        public virtual Invoice Invoice { get; set; }

        /// <summary>
        /// Names the Invoice navigation above and pairs it with this column, so both describe one
        /// relationship.
        /// </summary>
        [ForeignKey("Invoice")]
        public int InvoiceId { get; set; }
        public int Id { get; set; }

        public int LineType { get; set; }

        public string ProductCode { get; set; }
        public string ProductLogicalref { get; set; }

        public double Quantity { get; set; }

        public string Unit { get; set; }

        public double UnitPrice { get; set; }

        public int Tax { get; set; }

        public int Source { get; set; }

        public string Description { get; set; }

        public double DiscountTotal { get; set; }
        public int Warehouse { get; set; }
    }
}
