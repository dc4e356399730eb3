/*
 * Maps rows of the results table to DResultDto objects, works out the reference-range flag and
 * display text for a single result value, and saves results back through insert, update and delete
 * statements. Reads go through a throwaway instance: Init or InitNoTest fills its lDto list, which
 * is then returned. Initialize also keeps that list in the static results field, and GetResults
 * hands it back. CalculateReferenceRange picks a range row by device, sex, species and age, then
 * tests the value against it with comparison operators read from the range_params parameters.
 * Database errors are logged, and most handlers also record them in the static Status object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
	/// <summary>
	/// Instances serve only as holders for lDto while a read runs; the static methods create them
	/// as needed.
	/// </summary>
	public class DResultsModel
	{
		public DResultDto Dto { get; set; }
		/// <summary>
		/// Starts empty, so callers get an empty list rather than null when no DTO is added.
		/// </summary>
		public List<DResultDto> lDto { get; set; } = new List<DResultDto>();

        /// <summary>
        /// Shared across all calls. FromSid and the single-result InsertOrUpdate replace it with a
        /// fresh object first, while FromId and the error handlers only write into whichever object
        /// is current.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();

		/// <summary>
		/// Returns the list Init collected, unsorted, and leaves the static results cache
		/// untouched.
		/// </summary>
		public static List<DResultDto> Read(DataTable dt_)
		{
			DResultsModel m = new DResultsModel();
			m.Init(dt_);

			return m.lDto;
		}

		/// <summary>
		/// Reads each column through the row extension helpers, casts r_type to ResultTypes and
		/// marks the DTO NoChange, so a freshly read result is not written back unless a caller
		/// changes Status.
		/// </summary>
		private static DResultDto create(DataRow dr)
		{
			DResultDto dto = new DResultDto()
			{
				r_id = dr.ToInt("r_id"),
				r_rsid = dr.ToInt("r_rsid"),
				r_status = dr.ToDbString("r_status"),
				r_resultinfrom = dr.ToDbString("r_resultinfrom"),
				r_resultinby = dr.ToInt("r_resultinby"),
				r_dtresultin = dr.DbToDateTime("r_dtresultin"),
				r_dtverified = dr.DbToDateTime("r_dtverified"),
				r_verifiedby = dr.ToInt("r_verifiedby"),
				r_units = dr.ToDbString("r_units"),
				r_refflag = dr.ToDbString("r_refflag"),
				r_range = dr.ToDbString("r_range"),
				r_deltaflag = dr.ToDbString("r_deltaflag"),
				r_deltarange = dr.ToDbString("r_deltarange"),
				r_fltres = dr.toFloat("r_fltres"),
				r_raw = dr.ToDbString("r_raw"),
				r_sid = dr.ToInt("r_sid"),
				r_ctests = dr.ToInt("r_ctests"),
				r_comment = dr.ToDbString("r_comment"),
				r_type = (ResultTypes)dr.ToInt("r_type"),
				r_ancil = dr.ToInt("r_ancil"),
				r_resultrequired = dr.ToBool("r_resultrequired"),
				r_cutoff = dr.ToDecimal("r_cutoff"),
				r_limit = dr.ToDecimal("r_limit"),
				r_deviceid = dr.ToInt("r_deviceid"),
				Status = eStatus.NoChange
			};

			// A Pdf result loads its PDF record only when r_raw holds text. The first record read
			// for this r_id is attached, and any further ones are ignored.
			if (dr.ToInt("r_type") == (int)ResultTypes.Pdf)
			{
				if (!String.IsNullOrWhiteSpace(dr.ToDbString("r_raw")))
				{
					List<ResultPdfDto> list = ResultPdfModel.Read(dr.ToInt("r_id"), true);

					if (list.Count > 0)
						dto.rPdf = list[0];
				}
			}

			return dto;
		}

		/// <summary>
		/// Works like Read but goes through InitNoTest; the list is neither cached nor sorted.
		/// </summary>
		public static List<DResultDto> InitializeNoTest(DataTable dtResults)
		{

			DResultsModel m = new DResultsModel();
			m.InitNoTest(dtResults);
			
			return m.lDto;

		}

        public static List<DResultDto> Initialize(DataTable dtResults)
        {
			// Clearing before reassigning also empties the old list object, which earlier callers
			// of GetResults may still hold.
			results.Clear();

   			DResultsModel m = new DResultsModel();
			m.Init(dtResults);
            results = m.lDto;

			// The cache keeps Init's order; only the returned copy is ordered by Porder.
			return results.OrderBy(o => o.Porder).ToList();
        }

        /// <summary>
        /// Loads every results row for one sample. On an exception it logs, marks Status as Error
        /// and returns an empty list, so only Status tells a failure apart from a sample with no
        /// results.
        /// </summary>
        public static List<DResultDto> FromSid(int? sid_)
		{
			try
			{
				Status = new DataBaseStatus();
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					DResultsModel m = new DResultsModel();

					DataTable dt = dbSQL.DtQuery(string.Format("Select * from results\r\n" +
																			 "Where r_sid = {0}", sid_));

					m.Init(dt);

					return m.lDto;
				}
			}
			catch(Exception ex)
			{
				QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "DResultsModel-FromSid", ex.Message);

				Status.Status = eDbStatus.Error;
				Status.Message = "DResultsModel-FromSid, " + ex.Message;

				return new List<DResultDto>();
			}
		}

		/// <summary>
		/// Returns null both when no row has this id and when the query throws. Only the error case
		/// writes to Status, and Status is not reset first, so an older error can still be showing.
		/// </summary>
		public static DResultDto FromId(int? id_)
		{
			try
			{
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					DResultsModel m = new DResultsModel();

					DataTable dt = dbSQL.DtQuery(string.Format("Select * from results\r\n" +
																			 "Where r_id = {0}", id_));

					if (dt.Rows.Count == 0)
						return null;

					// Takes the first DTO that InitNoTest produced; r_id is expected to match at
					// most one row.
					m.InitNoTest(dt);

					return m.lDto[0];
				}
			}
			catch (Exception ex)
			{
				QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "DResultsModel-FromSid", ex.Message);

				Status.Status = eDbStatus.Error;
				Status.Message = "DResultsModel-FromSid, " + ex.Message;

				return null;
			}
		}

		/// <summary>
		/// Public entry to create for callers that already hold a row.
		/// </summary>
		public static DResultDto createDResults(DataRow dr)
		{
			return create(dr);
		}

		public static ReferenceRangeView CalculateReferenceRange(RangeInfo rangeInfo_)
		{
			// Every string starts empty, so any early return yields blank flags and range text
			// rather than nulls. drugValue is not set here; only the cutoff and limit branches
			// write it.
			ReferenceRangeView result = new ReferenceRangeView()
			{
				rflag = String.Empty,
				rhigh = String.Empty,
				rlow = String.Empty,
				rrString = String.Empty,
				rrInternalFlag = String.Empty
			};

			// The age bounds of the range rows are compared against this value in the same unit
			// that DiffInHours returns.
			int age = rangeInfo_.dob.DiffInHours(rangeInfo_.collected);

			// The result definition supplies the type that picks the branch below, and rs_dp, the
			// number of decimals used when bounds and cutoffs are formatted.
			ResultsDto resultDto = ResultsModel.FromId(rangeInfo_.rsid, false);

			// Maps critical_low, low, critical_high and high to operator strings such as "<" or
			// ">=", which OutOfRange applies.
			xParamDictionary sysg3_params = ParamSysModel.FromType("range_params", QSCommonEnv.Facility);

			switch ((ResultTypes)resultDto.rs_type)
			{
				case ResultTypes.Decimal:
				case ResultTypes.PreBanded:

					// A plain number goes straight to the range test; an empty value returns the
					// blank result.
					if (!decimal.TryParse(rangeInfo_.value, out decimal value))
					{
						if (rangeInfo_.value.Length == 0)
						{
							return result;
						}

						// A leading "<" or ">" is stripped so that, for example, "<5" is checked
						// against the ranges as 5. Other text, or unparseable text after the sign,
						// returns the empty result.
						switch (rangeInfo_.value.Substring(0, 1))
						{
							case "<":
								string sl = rangeInfo_.value.Substring(1);
								if (!decimal.TryParse(sl, out value))
								{
									return result;
								}
								break;
							case ">":
								string sr = rangeInfo_.value.Substring(1);
								if (!decimal.TryParse(sr, out value))
								{
									return result;
								}
								break;
							default:
								return result;
						}
					}

					// Ranges for this test on the result's device whose sex is the patient's sex
					// or "U".
					List<ReferenceRangesDto> rangesUnique = ReferenceRangeModel.Persistent.Where(rr => rr.refrng_rsid == rangeInfo_.rsid &&
			                                                                                           (rr.refrng_sex == rangeInfo_.sex || rr.refrng_sex == "U") &&
			                                                                                                             rr.refrng_dev == rangeInfo_.deviceId).ToList();
					
					// Rows whose refrng_dev is -3 are used only when no device-specific row
					// exists.
					List<ReferenceRangesDto> rangesDevice = ReferenceRangeModel.Persistent.Where(rr => rr.refrng_rsid == rangeInfo_.rsid &&
			                                                                                           (rr.refrng_sex == rangeInfo_.sex || rr.refrng_sex == "U") &&
			                                                                                           rr.refrng_dev == -3).ToList();

					List<ReferenceRangesDto> sortedList = rangesUnique.OrderBy(ag => ag.refrng_agelow).ToList();

					if(sortedList.Count == 0)
					{
						sortedList = rangesDevice.OrderBy(ag => ag.refrng_agelow).ToList();

						if (sortedList.Count == 0)
						{
							return result;
						}
					}


					ReferenceRangesDto rrList = sortedList[0];

					if (sortedList.Count > 0)
					{
						// An exact sex match wins over "U": for sex "M" with both M and U rows,
						// only the M rows are kept.
						List<ReferenceRangesDto> rmList = sortedList.FindAll(r => r.refrng_sex == rangeInfo_.sex);
						if (rmList.Count == 0)
						{
							rmList = sortedList.FindAll(r => r.refrng_sex == "U");
						}

						if (rmList.Count > 1)
						{
							// Species narrows the list only when more than one row remains and at
							// least one row carries the patient's species; otherwise all rows
							// stay.
							if (rangeInfo_.species != null)
							{
								var rr = rmList.FindAll(r => r.refrng_species == rangeInfo_.species);
								if (rr.Count > 0)
								{
									rmList = rr;
								}
							}
						}

						if (rmList.Count > 0)
						{
							rrList = null;
							foreach(ReferenceRangesDto _ref in rmList)
							{
								// Age bands include the lower bound and exclude the upper. For age
								// 30 with bands 0–18 and 18–65 the second band is chosen; age 65
								// matches neither and leaves rrList null.
								if(age >= Convert.ToInt32(_ref.refrng_agelow) && age < Convert.ToInt32(_ref.refrng_agehigh))
								{
									rrList = _ref;
									break;
								}
							}
						}
						else
						{
							rrList = rmList[0];
						}
					}

					// With no band containing the age, the result has no flag and no range text.
					if (rrList == null)
					{

						return result;
					}

					// The do/while(false) runs once and lets each check break straight to the
					// range-text code. The checks run in the order critical low, low, critical
					// high, high, and the first one that fires sets the flag.
					do
					{
						if (rrList.refrng_criticallow != null)
						{
							// For value 2 against a critical low of 3 with operator "<",
							// OutOfRange returns true and the CL flag is used.
							if (OutOfRange(value, rrList.refrng_criticallow, sysg3_params["critical_low"]))
							{
								result.rflag = ResultFlagModel.FromCode("CL", QSCommonEnv.Facility);

	                            // The SYSUseRefRng setting for the patient's facility decides
	                            // whether a critical result shows the normal low–high bounds or
	                            // the critical bounds.
	                            if (SysParamsModel.GetParam(SysParamsModel.SYSUseRefRng, rangeInfo_.facility).sys_bool)
	                            {
	                                result.rlow = rrList.refrng_low.FromDecimal(resultDto.rs_dp);
	                                result.rhigh = rrList.refrng_high.FromDecimal(resultDto.rs_dp);
	                                result.rrInternalFlag = "CL";
	                            }

	                            else
	                            {
	                                result.rlow = rrList.refrng_criticallow.FromDecimal(resultDto.rs_dp);
	                                result.rhigh = rrList.refrng_criticalhigh.FromDecimal(resultDto.rs_dp);
	                                result.rrInternalFlag = "CL";

	                            }

								break;
							}
						}

						if (rrList.refrng_low != null)
						{
							if (OutOfRange(value, rrList.refrng_low, sysg3_params["low"]))
							{
								result.rflag = ResultFlagModel.FromCode("L", QSCommonEnv.Facility);

								result.rlow = rrList.refrng_low.FromDecimal(resultDto.rs_dp);
								result.rhigh = rrList.refrng_high.FromDecimal(resultDto.rs_dp);
								result.rrInternalFlag = "L";

								break;
							}
						}

						if (rrList.refrng_criticalhigh != null)
						{
							if (OutOfRange(value, rrList.refrng_criticalhigh, sysg3_params["critical_high"]))
							{
								result.rflag = ResultFlagModel.FromCode("CH", QSCommonEnv.Facility);
	                            if (SysParamsModel.GetParam(SysParamsModel.SYSUseRefRng, rangeInfo_.facility).sys_bool)
	                            {
	                                result.rlow = rrList.refrng_low.FromDecimal(resultDto.rs_dp);
	                                result.rhigh = rrList.refrng_high.FromDecimal(resultDto.rs_dp);
	                                result.rrInternalFlag = "CH";
	                            }
	                            else
	                            {
	                                result.rlow = rrList.refrng_criticallow.FromDecimal(resultDto.rs_dp);
	                                result.rhigh = rrList.refrng_criticalhigh.FromDecimal(resultDto.rs_dp);
	                                result.rrInternalFlag = "CH";

	                            }

								break;
							}
						}

						if (rrList.refrng_high != null)
						{
							if (OutOfRange(value, rrList.refrng_high, sysg3_params["high"]))
							{
								result.rflag = ResultFlagModel.FromCode("H", QSCommonEnv.Facility);

								result.rlow = rrList.refrng_low.FromDecimal(resultDto.rs_dp);
								result.rhigh = rrList.refrng_high.FromDecimal(resultDto.rs_dp);
								result.rrInternalFlag = "H";

								break;
							}
						}

						// When the value is within every limit, no flag is set, but the normal
						// bounds still fill the range text.
						result.rlow = rrList.refrng_low.FromDecimal(resultDto.rs_dp);
						result.rhigh = rrList.refrng_high.FromDecimal(resultDto.rs_dp);
					}
					while (false);

					// The range text depends on which bounds are present. Low "3.5" with high
					// "5.0" gives "3.5 to 5.0", only a low gives ">3.5", and only a high gives
					// "<5.0".
					if (String.IsNullOrWhiteSpace(result.rhigh) && String.IsNullOrWhiteSpace(result.rlow))
						result.rrString = String.Empty;
					else if (!String.IsNullOrWhiteSpace(result.rhigh) && !String.IsNullOrWhiteSpace(result.rlow))
						result.rrString = result.rlow + " to " + result.rhigh;
					else if (!String.IsNullOrWhiteSpace(result.rlow))
						result.rrString = ">" + result.rlow;
					else
						result.rrString = "<" + result.rhigh;

					break;

				case ResultTypes.Alpha:

					// Alpha results are matched against the allowed answers set up for this
					// result's device.
					ResultsDto tests = TestModel.FromRid(rangeInfo_.rsid, false);
					DeviceDto device = DeviceModel.FromId(rangeInfo_.deviceId);

					List<AlphaResultView> aList =tests.alphaResultList.FindAll(a => a.CrossRef.x_devid == rangeInfo_.deviceId );

					// find flag disp
					AlphaResultView alpha = aList.Find(r => r.ars_desc == rangeInfo_.value.ToUpper() &&
					                                   r.CrossRef.x_devid == rangeInfo_.deviceId);

					// An upper-case match is tried first, then the value exactly as entered; if
					// neither matches, the flag stays empty.
					if(alpha == null)
						alpha = aList.Find(r => r.ars_desc == rangeInfo_.value &&
					                                   r.CrossRef.x_devid == rangeInfo_.deviceId);
					
					
					if (alpha != null)
					{
						// The flag text comes from the device's facility, not from
						// rangeInfo_.facility.
						ResultFlagDto flag = ResultFlagModel.FromIdToDto(alpha.CrossRef.x_flagid, device.dev_facility);
						if (flag != null)
						{
							result.rflag = flag.rfs_disp;
							result.rrInternalFlag = flag.rfs_code;
						}
					}
					
					// The configured alpha range text is shown whether or not a flag was found.
					result.rrString = resultDto.rs_alpharange;
					
					break;

				case ResultTypes.qCutoff:

					// Needs a cutoff row for this device and the result's sample type. Without
					// one, the raw value is echoed in drugValue and no range text is set.
					LimitCutoffValuesDto qCutoff = resultDto.LimitCutoffValues.Find(c => c.Devid == rangeInfo_.deviceId && c.SampleType == resultDto.SampleTypeId);

					if (qCutoff == null)
					{
						result.drugValue = rangeInfo_.value;

						break;
					}


					decimal cutoff = qCutoff.Cutoff.xRound(resultDto.rs_dp).Value;

					bool found = true;

					// Against a cutoff of 50: "45" is Negative, "50" and "60" are Positive, "<20"
					// is Negative, "<80" is Positive, and any ">n" with a number is Positive.
					if (!decimal.TryParse(rangeInfo_.value, out decimal recordValue))
					{
						found = false;
						if(rangeInfo_.value.Length == 0)
						{
							result.drugValue = rangeInfo_.value;
							found = false;
							break;
						}

						switch (rangeInfo_.value.Substring(0, 1))
						{
							case "<":
								string sl = rangeInfo_.value.Substring(1);

								if (!decimal.TryParse(sl, out decimal lim))
								{
									result.drugValue = rangeInfo_.value;
									found = false;
								}
								else if (lim < cutoff)
								{
									result.drugValue = "Negative";
								}
								else
								{
									result.drugValue = "Positive";
								}
								break;
							case ">":
								string sr = rangeInfo_.value.Substring(1);
								if (decimal.TryParse(sr, out decimal lmt))
								{
									result.drugValue = "Positive";
								}
								else
								{
									found = false;
								}
								break;
							default:
								found = false;
								result.drugValue = rangeInfo_.value;
								break;
						}
					}


					// found stays true only when the whole value parsed as a number; values with a
					// sign prefix were already settled in the switch.
					if (found)
					{

						if (recordValue < cutoff)
						{
							result.drugValue = "Negative";
						}
						else
						{
							result.drugValue = "Positive";
						}
					}

					// The range text is the rounded cutoff with rs_dp decimals: a cutoff of 50
					// with rs_dp 1 shows "<50.0".
					var val = qCutoff.Cutoff.xRound(resultDto.rs_dp).Value.ToString($"F{resultDto.rs_dp}");

					result.rrString = "<" + val;

					break;

				case ResultTypes.qLimit:

					// Uses the same device and sample-type lookup as the cutoff branch; Cutoff
					// serves as the lower limit here, with UpperLimit as the cap.
					LimitCutoffValuesDto qLimit = resultDto.LimitCutoffValues.Find(c => c.Devid == rangeInfo_.deviceId && c.SampleType == resultDto.SampleTypeId);

					if (qLimit == null)
					{
						result.drugValue = rangeInfo_.value;

						break;
					}

					decimal limit = qLimit.Cutoff.xRound(resultDto.rs_dp).Value;
					decimal upper = qLimit.UpperLimit.xRound(resultDto.rs_dp).Value;

                    
					found = true;

					// With limit 10 and upper 1000 at rs_dp 0: "5" gives Not Detected, "200" stays
					// "200", "1500" becomes ">1000", "<5" gives Not Detected, and "<20" is kept as
					// entered.
					if (!decimal.TryParse(rangeInfo_.value, out decimal recordValue2))
					{
						found = false;
						if (rangeInfo_.value.Length == 0)
						{
							result.drugValue = rangeInfo_.value;
							break;
						}

						switch (rangeInfo_.value.Substring(0, 1))
						{
							case "<":
								string sl = rangeInfo_.value.Substring(1);

								if (decimal.TryParse(sl, out decimal lim2) && lim2 < limit)
								{
                                    result.drugValue = "Not Detected";
								}
								else
								{
									result.drugValue = rangeInfo_.value;
								}
								break;
							case ">":
 								string sr = rangeInfo_.value.Substring(1);
								if (decimal.TryParse(sr, out decimal lmt2))
								{
									result.drugValue = rangeInfo_.value;
								}
								break;
							default:
								result.drugValue = rangeInfo_.value;
								break;
						}
					}

					if (found)
					{
						if (recordValue2 < limit)
						{
							result.drugValue = "Not Detected";
						}
						else if (recordValue2 >= limit && recordValue2 < upper)
						{
							result.drugValue = rangeInfo_.value;
						}
						else 
						{
							result.drugValue = ">";
							result.drugValue = result.drugValue + qLimit.UpperLimit.xRound(resultDto.rs_dp).Value.ToString($"F{resultDto.rs_dp}");
						}
					}

					var val2 = qLimit.Cutoff.xRound(resultDto.rs_dp).Value.ToString($"F{resultDto.rs_dp}");

					result.rrString = "<" + val2;

					break;

					
			}

			return result;
		}
		
		/// <summary>
		/// Applies the operator as value op bound. A null value or bound makes each lifted
		/// comparison false, and any operator other than &lt;, &lt;=, &gt; or &gt;= also gives
		/// false, so such checks never flag.
		/// </summary>
		private static bool OutOfRange(decimal? dvalue_, decimal? range_, string criteria_)
		{
			switch (criteria_)
			{
				case "<":
					if (dvalue_ < range_)
					{
						return true;
					}
					break;
				case "<=":
					if (dvalue_ <= range_)
					{
						return true;
					}
					break;
				case ">":
					if (dvalue_ > range_)
					{
						return true;
					}
					break;
				case ">=":
					if (dvalue_ >= range_)
					{
						return true;
					}
					break;

			}

			return false;
		}

        /// <summary>
        /// Saves every result of the sample over one connection. A failed insert returns false at
        /// once, and later results in the list are not processed. A failed update or delete is
        /// passed over and false is returned once the others are saved.
        /// </summary>
        public static bool InsertOrUpdate(SampleDto sampledto)
        {
            try
            {
                var saved = true;
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    foreach (DResultDto dto in sampledto.resultList)
                    {
                        dbSQL.ClearParameters();

                        switch (dto.Status)
                        {
                            case eStatus.Add:
                                // The new row is tied to the sample's id before the statement is
                                // built, since r_sid is one of the columns written.
                                dto.r_sid = sampledto.s_id;

                                dto.r_id = dbSQL.Insert(SetResultQuery(dto, dbSQL, "Insert Into results ", true));

                                // Insert returns the new key; a negative value is treated as
                                // failure and ends the whole save.
                                if (dto.r_id < 0)
                                    return false;

                                // Note that cr_rid was not filled at time of add so, we must match with r_rsid for cresults
                                // this in now necessary because a Pdf which doesn't need a CupDTO will also need an r_id so
								// to define a cr_rid in order to cupdto & therfore complete a sample we need the associations worked out first

                                if (dto.rPdf != null)
                                {
                                    ResultPdfModel.InsertOrUpdate(dto.rPdf);
                                }

								// Within each cup, only the first pending cresult with the same
								// r_rsid takes this r_id. The break leaves that cup's loop, but
								// the scan goes on to the other cups.
								foreach (CupDto cup in sampledto.cuplist)
								{
									foreach (CresultsDto cRes in cup.crlist)
									{
                                        if (cRes.Status == eStatus.Add && cRes.cr_rsid == dto.r_rsid)
                                        {
											cRes.cr_rid = dto.r_id;

                                            break;
                                        }
									}
								}

								// Marking the DTO unchanged keeps a later save from inserting it
								// again.
								dto.Status = eStatus.NoChange;

                                break;

                            case eStatus.Modified:

                                // Status is cleared and the PDF saved only after the update
                                // succeeds; a failed update leaves the DTO marked Modified, so a
                                // later save tries it again.
                                if (dbSQL.Update(SetResultQuery(dto, dbSQL, "Update results", false)))
                                {
                                    dto.Status = eStatus.NoChange;

                                    if (dto.rPdf != null)
                                    {
                                        ResultPdfModel.InsertOrUpdate(dto.rPdf);
                                    }
                                }
                                else
                                    saved = false;

                                break;

                            case eStatus.Delete:

                                if (dbSQL.Delete(string.Format("Delete From results Where r_id={0}", dto.r_id)))
                                {
                                }
                                else
                                    saved = false;
                                break;

                        }
                    }

                    return saved;
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged but not written to Status.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "DResultsModel-SampleInsertOrUpdate", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Unlike the bulk save, the PDF step gets the sample, and its outcome is the return value
        /// for insert and delete, and for update when a PDF is attached; an update with no PDF
        /// returns true.
        /// </summary>
        public static bool InsertOrUpdate(DResultDto dto_, SampleDto sample_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.Add:

                            dto_.r_id = dbSQL.Insert(SetResultQuery(dto_, dbSQL, "Insert Into results ", true));

                            if (dto_.r_id < 0)
                                return false;

                            // Status goes back to NoChange only if the PDF step also succeeds, so
                            // a failed PDF save leaves the row inserted but still marked Add.
                            if (ResultPdfModel.InsertOrUpdate(dto_.rPdf, sample_))
                            {
                                 dto_.Status = eStatus.NoChange;
                            }
                            else
                                return false;
                            break;

                        case eStatus.Modified:

                            if (dbSQL.Update(SetResultQuery(dto_, dbSQL, "Update results", false)))
                            {
                                if (dto_.rPdf != null)
                                {
                                    return ResultPdfModel.InsertOrUpdate(dto_.rPdf, sample_);
                                }
                            }
                            else
                                return false;

                            break;

                        case eStatus.Delete:

                            if (dbSQL.Delete(string.Format("Delete From results Where r_id={0}", dto_.r_id)))
                            {
                                // After the row is deleted, the PDF step is still called with the
                                // DTO's rPdf.
                                return ResultPdfModel.InsertOrUpdate(dto_.rPdf, sample_);
                            }
                            return false;

                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "DResultsModel-ResultsInsertOrUpdate", ex.Message);

                Status.Status = eDbStatus.Error;
                Status.Message = "DResultsModel-FromSid, " + ex.Message;

                return false;
            }
        }

        /// <summary>
        /// Copies the listed fields and Status into a new DTO; rPdf is not among them. The copy
        /// keeps the same r_id, so saving it as Modified updates the same row.
        /// </summary>
        public static DResultDto Clone(DResultDto dto)
		{
			DResultDto result = new DResultDto()
			{
			    r_id = dto.r_id,
			    r_rsid = dto.r_rsid,
			    r_status = dto.r_status,
			    r_resultinfrom = dto.r_resultinfrom,
			    r_resultinby = dto.r_resultinby,
			    r_dtresultin = dto.r_dtresultin,
			    r_dtverified = dto.r_dtverified,
			    r_verifiedby = dto.r_verifiedby,
			    r_units = dto.r_units,
			    r_refflag = dto.r_refflag,
			    r_range = dto.r_range,
			    r_deltaflag = dto.r_deltaflag,
			    r_deltarange = dto.r_deltarange,
			    r_fltres = dto.r_fltres,
			    r_raw = dto.r_raw,
			    r_sid = dto.r_sid,
			    r_ctests = dto.r_ctests,
			    r_comment = dto.r_comment,
			    r_type = dto.r_type,
			    r_ancil = dto.r_ancil,
			    r_resultrequired = dto.r_resultrequired,
			    r_deviceid = dto.r_deviceid,
				r_limit = dto.r_limit,
				r_cutoff = dto.r_cutoff,
				rs_name = dto.rs_name,
				rs_code = dto.rs_code,
				rs_dp = dto.rs_dp,
                Status = dto.Status
			};

			return result;
		}

		/// <summary>
		/// Replaced by Initialize and returned by GetResults; one list is shared by every instance
		/// and caller.
		/// </summary>
		public static List<DResultDto> results = new List<DResultDto>();

		/// <summary>
		/// Builds a Set clause with one named parameter per column. With fNew true no Where is
		/// added, so the text works as a MySQL Insert … Set; with false, Where r_id limits the
		/// update to that row.
		/// </summary>
		private static string SetResultQuery(DResultDto Dto,	MySqlClientProxy dbSQL, string sQuery, bool fNew)
		{
                                        // Starting from an empty parameter set keeps names such as
                                        // @RSid from being added twice on a connection that the
                                        // bulk save reuses across results.
                                        dbSQL.ClearParameters();

            sQuery = sQuery + " Set r_rsid = " + dbSQL.SetAndAdd("@RSid", Dto.r_rsid, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_status =  " + dbSQL.SetAndAdd("@RStatus", Dto.r_status, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_resultinfrom =  " + dbSQL.SetAndAdd("@InFrom", Dto.r_resultinfrom, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_resultinby =  " + dbSQL.SetAndAdd("@ResBy", Dto.r_resultinby, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_dtresultin =  " + dbSQL.SetAndAdd("@DTResin", Dto.r_dtresultin, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_dtverified =  " + dbSQL.SetAndAdd("@DTVer", Dto.r_dtverified, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_verifiedby =  " + dbSQL.SetAndAdd("@VerBy", Dto.r_verifiedby, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_units =  " + dbSQL.SetAndAdd("@Units", Dto.r_units, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_refflag =  " + dbSQL.SetAndAdd("@Refflag", Dto.r_refflag, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_range =  " + dbSQL.SetAndAdd("@Range", Dto.r_range, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_deltaflag =  " + dbSQL.SetAndAdd("@DeltaF", Dto.r_deltaflag, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_deltarange =  " + dbSQL.SetAndAdd("@DeltaRnf", Dto.r_deltarange, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_fltres =  " + dbSQL.SetAndAdd("@Fltres", Dto.r_fltres, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_raw =  " + dbSQL.SetAndAdd("@Raw", Dto.r_raw, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_sid =  " + dbSQL.SetAndAdd("@Sid", Dto.r_sid, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_ctests =  " + dbSQL.SetAndAdd("@Ctests", Dto.r_ctests, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_comment =  " + dbSQL.SetAndAdd("@Comment", Dto.r_comment, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_type =  " + dbSQL.SetAndAdd("@Rtype", Dto.r_type, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_ancil =  " + dbSQL.SetAndAdd("@Ancil", Dto.r_ancil, dbSQL, eStringAfiOptions.None);
			sQuery = sQuery + " ,r_resultrequired =  " + dbSQL.SetAndAdd("@Required", Dto.r_resultrequired, dbSQL, eStringAfiOptions.None);
            sQuery = sQuery + " ,r_cutoff =  " + dbSQL.SetAndAdd("@Cutoff", Dto.r_cutoff, dbSQL, eStringAfiOptions.None);
            sQuery = sQuery + " ,r_limit =  " + dbSQL.SetAndAdd("@Limit", Dto.r_limit, dbSQL, eStringAfiOptions.None);
            sQuery = sQuery + " ,r_deviceid =  " + dbSQL.SetAndAdd("@DeviceId", Dto.r_deviceid, dbSQL, eStringAfiOptions.None);

			if (!fNew)
				sQuery = sQuery + " Where r_id =  " + dbSQL.SetAndAdd("@IDX", Dto.r_id, dbSQL, eStringAfiOptions.None);

			return sQuery;
		}

		/// <summary>
		/// Returns the shared static cache, not this instance's lDto.
		/// </summary>
		public List<DResultDto> GetResults()
		{
			return results;
		}

	}
}
