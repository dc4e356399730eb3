/*
 * Saves the web portal client being edited on this screen, reading its text boxes, check boxes,
 * combo boxes and grids. SaveClient checks input with isValidxPortal and then branches on
 * currentClientRow. A value of -1 builds a new device, location, host (parameters, order and
 * result maps) and portal client. Any other value reloads the stored client by ClientId and
 * rewrites it together with the host held in currentxPortalHost. Both paths save through the model
 * classes, call CreateUpdatePortalData and finish with resetScreen. updateOutLists refreshes a
 * device's out lists against the client's location, and clearErrors blanks error marks in a group
 * box.
 */
using CommonLib;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using CommonControls;
using DevComponents.DotNetBar.Controls;
using ExcelDataReader;
using Newtonsoft.Json;
using RegistrationCore.xLab;
using Reporting;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using prineTia.Framework;
using xLab;
using xLab.Common;
using xLab.Enums;
using xLab.ScreenControls;
using xLab.Types;
using xLab.Xml;
using xWidgets;
using static System.Collections.Specialized.BitVector32;


namespace xLab.ScreenControls
{
  public partial class cWebPortalSetUp : UserControl, IControlInit
  {

    #region Save Client

    /// <summary>
    /// Returns false only when isValidxPortal rejects the form; otherwise it saves and returns true
    /// after resetScreen, which also puts back the cursor set to a wait cursor here.
    /// </summary>
    private bool SaveClient()
    {
      if (!isValidxPortal()) { return false; }
      Cursor.Current = Cursors.WaitCursor;
      // currentClientRow is -1 when no existing client row is selected, so a complete new client
      // is created; any other value updates the stored client.
      if (currentClientRow == -1) //New
      {

        // DEVICE is the key, must match unless LocationID is then will get written
        DeviceDto newDevice = new DeviceDto
        {
          dev_guid = licenseData.sGuid,
          dev_alias = "WebPortalClient",
          dev_name = this.tb_ClientName.Text,
          dev_status = DeviceStatus.Full,
          dev_type = kvDeviceType.WebPortalClient,
          dev_location = DeviceLocation.Outside,
          dev_parent = currentServerUid.ToString("B"),
          dev_dir = DeviceDirection.Outgoing,
          dev_facility = m_facility,
          lastmodified = DateTime.Now
        };
        // The device is saved before the host is built, because newDevice.dev_id is read after
        // this call for host_devid and for updateOutLists.
        DeviceModel.InsertOrUpdate(newDevice);

        // Stored in the shared field m_currentPortalClient, which updateOutLists reads for
        // location_id. ClientUid is the same licenseData.sGuid used as dev_guid, and Attributes
        // starts with VerifyLastName only.
        m_currentPortalClient = new PortalClientDto
        {
          ClientId = this.tb_ClientId.Text,
          ServerUid = currentServerUid.ToString("B"),
          ClientUid = licenseData.sGuid,
          Name = this.tb_ClientName.Text,
          Addr1 = this.tb_ClientAddr1.Text,
          Addr2 = this.tb_ClientAddr2.Text,
          City = this.tb_ClientCity.Text,
          State = this.tb_ClientState.Text,
          Zip = this.mtb_ClientZip.Text,
          License = this.tb_LicenseKey.Text,
          LicenseExp = this.licenseExp,
          Attributes = (int)PortalClientDto.ePortalClientAttribute.VerifyLastName,
          facility = m_facility
        };

        // Starts at -1 and is replaced in both branches below with the loc_id of the created or
        // relinked location.
        int locationId = -1;
        // Matches on the number in ntb_LocationId; with no match, a new location is built from the
        // client's name and address fields.
        LocationDto exstingLocation = LocationModel.Persistent.Find(p => p.loc_id == ntb_LocationId.Value);
        if (exstingLocation == null)
        {     //Not in location table so add it
          LocationDto locationDto = new LocationDto();
          locationDto.loc_code = this.tb_ClientId.Text;
          locationDto.loc_addr1 = this.tb_ClientAddr1.Text;
          locationDto.loc_addr2 = this.tb_ClientAddr2.Text;
          locationDto.loc_city = this.tb_ClientCity.Text;
          locationDto.loc_state = this.tb_ClientState.Text;
          locationDto.loc_zip = this.mtb_ClientZip.Text;
          locationDto.loc_name = this.tb_ClientName.Text;
          locationDto.loc_guid = m_currentPortalClient.ClientUid;
          locationDto.loc_facility = m_facility;
          LocationModel.InsertOrUpdate(locationDto);
          // loc_id is read from the DTO after InsertOrUpdate and cast to int.
          locationId = (int)locationDto.loc_id;
        }
        else
        {   //Update in location table to match current data
          // An existing location is relinked rather than copied: its loc_guid is replaced with the
          // client's guid and it is saved with status Updated.
          locationId = (int)exstingLocation.loc_id;
          exstingLocation.loc_guid = licenseData.sGuid;
          exstingLocation.Status = eStatus.Updated;
          LocationModel.InsertOrUpdate(exstingLocation);
        }
        // The client is tied to the location made or relinked here, so its out lists hold only that
        // location's samples.
        m_currentPortalClient.location_id = locationId;

        // HOST PARAMETERS
        HostDto newPortalHost = new HostDto
        {
          host_type = HostType.WebPortal,
          host_dir = HostDirection.Both,
          host_devid = newDevice.dev_id,
          host_auto = true,
          host_dt = DateTime.Now,
          host_attributes = 0,
          Status = eStatus.New,
        };

        // Builds the parameter flags by OR-ing one bit per checked control, and cb_VerifDOB at
        // index 0 adds RequireDOBVer. For example, with only ckb_MismatchDOB checked, the result
        // is IgnoreDOB plus the seven fixed flags below.
        int hostAttributes = 0;
        if (this.ckb_MismatchDOB.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.IgnoreDOB; }
        if (this.ckb_MissMatchName.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.IgnoreName; }
        if (this.ckb_MismatchLog.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.LogMismatch; }
        if (this.cb_VerifDOB.SelectedIndex == 0)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.RequireDOBVer; }
        if (this.ckb_eAddICD.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.CreateICD; }    //Add ICD where not in list
        if (this.ckb_LogTestCodes.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.HonorTestCodes; }
        if (this.rb_CollDT.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.AlwaysCollect; }
        if (this.rb_CollAll.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.CollectAll; }
        if (this.rb_CollNever.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.CollectNever; }
        if (this.ckb_Accession.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.GenerateAccession; }
        if (this.rb_eLabelAlways.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.ELabelAlways; }
        if (this.rb_eLabelCollected.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.ELabelWhenCollected; }
        // These seven flags are added whatever the form shows.
        hostAttributes |= (int)HostParametersDto.eHostAttributes.Autoprint;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.AllowClientCreate;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.CollectPhysWhen;
        // AllowCreateReceive is set when a client is created, and the update branch sets it again
        // when it rebuilds the attributes.
        hostAttributes |= (int)HostParametersDto.eHostAttributes.AllowCreateReceive;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.FromOfClient;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.RepList1token;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.LogInbound;

        // The encoding, application names, test flag and ack are fixed values, so only
        // hostparmAttrib depends on the form.
        newPortalHost.parms = new HostParametersDto
        {
          hostparmencoding = "|^~\\$",
          hostparmsendapp = "xLab",
          hostparmrecapp = "xPortal",
          hostparmtest = "P",
          hostparmack = true,
          hostparmAttrib = hostAttributes
        };

        // The verification fields are text boxes converted to integers with OtoInt.
        newPortalHost.parms.hostparmLastName = tb_VerifLastName.Text.OtoInt();
        newPortalHost.parms.hostparmFirstName = tb_VerifFirstName.Text.OtoInt();

        // Every seeded entry is overwritten just below. When a combo box has no selection, the
        // entry falls back to "Use Host" or "None", so CollectedBy ends as "None" rather than its
        // seeded "Use Host".
        newPortalHost.hostDefaults = new xParamDictionary()
        {
          { "default_OrderDT", "Use Host" },
          { "default_OrderBy", "None" },
          { "default_ReceivedDT", "Use Host" },
          { "default_ReceivedBy", "None" },
          { "default_CollectedDT", "Use Host" },
          { "default_CollectedBy", "Use Host" }
        };

        newPortalHost.hostDefaults["default_OrderDT"] = cb_OrderDT.SelectedItem == null ? "Use Host" : cb_OrderDT.SelectedItem.ToString();
        newPortalHost.hostDefaults["default_OrderBy"] = cb_OrderBy.SelectedItem == null ? "None" : cb_OrderBy.SelectedItem.ToString();
        newPortalHost.hostDefaults["default_ReceivedDT"] = cb_ReceivedDT.SelectedItem == null ? "Use Host" : cb_ReceivedDT.SelectedItem.ToString();
        newPortalHost.hostDefaults["default_ReceivedBy"] = cb_ReceivedBy.SelectedItem == null ? "None" : cb_ReceivedBy.SelectedItem.ToString();
        newPortalHost.hostDefaults["default_CollectedDT"] = cb_CollectedDT.SelectedItem == null ? "Use Host" : cb_CollectedDT.SelectedItem.ToString();
        newPortalHost.hostDefaults["default_CollectedBy"] = cb_CollectedBy.SelectedItem == null ? "None" : cb_CollectedBy.SelectedItem.ToString();


        // Entries with testid -1 are skipped. Every other entry adds one order map row, with its
        // code from getTestCode and its position from itm.order.
        foreach (PortalCompendiumDto itm in m_CurrentCompendium)
        {
          if (itm.testid != -1)
          {
            newPortalHost.x_order.Add(new HxOrderDto { hxo_tsid = itm.testid, hxo_code = getTestCode(itm.testid), hxo_order = itm.order, Status = eStatus.Insert });
          }
        }

        // Adds a result map for each result of each listed test, checked by rs_id so a shared
        // result is added once. For example, test A with results 1 and 2 plus test B with 2 and 3
        // gives 1, 2, 3.
        foreach (PortalCompendiumDto itm in m_CurrentCompendium)
        {
          if (itm.testid != -1)
          {
            var test = TestModel.Persistent.Find(p => p.ts_id == itm.testid);
            if (test != null)
            {
              foreach (ResultsDto rslt in test.resultsList)
              {
                if (newPortalHost.x_result.Find(hr => hr.hxr_rsid == rslt.rs_id) == null)
                {
                  newPortalHost.x_result.Add(new hxResultDto { hxr_rsid = rslt.rs_id, hxr_code = rslt.rs_code, hxr_order = 0, Status = eStatus.Insert });
                }
              }
            }
          }
        }
        // Overwrites the host_auto and host_dt values from the initializer with the form's values.
        newPortalHost.host_auto = ckb_HostAuto.Checked;
        newPortalHost.host_dt = dtp_Host.Value;

        // A second flag set stored in host_attributes rather than in parms. On creation
        // PreDateTimeOut is always added.
        int hostAttrib2 = 0;
        if (this.ckb_HostInterim.Checked)
        { hostAttrib2 |= (int)HostParametersDto.eHostAttributes.InterimOut; }
        if (this.ckb_HostFinal.Checked)
        { hostAttrib2 |= (int)HostParametersDto.eHostAttributes.FinalOut; }
        hostAttrib2 |= (int)HostParametersDto.eHostAttributes.PreDateTimeOut;

        newPortalHost.host_attributes = hostAttrib2;

        // Saved only after the order and result maps, parameters and defaults are in place.
        HostModel.InsertOrUpdate(newPortalHost);

        // SAVE HOST PARAMETERS AND OUPUT JOBS
        foreach (PortalCompendiumDto itm in m_CurrentCompendium)
        {
          // Every compendium entry, including those with testid -1, is stamped with the client
          // guid and attached to the client.
          itm.clientUid = licenseData.sGuid;
          m_currentPortalClient.Compendium.Add(itm);
        }

        // Called before listOfPhysicians is read in the loop below.
        updatexPortalPhysicians();

        foreach (PortalPhysiciansDto p in listOfPhysicians)
        {
          p.ClientUid = licenseData.sGuid;
          m_currentPortalClient.Physicians.Add(p);
        }

        // ADD NEW ICD'S TO CLIENT
        for (int j = 1; j < fg_ICDTo.Rows.Count; j++)
        {
          // The loop starts at row 1, skipping the grid's header row. Every row is added, with no
          // check for a code already present, unlike the update branch.
          PortalICDDto x = new PortalICDDto();
          x.code = fg_ICDTo.Rows[j]["Code"].ToString();
          x.description = fg_ICDTo.Rows[j]["Description"].ToString();
          x.ClientUID = licenseData.sGuid;
          m_currentPortalClient.Icds.Add(
            x);
        }

        // PHYSICIAN LISTS
        // Update the Physician table  need to do this since I have already updated the location table.
        var listOfLocationforNewPhy = PhysicianModel.FromLocation(locationId);

        // Only physicians that PhysicianModel.FromLocation returns for this location are marked
        // Updated and saved; the rest are left untouched.
        foreach (var itm in listOfPhysicians)
        {
          var phy = listOfLocationforNewPhy.Find(p => p.PhysicianId == itm.PhysicianId);
          if (phy != null)
          {
            PhyToLocDto phytoloc = new PhyToLocDto() { docId = itm.PhysicianId, locId = locationId };
            phy.Status = eStatus.Updated;
            PhysicianModel.InsertOrUpdate(phy);
          }
        }
        // END OF PHYSICIAN LISTS
        DateTime refDate = dtp_Host.Value;
        // The host date is formatted as midnight in yyyy-MM-dd form. updateOutLists runs after the
        // device and location are saved, since it finds the location through
        // m_currentPortalClient.location_id.
        string outListRefdate = refDate.ToString("yyyy-MM-dd 00:00:00");
        // Need to first create post output jobs and then add the ouput ids to the immediate lists!!
        updateOutLists(newDevice.dev_id, this.dtp_Host.Value, this.pb_Host);

        // One defaults entry per dtDefault row. Required and Visible are cast straight to bool,
        // and fid is read with ToDbString.
        foreach (DataRow row in this.dtDefault.Rows)
        {
          m_currentPortalClient.Defaults.Add(new PortalDefaultsDto
          {
            idx = (int)row["idx"],
            fdto = row["screen"].ToString(),
            clientUid = licenseData.sGuid,
            field_description = row["Field_Name"].ToString(),
            ftag = row["ftag"].ToString(),
            fdefault = row["Default"].ToString(),
            frequired = (bool)row["Required"],
            fvisible = (bool)row["Visible"],
            fid = row.ToDbString("fid")
          });
        }
        // The host is attached to the client so that it is part of the client save below.
        m_currentPortalClient.host = newPortalHost;

        // Saves the client with its compendium, physicians, ICDs, defaults and host, then calls
        // CreateUpdatePortalData with the zero value of eStatus.
        PortalClientModel.InsertOrUpdatePortalClient(m_currentPortalClient);
        CreateUpdatePortalData(default(eStatus));

        // Each created client uses one web license. The new count is written back under "licenses"
        // in the web_portal parameter set and shown in the label.
        m_WebLicenseCount--;
        m_WebParams["licenses"] = m_WebLicenseCount.ToString();
        ParamSysModel.updateOrInsertParamSys(m_WebParams, "web_portal");
        lbl_NoxPortal.Text = $"You have {m_WebLicenseCount} Web Portal Client Licenses remaining";
      }

