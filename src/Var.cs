/*
 * Keeps licensing values and session flags in static fields that any code can read or change
 * without an instance.
 */
using LogicNP.CryptoLicensing;

namespace Telaio_equivalente
{
    public static class Var
    {
        public static string validationKey = "YOUR_VALIDATION_KEY";
        public static string serial = "YOUR_LICENSE_SERIAL";
        public static string projectName = "";
        /// <summary>
        /// Starts in trial mode, with no license provided, until other code sets these flags.
        /// </summary>
        public static bool trialversion = true;
        public static bool licenseprovided = false;
        public static bool changeLicense = false;
        public static bool welcomeMessageShown = false;
    }
}
