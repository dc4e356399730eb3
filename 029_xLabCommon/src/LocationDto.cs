/*
 * Holds one location's fields as a data object whose equality and hash depend on loc_name alone,
 * so objects with different ids but the same name count as equal in sets and lookups. Shared
 * instances with negative ids stand for list choices such as All, Select, New, Default and None,
 * and Clone gives an independent copy. A string indexer reaches any public property by name
 * through reflection. PracticeDvo is a plain holder for a practice's name and address lines.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common
{
    public class LocationDto : IEquatable<LocationDto>
    {
        #region -- Members--
        /// <summary>
        /// Hidden from the debugger's variable view, so only the loc_id property shows there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Int32? locId = default(Int32?);
        public Int32? loc_id 
        { get { return locId; } set { locId = value; } } 

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Int32? locFacility = default(Int32?);
        public Int32? loc_facility
        { get { return locFacility; } set { locFacility = value; } } 
        public String LocationName { get { return this.loc_name; } }
        public String LocationCode { get { return this.loc_code; } }
        /// <summary>
        /// A null loc_id maps to -1, the same value the New placeholder uses, so the two cannot be
        /// told apart through this property.
        /// </summary>
        public Int32 LocationId { get { return (loc_id == null) ? -1:loc_id.Value; } }


        public System.DateTime lastModified { get; set; } = DateTime.MinValue;
        public string loc_addr1 { get; set; } = string.Empty;
        public string loc_addr2 { get; set; } = string.Empty;
        public string loc_city { get; set; } = string.Empty;
        public string loc_code { get; set; } = string.Empty;
        public string loc_country { get; set; } = string.Empty;
        public string loc_email { get; set; } = string.Empty;
        public string loc_fax { get; set; } = string.Empty;
        public string loc_name { get; set; } = string.Empty;
        public string loc_phone { get; set; } = string.Empty;
        public string loc_state { get; set; } = string.Empty;
        public string loc_zip { get; set; } = string.Empty;
        public string loc_password { get; set; } = string.Empty;
        public string loc_guid { get; set; } = string.Empty;
        public System.Boolean loc_faxvalidate { get; set; } = false;
        public System.Boolean useqrcode { get; set; } = false;
        public System.Boolean loc_icdrequired { get; set; } = false;

        public eStatus Status { get; set; } = eStatus.New;

        /// <summary>
        /// Looks the property up by name on every access; an unknown name makes GetProperty return
        /// null and the access fails with a NullReferenceException, and a value of the wrong type
        /// makes SetValue throw.
        /// </summary>
        [Skip(true)]
        public object this[string propertyName]
        {
            get
            {
                return this.GetType().GetProperty(propertyName).GetValue(this, null);
            }
            set
            {
                this.GetType().GetProperty(propertyName).SetValue(this, value, null);
            }
        }
        #endregion
        #region -- EqualityComparer and hash interfaces --
        /// <summary>
        /// Checks reference identity first, since no == overload is declared here, and then
        /// compares loc_name only; ids, facility and all other fields are ignored, and null gives
        /// false.
        /// </summary>
        public bool Equals(LocationDto other_)
        {
            Boolean b;    
            if (this == other_)
                return true;
            else
                b = (other_ != null) ? (this.loc_name == other_.loc_name) : false;
            return b;
        }

        public override int GetHashCode()
        {
            int hashName = (this.LocationName == null) ? 0 : this.LocationName.GetHashCode();
            // The hash uses the name only, matching Equals, so objects that Equals treats as
            // equal always hash the same regardless of their ids.
            return hashName;
        }
        #endregion
        #region -- static locations --
        /// <summary>
        /// These are shared static objects, so changing a property on one changes it for every
        /// user; Clone gives a copy that can be edited. Their ids run from -1 to -5, and each has
        /// facility -1.
        /// </summary>
        public static LocationDto All = new LocationDto { loc_id = -5, loc_code = BSModel.FromType(eBsAdditions.ALL), loc_name = "All Locations", loc_facility = -1 };
        public static LocationDto Select = new LocationDto { loc_id = -2, loc_code = BSModel.FromType(eBsAdditions.Select), loc_name = "Select Location", loc_facility = -1 };
        public static LocationDto New = new LocationDto { loc_id = -1, loc_code = BSModel.FromType(eBsAdditions.New), loc_name = "New Location", loc_facility = -1 };
        public static LocationDto Default = new LocationDto { loc_id = -3, loc_code = BSModel.FromType(eBsAdditions.Default), loc_name = "Default Location", loc_facility = -1 };
        public static LocationDto None = new LocationDto { loc_id = -4, loc_code = BSModel.FromType(eBsAdditions.None), loc_name = "", loc_facility = -1 };
        #endregion
        #region -- helpers --
        /// <summary>
        /// Copies each property one by one; all of them are strings, value types or nullable
        /// values, so the copy shares nothing mutable with the source. A property added to the
        /// class must also be added here, or clones silently lose it.
        /// </summary>
        public LocationDto Clone()
        {
            return new LocationDto
            {
                loc_addr1 = loc_addr1,
                loc_addr2 = loc_addr2,
                loc_city = loc_city,
                loc_code = loc_code,
                loc_country = loc_country,
                loc_email = loc_email,
                loc_facility = loc_facility,
                loc_fax = loc_fax,
                loc_faxvalidate = loc_faxvalidate,
                loc_guid = loc_guid,
                loc_id = loc_id,
                lastModified = lastModified,
                loc_name = loc_name,
                loc_password = loc_password,
                loc_phone = loc_phone,
                loc_state = loc_state,
                loc_zip = loc_zip,
                useqrcode = useqrcode,
                loc_icdrequired = loc_icdrequired,
                Status = Status
            };
        }
        #endregion
    }
    public class PracticeDvo
    {
        public string practice_Name { get; set; }
        public string practice_address { get; set; }
        public string practice_address2 { get; set; }
        public string practice_CityStZip { get; set; }

    }
}
