/*
 * Plain product record; SocialViewModel turns its Image string into an ImageSource.
 */
namespace AppAviationForm
{
    public class Product
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        public string Image { get; set; }
    }
}
