-- Rows a first start of xLab needs, for the database made from db/xlab.sql: one facility, the
-- administrator and its group, the menu with the group's rights to every entry, the number
-- counters, the date/time settings, the status line, one manual instrument with its workstation
-- and the sync server row that 017_DbUpdater looks up. Every row has a fixed
-- key and goes in with INSERT IGNORE, so loading the file again adds nothing.

-- The laboratory itself (FacilityTypes.Main = 0).
INSERT IGNORE INTO `facilities` (`fid`, `fcode`, `fname`, `fmnemonic`, `ftype`, `faddr1`, `fcity`, `fstate`, `fzip`, `fphone`, `fobs`, `lastmodified`) VALUES
(1, 'MAIN', 'Main Laboratory', 'MAIN', 0, '', '', '', '', '', 0, NOW());

-- The administrator: login admin, password admin. UPassword is kept as typed: UserModel only
-- decrypts a 48-character UPassword (AES), any other value is compared as it stands.
-- UPermission '0' is ePermission.Administrator.
INSERT IGNORE INTO `groups` (`grp_id`, `grp_name`, `grp_permissions`, `lastmodified`) VALUES
(1, 'Administrators', 0, NOW());

INSERT IGNORE INTO `users` (`UID`, `ucode`, `UFname`, `ULname`, `ULogin`, `UPassword`, `UPermission`, `ugroup`, `ustartup`, `facility`, `uDNU`, `Permissions`, `allow_autoadd`, `lastmodified`) VALUES
(1, 'ADMIN', 'System', 'Administrator', 'admin', 'admin', '0', 1, NULL, 1, 0, 0, 0, NOW());

-- The menu (Class1.cs xMainMenu): top level m_Parent = 0; m_Type C = screen hosted in the main
-- form, P = dialog, F = form the main form shows (Log Out: dLogin), B = help file; m_item = class
-- name under namespace xLab. m_device WORKLIST marks the parent that
-- MenuModel.AddWorkstation/RemoveWorkstation add worklists under. Only entries whose class is in
-- the build are here (the menu makes every screen at start); each screen brings its own rows.
INSERT IGNORE INTO `mainmenu` (`m_id`, `m_Text`, `m_Item`, `m_Type`, `m_Parent`, `m_FormID`, `m_Tag`, `m_device`, `lastmodified`) VALUES
(1, 'Patients', NULL, NULL, 0, 1, 1, 'PATIENTS', NOW()),
(2, 'Reports', NULL, NULL, 0, 2, 2, 'REPORTS', NOW()),
(3, 'Worklists', NULL, NULL, 0, 3, 3, 'WORKLIST', NOW()),
(4, 'Q.A', NULL, NULL, 0, 4, 4, 'QA', NOW()),
(5, 'Utilities', NULL, NULL, 0, 5, 5, 'UTILITIES', NOW()),
(6, 'Help', NULL, NULL, 0, 6, 6, 'HELP', NOW()),
(7, 'Log Out', 'dLogin', 'F', 0, 7, 7, 'LOGOUT', NOW()),
(601, 'User Manual', 'UserManual', 'B', 6, 1, 1, NULL, NOW());

INSERT IGNORE INTO `xgrptomenu` (`x_id`, `x_grp`, `x_menu`) VALUES
(1, 1, 1),
(2, 1, 2),
(3, 1, 3),
(4, 1, 4),
(5, 1, 5),
(6, 1, 6),
(7, 1, 7),
(601, 1, 601);

-- Counters of AutoNumberModel (an_num is the last number handed out) and the sequence of the
-- seeded instrument (GetNextInstSeq: '0001_SEQ').
INSERT IGNORE INTO `autonum` (`an_id`, `an_start`, `an_max`, `an_num`, `an_wrap`) VALUES
('ACCNO', '1000000', '9999999', '1000000', 0),
('MRN', '100000', '999999', '100000', 0),
('VISIT', '1000000', '9999999', '1000000', 0),
('CONTAINER', '1000000', '9999999', '1000000', 0),
('CUP', '1', '99999', '1', 0),
('UNMATCHED', '1', '99999', '1', 0),
('0001_SEQ', '1', '9999', '0', 1);

-- Date and time formats read at start (QSCommonEnv.SetDateTimeFormat), for the facility and
-- for the template facility -3 that SysParamsModel.CreateDefaults4Facility copies.
INSERT IGNORE INTO `sysparms` (`sys_id`, `sys_key`, `sys_string`, `sys_bool`, `sys_int`, `facility`, `lastmodified`) VALUES
(1, 'DateFormat', 'MM/dd/yyyy', 0, NULL, 1, NOW()),
(2, 'TimeFormat', '24 hour', 0, NULL, 1, NOW()),
(3, 'DateFormat', 'MM/dd/yyyy', 0, NULL, -3, NOW()),
(4, 'TimeFormat', '24 hour', 0, NULL, -3, NOW()),
(5, 'DefaultPO', NULL, 0, 1, 1, NOW()),
(6, 'DefaultPO', NULL, 0, 1, -3, NOW());