      else //UPDATE
      {
        m_currentPortalClient.Status = eStatus.Updated;
        // Reloads the stored client by ClientId, and the fields below are edited on that object.
        // Attributes is reset to 0 here, while creation sets VerifyLastName.
        m_currentPortalClient = (PortalClientModel.Persistent.Find(p => p.ClientId == this.tb_ClientId.Text));
        m_currentPortalClient.Name = this.tb_ClientName.Text;
        m_currentPortalClient.Addr1 = this.tb_ClientAddr1.Text;
        m_currentPortalClient.Addr2 = this.tb_ClientAddr2.Text;
        m_currentPortalClient.City = this.tb_ClientCity.Text;
        m_currentPortalClient.State = this.tb_ClientState.Text;
        m_currentPortalClient.Zip = this.mtb_ClientZip.Text;
        m_currentPortalClient.Attributes = 0;

        // The same flag rules as the create branch, including the seven fixed flags.
        int hostAttributes = 0;
        if (this.ckb_MismatchDOB.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.IgnoreDOB; }
        if (this.ckb_MissMatchName.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.IgnoreName; }
        if (this.ckb_MismatchLog.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.LogMismatch; }
        if (this.cb_VerifDOB.SelectedIndex == 0)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.RequireDOBVer; }
        if (this.ckb_eAddICD.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.CreateICD; }             //Add ICD where not in list
        if (this.ckb_LogTestCodes.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.HonorTestCodes; }
        if (this.rb_CollDT.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.AlwaysCollect; }
        if (this.rb_CollAll.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.CollectAll; }
        if (this.rb_CollNever.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.CollectNever; }
        if (this.ckb_Accession.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.GenerateAccession; }
        if (this.rb_eLabelAlways.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.ELabelAlways; }
        if (this.rb_eLabelCollected.Checked)
        { hostAttributes |= (int)HostParametersDto.eHostAttributes.ELabelWhenCollected; }
        hostAttributes |= (int)HostParametersDto.eHostAttributes.Autoprint;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.AllowClientCreate;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.CollectPhysWhen;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.AllowCreateReceive;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.FromOfClient;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.RepList1token;
        hostAttributes |= (int)HostParametersDto.eHostAttributes.LogInbound;

