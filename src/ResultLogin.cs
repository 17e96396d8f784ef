namespace AppAutomationForm
{
    /// <summary>
    /// The server's answer to a login: an empty status means success, else it says why not.
    /// </summary>
    public class ResultLogin
    {
        public string status { get; set; }
    }
}
