/*
 * Turns one cup's pending work into a serialized ASTM order message, or null when there is nothing
 * to send. Generate_xAstmOrder narrows the cup's raw results to those still pending, then resolves
 * the instrument, switching to a separate download device when one is configured, and reads the
 * patient by sample id. It fills the header, patient, order and terminator records of an
 * xAstmStorage and serializes that tree into a PacketBuffer. Null comes back when nothing
 * qualifies, when a lookup fails or when any exception is thrown. The out parameters may already
 * hold values even then.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using prineTia.Framework;

using PacketBuffer = prineTia.Framework.PacketBuffer;

using Logger = prineTia.Framework.Logger;

namespace xLab.Common
    {
    public class Generate_xAstm
        {                       
        /// <summary>
        /// May be null; every use is guarded, so a null logger silences debug and error output but
        /// not the event-log write in the catch block.
        /// </summary>
        private Logger m_log;
        xLogger logger = xLogger.Instance;

        public Generate_xAstm( Logger m_log_ )
            {
            m_log = m_log_;
            }

        /// <summary>
        /// Callers must test the returned buffer for null; thisInst and thisPatient can be set even
        /// when no buffer is produced, depending on how far the method got.
        /// </summary>
        public PacketBuffer Generate_xAstmOrder( CupDto thisCup, out InstrumentDto thisInst, out PatientDto thisPatient )
            {
            thisPatient = null;
            thisInst = null;
            PacketBuffer buffer = null;
            List<CresultsDto> crlist;

            try
                {
                if( m_log != null )
                    m_log.Debug4( "Generating an ASTM Order for " + thisCup.cup_id);

                logit( "Checking " + thisCup.crlist.Count.ToString() + " for Cresults for cup " + thisCup.cup_id );

                // log the CrawResults
                foreach( CresultsDto c in thisCup.crlist )
                    {
                    logit( "cr content: cr_rstatus; " + c.cr_rstatus + ", cr_dtdwn; " + c.cr_dtdwn.ToString( "yyyy-MM-dd HH:mm:ss" ) );
                    }

                // Keeps only results whose status is neither "D" nor "O" and whose download
                // timestamp is still DateTime.MinValue. For example, results with statuses "D",
                // "F", "F", where one "F" already has a download time, leave one entry.
                crlist = thisCup.crlist.FindAll( cr => cr.cr_rstatus != "D" && cr.cr_rstatus != "O"  && cr.cr_dtdwn == DateTime.MinValue );

                // Returns before any instrument lookup, so thisInst stays null on this path.
                if( crlist.Count == 0 )
                    {
                    if( m_log != null )
                        m_log.Debug4( "No Results found to Download " + thisCup.cup_id );
                    return null;
                    }

                thisInst = InstrumentModel.ReadInstrument( thisCup.cup_instrument );
                if( m_log != null )
                    m_log.Debug4( "Reading Instrument Information" );
                if( thisInst == null )
                    {
                    logit( "Failed to read instrument" );
                    return null;
                    }

                // Check for alternate download device
                if( thisInst.inst_dl_devid != null )
                    {
                    logit( "Checking if different Download Device" );
                    thisInst = InstrumentModel.ReadByDevice( thisInst.inst_dl_devid );
                    if( thisInst == null )
                        {
                        logit( "Failed to read instrument" );
                        return null;
                        }
                    }

                if( m_log != null )
                    m_log.Debug4( "Reading Cup " + thisCup.cup_sid.ToString() );
                // The patient is looked up by the cup's sample id within the download device's
                // facility. Everything below reads only the first visit's first sample; if the
                // patient or that sample is missing, the resulting exception lands in the catch
                // and null is returned.
                thisPatient = PatientModel.Read( thisCup.cup_sid, thisInst.dev_facility, ePatientRead.SampleId, eModelFlags.All );

                xAstmStorage storage = new xAstmStorage();

                //-- Header
                logit( "Processing Cup" );
                // Processing id "P", sender "xLab" and the current local time identify the
                // message.
                xAstmHeader header = storage.Header;
                header.f12_ProcessingID = "P";
                header.f05_SenderId.Add( "xLab" );
                header.f14_Timestamp = DateTime.Now;

                //-- Patient
                xAstmPatient patient = new xAstmPatient( storage );
                header.Patients.Add( patient );
                patient.f03_PracticeId = thisPatient.pt_mrn;
                patient.f04_LabId = thisPatient.pt_mrn;
                patient.f06_Patient = new xAstmPatientInfo( storage ) { c01_LastName = thisPatient.pt_lname, c02_FirstName = thisPatient.pt_fname, c03_Initial = thisPatient.pt_mi };
                patient.f08_DOB = DateTime.MinValue;
                // If the string form of pt_dob does not parse, TryParse leaves the DOB at
                // DateTime.MinValue.
                DateTime.TryParse( thisPatient.pt_dob.ToString(), out patient.f08_DOB );
                // Only "M" and "F" pass through; any other value, including null, becomes "U".
                switch( thisPatient.pt_sex )
                    {
                    case "M":
                        {
                        patient.f09_Sex = "M";
                        break;
                        }
                    case "F":
                        {
                        patient.f09_Sex = "F";
                        break;
                        }
                    default:
                        {
                        patient.f09_Sex = "U";
                        break;
                        }
                    }

                // Physician and location are optional: a null id or a failed lookup leaves the
                // field unset instead of failing the message.
                if( thisPatient.Visits[0].Samples[0].s_orderphysician != null )
                    {
                    PhysicianDto phys = PhysicianModel.FromIdR( thisPatient.Visits[0].Samples[0].s_orderphysician );
                    if( phys != null )
                        patient.f14_Physicians.Add( new xAstmPhysicianInfo( storage ) { c01_ID = phys.doc_upin, c02_LastName = phys.doc_lname, c03_FirstName = phys.doc_fname, c04_Initial = phys.doc_middlename } );
                    }
                if( thisPatient.Visits[0].Samples[0].s_orderlocation != null )
                    {
                    LocationDto loc = LocationModel.FromId( thisPatient.Visits[0].Samples[0].s_orderlocation );
                    if( loc != null )
                        patient.f26_Location = loc.loc_name;
                    }
                // Every patient record is sent with type "00".
                patient.f36x_PatientType = "00";

                //-- Order
                xAstmOrder order = new xAstmOrder( storage );
                patient.Orders.Add( order );
                // One order record carries all tests, with sequence 1 and the cup id as its
                // specimen id.
                order.f02_SequenceNr = 1;
                order.f03_SpecimenIds.Add( thisCup.cup_id );

                // Orders
                logit( "Checking " + thisCup.ctlist.Count.ToString() + " for tests to download" );
                // A test is sent only if it has no download time yet, has a test equate on the
                // instrument, matches an order on the sample, and its equate allows download. Each
                // sent test appends one priority, so priorities line up with the test ids added
                // here.
                foreach( CtestsDto tests in thisCup.ctlist )
                    {
                    if( tests.ct_dtdwn != DateTime.MinValue )
                        {
                        continue;       // Already Downloaded
                        }

                    TestEquateDto t = thisInst.TestEqu.Find( te => te.tsid == tests.ct_tsid );
                    if( t == null )
                        {
                        continue;
                        }

                    OrderDto o = thisPatient.Visits[0].Samples[0].SampleOrders.Find( so => so.o_testid == tests.ct_tsid );
                    if( o == null )
                        {                 
                        continue;
                        }

                    if( t.download == true )
                        {
                        order.f05_TestIds.Add( new xAstmTestInfo( storage ) { c04_TestCode = t.icode } );
                        // Priority mapping: RR→R, ST→S, PR→P, A→A, and anything else defaults to
                        // R.
                        switch( o.o_priority )
                            {
                            case "RR":
                                {
                                order.f06_Priorities.Add( "R" );
                                break;
                                }
                            case "ST":
                                {
                                order.f06_Priorities.Add( "S" );
                                break;
                                }
                            case "PR":
                                {
                                order.f06_Priorities.Add( "P" );
                                break;
                                }
                            case "A":
                                {
                                order.f06_Priorities.Add( "A" );
                                break;
                                }
                            default:
                                {
                                order.f06_Priorities.Add( "R" );
                                break;
                                }
                            }
                        }
                    }

                // Results
                logit( "Checking  for results to download" );
                // Each remaining result with a downloadable result equate adds the instrument's
                // code as another test id, with no priority entry.
                foreach( CresultsDto thisCResult in crlist )
                    {
                    logit(string.Format("Checking Cr rsid= {0}, Idx = {1}", thisCResult.cr_rsid, thisCResult.cr_idx));
                    if( thisCResult.cr_dtdwn != DateTime.MinValue )
                        {
                        logit( "Already Downloaded" );
                        continue;       // Already Downloaded
                        }

                    ResultEquateDto r = thisInst.ResultEqu.Find( re => re.rsid == thisCResult.cr_rsid );
                    if( r == null )
                        {
                        logit( "No Results Equate" );
                        continue;
                        }
                    
                    if( r.download== false )
                        {
                        logit( "Download False" );
                        continue;
                        }

                    xAstmTestInfo test = new xAstmTestInfo( storage );
                    order.f05_TestIds.Add( test );
                    test.c04_TestCode = r.icode;
                    }

                // If neither loop added a code, no message is built, even though pending results
                // existed.
                if( order.f05_TestIds.Count == 0 )
                    {
                    if( m_log != null )
                        m_log.Debug4( "No Test Id's found to download for " + thisCup.cup_id );
                    return null;
                    }

                // Order and collection times come from the same first sample used above.
                order.f07_RequestedOrderedTimestamp = thisPatient.Visits[0].Samples[0].s_dtordered;
                order.f08_SpecimenCollectionTimestamp = thisPatient.Visits[0].Samples[0].s_dtcollected;
                order.f12_ActionCode = "N";
                // The specimen type is derived from the cup's container, not stored on the sample.
                order.f16_SpecimenDescriptor.c01_SpecimenType = ContainerModel.SampleTypeFromContainer( thisCup.cup_container );
                order.f26_RecordType = "O";

                //-- Terminator
                storage.Terminator = new xAstmTerminator( storage ) { f02_SequenceNr = 1 };

                //-- xAstmStorage to PacketBuffer
                PacketBuffer buf = new PacketBuffer();
                // Serializes the header, patients, orders and terminator in one pass into a fresh
                // buffer; buffer is assigned only after this succeeds.
                storage.Serialize( buf );
                buffer = buf;
                }
            catch( Exception ex )
                {
                if( m_log != null )
                    {
                    m_log.Error( "Generate_xAstm Exception:" );
                    m_log.Error( ex.Message.ToString() + " StackTrace: " + ex.StackTrace );
                    }
                logger.logEvnt( xLogger.ErrorType.Application, "ASTM", ex.Message );
                return null;
                }

            return buffer;
            }

        /// <summary>
        /// Debug output goes to Debug4 only when a logger was supplied; otherwise it is dropped.
        /// </summary>
        private void logit( string msg_ )
            {
            if( m_log != null )
                { m_log.Debug4( msg_ ); }
            }

        private enum eCommentType : int
            {
            Order = 0,
            Patient = 1
            }
        }
    }
