/*
 * Unit of measure entity; its Products collection starts as an empty HashSet, so a new unit's
 * collection is empty rather than null.
 */
namespace LantaFen.Models.Data
{
    using System.Collections.Generic;
    
    public partial class Unit
    {
        public Unit()
        {
            this.Products = new HashSet<Product>();
        }
    
        public long ID { get; set; }
        public string UnitName { get; set; }
    
        public virtual ICollection<Product> Products { get; set; }
    }
}
