// Stand-in for the program's sign-in service, which is not rebuilt here: it signs in the account named
// on the command line, Melvaria.exe ACCOUNT [TYPE], with no password.
namespace Melvaria
{
    public static class SignIn
    {
        /// <summary>
        /// Fills AppUser from ACCOUNT and TYPE (0 when absent). False when ACCOUNT is missing or
        /// TYPE is not a number.
        /// </summary>
        public static bool Login(string[] args)
        {
            int cType = 0;
            if (args.Length == 0 || (args.Length > 1 && !int.TryParse(args[1], out cType)))
            {
                return false;
            }
            AppUser.Melvaria = args[0];
            AppUser.CompanyMelvaria = args[0].Substring(args[0].IndexOf('@') + 1);
            AppUser.IsAdmin = args[0].StartsWith("admin@");
            AppUser.MelvariaType = cType;
            return true;
        }
    }
}