        // A fresh parameter object replaces the host's. It is marked Updated only when the host
        // already had parameters; otherwise it keeps its initial status.
        HostParametersDto hpdto = new HostParametersDto
        {
          hostparmencoding = "|^~\\$",
          hostparmsendapp = "xLab",
          hostparmrecapp = "xPortal",
          hostparmtest = "P",
          hostparmack = true,
          hostparmAttrib = hostAttributes
        };

        if (currentxPortalHost.parms != null)
        {
          hpdto.Status = eStatus.Updated;
        }

        currentxPortalHost.parms = hpdto;
        currentxPortalHost.parms.hostparmLastName = this.tb_VerifLastName.Text.OtoInt();
        currentxPortalHost.parms.hostparmFirstName = this.tb_VerifFirstName.Text.OtoInt();
        // Written into the host's existing hostDefaults dictionary, with the same fallbacks as on
        // creation.
        currentxPortalHost.hostDefaults["default_OrderDT"] = cb_OrderDT.SelectedItem == null ? "Use Host" : cb_OrderDT.SelectedItem.ToString();
        currentxPortalHost.hostDefaults["default_OrderBy"] = cb_OrderBy.SelectedItem == null ? "None" : cb_OrderBy.SelectedItem.ToString();
        currentxPortalHost.hostDefaults["default_ReceivedDT"] = cb_ReceivedDT.SelectedItem == null ? "Use Host" : cb_ReceivedDT.SelectedItem.ToString();
        currentxPortalHost.hostDefaults["default_ReceivedBy"] = cb_ReceivedBy.SelectedItem == null ? "None" : cb_ReceivedBy.SelectedItem.ToString();
        currentxPortalHost.hostDefaults["default_CollectedDT"] = cb_CollectedDT.SelectedItem == null ? "Use Host" : cb_CollectedDT.SelectedItem.ToString();
        currentxPortalHost.hostDefaults["default_CollectedBy"] = cb_CollectedBy.SelectedItem == null ? "None" : cb_CollectedBy.SelectedItem.ToString();


