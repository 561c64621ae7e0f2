/*
 * A category row; products point to one through their CatId key.
 */
namespace LantaFen.Models.Data
{
    public partial class Category
    {
        public long ID { get; set; }
        public string CategoryName { get; set; }
        public bool ViewState { get; set; }
    }
}
