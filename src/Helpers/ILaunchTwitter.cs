/*
 * Declares platform calls that open a username or a status by id, each returning a bool.
 */
namespace AppAviationForm.Helpers
{
    public interface ILaunchTwitter
    {
        bool OpenUserName(string username);
        bool OpenStatus(string statusId);
    }
}
