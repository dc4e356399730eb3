/*
 * Copies lab-side DTO records into the portal's entity types, field by field. Patient, visit,
 * visit insurance and sample DTOs are written into a target object the caller supplies, while an
 * insurance company DTO yields a new object. Zip codes and patient phone numbers pass through the
 * two sanitizers on the way. Coded race, ethnicity and relationship values become strings through
 * mapper delegates passed in by the caller.
 */
using System;
using System.Linq;
using WebPortal.Types;
using xLab.Types;

namespace WebPortal.Service.Extensions
{
    public static class xLabInteropExtensions
    {
        /// <summary>
        /// Keeps only the digits and accepts them only when exactly ten remain, so "(555) 123-4567"
        /// becomes "5551234567", while "+1 555 123 4567" leaves eleven digits and returns null.
        /// </summary>
        public static string SanitizePhone(string phone_)
        {
            if (string.IsNullOrWhiteSpace(phone_)) return null;

            var res = new string(phone_.Where(char.IsDigit).ToArray());
            if (res.Length != 10) return null;
            
            return res;
        }

        /// <summary>
        /// Returns null for blank input or input with no digit at all, such as "N/A". Otherwise the
        /// input string itself is returned, so "96813-1234" comes back unchanged rather than as
        /// "968131234".
        /// </summary>
        public static string SanatizeZip(string zip_)
        {
            if (string.IsNullOrWhiteSpace(zip_)) return null;
            
            var res = new string(zip_.Where(char.IsDigit).ToArray());
            if (res.Length == 0) return null;
            
            return zip_;
        }
        
        /// <summary>
        /// Overwrites the listed fields of an existing Patient in place, and fields not assigned
        /// here keep their prior values. Both mapper delegates are invoked unconditionally, so they
        /// must be non-null and must accept a null code.
        /// </summary>
        public static void ToWebPortalType(this PatientDtoType model_, Patient target_
            , Func<int?, string> raceMapper, Func<int?, string> ethnicityMapper)
        {
            target_.Patient_mrn = model_.pt_mrn;
            target_.Patient_ssn = model_.pt_ssn;
            target_.Patient_dob = model_.pt_dob;
            target_.Patient_sex = model_.pt_sex;
            target_.Patient_maiden = model_.pt_maidenname;
            target_.Patient_lname = model_.pt_lname;
            target_.Patient_fname = model_.pt_fname;
            target_.Patient_initial = model_.pt_mi;
            
            target_.Patient_race = raceMapper.Invoke(model_.pt_race);
            target_.Patient_ethnicity = ethnicityMapper.Invoke(model_.pt_ethnicgroup);
            
            // patient address
            target_.Addr1 = model_.pt_addr1;
            target_.Addr2 = model_.pt_addr2;
            target_.City = model_.pt_city;
            target_.State = model_.pt_state;
            target_.Zip = SanatizeZip(model_.pt_zip);
            target_.Country = model_.pt_country;
            // A phone number that does not reduce to exactly ten digits is stored as null, not as
            // the raw text.
            target_.Homephone = SanitizePhone(model_.pt_hphone);
            target_.Workphone = SanitizePhone(model_.pt_wphone);
            target_.Cellphone = SanitizePhone(model_.pt_cell);
            target_.Email = model_.pt_email;
            target_.Island = model_.pt_city2;
        } 
        
        /// <summary>
        /// Fills an existing Visit in place. Height and weight are converted to strings by
        /// ToFormattedString, and every other field is copied as is.
        /// </summary>
        public static void ToWebPortalType(this VisitDtoType model_, Visit target_)
        {
            target_.Visitid = model_.v_id;
            target_.HeightUnits = model_.v_heightunits;
            target_.WeightUnits = model_.v_weightunits;
            target_.Admitdatetime = model_.v_dtadmit;
            target_.BillingCode = model_.v_billtype;
            target_.Height = model_.v_height.ToFormattedString();
            target_.Weight = model_.v_weight.ToFormattedString();
            target_.Room = model_.v_room;
            target_.Ward = model_.v_ward;
        } 
        
        /// <summary>
        /// One relationship mapper converts all three relationship codes, for the g, p and s
        /// fields, so it is called three times per mapping and must be non-null.
        /// </summary>
        public static void ToWebPortalType(this VisitInsuranceDtoType model_, VisitInsurance target_, Func<int?, string> relationshipMapper_)
        {
            target_.glastname = model_.vins_glname;
            target_.gfirstname = model_.vins_gfname;
            target_.gmi = model_.vins_gmi;
            target_.gaddr1 = model_.vins_gaddr1;
            target_.gaddr2 = model_.vins_gaddr2;
            target_.gcity = model_.vins_gcity;
            target_.gstate = model_.vins_gstate;
            target_.gzip = SanatizeZip(model_.vins_gzip);
            target_.grelationship = relationshipMapper_.Invoke(model_.vins_grelationship);
            target_.workmanscomp = model_.vins_workmanscomp;
            target_.pinsid = model_.vins_pinsurance;
            target_.pgroupnumber = model_.vins_pgroup;
            target_.pplancode = model_.vins_pplancode;
            target_.ppolicynumber = model_.vins_ppolicy;
            target_.pfirstname = model_.vins_pfname;
            target_.plastname = model_.vins_plname;
            target_.pmi = model_.vins_pmi;
            target_.prelationship = relationshipMapper_.Invoke(model_.vins_prelationship);
            target_.sinsid = model_.vins_sinsurance;
            target_.sgroupnumber = model_.vins_sgroup;
            target_.splancode = model_.vins_splancode;
            target_.spolicynumber = model_.vins_spolicy;
            target_.sfirstname = model_.vins_sfname;
            target_.slastname = model_.vins_slname;
            target_.smi = model_.vins_smi;
            target_.srelationship = relationshipMapper_.Invoke(model_.vins_srelationship);
        }  

        public static void ToWebPortalType(this SampleDtoType model_, Sample target_)
        {
            target_.Sample_id = model_.s_accno;
            target_.Placer = model_.s_placersample;
            target_.Filler = model_.s_fillersample;
            target_.Fasting = model_.s_fasting;
            target_.Status = model_.s_status;
            target_.Dtcollected = model_.s_dtcollected;
            target_.Dtordered = model_.s_dtordered;
        }
        
        /// <summary>
        /// Unlike the other overloads, this builds and returns a new InsuranceCompany. Only the zip
        /// is sanitized; phone and fax are copied unaltered.
        /// </summary>
        public static InsuranceCompany ToWebPortalType(this InsuranceCompanyDtoType model_)
        {
            return new InsuranceCompany
            {
                Name = model_.ins_name,
                Addr1 = model_.ins_addr1,
                Addr2 = model_.ins_addr2,
                City = model_.ins_city,
                State = model_.ins_state,
                Zip = SanatizeZip(model_.ins_zip),
                Phone = model_.ins_phone,
                Fax = model_.ins_fax,
                Contact = model_.ins_contact,
                CarrierCode = model_.ins_carriercode,
            };
        }
    }
}