        currentxPortalHost.Status = eStatus.Updated;
        currentxPortalHost.host_auto = ckb_HostAuto.Checked;
        currentxPortalHost.host_dt = dtp_Host.Value;
        // On update the second flag set takes InterimOut, FinalOut and NoCollRec from ckb_HostAll,
        // and PreDateTimeOut is not added.
        int hostAttributes2 = 0;
        if (this.ckb_HostInterim.Checked)
        { hostAttributes2 |= (int)HostParametersDto.eHostAttributes.InterimOut; }
        if (this.ckb_HostFinal.Checked)
        { hostAttributes2 |= (int)HostParametersDto.eHostAttributes.FinalOut; }
        if (this.ckb_HostAll.Checked)
        { hostAttributes2 |= (int)HostParametersDto.eHostAttributes.NoCollRec; }
        currentxPortalHost.host_attributes = hostAttributes2;


        // Points m_CurrentCompendium at the reloaded client's compendium, so the loops below work
        // on the stored entries.
        m_CurrentCompendium = m_currentPortalClient.Compendium;

        // Rows are filtered on order != -1 (a test not placed) and, as in the create branch, on
        // testid != -1 (an empty cell); tests already in x_order are skipped so a repeated save
        // adds no duplicates.
        foreach (PortalCompendiumDto itm in m_CurrentCompendium)
        {
          if (itm.order != -1 && itm.testid != -1 && currentxPortalHost.x_order.Find(p => p.hxo_tsid == itm.testid) == null)
          {
            currentxPortalHost.x_order.Add(new HxOrderDto { hxo_tsid = itm.testid, hxo_code = getTestCode(itm.testid), hxo_order = itm.order, Status = eStatus.Insert });
          }
        }
        // Unlike the order loop, this pass filters only on order != -1; results are still checked
        // by rs_id so none repeats.
        foreach (PortalCompendiumDto itm in m_CurrentCompendium)
        {
          if (itm.order != -1)
          {
            var test = TestModel.Persistent.Find(p => p.ts_id == itm.testid);
            if (test != null)
            {
              foreach (ResultsDto rslt in test.resultsList)
              {
                if (currentxPortalHost.x_result.Find(hr => hr.hxr_rsid == rslt.rs_id) == null)
                {
                  currentxPortalHost.x_result.Add(new hxResultDto { hxr_rsid = rslt.rs_id, hxr_code = rslt.rs_code, hxr_order = 0, Status = eStatus.Insert });
                }
              }
            }
          }
        }

