/*
 * Holds one result row of the address-by-customer procedure: address text, post code, city, state,
 * owner id and a ViewState flag.
 */
namespace LantaFen.Models.Data
{
    using System;
    using System.Data.Entity.Core.Objects;

    public partial class USP_AddressSelectByCustomerId_Result
    {
        public long ID { get; set; }
        public string AddressContent { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public Nullable<long> CustomerId { get; set; }
        public bool ViewState { get; set; }
    }
}