-- The facility's default report print order (sysparms DefaultPO), which a new order takes.
INSERT IGNORE INTO `printorder` (`po_id`, `po_name`, `facility`, `lastmodified`) VALUES (1, 'Default', 1, NOW());

-- Web portal settings that 026_WP2LicenseManager updates; the portal starts unlicensed.
INSERT IGNORE INTO `paramsys` (`idx`, `type`, `key`, `value`, `description`, `facility`, `lastmodified`) VALUES
(1, 'web_portal', 'web_portal', 'false', 'Web portal licensed', NULL, NOW()),
(2, 'web_portal', 'licenses', '0', 'Web portal client licences', NULL, NOW());

-- The layout the sample report is rendered with (RenderReport reads it by key).
INSERT IGNORE INTO `paramsys` (`idx`, `type`, `key`, `report`, `facility`, `lastmodified`) VALUES
(3, 'reports', 'sample_report', 'crSampleReport.rpt', NULL, NOW());

-- Status line lights of the facility; a click opens DataServerLog or ErrorLog(name, facility).
INSERT IGNORE INTO `statusline` (`sl_idx`, `sl_name`, `sl_text`, `sl_dialog`, `sl_dialogtype`, `facility`, `lastmodified`) VALUES
(1, 'DataServer', 'Data Server', 'DataServerLog', 'Dialog', 1, NOW()),
(2, 'SyncServer', 'Sync Server', 'DataServerLog', 'Dialog', 1, NOW()),
(3, 'Errors', 'Errors', 'ErrorLog', 'Dialog', 1, NOW());

-- A manual instrument with its worklist, as DeviceModel.CreateManualInstDevice4Facility makes
-- them (dev_type Analyzer 1, OnLine 1, Local 1, Inbound 1; inst_type Manual 1, by Accession 1),
-- and its workstation (w_status 1 = Up, the active state the menu shows).
INSERT IGNORE INTO `devices` (`dev_id`, `dev_alias`, `dev_name`, `dev_guid`, `dev_type`, `dev_status`, `dev_location`, `dev_dir`, `dev_parent`, `dev_facility`, `lastmodified`) VALUES
(1, 'ManInst1', 'Manual Instrument1', '{6f1c2b8e-0d3a-4c1e-9a57-2f4b8c9d0e11}', 1, 1, 1, 1, NULL, 1, NOW());

INSERT IGNORE INTO `instruments` (`inst_id`, `inst_devid`, `inst_type`, `inst_referenceby`, `inst_attributes`, `inst_dl_devid`, `inst_wstype`, `inst_reflab`, `lastmodified`) VALUES
(1, 1, 1, 1, 0, NULL, 2, NULL, NOW());

INSERT IGNORE INTO `workstations` (`w_id`, `w_code`, `w_name`, `w_instrument`, `w_facility`, `w_status`, `w_type`, `w_referenceby`, `w_download`, `w_labelscount`, `w_allowaddtests`, `lastmodified`) VALUES
(1, 'MAN1', 'Manual Worklist', 1, 1, 1, 3, 1, 0, 1, 1, NOW());

-- The sync server (017_DbUpdater) finds its own guid in the row named DBSYNC; xLab's sync client
-- connects to xds_ip:xds_port. The DataServer's row (XLABDS) is written by 007_DSDBUpdate.
INSERT IGNORE INTO `xdataserver` (`xds_id`, `xds_guid`, `xds_ip`, `xds_port`, `xds_name`, `xds_tls`, `xds_dtcreated`) VALUES
(1, '{0b7d4e2a-5c61-4f8e-b3a9-7e2d1c6f9a04}', '127.0.0.1', '10020', 'DBSYNC', 0, NOW());

-- The result types a test definition offers (cProcedures picks its editor by rts_name, the
-- worklist by rts_code); rts_id is the number of xLab.Enums.ResultTypes, 12 the gene results
-- dImportGenes writes.
INSERT IGNORE INTO `resulttypesstatic` (`rts_id`, `rts_code`, `rts_name`, `rts_enabled`) VALUES
(1, 'N', 'Numeric', 1),
(2, 'A', 'Alpha', 1),
(3, 'C', 'Calculated', 1),
(4, 'T', 'Text', 1),
(10, 'D', 'Drug', 1),
(11, 'TH', 'Threshold', 1),
(12, 'G', 'Gene', 1),
(31, 'P', 'PDF', 1);
