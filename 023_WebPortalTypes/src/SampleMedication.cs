/*
 * Holds one medication row linked to a sample, plus helpers that convert ages between text and a
 * count of hours. It also has an equality comparer used both for matching rows and for spotting
 * changes. Properties marked Write(false) (delPending, name, sHrs, recordstatus) are left out of
 * Dapper.Contrib inserts and updates, while JsonProperty sets the names used on the wire. DiffTo
 * records a modification through ModificationComparer, which holds state only in its mode flag.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Dapper.Contrib.Extensions;


namespace WebPortal.Types
{
    [Table( "sample_meds" )]
    public class SampleMedication
    {
        /// <summary>
        /// Not stored in the database. Its JSON name is delPending.
        /// </summary>
        [Write( false )]
        [JsonProperty( "delPending" )]
        public bool delPending { get; set; }

        /// <summary>
        /// Dapper.Contrib key. On the wire it appears as ref_id rather than idx.
        /// </summary>
        [Key]
        [JsonProperty( "ref_id" )]
        public int idx { get; set; }

        [JsonProperty( "sample_id" )]
        public int sid { get; set; }

        [JsonProperty( "med_id" )]
        public int? med_idx
        {
            get;
            set;
        }

        [Write( false )]
        [JsonProperty( "med_name" )]
        public string name { get; set; }

        /// <summary>
        /// Age in hours. ConvertAge and ReturnAge convert it to and from text such as "2M".
        /// </summary>
        public int? hrs
        {
            get; set;
        }

        [Write(false)]
        public string sHrs { get; set; } = string.Empty;

        [Write( false )]
        public string recordstatus { get; set; } = "New";

        /// <summary>
        /// Only ThisInstance mode does anything. A record is added when ModificationComparer.Equals
        /// returns true, which means both rows share idx but differ in med_idx or hrs. The record
        /// describes the other row and is tagged with this row's sid.
        /// </summary>
        public void DiffTo( SampleMedication other, DiffContextContainer dcc, eDiffMode DiffMode )
        {
            if( DiffMode == eDiffMode.ThisInstance )
            {
                if( ModificationComparer.Equals( this, other ) )
                    dcc.Modifications.Add( DiffContext.Make( other, sid, "Sample Medication Modification" ) );
            }
        }

        /// <summary>
        /// Parses an age into hours. A bare integer counts as years, so "2" gives 17520. Otherwise
        /// every non-letter character is kept as the number and the last letter is taken as the
        /// unit. For example, "3D" gives 3 × 24 = 72 and "6m" is upper-cased to "6M", giving 4380.
        /// Null or empty input, an unknown unit, or no number all return null.
        /// </summary>
        public static int? ConvertAge( string age )
        {
            int iAge;
            char sAgePrefix = 'x';
            string sAge = string.Empty;

            if( string.IsNullOrEmpty( age ) )
                return null;
            age = age.ToUpper();
            // int.TryParse accepts surrounding whitespace and a sign, so " 5 " and "-5" take this
            // path.
            if( int.TryParse( age, out iAge ) ) /*assume integer is in years*/
                return iAge * 8760;
            else
            {
                char[] arryCh = age.ToCharArray();

                for( int i = 0; i < arryCh.Length; i++ )
                {
                    if( !char.IsLetter( arryCh[ i ] ) )
                        sAge += arryCh[ i ];
                    else
                        sAgePrefix = arryCh[ i ];
                }

                // With no letter present, sAgePrefix stays 'x' and the default case returns null.
                if( !int.TryParse( sAge, out iAge ) )
                    return null;

                switch( sAgePrefix )
                {
                case 'Y':
                    return iAge * 8760;
                case 'M':
                    return iAge * 730;
                case 'D':
                    return iAge * 24;
                case 'H':
                    return iAge;
                default:
                    return null;
                }
            }
        }

        /// <summary>
        /// Formats hours using the largest unit that divides evenly, checked in the order years
        /// (8760), months (730), days (24) and then hours. For example, 1460 gives "2M" and 48
        /// gives "2D". With fExpand set, 24 gives "1 Day ago". Null gives an empty string and 0
        /// gives "0" with no unit.
        /// </summary>
        public static string ReturnAge( int? age, bool fExpand = false )
        {
            decimal YearCal, MonthCal, DayCal;

            if( !age.HasValue )
                return string.Empty;

            if( age == 0 )
                return "0";

            YearCal = age.Value / 8760m;
            MonthCal = age.Value / 730m;
            DayCal = age.Value / 24m;

            if( YearCal != decimal.Zero && YearCal == Math.Truncate( YearCal ) )
            {
                if( fExpand && YearCal == decimal.One )
                {
                    return string.Format( "{0} Year ago", YearCal );
                }
                else
                {
                    if( fExpand )
                        return string.Format( "{0} Years ago", YearCal );
                    else
                        return string.Format( "{0}Y", YearCal );
                }
            }
            else if( MonthCal != decimal.Zero && MonthCal == Math.Truncate( MonthCal ) )
            {
                if( fExpand && MonthCal == decimal.One )
                {
                    return string.Format( "{0} Month ago", MonthCal );
                }
                else
                {
                    if( fExpand )
                        return string.Format( "{0} Months ago", MonthCal );
                    else
                        return string.Format( "{0}M", MonthCal );
                }
            }
            else if( DayCal != decimal.Zero && DayCal == Math.Truncate( DayCal ) )
            {
                if( fExpand && DayCal == decimal.One )
                {
                    return string.Format( "{0} Day ago", DayCal );
                }
                else
                {
                    if( fExpand )
                        return string.Format( "{0} Days ago", DayCal );
                    else
                        return string.Format( "{0}D", DayCal );
                }
            }
            else
            {
                if( fExpand && age == 1 )
                {
                    return string.Format( "{0} Hour ago", age );
                }
                else
                {
                    if( fExpand )
                        return string.Format( "{0} Hours ago", age );
                    else
                        return string.Format( "{0}H", age );
                }
            }
        }

        [Write( false )]
        public static SampleMedicationComparer DefaultComparer { get; } = new SampleMedicationComparer( false );
        [Write( false )]
        public static SampleMedicationComparer ModificationComparer { get; } = new SampleMedicationComparer( true );
    }

    /// <summary>
    /// Equality over SampleMedication rows. When idx differs, or either row is null, the result is
    /// false. When idx matches and med_idx or hrs differs, the result is true. When all three
    /// match, the default mode returns true and the modification mode returns false.
    /// </summary>
    public class SampleMedicationComparer : IEqualityComparer< SampleMedication >
    {
        private readonly bool IsModificationComparer;

        public SampleMedicationComparer( bool isModificationComparer_ = false )
        {
            IsModificationComparer = isModificationComparer_;
        }

        public bool Equals( SampleMedication x, SampleMedication y )
        {
            if( x == null || y == null )
                return false;

            if( x.idx != y.idx )
                return false;

            if( x.med_idx != y.med_idx )
                return true;

            if( x.hrs != y.hrs )
                return true;

            return IsModificationComparer ? false : true;
        }

        /// <summary>
        /// Hashes only idx, so any two rows that Equals can treat as equal land in the same bucket.
        /// </summary>
        public int GetHashCode( SampleMedication obj )
        {
            if( obj == null )
                return 0;

            int hash = 17;
            hash = hash * 23 + obj.idx.GetHashCode();
            return hash;
        }
    }
}
