// Stand-in for RegistrationCore.xLab.xPortalLicense: the licence of a web portal client, made for
// the client's GUID. The licence manager that makes keys can't be had, so no key is made: the
// licenseKey stays empty and there is no expiry (DateTime.MinValue).
using System;

namespace RegistrationCore.xLab
{
    public class xPortalLicense
    {
        public Guid ClientGuid { get; private set; }
        public string sGuid { get { return ClientGuid.ToString(); } }
        public string licenseKey { get; private set; } = string.Empty;
        public DateTime dtExpiration { get; private set; } = DateTime.MinValue;

        public xPortalLicense(Guid clientGuid_)
        {
            ClientGuid = clientGuid_;
        }

        public xPortalLicense(string clientGuid_) : this(new Guid(clientGuid_))
        {
        }
    }
}
