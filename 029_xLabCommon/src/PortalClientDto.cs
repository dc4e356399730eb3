/*
 * Holds one portal client's record fields together with lists of its compendium tests, physicians,
 * users, field defaults and ICD codes. It also defines static placeholder clients whose idx comes
 * from eBsAdditions and whose Name comes from BSModel.FromType, each with facility -1.
 */
namespace xLab.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using xLab.Enums;
    using xLab.BsModel;
    public class PortalClientDto
    {
        public int? idx { get; set; }    //row
        public string ClientId { get; set; }    //row
        public string ServerUid { get; set; }   //row
        public string ClientUid { get; set; }  //row
        public string Name { get; set; } //row
        public string Addr1 { get; set; }   //row
        public string Addr2 { get; set; }   //row
        public string City { get; set; }    //row
        public string State { get; set; }   //row
        public string Zip { get; set; }     //row
        public DateTime InstDT { get; set; }        //row
        public string License { get; set; }     //row
        public DateTime LicenseExp { get; set; }    //row
        public int Physician { get; set; }      //row
        public int Attributes { get; set; } //row
        public int? location_id { get; set; }   //row
        public DateTime lastmodified { get; set; }  //row
        public int? facility { get; set; }  //row
        public eStatus Status { get; set; }     //row

        /// <summary>
        /// These collections are created with the object, so a new client starts with empty lists,
        /// not null ones.
        /// </summary>
        public List<PortalCompendiumDto> Compendium = new List<PortalCompendiumDto>();
        public List<PortalPhysiciansDto> Physicians = new List<PortalPhysiciansDto>();
        public List<PortalUserInfoDto> Users = new List<PortalUserInfoDto>();
        public List<PortalDefaultsDto> Defaults = new List<PortalDefaultsDto>();
        public List<PortalICDDto> Icds = new List<PortalICDDto>();
        /// <summary>
        /// This table is separate from the Defaults list, and nothing here keeps the two in step.
        /// </summary>
        public DataTable DefaultsDt = new DataTable();
        /// <summary>
        /// Computed on each read, for example ClientId "42" gives "cl42"; a null ClientId gives
        /// just "cl", because string concatenation treats null as empty.
        /// </summary>
        public string clientDb => "cl" + ClientId;

        public HostDto host { get; set; }

        /// <summary>Bits of Attributes.</summary>
        public enum ePortalClientAttribute
        {
            /// <summary>
            /// The value 1 is the lowest bit, so it is set whenever Attributes &amp; 1 is nonzero;
            /// for example, Attributes 3 has it.
            /// </summary>
            VerifyLastName = 1
        }

        //============Virtuals
        public static PortalClientDto All = new PortalClientDto() { idx = (int)eBsAdditions.All, Name = BSModel.FromType(eBsAdditions.All), facility = -1 };
        /// <summary>
        /// Each placeholder, including All above, is one shared static instance, so changing its
        /// properties or lists is seen by all code using it.
        /// </summary>
        public static PortalClientDto Select = new PortalClientDto() { idx = (int)eBsAdditions.Select, Name = BSModel.FromType(eBsAdditions.Select), facility = -1 };
        public static PortalClientDto New = new PortalClientDto() { idx = (int)eBsAdditions.New, Name = BSModel.FromType(eBsAdditions.New), facility = -1 };
        public static PortalClientDto Default = new PortalClientDto() { idx = (int)eBsAdditions.Default, Name = BSModel.FromType(eBsAdditions.Default), facility = -1 };
        public static PortalClientDto None = new PortalClientDto() { idx = (int)eBsAdditions.None, Name = BSModel.FromType(eBsAdditions.None), facility = -1 };
    }
}
