namespace Melvaria
{
    /// <summary>
    /// The signed-in user, filled by the sign-in at start.
    /// </summary>
    public static class AppUser
    {
        /// <summary>
        /// The account, name@company, e.g. zhang@20001.
        /// </summary>
        public static string Melvaria { get; set; }

        /// <summary>
        /// The company account, the part after '@', e.g. 20001.
        /// </summary>
        public static string CompanyMelvaria { get; set; }

        public static bool IsAdmin { get; set; }

        public static int MelvariaType { get; set; }
    }
}
