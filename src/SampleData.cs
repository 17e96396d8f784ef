/*
 * Keeps fixed in-memory data in static fields: two users, three products with prices and image
 * file names, and a four-message chat between those same two User objects.
 */
using System.Collections.Generic;

namespace AppAviationForm
{
    public static class SampleData
    {
        public static readonly User[] Users = { new User { Name = "علی" }, new User { Name = "مریم" } };

        public static readonly List<Product> Products = new List<Product>
        {
            new Product { Name = "کیف چرمی", Description = "کیف دستی چرم طبیعی", Price = 1200000, Image = "product1.png" },
            new Product { Name = "ساعت مچی", Description = "ساعت مچی ضد آب", Price = 2500000, Image = "product2.png" },
            new Product { Name = "کفش ورزشی", Description = "کفش سبک برای دویدن", Price = 1800000, Image = "product3.png" }
        };

        /// <summary>
        /// Static initializers run in text order, so Users must stay above this list; moved below
        /// it, Users[0] would index a null array and the type would fail to initialize.
        /// </summary>
        public static readonly List<ChatMessage> ChatMessagesList = new List<ChatMessage>
        {
            new ChatMessage { From = Users[0], Text = "سلام، گزارش امروز آماده است؟" },
            new ChatMessage { From = Users[1], Text = "سلام، تا یک ساعت دیگر می‌فرستم." },
            new ChatMessage { From = Users[0], Text = "ممنون، منتظرم." },
            new ChatMessage { From = Users[1], Text = "ارسال شد." }
        };
    }
}
