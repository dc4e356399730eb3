/*
 * Plain data records for the portal side of the system: client sites, per-client test compendium
 * entries, physicians, users, required-field defaults and ICD codes. The records hold data only,
 * with no methods. Most of them tie a record to its client through a client uid string and start
 * idx at -1. Only xPortalRequiredDefaults exposes properties rather than public fields, and
 * ABList<T>.GetDataTable builds its columns from properties alone.
 */
using System;

namespace xLab.Common
{
    #region xPortalClient Class
    /// <summary>
    /// xPortal Client Class
    /// </summary>
    public class xPortalClient
    {
        public int idx = -1;
        public string ClientId = string.Empty;
        public string ServerUid = string.Empty;
        public string ClientUid = string.Empty;
        public string Name = string.Empty;
        public string Addr1 = string.Empty;
        public string Addr2 = string.Empty;
        public string City = string.Empty;
        public string State = string.Empty;
        public string Zip = string.Empty;
        /// <summary>
        /// This default is evaluated when the object is constructed, so an install time that was
        /// never set reads as the local creation time rather than a null or minimum date.
        /// </summary>
        public DateTime InstDT = DateTime.Now;
        public string License = string.Empty;
        /// <summary>
        /// Like InstDT, this defaults to the construction time, so a fresh record's license expiry
        /// equals its creation time until a real value is assigned.
        /// </summary>
        public DateTime LicenseExp = DateTime.Now;
        public int Physician = -1;
        public int Attributes = 0;
    }
    #endregion    
    #region xPortalCompendium Class
    /// <summary>
    /// xPortal Client Compendium Class
    /// </summary>
    public class xPortalCompendium
    {
        public int idx = -1;
        public string clientUid = string.Empty;
        public int testid = -1;
        public int order = 0;
    }
    #endregion

    #region xPortalPhysicians Class
    /// <summary>
    /// xPortal Client Physicians Class
    /// </summary>
    public class xPortalPhysicians
    {
        /// <summary>
        /// This field has no initializer, so it starts at 0 while the idx beside it starts at -1.
        /// </summary>
        public int PhysicianId;
        public int idx = -1;
        public string ClientUid = string.Empty;
        public string PhysicianCode = string.Empty;
        public string PhysicianNPI = string.Empty;
        public string PhysicianLastName = string.Empty;
        public string PhysicianFirstName = string.Empty;
        public string PhysicianMiddle = string.Empty;
    }
    #endregion

    #region xPortalUserInfo
    /// <summary>
    /// xPortal User Info
    /// </summary>
    public class xPortalUserInfo
    {
        public int idx = -1; //User Index
        public int Uid = -1; //Server Index
        public string ClientUid = string.Empty; //Client Unique Index
        public string userCode = string.Empty;
        public string userFname = string.Empty;
        public string userLname = string.Empty;
        public string userLogin = string.Empty;
        public string userPassword = string.Empty;
    }
    #endregion

    #region xPortalRequiredDefaults
    /// <summary>
    /// xPortal Required Field Defaults
    /// </summary>
    public class xPortalRequiredDefaults
    {
        /// <summary>
        /// These auto-properties have no initializers: idx starts at 0, the strings start null and
        /// field_required starts false, unlike the empty-string defaults of the field-based classes
        /// above.
        /// </summary>
        public int idx { get; set; }
        public string clientUid { get; set; }
        public string screen { get; set; }
        public string field_description { get; set; }
        public string field_tag { get; set; }
        public string field_default { get; set; }
        public bool field_required { get; set; }
    }
    #endregion

    #region xPortalICD Class
    /// <summary>
    /// xPortalICD Class
    /// </summary>
    public class xPortalICD
    {
        public int idx = -1;
        public string ClientUID = string.Empty;
        public string code = string.Empty;
        public string description = string.Empty;
    }
    #endregion
}
