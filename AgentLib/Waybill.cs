/*
 * Defines the waybill header and lines for FD_Waybills and FD_WaybillLines, shaped like Invoice
 * but without ShipLocCode or PaymentPlan. Unlike Invoice, Waybill is not sealed, but its
 * WaybillLines collection is not virtual, so the lines still do not lazy-load. ProductLines holds
 * only an Invoice reference and its InvoiceId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace AgentLib
{
    [Table("FD_Waybills")]
    public class Waybill
    {
        /// <summary>
        /// An empty line list so a new waybill can take lines before it is saved.
        /// </summary>
        public Waybill() => WaybillLines = new List<WaybillLine>();

        public ICollection<WaybillLine> WaybillLines { get; set; }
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
        public string Carrier { get; set; }
        public string Currency { get; set; }
        public double CurrencyRate { get; set; }
    }

    [Table("FD_WaybillLines")]
    public class WaybillLine
    {
        public virtual Waybill Waybill { get; set; }
        public int Id { get; set; }

        /// <summary>
        /// Makes WaybillId the foreign key for the Waybill navigation above.
        /// </summary>
        [ForeignKey("Waybill")]
        public int WaybillId { get; set; }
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
        /// <summary>
        /// A double here, while Warehouse on InvoiceLine and OrderLine is an int.
        /// </summary>
        public double Warehouse { get; set; }
    }

    /// <summary>
    /// Pairs an Invoice navigation with InvoiceId through ForeignKey and holds nothing else.
    /// </summary>
    public class ProductLines
    {
        public virtual Invoice Invoice { get; set; }

        [ForeignKey("Invoice")] public int InvoiceId { get; set; }
    }
}
