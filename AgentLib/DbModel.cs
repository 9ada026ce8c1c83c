/*
 * Entity Framework 6 context that exposes one DbSet per header and line entity; the Table
 * attributes on those classes map them to FD_ tables. The connection string comes from
 * Helper.GetConnectionString(false) each time a DbModel is constructed.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;


namespace AgentLib
{
    public class DbModel : DbContext
    {
        public DbModel()
            : base(Helper.GetConnectionString(false))
        { }

        public virtual DbSet<Order> Orders { get; set; }
        public virtual DbSet<OrderLine> OrderLines { get; set; }

        public virtual DbSet<Invoice> Invoices { get; set; }
        public virtual DbSet<InvoiceLine> InvoiceLines { get; set; }

        public virtual DbSet<Payment> Payments { get; set; }

        public virtual DbSet<Waybill> Waybills { get; set; }
        public virtual DbSet<WaybillLine> WaybillLines { get; set; }

        public virtual DbSet<Scrap> Scrap { get; set; }
        public virtual DbSet<ScrapLine> ScrapLines { get; set; }

        public virtual DbSet<Spent> Spents { get; set; }
        public virtual DbSet<SpentLine> SpentLines { get; set; }

        public virtual DbSet<PartRequest> PartRequests { get; set; }
        public virtual DbSet<PartRequestLine> PartRequestLines { get; set; }

        public virtual DbSet<TransferRequest> TransferRequests { get; set; }
        public virtual DbSet<TransferRequestLine> TransferRequestLines { get; set; }

        /// <summary>
        /// Left empty, so the mapping comes only from conventions and data annotations such as
        /// Table and ForeignKey.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {       
        }
    }
}
