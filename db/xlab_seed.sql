-- Rows a first start of xLab needs, for the database made from db/xlab.sql: one facility, the
-- administrator and its group, the menu with the group's rights to every entry, the number
-- counters, the date/time settings, the status line, one manual instrument with its workstation
-- and the sync server row that 017_DbUpdater looks up. Every row has a fixed
-- key and goes in with INSERT IGNORE, so loading the file again adds nothing.

-- The laboratory itself (FacilityTypes.Main = 0).
INSERT IGNORE INTO `facilities` (`fid`, `fcode`, `fname`, `fmnemonic`, `ftype`, `faddr1`, `fcity`, `fstate`, `fzip`, `fphone`, `fobs`, `lastmodified`) VALUES
(1, 'MAIN', 'Main Laboratory', 'MAIN', 0, '', '', '', '', '', 0, NOW());

-- The laboratory orders for itself: it is its own client (clienttype None), so Order Entry finds
-- the worklists of a test ordered under facility 1 (SampleModel.AddOrderToSample, FacilityModel
-- .FromClient); no screen writes facilitytoclient.
INSERT IGNORE INTO `facilitytoclient` (`idx`, `client`, `clienttype`, `facility`) VALUES
(1, 1, 0, 1);

-- The administrator: login admin, password admin. UPassword is kept as typed: UserModel only
-- decrypts a 48-character UPassword (AES), any other value is compared as it stands.
-- UPermission '0' is ePermission.Administrator.
INSERT IGNORE INTO `groups` (`grp_id`, `grp_name`, `grp_permissions`, `lastmodified`) VALUES
(1, 'Administrators', 0, NOW());

INSERT IGNORE INTO `users` (`UID`, `ucode`, `UFname`, `ULname`, `ULogin`, `UPassword`, `UPermission`, `ugroup`, `ustartup`, `facility`, `uDNU`, `Permissions`, `allow_autoadd`, `lastmodified`) VALUES
(1, 'ADMIN', 'System', 'Administrator', 'admin', 'admin', '0', 1, NULL, 1, 0, 0, 0, NOW());

-- The menu (xMainMenu.cs): top level m_Parent = 0; m_Type C = screen hosted in the main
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

-- How a numeric result is compared with its limits (System Parameters, range_params): below the
-- (critical) low, above the (critical) high.
INSERT IGNORE INTO `paramsys` (`idx`, `type`, `key`, `value`, `description`, `facility`, `lastmodified`) VALUES
(6, 'range_params', 'critical_low', '<', 'Critical low comparison', NULL, NOW()),
(7, 'range_params', 'low', '<', 'Low comparison', NULL, NOW()),
(8, 'range_params', 'high', '>', 'High comparison', NULL, NOW()),
(9, 'range_params', 'critical_high', '>', 'Critical high comparison', NULL, NOW());

-- The result flags of the facility that a numeric result is given (DResultsModel by code), each
-- displayed as its code, a normal one blank.
INSERT IGNORE INTO `flagstatic` (`rfs_id`, `facility`, `rfs_code`, `rfs_disp`, `rfs_description`, `lastmodified`) VALUES
(1, 1, 'N', '', 'Normal', NOW()),
(2, 1, 'L', 'L', 'Low', NOW()),
(3, 1, 'H', 'H', 'High', NOW()),
(4, 1, 'CL', 'CL', 'Critical Low', NOW()),
(5, 1, 'CH', 'CH', 'Critical High', NOW());

