namespace AppAviationForm.Models.ViewModel
{
    /// <summary>
    /// Holds the message that the view message page binds to.
    /// </summary>
    public class ViewMessageModel
    {
        public ViewMessageModel(MessageLoopVM message)
        {
            Message = message;
        }

        public MessageLoopVM Message { get; set; }
    }
}
