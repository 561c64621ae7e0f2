/*
 * One stored address; the context's delete only sets ViewState false, so hidden rows stay in the
 * table.
 */
namespace LantaFen.Models.Data
{
    using System;
    
    public partial class Address
    {
        public long ID { get; set; }
        public string AddressContent { get; set; }
        public string PostCode { get; set; }
        public Nullable<long> CustomerId { get; set; }
        public bool ViewState { get; set; }
    }
}
