/*
 * Defines the order header and its lines for the FD_Orders and FD_OrderLines tables. The shape
 * follows Invoice, but each OrderLine also carries its own Currency and CurrencyRate. The header
 * has no SendType, PaymentType or Carrier fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace AgentLib
{
    [Table("FD_Orders")]
    public sealed class Order
    {
        /// <summary>
        /// Initialises OrderLines to an empty list so lines can be added before the order is saved.
        /// </summary>
        public Order()
        {
            OrderLines = new List<OrderLine>();
        }

        public int Id { get; set; }

        public int LogoCompanyNr { get; set; }
        public int LogoPeriodNr { get; set; }

        public int LogoId { get; set; }
        public int WebId { get; set; }

        public string CustomerCode { get; set; }
        public string CustomerTitle { get; set; }
        public string CustomerAddress { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerTc { get; set; }
        public string CustomerTax { get; set; }
        public string CustomerTaxOffice { get; set; }
        public string CustomerPostCode { get; set; }
        public string CustomerDistinct { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerEmail { get; set; }
        public string ShipLocCode { get; set; }

        public string DocNumber { get; set; }

        public DateTime Date { get; set; }

        public int Source { get; set; }

        public int Division { get; set; }

        public string Description { get; set; }

        public double DiscountTotal { get; set; }

        /// <summary>
        /// A plain, non-virtual collection on a sealed class, so EF6 cannot lazy-load it; lines
        /// must be loaded with Include or explicitly.
        /// </summary>
        public ICollection<OrderLine> OrderLines { get; set; }

        public string SalesmanCode { get; set; }
        public string Currency { get; set; }

        public double CurrencyRate { get; set; }
        public string PaymentPlan { get; set; }
    }

    [Table("FD_OrderLines")]
    public class OrderLine
    {
        public virtual Order Order { get; set; }
        /// <summary>
        /// Binds OrderId to the Order navigation, making it the foreign key to FD_Orders.
        /// </summary>
        [ForeignKey("Order")]
        public int OrderId { get; set; }

        public int Id { get; set; }

        public int LineType { get; set; }

        public string ProductCode { get; set; }

        public double Quantity { get; set; }

        public string Unit { get; set; }

        public double UnitPrice { get; set; }

        public int Tax { get; set; }

        public int Source { get; set; }

        public string Description { get; set; }

        public double DiscountTotal { get; set; }

        public double CurrencyRate { get; set; }

        public string Currency { get; set; }

        public int Warehouse { get; set; }

        public string ProductLogicalref { get; set; }
    }
}
