/*
 * Pairs a message's text with the User who sent it.
 */
namespace AppAviationForm
{
    public class ChatMessage
    {
        public User From { get; set; }
        public string Text { get; set; }
    }
}
