/*
 * A brand row with its name and a ViewState visibility flag.
 */
namespace LantaFen.Models.Data
{
    public partial class Brand
    {
        public long ID { get; set; }
        public string BrandName { get; set; }
        public bool ViewState { get; set; }
    }
}
