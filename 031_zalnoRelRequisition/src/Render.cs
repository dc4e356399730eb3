/*
 * Turns a patient's first visit and first sample into a printable requisition by filling a typed
 * report dataset and exporting it as a PDF through a Crystal Reports template. RenderRequisition
 * looks up the client, ordering physician, medications, insurance companies and relationships, and
 * writes rows to the ClientInformation, Patient, Medications, Insurance, SampleContainer and Tests
 * tables in that order. The rows are linked by fixed ids of 1 for the client and the requisition,
 * and by a running container number that ties each test row to its container row. Debug fills the
 * same tables with fixed sample values and renders a template from a fixed folder.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;

using prineTia.Framework;
using xLab.Common;
using Reporting;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Syncfusion.Windows.Forms.Barcode;

namespace xLab.Requisition
{
    /// <summary>
    /// Static helpers that build the requisition dataset and return the exported PDF as a stream.
    /// </summary>
    public class Render
    {
        /// <summary>
        /// The patient must have at least one visit, and that visit at least one sample, because
        /// index 0 is read without checks. Only that visit and sample are printed. Returns null
        /// only when loading or exporting the template throws; lookup or data errors earlier in the
        /// method propagate to the caller.
        /// </summary>
        public static Stream RenderRequisition( string clientId_, string rptPath_, PatientDto patient_ )
        {
            Stream rptstream = null;

            xRequisition dsrpt = new xRequisition();

            SampleDto sm = patient_.Visits[0].Samples[0];

            // The dataset holds exactly one client and one requisition, so both ids are constant
            // 1. Patient.Client, Patient.ID and the RequisitionId and ID columns of the other
            // tables all point back to them.
            int clientAutoId = 1;
            int requisitionAutoId = 1;

            // The client is read below without a null check, so clientId_ must resolve to an
            // existing client.
            PortalClientDto clnt = PortalClientModel.FromID( clientId_ );

            DataRow dr = dsrpt.Tables["ClientInformation"].NewRow();
            dr["ID"] = clientAutoId;
            dr["Name"] = clnt.Name;
            dr["Addr1"] = clnt.Addr1;
            dr["Addr2"] = clnt.Addr2;
            dr["City"] = clnt.City;
            dr["State"] = clnt.State;
            dr["Zip"] = clnt.Zip;
            dr["Phone"] = string.Empty;
            dr["Country"] = string.Empty;
            dr["Island"] = string.Empty;
            dr["ClientId"] = clientId_;
            dsrpt.Tables["ClientInformation"].Rows.Add( dr );

            dr = dsrpt.Tables["Patient"].NewRow();
            dr["Client"] = clientAutoId;
            dr["ID"] = requisitionAutoId;
            
            // generate requisition barcode graphic
            SfBarcode barcode = new SfBarcode();
            // The barcode encodes sm.s_accno with Code 39 Extended, which can carry the full ASCII
            // character set, at a bar height of 32.
            barcode.Text = sm.s_accno;            
            barcode.Symbology = BarcodeSymbolType.Code39Extended;
            Code39ExtendedSetting cbs = new Code39ExtendedSetting();            
            cbs.BarHeight = 32;
            barcode.SymbologySettings = cbs;
            System.Drawing.Image img = barcode.ToImage();
            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();        
            // The rendered image is serialized to bytes by ImageConverter, then copied into a
            // fresh array that becomes the Requisition column value.
            byte[] imageBytes = ( byte[] )converter.ConvertTo( img, typeof( byte[] ) ); 
            dr["Requisition"] = new byte[imageBytes.Length];
            imageBytes.CopyTo( ( byte[] )dr["Requisition"], 0 );
            
            dr["FirstName"] = patient_.pt_fname;
            dr["LastName"] = patient_.pt_lname;
            dr["Middle"] = patient_.pt_mi;
            dr["Sex"] = patient_.pt_sex;
            dr["DOB"] = patient_.pt_dob.ToDate( QSCommonEnv.DateTimeFormat );
            dr["Mrn"] = patient_.pt_mrn;
            dr["OrderDt"] = sm.s_dtordered.ToDateTime( QSCommonEnv.DateTimeFormat );            
            dr["CollectedDt"] = sm.s_dtcollected.ToDateTime( QSCommonEnv.DateTimeFormat );
            // If no physician is found, the name prints as "N/A" and SignatureImage is left at its
            // column default.
            PhysicianDto doc = PhysicianModel.FromId( sm.s_orderphysician, false );
            if ( doc != null )
            {
                dr["OrderingPhysician"] = doc.doc_fname + " " + doc.doc_lname;
                dr["SignatureImage"] = doc.signature_blob;
            }
            else
            {
                dr["OrderingPhysician"] = "N/A";
            }
            
            if ( sm.s_fasting )
            {
                dr["Fasting"] = "Yes";
            }
            else
            {
                dr["Fasting"] = "No";
            }
                       

            dsrpt.Tables["Patient"].Rows.Add( dr );
                                    
            // get medication info from sample
            string meds = string.Empty;
            // Builds one comma-separated line of medication names, each followed by its age text
            // in parentheses when ToAge returns non-blank text. For example, A with age "X" then B
            // with a blank age gives "A (X), B". The comma is added only once meds is non-blank,
            // so a blank first name makes the next entry start the line.
            foreach ( SampleMedicationsDto itm in sm.SampleMedications )
            {
                MedicationDto med = MedicationModel.FromId( itm.sd_mid );

                string age = itm.sd_hrs.ToAge( false );

                if ( string.IsNullOrWhiteSpace( meds ) )
                {
                    meds = med.pmed_name;

                    if ( !string.IsNullOrWhiteSpace( age ) )
                    {
                        meds = meds + " (" + age + ")";
                    }
                }
                else
                {
                    meds = meds + ", " + med.pmed_name;

                    if ( !string.IsNullOrWhiteSpace( age ) )
                    {
                        meds = meds + " (" + age + ")";
                    }
                }
            }

            // A single Medications row is always added, holding an empty string when the sample
            // has no medications.
            dr = dsrpt.Tables["Medications"].NewRow();
            dr["RequisitionId"] = requisitionAutoId;
            dr["Medications"] = meds;
            dsrpt.Tables["Medications"].Rows.Add( dr );
            

            // get insurance info from visit object
            VisitInsuranceDto vins = patient_.Visits[0].insurance;
            // The visit's insurance object is dereferenced directly, so it must be present. Each
            // company lookup may return null, and the branches below handle that.
            InsuranceCompanyDto ins_primary = InsuranceCompanyModel.FromId( vins.vins_pinsurance );
            InsuranceCompanyDto ins_secondary = InsuranceCompanyModel.FromId( vins.vins_sinsurance );

            dr = dsrpt.Tables["Insurance"].NewRow();
            dr["RequisitionId"] = requisitionAutoId;
            
            // guarantor info            
            dr["gLastName"] = vins.vins_glname;
            dr["gFirstName"] = vins.vins_gfname;
            dr["gInitial"] = vins.vins_gmi;
            dr["gAddr1"] = vins.vins_gaddr1;
            dr["gAddr2"] = vins.vins_gaddr2;
            dr["gCity"] = vins.vins_gcity;
            dr["gState"] = vins.vins_gstate;

            // Guarantor relationship is written only when the code resolves; otherwise
            // gRelationship keeps its column default.
            RelationshipDto relationship = RelationshipModel.FromId( vins.vins_grelationship );

            if ( null != relationship )
            {
                dr["gRelationship"] = relationship.rel_code;
            }

            // primary insurance info
            if ( null != ins_primary )
            {
                // Without a primary company, only the placeholder name is written and the policy,
                // group, carrier, address and name columns keep their defaults.
                dr["pCompanyName"] = ins_primary.ins_name;
                dr["pPolicy"] = vins.vins_ppolicy;
                dr["pGroup"] = vins.vins_pgroup;
                dr["pCarrier"] = vins.vins_pplancode;
                dr["pAddress"] = ins_primary.ins_addr1 + " " + ins_primary.ins_addr2;
                // Produces, for example, "Town, ST  12345", with a comma after the city and two
                // spaces before the zip.
                dr["pCityStateZip"] = ins_primary.ins_city + ", " + ins_primary.ins_state + "  " + ins_primary.ins_zip;
                dr["pFirstName"] = vins.vins_pfname;
                dr["pLastName"] = vins.vins_plname;

                // The relationship variable is reused for the primary policyholder's relationship.
                relationship = RelationshipModel.FromId( vins.vins_prelationship );

                if ( null != relationship )
                {
                    dr["pRelationship"] = relationship.rel_code;
                }
            }
            else
            {
                dr["pCompanyName"] = "No Primary Insurance Specified";
            }

            // secondary insurance info
            if ( null != ins_secondary )
            {
                // Mirrors the primary block using the secondary company and the vins_s* fields.
                dr["sCompanyName"] = ins_secondary.ins_name;
                dr["sPolicy"] = vins.vins_spolicy;
                dr["sGroup"] = vins.vins_sgroup;
                dr["sCarrier"] = vins.vins_splancode;
                dr["sAddress"] = ins_secondary.ins_addr1 + " " + ins_secondary.ins_addr2;
                dr["sCityStateZip"] = ins_secondary.ins_city + ", " + ins_secondary.ins_state + "  " + ins_secondary.ins_zip;
                dr["sFirstName"] = vins.vins_sfname;
                dr["sLastName"] = vins.vins_slname;

                relationship = RelationshipModel.FromId( vins.vins_srelationship );

                if ( null != relationship )
                {
                    dr["sRelationship"] = relationship.rel_code;
                }
            }
            else
            {
                dr["sCompanyName"] = "No Secondary Insurance Specified";
            }

            dsrpt.Tables["Insurance"].Rows.Add( dr );

            // must process order/containers first as info is needed later during tests processing

            List<OrderDto> orders = sm.SampleOrders;

            // Collects the distinct container ids of orders whose status is not "D", in first-seen
            // order. A null container id is kept as its own group.
            List<int?> contids = new List<int?>();
            foreach ( OrderDto itm in orders )
            {
                if ( "D" != itm.o_status )
                {
                    if ( !contids.Contains( itm.o_containerid ) )
                    {
                        contids.Add( itm.o_containerid );
                    }
                }
            }
                        
            // Container numbers restart at 1 and rise by one per container written. They become
            // SampleContainerId and the Tests id that joins each test to its container,
            // independent of the stored o_containerid.
            int containerid = 1;
            foreach ( int? itm in contids )
            {
                // Comparing int? values treats two nulls as equal, so orders without a container
                // are grouped together. For example, non-D orders (5,A), (7,B), (5,C) give
                // container 1 with tests A and C, then container 2 with test B.
                List<OrderDto> nspc = orders.FindAll( o => o.o_containerid == itm && o.o_status != "D" );

                if ( nspc.Count > 0 )
                {
                    DataRow cdr = dsrpt.Tables["SampleContainer"].NewRow();
                    cdr["SampleContainerId"] = containerid;
                    cdr["ID"] = requisitionAutoId;
                    // The container name comes from the first order in the group.
                    cdr["Name"] = nspc[0].cs_name;

                    foreach ( OrderDto order in nspc )
                    {
                        dr = dsrpt.Tables["Tests"].NewRow();
                        dr["id"] = containerid;
                        dr["TestName"] = order.ts_name;
                        dr["TestCode"] = order.ts_code;

                        dsrpt.Tables["Tests"].Rows.Add( dr );
                    }

                    // The container row is added after its test rows. Both carry the same
                    // containerid, which is incremented only once a container is written.
                    dsrpt.Tables["SampleContainer"].Rows.Add( cdr );

                    containerid++;
                }
            }

            // Only the template load, bind and export are guarded. The exception message goes to
            // the console and the method returns null instead of a stream.
            try
            {
                ReportDocument rpt = new ReportDocument();
                rpt.Load( rptPath_ );
                rpt.SetDataSource( dsrpt );
                rptstream = rpt.ExportToStream( ExportFormatType.PortableDocFormat );
                rpt.Close();
            }
            catch ( Exception ex )
            {
                Console.WriteLine( ex.Message );
                return null;
            }

            return rptstream;
        }

        /// <summary>
        /// Renders the same report layout from hard-coded values with no lookups, and has no
        /// exception handling, so load or export errors reach the caller.
        /// </summary>
        public static Stream Debug()
        {
            xRequisition dsrpt = new xRequisition();

            int clientAutoId = 1;
            int requisitionAutoId = 1;

            // generate client info

            DataRow dr = dsrpt.Tables["ClientInformation"].NewRow();
            dr["ID"] = 102;
            dr["Name"] = "Test Client";
            dr["Addr1"] = "Address 1";
            dr["Addr2"] = "Address 2";
            dr["City"] = "City";
            dr["State"] = "FL";
            dr["Zip"] = "34145";
            dr["Phone"] = string.Empty; 
            dr["Country"] = string.Empty; 
            dr["Island"] = string.Empty;

            dsrpt.Tables["ClientInformation"].Rows.Add( dr );


            dr = dsrpt.Tables["Patient"].NewRow();
            dr["Client"] = clientAutoId;
            dr["ID"] = requisitionAutoId;
            // The barcode column gets the bytes of a plain string here instead of an image.
            dr["Requisition"] = System.Text.Encoding.ASCII.GetBytes( "123456" );
            dr["FirstName"] = "First";
            dr["LastName"] = "Last";
            dr["Middle"] = "M";
            dr["Sex"] = "M";
            dr["DOB"] = "03/24/1988";
            dr["Mrn"] = "987654";
            dr["OrderDt"] = "12/27/2019 08:30";
            dr["CollectedDt"] = "12/27/2019 08:30";
            dr["OrderingPhysician"] = "Joe Shmo";
            dr["Fasting"] = "Yes";

            dsrpt.Tables["Patient"].Rows.Add( dr );

            // A single fixed medication string stands in for the text RenderRequisition would
            // build.
            string meds = "Abilify(12H";
            dr = dsrpt.Tables["Medications"].NewRow();
            dr["RequisitionId"] = requisitionAutoId;
            dr["Medications"] = meds;
            dsrpt.Tables["Medications"].Rows.Add( dr );


            dr = dsrpt.Tables["Insurance"].NewRow();
            dr["RequisitionId"] = requisitionAutoId;

            // guarantor info            
            dr["gLastName"] = string.Empty;
            dr["gFirstName"] = string.Empty;
            dr["gInitial"] = string.Empty;
            dr["gAddr1"] = string.Empty;
            dr["gAddr2"] = string.Empty;
            dr["gCity"] = string.Empty;
            dr["gState"] = string.Empty;
            dr["gRelationship"] = "Self"; // use self as fill

            dsrpt.Tables["Insurance"].Rows.Add( dr );


            int containerid = 1;
            // Runs twice (index 1 and 2). Each container gets two test rows sharing the same name
            // and code, because those are built from the container index.
            for ( int containeridx = 1; containeridx < 3; containeridx++ )
            {
                DataRow cdr = dsrpt.Tables["SampleContainer"].NewRow();
                cdr["SampleContainerId"] = containerid;
                cdr["ID"] = requisitionAutoId;
                cdr["Name"] = "Cont" + containeridx.ToString();

                for ( int testidx = 1; testidx < 3; testidx++ )
                {
                    dr = dsrpt.Tables["Tests"].NewRow();
                    dr["id"] = containerid;
                    dr["TestName"] = "Name" + containeridx.ToString();
                    dr["TestCode"] = "Code" + containeridx.ToString();

                    dsrpt.Tables["Tests"].Rows.Add( dr );
                }

                dsrpt.Tables["SampleContainer"].Rows.Add( cdr );

                containerid++;
            }

            // The template is loaded from a fixed folder, not from a caller-supplied path as in
            // RenderRequisition.
            string filename = Path.Combine( "C:\\GitRoot\\xData", "Requisition.rpt" );

            ReportDocument rpt = new ReportDocument();
            rpt.Load( filename );
            rpt.SetDataSource( dsrpt );
            Stream rptstream = rpt.ExportToStream( ExportFormatType.PortableDocFormat );
            rpt.Close();

            return rptstream;


        }
    }
}
