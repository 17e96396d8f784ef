/*
 * Enumerates seven menu choices; their values run from About = 0 in declaration order.
 */
namespace AppAviationForm
{
    public enum MenuType
    {
        About,
        Blog,
        Twitter,
        Hanselminutes,
        Ratchet,
        DeveloperLife,
        Videos
    }
}