        // The host is saved before the out lists are refreshed, because the refresh below reads
        // the host's device id.
        HostModel.InsertOrUpdate(currentxPortalHost);

        // The out lists are rebuilt only when m_HostDateChanged is set, using the device reached
        // through currentxPortalHost.device.
        if (m_HostDateChanged)
        {
          DateTime refDate = dtp_Host.Value;
          string outListRefdate = refDate.ToString("yyyy-MM-dd 00:00:00");
          updateOutLists(currentxPortalHost.device.dev_id, this.dtp_Host.Value, this.pb_Host);
        }



        // Stamps each entry with the client's stored ClientUid, not licenseData.sGuid.
        foreach (PortalCompendiumDto itm in m_CurrentCompendium)
        {
          itm.clientUid = m_currentPortalClient.ClientUid;
        }

        // Any entry still marked Deleted is switched to Inserted.
        foreach (PortalCompendiumDto itm in m_currentPortalClient.Compendium)
        {
          if (itm.Status == eStatus.Deleted)
          { itm.Status = eStatus.Inserted; }
        }

        // Entries are matched on ts_code. A match takes the entry's testid and turns an Inserted
        // status into Updated; an unmatched entry is appended.
        foreach (PortalCompendiumDto itm in m_CurrentCompendium)
        {
          PortalCompendiumDto hh = m_currentPortalClient.Compendium.Find(c => c.ts_code == itm.ts_code);
          if (hh != null)
          {
            hh.testid = itm.testid;
            if (itm.Status == eStatus.Inserted)
            {
              itm.Status = eStatus.Updated;
            }
          }
          else
          {
            m_currentPortalClient.Compendium.Add(itm);
          }

        }

