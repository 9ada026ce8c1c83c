/*
 * Defines four header-and-line entity pairs, for scraps, spents, part requests and transfer
 * requests, each mapped to its own FD_ table. All four share one shape: the header keeps LogoId,
 * LogoCode, Code, WebId and Service plus a virtual line collection, and each line links back
 * through a ForeignKey-marked id. These classes are not sealed and their navigations are virtual,
 * so unlike Invoice and Order, EF6 can make lazy-loading proxies for them. PartRequest and
 * TransferRequest replace the single Source with SourceIn and SourceOut on both header and lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace AgentLib
{
    [Table("FD_Scraps")]
    public class Scrap
    {
        public int Id { get; set; }
        /// <summary>
        /// Defaults to local DateTime.Now when an instance is built, so a new Scrap gets its
        /// creation time unless Date is set. A row read from the database has the stored value
        /// written over it.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Now;

        /// <summary>
        /// An empty list up front so lines can be added to a new scrap right away.
        /// </summary>
        public Scrap() => ScrapLines = new List<ScrapLine>();

        /// <summary>
        /// Virtual, so when lazy loading is on, reading it on a proxy loads the lines from
        /// FD_ScrapLines.
        /// </summary>
        public virtual ICollection<ScrapLine> ScrapLines { get; set; }

        public int LogoId { get; set; }
        public string LogoCode { get; set; }
        public string Code { get; set; }
        public int WebId { get; set; }
        public string Service { get; set; }
        public string Source { get; set; }
    }

    [Table("FD_ScrapLines")]
    public class ScrapLine
    {
        public virtual Scrap Scrap { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Ties ScrapId to the Scrap navigation as its foreign key.
        /// </summary>
        [ForeignKey("Scrap")]
        public int ScrapId { get; set; }
        public string ProductCode { get; set; }
        public string ProductLogicalRef { get; set; }
        public double Quantity { get; set; }
        public string Serial { get; set; }
        public string Description { get; set; }
        public string Source { get; set; }
    }

    [Table("FD_Spents")]
    public class Spent
    {
        public int Id { get; set; }
        public DateTime Date { get; set; } = DateTime.Now;

        /// <summary>
        /// Starts with an empty SpentLines list; as with Scrap, Date defaults to the construction
        /// time.
        /// </summary>
        public Spent() => SpentLines = new List<SpentLine>();

        public virtual ICollection<SpentLine> SpentLines { get; set; }

        public int LogoId { get; set; }
        public string LogoCode { get; set; }
        public string Code { get; set; }
        public int WebId { get; set; }
        public string Service { get; set; }
        public string Source { get; set; }
    }

    [Table("FD_SpentLines")]
    public class SpentLine
    {
        public virtual Spent Spent { get; set; }
        public int Id { get; set; }
        [ForeignKey("Spent")]
        public int SpentId { get; set; }
        public string ProductCode { get; set; }
        public string ProductLogicalRef { get; set; }
        public double Quantity { get; set; }
        public string Serial { get; set; }
        public string Description { get; set; }
        public string Source { get; set; }
    }


    [Table("FD_PartRequests")]
    public class PartRequest
    {
        public int Id { get; set; }
        public DateTime Date { get; set; } = DateTime.Now;

        public PartRequest() => PartRequestLines = new List<PartRequestLine>();

        public virtual ICollection<PartRequestLine> PartRequestLines { get; set; }

        public int LogoId { get; set; }
        public string LogoCode { get; set; }
        public string Code { get; set; }
        public int WebId { get; set; }
        public string Service { get; set; }
        /// <summary>
        /// The header and each line both carry SourceIn and SourceOut, and nothing here keeps them
        /// equal.
        /// </summary>
        public string SourceIn { get; set; }
        public string SourceOut { get; set; }
    }

    [Table("FD_PartRequestLines")]
    public class PartRequestLine
    {
        public virtual PartRequest PartRequest { get; set; }
        public int Id { get; set; }
        [ForeignKey("PartRequest")]
        public int PartRequestId { get; set; }
        public string ProductCode { get; set; }
        public string ProductLogicalRef { get; set; }
        public double Quantity { get; set; }
        public string Serial { get; set; }
        public string Description { get; set; }
        public string SourceIn { get; set; }
        public string SourceOut { get; set; }
    }
    

    [Table("FD_TransferRequests")]
    public class TransferRequest
    {
        public int Id { get; set; }
        public DateTime Date { get; set; } = DateTime.Now;

        public TransferRequest() => TransferRequestLines = new List<TransferRequestLine>();

        public virtual ICollection<TransferRequestLine> TransferRequestLines { get; set; }

        public int LogoId { get; set; }
        public string LogoCode { get; set; }
        public string Code { get; set; }
        public int WebId { get; set; }
        public string Service { get; set; }
        public string SourceIn { get; set; }
        public string SourceOut { get; set; }
    }

    [Table("FD_TransferRequestLines")]
    public class TransferRequestLine
    {
        public virtual TransferRequest TransferRequest { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Makes TransferRequestId the foreign key for the TransferRequest navigation above.
        /// </summary>
        [ForeignKey("TransferRequest")]
        public int TransferRequestId { get; set; }
        public string ProductCode { get; set; }
        public string ProductLogicalRef { get; set; }
        public double Quantity { get; set; }
        public string Serial { get; set; }
        public string Description { get; set; }
        public string SourceIn { get; set; }
        public string SourceOut { get; set; }
    }
}
