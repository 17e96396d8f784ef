/*
 * Holds a user's name; ChatMessage.From and the friends list use it.
 */
namespace AppAviationForm
{
    public class User
    {
        public string Name { get; set; }
    }
}
