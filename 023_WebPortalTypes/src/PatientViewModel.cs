/*
 * Moves patient details between entry forms and the stored Patient record. PatientViewModel holds
 * the form fields with display names, length caps and format checks; ToEntity builds a Patient
 * from it, and ToViewModel builds one back from a Patient. The two methods pair up the same fields
 * one for one, so a field added here must be added to both methods to survive a round trip. Either
 * method returns null for a null input.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace WebPortal.Types
{
    /// <summary>
    /// Each Wp2DynamicMetadata key except primaryPhysician's is "Patient_" followed by the name of
    /// the Patient property that ToEntity fills from that field, for example Patient_Patient_ssn
    /// for Patient_ssn.
    /// </summary>
    public class PatientViewModel
    {
        /// <summary>
        /// Copied straight into Patient_id by ToEntity with no zero conversion, unlike
        /// primaryPhysician.
        /// </summary>
        public int id { get; set; }

        [MaxLength(30)]
        [Display(Name = "MRN")]
        [Wp2DynamicMetadata("Patient_Patient_mrn")]
        public string mrn { get; set; }

        /// <summary>
        /// The DataAnnotations pattern must match the whole value, and an empty value passes;
        /// 123-45-6789 and 123456789 both pass, as does 123-456789, since each hyphen is optional
        /// on its own.
        /// </summary>
        [MaxLength(12)]
        [RegularExpression(@"[0-9]{3}-?[0-9]{2}-?[0-9]{4}", ErrorMessage = "Invalid SSN")]
        [Display(Name = "SSN")]
        [Wp2DynamicMetadata("Patient_Patient_ssn")]
        public string ssn { get; set; }

        [Display(Name = "Date of Birth")]
        [Wp2DynamicMetadata("Patient_Patient_dob")]
        public DateTime? dob { get; set; }

        [MaxLength(1)]
        [Display(Name = "Gender")]
        [Wp2DynamicMetadata("Patient_Patient_sex")]
        public string gender { get; set; }

        [MaxLength(30)]
        [Display(Name = "Mother's Maiden Name")]
        [Wp2DynamicMetadata("Patient_Patient_maiden")]
        public string maidenName { get; set; }

        [MaxLength(100)]
        [Display(Name = "Last Name")]
        [Wp2DynamicMetadata("Patient_Patient_lname")]
        public string lastName { get; set; }

        [MaxLength(100)]
        [Display(Name = "First Name")]
        [Wp2DynamicMetadata("Patient_Patient_fname")]
        public string firstName { get; set; }

        [MaxLength(1)]
        [Display(Name = "Initial")]
        [Wp2DynamicMetadata("Patient_Patient_initial")]
        public string initial { get; set; }

        [MaxLength(4)]
        [Display(Name = "Race")]
        [Wp2DynamicMetadata("Patient_Patient_race")]
        public string race { get; set; }

        [MaxLength(2)]
        [Display(Name = "Ethnicity")]
        [Wp2DynamicMetadata("Patient_Patient_ethnicity")]
        public string ethnicity { get; set; }

        [MaxLength(60)]
        [Display(Name = "Street Address")]
        [Wp2DynamicMetadata("Patient_Addr1")]
        public string address1 { get; set; }

        [MaxLength(60)]
        [Display(Name = "Unit, Appartment, etc")]
        [Wp2DynamicMetadata("Patient_Addr2")]
        public string address2 { get; set; }

        [MaxLength(60)]
        [Display(Name = "City")]
        [Wp2DynamicMetadata("Patient_City")]
        public string city { get; set; }

        [MaxLength(2)]
        [Display(Name = "State")]
        [Wp2DynamicMetadata("Patient_State")]
        public string state { get; set; }

        /// <summary>
        /// Five digits with an optional four-digit suffix and optional hyphen: 12345, 12345-6789
        /// and 123456789 pass, while 1234 fails.
        /// </summary>
        [MaxLength(10)]
        [RegularExpression(@"[0-9]{5}(-?[0-9]{4})?", ErrorMessage = "Invalid ZIP")]
        [Display(Name = "Zip")]
        [Wp2DynamicMetadata("Patient_Zip")]
        public string zip { get; set; }

        [MaxLength(20)]
        [Display(Name = "Country")]
        [Wp2DynamicMetadata("Patient_Country")]
        public string country { get; set; }

        /// <summary>
        /// Brackets, spaces and the hyphen are all optional: (123) 456-7890 is exactly 14
        /// characters, the MaxLength, and 1234567890 also passes; the work and cell phones use the
        /// same rule.
        /// </summary>
        [MaxLength(14)]
        [RegularExpression(@"\(?[0-9]{3}\)?\s*[0-9]{3}-?[0-9]{4}", ErrorMessage = "Invalid number")]
        [Display(Name = "Home Phone")]
        [Wp2DynamicMetadata("Patient_Homephone")]
        public string homePhone { get; set; }

        [MaxLength(14)]
        [RegularExpression(@"\(?[0-9]{3}\)?\s*[0-9]{3}-?[0-9]{4}", ErrorMessage = "Invalid number")]
        [Display(Name = "Work Phone")]
        [Wp2DynamicMetadata("Patient_Workphone")]
        public string workPhone { get; set; }

        [MaxLength(14)]
        [RegularExpression(@"\(?[0-9]{3}\)?\s*[0-9]{3}-?[0-9]{4}", ErrorMessage = "Invalid number")]
        [Display(Name = "Cell Phone")]
        [Wp2DynamicMetadata("Patient_Cellphone")]
        public string cellPhone { get; set; }

        [MaxLength(60)]
        [Display(Name = "Email")]
        [Wp2DynamicMetadata("Patient_Email")]
        public string email { get; set; }

        [MaxLength(30)]
        [Display(Name = "Province, Island, etc")]
        [Wp2DynamicMetadata("Patient_Island")]
        public string island { get; set; }

        /// <summary>
        /// ToEntity passes this through ZeroAsNull before storing it in primary_physician.
        /// </summary>
        [Display(Name = "Primary Physician")]
        [Wp2DynamicMetadata("Patient_PrimaryPhysician")]
        public int? primaryPhysician { get; set; }

        /// <summary>
        /// Built on each read: last name, a comma, first name, then a space and the initial only
        /// when initial is non-empty, so Smith, Ann B or Smith, Ann; a null last name leaves just ,
        /// Ann.
        /// </summary>
        public string fullName => $@"{lastName}, {firstName}{(initial?.Length > 0 ? $@" {initial}" : string.Empty)}";

        /// <summary>
        /// Defaults to DateTime.MinValue until set, and ToEntity copies it to lastmodified
        /// unchanged, with no MinValueAsNull step unlike dob.
        /// </summary>
        public DateTime lastModified { get; set; } = DateTime.MinValue;
    }

    public static class PatientModelExtensions
    {
        /// <summary>
        /// Returns null for a null model. Most string fields go through EmptyAsNull, dob through
        /// MinValueAsNull and primaryPhysician through ZeroAsNull, while id, mrn and lastModified
        /// are copied unchanged.
        /// </summary>
        public static Patient ToEntity(this PatientViewModel model_)
        {
            if (model_ == null) return null;

            // Patient members not set in this initializer keep whatever defaults Patient gives
            // them.
            var patient = new Patient
            {
                Patient_id = model_.id
                ,
                Patient_mrn = model_.mrn
                ,
                Patient_ssn = model_.ssn.EmptyAsNull()
                ,
                Patient_dob = model_.dob.MinValueAsNull()
                ,
                Patient_sex = model_.gender.EmptyAsNull()
                ,
                Patient_maiden = model_.maidenName.EmptyAsNull()
                ,
                Patient_lname = model_.lastName.EmptyAsNull()
                ,
                Patient_fname = model_.firstName.EmptyAsNull()
                ,
                Patient_initial = model_.initial.EmptyAsNull()
                ,
                Patient_race = model_.race.EmptyAsNull()
                ,
                Patient_ethnicity = model_.ethnicity.EmptyAsNull()
                ,
                Addr1 = model_.address1.EmptyAsNull()
                ,
                Addr2 = model_.address2.EmptyAsNull()
                ,
                City = model_.city.EmptyAsNull()
                ,
                State = model_.state.EmptyAsNull()
                ,
                Zip = model_.zip.EmptyAsNull()
                ,
                Country = model_.country.EmptyAsNull()
                ,
                Homephone = model_.homePhone.EmptyAsNull()
                ,
                Workphone = model_.workPhone.EmptyAsNull()
                ,
                Cellphone = model_.cellPhone.EmptyAsNull()
                ,
                Email = model_.email.EmptyAsNull()
                ,
                Island = model_.island.EmptyAsNull()
                ,
                primary_physician = model_.primaryPhysician.ZeroAsNull()
                ,
                lastmodified = model_.lastModified
            };
            return patient;
        }
    }

    public static class PatientEntityExtensions
    {
        /// <summary>
        /// Returns null for a null entity; otherwise fills every settable property straight across
        /// with no conversion, so nulls stored on the entity arrive as nulls rather than empty
        /// strings.
        /// </summary>
        public static PatientViewModel ToViewModel(this Patient entity_)
        {
            if (entity_ == null) return null;

            var pvm = new PatientViewModel
            {
                id = entity_.Patient_id
                ,
                mrn = entity_.Patient_mrn
                ,
                ssn = entity_.Patient_ssn
                ,
                dob = entity_.Patient_dob
                ,
                gender = entity_.Patient_sex
                ,
                maidenName = entity_.Patient_maiden
                ,
                lastName = entity_.Patient_lname
                ,
                firstName = entity_.Patient_fname
                ,
                initial = entity_.Patient_initial
                ,
                race = entity_.Patient_race
                ,
                ethnicity = entity_.Patient_ethnicity
                ,
                address1 = entity_.Addr1
                ,
                address2 = entity_.Addr2
                ,
                city = entity_.City
                ,
                state = entity_.State
                ,
                zip = entity_.Zip
                ,
                country = entity_.Country
                ,
                homePhone = entity_.Homephone
                ,
                workPhone = entity_.Workphone
                ,
                cellPhone = entity_.Cellphone
                ,
                email = entity_.Email
                ,
                island = entity_.Island
                ,
                primaryPhysician = entity_.primary_physician
                ,
                lastModified = entity_.lastmodified
            };
            return pvm;
        }
    }
}