-- The layouts the sample report, the critical results of a call (Call Criticals' e-mail) and the
-- rejected-sample report are rendered with (RenderReport reads them by key).
INSERT IGNORE INTO `paramsys` (`idx`, `type`, `key`, `report`, `facility`, `lastmodified`) VALUES
(3, 'reports', 'sample_report', 'crSampleReport.rpt', NULL, NOW()),
(4, 'reports', 'critical_report', 'crCriticalCall.rpt', NULL, NOW()),
(5, 'reports', 'sample_reject', 'crSampleReject.rpt', NULL, NOW());

-- The test a rejected sample is given (Order Entry > Reject Sample): SampReject, in the Red top,
-- with its text result _reject that holds the reason.
INSERT IGNORE INTO `resultstatic` (`rs_id`, `rs_code`, `rs_name`, `rs_type`, `lastmodified`) VALUES
(100, '_reject', 'Sample Rejected', 4, NOW());

INSERT IGNORE INTO `teststatic` (`ts_id`, `ts_code`, `ts_name`, `ts_type`, `ts_primarycontainer`, `ts_lastmodified`) VALUES
(100, 'SampReject', 'Sample Rejected', 2, 101, NOW());

INSERT IGNORE INTO `xtsrs` (`xtsrs_id`, `x_ts`, `x_rs`, `x_order`) VALUES
(100, 100, 100, 1);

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

-- The sexes (sexstatic) that Order Entry and Order Entry Setup list and no screen writes: F and M,
-- and U, which the reference-range screens store for a range of either sex (ResultsModel
-- .ReadReferenceRanges takes a patient's ranges of the patient's sex and of U).
INSERT IGNORE INTO `sexstatic` (`sexstatic_id`, `sex_code`, `sex_desc`, `sex_exclude`) VALUES
(1, 'F', 'Female', 0),
(2, 'M', 'Male', 0),
(3, 'U', 'Unknown', 0);

-- The reference lists that Order Entry, Match Sample, Host Setup, Order Entry Setup and the web
-- portal read and no screen writes. Relationships and ethnic groups take the codes of the portal
-- client's template (portal_client.sql), which the portal maps to xLab's rows by rel_code and
-- e_code; rel_codecode holds the name.
INSERT IGNORE INTO `relationships` (`rel_id`, `rel_code`, `rel_codecode`, `lastmodified`) VALUES
(1, 'S', 'Self', NOW()),
(2, 'SP', 'Spouse', NOW()),
(3, 'C', 'Child', NOW()),
(4, 'O', 'Other', NOW());

INSERT IGNORE INTO `ethnicgroup` (`e_idx`, `e_code`, `e_name`) VALUES
(1, 'H', 'Hispanic'),
(2, 'N', 'Not Hispanic'),
(3, 'U', 'Unknown');

INSERT IGNORE INTO `visittypestatic` (`vt_id`, `vt_code`, `vt_desc`) VALUES
(1, 'I', 'Inpatient'),
(2, 'O', 'Outpatient'),
(3, 'E', 'Emergency');

-- The sample volume units (Order Entry and Match Sample list `units`).
INSERT IGNORE INTO `volumeunits` (`volumeunits_id`, `Code`, `Name`, `units`) VALUES
(1, 'mL', 'Millilitre', 'mL'),
(2, 'uL', 'Microlitre', 'uL');

-- The turnaround intervals that a sample's own times mark; Turnaround Time sets a limit on each
-- (turnaroundtime.typeid is the row's idx).
INSERT IGNORE INTO `turnaroundtype` (`idx`, `desc`, `typeid`) VALUES
(1, 'Ordered to Collected', 1),
(2, 'Collected to Received', 2),
(3, 'Received to Verified', 3),
(4, 'Ordered to Verified', 4);

-- The test types, by the ts_type values the code writes (1 single, 2 orderable, 3 send-out,
-- 99 panel), which the New Test dialog shows.
INSERT IGNORE INTO `testtypestatic` (`tt_idx`, `tt_code`, `tt_name`) VALUES
(1, 'S', 'Single'),
(2, 'O', 'Orderable'),
(3, 'SPL', 'Send-out'),
(99, 'P', 'Panel');

-- The order-entry template of facility -3, which Order Entry Setup copies to a facility (Copy
-- From "Default"): one row for each tagged control that order entry gives its defaults to
-- (cOrderEntry.setAttributes, validateRequired): group PATIENT the patient box, VISIT the visit,
-- guarantor and insurance boxes, SAMPLE the sample box. def_name is the field; the label text and
-- tab order are the screen's own; none is required, each is shown unless the screen hides it. The
-- fields that take a default from a list follow in the next statement.
INSERT IGNORE INTO `defaults` (`def_id`, `def_name`, `def_field`, `def_group`, `def_labeltext`, `def_order`, `def_visable`, `def_facility`) VALUES
(2, 'pt_emrmrn', 'pt_emrmrn', 'PATIENT', 'EMR MRN', 2, 1, -3),
(4, 'pt_ssn', 'pt_ssn', 'PATIENT', 'SSN:', 5, 1, -3),
(5, 'pt_lname', 'pt_lname', 'PATIENT', 'Name, Last', 6, 1, -3),
(6, 'pt_fname', 'pt_fname', 'PATIENT', 'First', 7, 1, -3),
(7, 'pt_mi', 'pt_mi', 'PATIENT', 'Mi', 8, 1, -3),
(8, 'pt_addr1', 'pt_addr1', 'PATIENT', 'Street Address:', 18, 1, -3),
(9, 'pt_addr2', 'pt_addr2', 'PATIENT', 'Suite/Apt, additional;', 20, 1, -3),
(10, 'pt_city', 'pt_city', 'PATIENT', 'City', 22, 1, -3),
(11, 'pt_state', 'pt_state', 'PATIENT', 'State', 24, 1, -3),
(12, 'pt_country', 'pt_country', 'PATIENT', 'Country:', 26, 1, -3),
(13, 'pt_email', 'pt_email', 'PATIENT', 'Email', 37, 1, -3),
(14, 'pt_comments', 'pt_comments', 'PATIENT', NULL, 62, 1, -3),
(15, 'pt_hphone', 'pt_hphone', 'PATIENT', 'Home', 63, 1, -3),
(16, 'pt_wphone', 'pt_wphone', 'PATIENT', 'Work', 64, 1, -3),
(17, 'pt_cell', 'pt_cell', 'PATIENT', 'Cell', 65, 1, -3),
(18, 'pt_zip', 'pt_zip', 'PATIENT', 'Zip:', 69, 1, -3),
(19, 's_dtcreate', 's_dtcreate', 'PATIENT', NULL, 99, 0, -3),
(20, 's_bycreated', 's_bycreated', 'PATIENT', NULL, 100, 0, -3),
(21, 'pt_maidenname', 'pt_maidenname', 'PATIENT', 'Mothers Maiden Name', 102, 1, -3),
(22, 'pt_city2', 'pt_city2', 'PATIENT', 'Provence/Island', 110, 1, -3),
(29, 'pt_salesrep', 'pt_salesrep', 'PATIENT', 'Sales Rep', 119, 1, -3),
(31, 'v_ptmrn', 'v_ptmrn', 'VISIT', NULL, 1, 0, -3),
(32, 'v_ward', 'v_ward', 'VISIT', 'Ward', 4, 1, -3),
(33, 'v_room', 'v_room', 'VISIT', 'Room Number', 5, 1, -3),
(34, 'v_height', 'v_height', 'VISIT', 'Height:', 14, 1, -3),
(35, 'v_heightunits', 'v_heightunits', 'VISIT', 'Units:', 15, 1, -3),
(36, 'v_weight', 'v_weight', 'VISIT', 'Weight', 18, 1, -3),
(37, 'v_weightunits', 'v_weightunits', 'VISIT', 'Units:', 20, 1, -3),
(38, 'v_emr', 'v_emr', 'VISIT', 'Host Visit ID', 24, 1, -3),
(42, 'vins_glname', 'vins_glname', 'VISIT', 'Name Last', 1, 1, -3),
(43, 'vins_gfname', 'vins_gfname', 'VISIT', 'First', 3, 1, -3),
(44, 'vins_gmi', 'vins_gmi', 'VISIT', 'Middle Initial', 5, 1, -3),
(45, 'vins_gaddr1', 'vins_gaddr1', 'VISIT', 'Street Address:', 71, 1, -3),
(46, 'vins_gaddr2', 'vins_gaddr2', 'VISIT', 'Suite/Apt, additional;', 73, 1, -3),
(47, 'vins_gcity', 'vins_gcity', 'VISIT', 'City', 75, 1, -3),
(48, 'vins_gstate', 'vins_gstate', 'VISIT', 'State', 77, 1, -3),
(49, 'vins_gcountry', 'vins_gcountry', 'VISIT', 'Country:', 79, 1, -3),
(50, 'vins_gzip', 'vins_gzip', 'VISIT', 'Zip:', 81, 1, -3),
(52, 'vins_gcity2', 'vins_gcity2', 'VISIT', 'Provence/Island', 87, 1, -3),
(54, 'vins_pgroup', 'vins_pgroup', 'VISIT', 'Group Number', 3, 1, -3),
(55, 'vins_pplancode', 'vins_pplancode', 'VISIT', 'Carrier Code', 5, 1, -3),
(56, 'vins_plname', 'vins_plname', 'VISIT', 'Insured Name Last', 7, 1, -3),
(57, 'vins_pfname', 'vins_pfname', 'VISIT', 'First', 9, 1, -3),
(58, 'vins_pmi', 'vins_pmi', 'VISIT', 'Middle Initial', 11, 1, -3),
(59, 'vins_ppolicy', 'vins_ppolicy', 'VISIT', 'Policy No', 87, 1, -3),
(62, 'vins_sgroup', 'vins_sgroup', 'VISIT', 'Group Number', 89, 1, -3),
(63, 'vins_splancode', 'vins_splancode', 'VISIT', 'Carrier Code', 91, 1, -3),
(64, 'vins_slname', 'vins_slname', 'VISIT', 'Insured Name Last', 93, 1, -3),
(65, 'vins_sfname', 'vins_sfname', 'VISIT', 'First', 95, 1, -3),
(66, 'vins_smi', 'vins_smi', 'VISIT', 'Middle Initial', 97, 1, -3),
(67, 'vins_spolicy', 'vins_spolicy', 'VISIT', 'Policy No', 101, 1, -3),
(70, 's_comments', 's_comments', 'SAMPLE', NULL, 42, 1, -3),
(72, 's_fastinghrs', 's_fastinghrs', 'SAMPLE', 'Hours', 65, 1, -3),
(73, 's_vol', 's_vol', 'SAMPLE', 'Volume:', 67, 1, -3),
(74, 's_volunit', 's_volunit', 'SAMPLE', 'Units:', 69, 1, -3),
(77, 'tb_CopyTo', 'tb_CopyTo', 'SAMPLE', NULL, 107, 1, -3),
(78, 'gb_ICD', 'gb_ICD', 'SAMPLE', NULL, 108, 1, -3),
(90, 's_referencelab', 's_referencelab', 'SAMPLE', 'Reference Lab', 132, 1, -3);

-- The fields that take a default from one of Order Entry Setup's lists: def_ptype names the list
-- (cSetupOrderEntry.selectListBox) and def_type the kind of box Order Entry puts the default in
-- (cOrderEntry.SetDefaultValues). Aut <AUTO> for the MRN, visit id and lab number (tb); DT NOW for
-- the dates (dtb), times (ttb) and the admission (dttb); TF true/false for the tick boxes (ckb); Sex
-- the sexes (mccb); Phy the physicians (pcb), oPh those and the patient's own for the ordering
-- physician; Loc the locations (lcb), oLh those and the patient's own for the order location; Rac the
-- races, Spc the species, Vty the visit types, Bil the billing types, Rel the relationships, Ins the
-- insurance companies, Usr the users and the current one (cbx). None is chosen (def_value,
-- def_dvalue empty) but for Ordered By, which takes the current user as the screen presets it.
INSERT IGNORE INTO `defaults` (`def_id`, `def_name`, `def_field`, `def_group`, `def_labeltext`, `def_order`, `def_visable`, `def_facility`, `def_ptype`, `def_type`, `def_value`, `def_dvalue`) VALUES
(1, 'pt_mrn', 'pt_mrn', 'PATIENT', 'Patient MRN:', 0, 1, -3, 'Aut', 'tb', '', ''),
(3, 'pt_sex', 'pt_sex', 'PATIENT', 'Sex:', 4, 1, -3, 'Sex', 'mccb', '', ''),
(23, 'pt_primaryphysician', 'pt_primaryphysician', 'PATIENT', 'Primary Physician', 112, 1, -3, 'Phy', 'pcb', '', ''),
(24, 'pt_primarylocation', 'pt_primarylocation', 'PATIENT', 'Patient Location', 113, 1, -3, 'Loc', 'lcb', '', ''),
(25, 'pt_race', 'pt_race', 'PATIENT', 'Race:', 115, 1, -3, 'Rac', 'cbx', '', ''),
(26, 'pt_species', 'pt_species', 'PATIENT', 'Species:', 116, 1, -3, 'Spc', 'cbx', '', ''),
(27, 'pt_tob', 'pt_tob', 'PATIENT', 'TOB', 117, 1, -3, 'DT', 'ttb', '', ''),
(28, 'pt_dob', 'pt_dob', 'PATIENT', 'DOB:', 118, 1, -3, 'DT', 'dtb', '', ''),
(30, 'v_id', 'v_id', 'VISIT', 'Visit ID', 0, 1, -3, 'Aut', 'tb', '', ''),
(39, 'v_dtadmit', 'v_dtadmit', 'VISIT', 'Admit Date/Time', 89, 1, -3, 'DT', 'dttb', '', ''),
(40, 'v_type', 'v_type', 'VISIT', 'Type', 90, 1, -3, 'Vty', 'cbx', '', ''),
(41, 'v_billtype', 'v_billtype', 'VISIT', 'Billing Type', 91, 1, -3, 'Bil', 'cbx', '', ''),
(51, 'vins_workmanscomp', 'vins_workmanscomp', 'VISIT', NULL, 84, 1, -3, 'TF', 'ckb', '', ''),
(53, 'vins_grelationship', 'vins_grelationship', 'VISIT', 'Relationship to Patient', 88, 1, -3, 'Rel', 'cbx', '', ''),
(60, 'vins_prelationship', 'vins_prelationship', 'VISIT', 'Relationship to Patient', 90, 1, -3, 'Rel', 'cbx', '', ''),
(61, 'vins_pinsurance', 'vins_pinsurance', 'VISIT', NULL, 91, 1, -3, 'Ins', 'cbx', '', ''),
(68, 'vins_srelationship', 'vins_srelationship', 'VISIT', 'Relationship to Patient', 104, 1, -3, 'Rel', 'cbx', '', ''),
(69, 'vins_sinsurance', 'vins_sinsurance', 'VISIT', 'Company Name', 105, 1, -3, 'Ins', 'cbx', '', ''),
(71, 's_accno', 's_accno', 'SAMPLE', 'Lab No:', 44, 1, -3, 'Aut', 'tb', '', ''),
(75, 's_fasting', 's_fasting', 'SAMPLE', NULL, 73, 1, -3, 'TF', 'ckb', '', ''),
(76, 's_collected', 's_collected', 'SAMPLE', NULL, 74, 1, -3, 'TF', 'ckb', '', ''),
(79, 's_orderphysician', 's_orderphysician', 'SAMPLE', 'Ordering Physician', 117, 1, -3, 'oPh', 'pcb', '', ''),
(80, 's_orderlocation', 's_orderlocation', 'SAMPLE', 'Order Location', 118, 1, -3, 'oLh', 'lcb', '', ''),
(81, 's_byordered', 's_byordered', 'SAMPLE', 'By:', 122, 1, -3, 'Usr', 'cbx', 'Current', 'D'),
(82, 's_byreceived', 's_byreceived', 'SAMPLE', 'By:', 123, 1, -3, 'Usr', 'cbx', '', ''),
(83, 's_bycollected', 's_bycollected', 'SAMPLE', 'By:', 124, 1, -3, 'Usr', 'cbx', '', ''),
(84, 's_dordered', 's_dordered', 'SAMPLE', 'Ordered:', 125, 1, -3, 'DT', 'dtb', '', ''),
(85, 's_dreceived', 's_dreceived', 'SAMPLE', 'Received:', 126, 1, -3, 'DT', 'dtb', '', ''),
(86, 's_dcollected', 's_dcollected', 'SAMPLE', NULL, 127, 1, -3, 'DT', 'dtb', '', ''),
(87, 's_tordered', 's_tordered', 'SAMPLE', NULL, 128, 1, -3, 'DT', 'ttb', '', ''),
(88, 's_treceived', 's_treceived', 'SAMPLE', NULL, 129, 1, -3, 'DT', 'ttb', '', ''),
(89, 's_tcollected', 's_tcollected', 'SAMPLE', NULL, 130, 1, -3, 'DT', 'ttb', '', '');

-- Container types (containerstatic), which a test definition names as its primary container and
-- order entry puts the test's orders in; each takes one label. Each holds a sample type, which
-- Print Procedures names with the tube of its tests (SampReject's among them): the Red and Gold
-- (serum separator) tops serum, the Lavender top whole blood, the Gray top plasma, the cup urine.
INSERT IGNORE INTO `sampletype` (`st_idx`, `st_code`, `st_desc`, `lastmodified`) VALUES
(101, 'SER', 'Serum', NOW()),
(102, 'WB', 'Whole blood', NOW()),
(103, 'PLAS', 'Plasma', NOW()),
(104, 'UR', 'Urine', NOW());

INSERT IGNORE INTO `containerstatic` (`cs_id`, `cs_code`, `cs_name`, `cs_type`, `cs_labels`, `lastmodified`) VALUES
(101, 'RED', 'Red top', 101, 1, NOW()),
(102, 'GOLD', 'Gold top', 101, 1, NOW()),
(103, 'LAV', 'Lavender top', 102, 1, NOW()),
(104, 'GRAY', 'Gray top', 103, 1, NOW()),
(105, 'URINE', 'Urine cup', 104, 1, NOW());