        // ADD NEW ICD'S TO CLIENT
        for (int j = 1; j < fg_ICDTo.Rows.Count; j++)
        {
          // ICD rows are added only when their code is not already on the client, so saving twice
          // adds no duplicates.
          string code = fg_ICDTo.Rows[j]["Code"].ToString();
          if (m_currentPortalClient.Icds.Find(p => p.code == code) == null) //Didnt find so add to list
          {

            PortalICDDto x = new PortalICDDto();
            x.code = fg_ICDTo.Rows[j]["Code"].ToString();
            x.description = fg_ICDTo.Rows[j]["Description"].ToString();
            x.ClientUID = licenseData.sGuid;
            m_currentPortalClient.Icds.Add(x);
          }
        }

        // The physician list is rebuilt from empty, and entries are checked by PhysicianNPI so
        // each NPI appears once.
        m_currentPortalClient.Physicians = new List<PortalPhysiciansDto>();
        updatexPortalPhysicians();
        foreach (PortalPhysiciansDto phy in listOfPhysicians)
        {
          if (m_currentPortalClient.Physicians.Find(p => p.PhysicianNPI == phy.PhysicianNPI) == null)
          { phy.ClientUid = licenseData.sGuid; m_currentPortalClient.Physicians.Add(phy); }
        }

