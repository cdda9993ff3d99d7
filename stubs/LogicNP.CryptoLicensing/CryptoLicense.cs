// Stand-in for LogicNP CryptoLicensing, which cannot be had here. It is a licence check, so this
// stand-in refuses every serial with every validation key: Status is never Valid or Licensed.
using System;

namespace LogicNP.CryptoLicensing
{
    public enum LicenseStatus
    {
        Invalid,
        Valid,
        Licensed
    }

    public class CryptoLicense
    {
        public CryptoLicense(string licenseCode, string validationKey)
        {
        }

        public LicenseStatus Status
        {
            get { return LicenseStatus.Invalid; }
        }

        public int MaxExecutions
        {
            get { return 0; }
        }

        public int CurrentExecutions
        {
            get { return 0; }
        }

        public string UserData
        {
            get { return string.Empty; }
        }

        public DateTime DateExpires
        {
            get { return DateTime.MinValue; }
        }
    }
}
