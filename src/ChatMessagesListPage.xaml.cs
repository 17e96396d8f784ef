/*
 * Fills the chat panel from the sample message list. Messages from the first message's sender get
 * ChatLeftMessageItemTemplate and all others get ChatRightMessageItemTemplate. Each template is
 * bound to its message and added in list order.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace AppAviationForm
{
    public partial class ChatMessagesListPage : ContentPage
    {
        public ChatMessagesListPage()
        {
            InitializeComponent();
            SetupChat();
        }
        public void SetupChat()
        {
            List<ChatMessage> messages = SampleData.ChatMessagesList;

            // The first message's sender is the reference user, so an empty list throws here.
            User commonUser = SampleData.ChatMessagesList[0].From;

            foreach (var item in messages)
            {
                View template;
                // User has no == of its own, so only that same User instance counts as the sender.
                if (item.From == commonUser)
                {
                    template = new ChatLeftMessageItemTemplate();
                }
                else
                {
                    template = new ChatRightMessageItemTemplate();
                }

                template.BindingContext = item;
                ChatMessagesListView.Children.Add(template);
            }
        }
    }
}