        string xx = string.Empty;
        // Adds a default only for an idx the client lacks; existing entries keep their stored
        // values.
        foreach (DataRow row in this.dtDefault.Rows)
        {
          if (m_currentPortalClient.Defaults.Find(d => d.idx == (int)row["idx"]) == null)
          {
            m_currentPortalClient.Defaults.Add(new PortalDefaultsDto
            {
              idx = (int)row["idx"],
              fdto = row["screen"].ToString(),
              clientUid = licenseData.sGuid,
              field_description = row["Field_Name"].ToString(),
              ftag = row["ftag"].ToString(),
              fdefault = row["Default"].ToString(),
              frequired = (bool)row["Required"],
              fvisible = (bool)row["Visible"],
              fid = row.ToDbString("fid")
            });
          }
        }

        // Same save pair as creation, but CreateUpdatePortalData receives eStatus.Updated.
        PortalClientModel.InsertOrUpdatePortalClient(m_currentPortalClient);
        CreateUpdatePortalData(eStatus.Updated);
      }
      // Runs after either branch and sets currentClientRow back to -1, so the next save creates a
      // new client unless a row is selected again.
      resetScreen();
      return true;
    }
    #endregion
    /// <summary>
    /// Finds the location by m_currentPortalClient.location_id, so that field must be set before
    /// the call; the result is passed on even when no location matches. The two list models run in
    /// order and share the progress bar, which is hidden after each.
    /// </summary>
    private void updateOutLists(int? devid_, DateTime dateTime_, System.Windows.Forms.ProgressBar pb_)
    {
      LocationDto dto = LocationModel.Persistent.Find(p => p.loc_id == m_currentPortalClient.location_id);

      SoutListModel.UpdateSoutList(devid_, dateTime_, pb_, dto);
      pb_.Visible = false;

      OOutListModel.UpdateOlist(devid_, dateTime_, pb_, dto);
      pb_.Visible = false;
    }


    #region Open
    /// <summary>
    /// Reinitializes the form controls and grids, unselects the client row, and hides the client
    /// tab control.
    /// </summary>
    private void resetScreen()
    {
      initializeNewClient();
      initFgRequest();
      InitializeAttributes();
      setupFgTo();
      setupNewDefaults();

      // The style is reset only for a row index inside the grid, excluding its last row.
      if (currentClientRow != -1 && currentClientRow < fg_xPortalClient.Rows.Count - 1)
      { fg_xPortalClient.Rows[currentClientRow].Style = csNotSelected; }
      currentClientRow = -1;
      initClientFG();

      this.tctrl_Client.Visible = false;
      Cursor.Current = Cursors.Default;
    }
    #endregion

    /// <summary>
    /// Clears the error provider's message on the group box's direct children. The exact-type test
    /// means subclasses of these control types and controls in nested containers are not cleared.
    /// </summary>
    private void clearErrors(GroupBox gb_)
    {
      foreach (Control c in gb_.Controls)
      {
        if (c.GetType() == typeof(CheckBox)) { err.SetError((CheckBox)c, ""); }
        if (c.GetType() == typeof(TextBox)) { err.SetError((TextBox)c, ""); }
        if (c.GetType() == typeof(MaskedTextBox)) { err.SetError((MaskedTextBox)c, ""); }
        if (c.GetType() == typeof(System.Windows.Forms.ComboBox)) { err.SetError((System.Windows.Forms.ComboBox)c, ""); }
        if (c.GetType() == typeof(xWidgets.MultiColumnComboBox)) { err.SetError((xWidgets.MultiColumnComboBox)c, ""); }
        if (c.GetType() == typeof(xWidgets.ListBoxAdvEx)) { err.SetError((xWidgets.ListBoxAdvEx)c, ""); }
      }
    }
  }
}
