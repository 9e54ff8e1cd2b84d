// Stand-in for Unity's Social API (the Game Center sign-in service, not rebuilt): the local player
// is signed in when asked; a score report succeeds once signed in and fails before.
namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(System.Action<bool> callback)
        {
            authenticated = true;
            callback(authenticated);
        }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, System.Action<bool> callback)
        {
            callback(localUser.authenticated);
        }
    }
}
