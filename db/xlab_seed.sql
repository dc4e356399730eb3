-- Rows a first start of xLab needs, for the database made from db/xlab.sql: one facility, the
-- administrator and its group, the menu with the group's rights to every entry, the number
-- counters, the date/time settings, the status line, one manual instrument with its workstation
-- and worklist entry, and the sync server row that 017_DbUpdater looks up. Every row has a fixed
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
-- form, P = dialog, B = help file; m_item = class name under namespace xLab. m_device WORKLIST
-- marks the parent that MenuModel.AddWorkstation/RemoveWorkstation add worklists under.
INSERT IGNORE INTO `mainmenu` (`m_id`, `m_Text`, `m_Item`, `m_Type`, `m_Parent`, `m_FormID`, `m_Tag`, `m_device`, `lastmodified`) VALUES
(1, 'Patients', NULL, NULL, 0, 1, 1, 'PATIENTS', NOW()),
(2, 'Reports', NULL, NULL, 0, 2, 2, 'REPORTS', NOW()),
(3, 'Worklists', NULL, NULL, 0, 3, 3, 'WORKLIST', NOW()),
(4, 'Q.A', NULL, NULL, 0, 4, 4, 'QA', NOW()),
(5, 'Utilities', NULL, NULL, 0, 5, 5, 'UTILITIES', NOW()),
(6, 'Help', NULL, NULL, 0, 6, 6, 'HELP', NOW()),
(101, 'Order Entry', 'cOrderEntry', 'C', 1, 1, 1, NULL, NOW()),
(102, 'Inquiry', 'cNewPatientInquiry', 'C', 1, 2, 2, NULL, NOW()),
(103, 'Patient History', 'cPatientHistory', 'C', 1, 3, 3, NULL, NOW()),
(104, 'Receive Samples', 'cReceiveSamplesHost', 'C', 1, 4, 4, NULL, NOW()),
(105, 'Merge Patients', 'cMergePatients', 'C', 1, 5, 5, NULL, NOW()),
(106, 'Portal Merge', 'cPortalMerge', 'C', 1, 6, 6, NULL, NOW()),
(107, 'Sample PDFs', 'cSamplePdfAdd', 'C', 1, 7, 7, NULL, NOW()),
(108, 'EMR Results', 'cResultsXemr', 'C', 1, 8, 8, NULL, NOW()),
(109, 'Dashboard', 'Dashboard', 'C', 1, 9, 9, NULL, NOW()),
(110, 'Sample Status', 'DashBoard', 'C', 1, 10, 10, NULL, NOW()),
(201, 'Billing Report', 'cBillingReport', 'C', 2, 1, 1, NULL, NOW()),
(202, 'Report Order', 'cReportingOrder', 'C', 2, 2, 2, NULL, NOW()),
(203, 'Report Log', 'cReportLog', 'C', 2, 3, 3, NULL, NOW()),
(204, 'Output Log', 'cOutputLog', 'C', 2, 4, 4, NULL, NOW()),
(205, 'Fax Log', 'FaxLog', 'C', 2, 5, 5, NULL, NOW()),
(206, 'Export', 'cExportTo', 'C', 2, 6, 6, NULL, NOW()),
(207, 'Custom Query', 'cCustomQuery', 'C', 2, 7, 7, NULL, NOW()),
(208, 'Print Procedures', 'dPrintProcedures', 'P', 2, 8, 8, NULL, NOW()),
(209, 'Print Drugs', 'dPrintDrugs', 'P', 2, 9, 9, NULL, NOW()),
(210, 'Test Compendium', 'dTestCompendium', 'P', 2, 10, 10, NULL, NOW()),
(301, 'Manual Worklist', 'cTestBased', 'C', 3, 1, 1, NULL, NOW()),
(401, 'Critical Calls', 'cCriticalCalls', 'C', 4, 1, 1, NULL, NOW()),
(501, 'System Parameters', 'cSysMaint', 'C', 5, 1, 1, NULL, NOW()),
(502, 'Device Setup', 'cDeviceSite', 'C', 5, 2, 2, NULL, NOW()),
(503, 'Web Portal', 'ScreenControls.cWebPortalSetUp', 'C', 5, 3, 3, NULL, NOW()),
(504, 'Instrument Setup', 'cInstSetup', 'C', 5, 4, 4, NULL, NOW()),
(505, 'Host Setup', 'cHostSetup', 'C', 5, 5, 5, NULL, NOW()),
(506, 'Maintenance', NULL, NULL, 5, 6, 6, NULL, NOW()),
(507, 'Import', NULL, NULL, 5, 7, 7, NULL, NOW()),
(508, 'Database Backup', 'dBackup', 'P', 5, 8, 8, NULL, NOW()),
(509, 'Integrity Check', 'dIntegrity', 'P', 5, 9, 9, NULL, NOW()),
(510, 'Set Already Output', 'dSetAlreadyOutput', 'P', 5, 10, 10, NULL, NOW()),
(601, 'User Manual', 'UserManual', 'B', 6, 1, 1, NULL, NOW()),
(50601, 'Procedures', 'cProcedures', 'C', 506, 1, 1, NULL, NOW()),
(50602, 'Calculations', 'cCalcResults', 'C', 506, 2, 2, NULL, NOW()),
(50603, 'Comments', 'cComments', 'C', 506, 3, 3, NULL, NOW()),
(50604, 'Interpretive Comments', 'cInterpComments', 'C', 506, 4, 4, NULL, NOW()),
(50605, 'Reflex', 'cReflex', 'C', 506, 5, 5, NULL, NOW()),
(50606, 'Panels', 'cPanels', 'C', 506, 6, 6, NULL, NOW()),
(50607, 'Race/Species', 'cRace', 'C', 506, 7, 7, NULL, NOW()),
(50608, 'Facilities', 'cFacilities', 'C', 506, 8, 8, NULL, NOW()),
(50609, 'User Groups', 'cGroups', 'C', 506, 9, 9, NULL, NOW()),
(50610, 'Users', 'cUserMaint', 'C', 506, 10, 10, NULL, NOW()),
(50611, 'Menu Order', 'cMenuMaint', 'C', 506, 11, 11, NULL, NOW()),
(50612, 'Drug Setup', 'cDsetup', 'C', 506, 12, 12, NULL, NOW()),
(50613, 'Billing', 'cBillingMaint', 'C', 506, 13, 13, NULL, NOW()),
(50614, 'Order Entry Setup', 'cSetupOrderEntry', 'C', 506, 14, 14, NULL, NOW()),
(50615, 'System Colors', 'cSystemColors', 'C', 506, 15, 15, NULL, NOW()),
(50616, 'Priorities', 'cPriorityMaint', 'C', 506, 16, 16, NULL, NOW()),
(50617, 'Test Groups', 'cTestGroupMaintenance', 'C', 506, 17, 17, NULL, NOW()),
(50618, 'Turnaround Time', 'cTurnaroundTime', 'C', 506, 18, 18, NULL, NOW()),
(50619, 'Sales Reps', 'cSalesReps', 'C', 506, 19, 19, NULL, NOW()),
(50620, 'ICD-9', 'cICD9', 'C', 506, 20, 20, NULL, NOW()),
(50621, 'Medical Necessity', 'cMedicalNecessity', 'C', 506, 21, 21, NULL, NOW()),
(50622, 'Bulk Test Modify', 'cBulkTestModify', 'C', 506, 22, 22, NULL, NOW()),
(50623, 'Micro Dictionary', 'MicroDictionary', 'C', 506, 23, 23, NULL, NOW()),
(50624, 'Export Definitions', 'ScreenControls.cExportMaint', 'C', 506, 24, 24, NULL, NOW()),
(50625, 'Zip and Email', 'ScreenControls.cZipAndEmail', 'C', 506, 25, 25, NULL, NOW()),
(50626, 'Portal Clients', 'cPortalMaint', 'C', 506, 26, 26, NULL, NOW()),
(50627, 'Code Map', 'ScreenControls.cCodeMapMaintenance', 'P', 506, 27, 27, NULL, NOW()),
(50701, 'Comments', 'dImportComments', 'P', 507, 1, 1, NULL, NOW()),
(50702, 'Insurance', 'dImportInsurance', 'P', 507, 2, 2, NULL, NOW()),
(50703, 'Insurance (xlsx)', 'ImportInsuranceXls', 'P', 507, 3, 3, NULL, NOW()),
(50704, 'Locations', 'dImportLocation', 'P', 507, 4, 4, NULL, NOW()),
(50705, 'Physicians (xlsx)', 'dImportPhysiciansXls', 'P', 507, 5, 5, NULL, NOW()),
(50706, 'Procedures', 'dImportProcedures', 'P', 507, 6, 6, NULL, NOW()),
(50707, 'Races', 'dImportRace', 'P', 507, 7, 7, NULL, NOW()),
(50708, 'Species', 'dImportSpecies', 'P', 507, 8, 8, NULL, NOW()),
(50709, 'Tech Codes', 'dImportTechCodes', 'P', 507, 9, 9, NULL, NOW()),
(50710, 'Genes', 'dImportGenes', 'P', 507, 10, 10, NULL, NOW()),
(50711, 'Calculations', 'dImportCalc', 'P', 507, 11, 11, NULL, NOW());

INSERT IGNORE INTO `xgrptomenu` (`x_id`, `x_grp`, `x_menu`) VALUES
(1, 1, 1),
(2, 1, 2),
(3, 1, 3),
(4, 1, 4),
(5, 1, 5),
(6, 1, 6),
(101, 1, 101),
(102, 1, 102),
(103, 1, 103),
(104, 1, 104),
(105, 1, 105),
(106, 1, 106),
(107, 1, 107),
(108, 1, 108),
(109, 1, 109),
(110, 1, 110),
(201, 1, 201),
(202, 1, 202),
(203, 1, 203),
(204, 1, 204),
(205, 1, 205),
(206, 1, 206),
(207, 1, 207),
(208, 1, 208),
(209, 1, 209),
(210, 1, 210),
(301, 1, 301),
(401, 1, 401),
(501, 1, 501),
(502, 1, 502),
(503, 1, 503),
(504, 1, 504),
(505, 1, 505),
(506, 1, 506),
(507, 1, 507),
(508, 1, 508),
(509, 1, 509),
(510, 1, 510),
(601, 1, 601),
(50601, 1, 50601),
(50602, 1, 50602),
(50603, 1, 50603),
(50604, 1, 50604),
(50605, 1, 50605),
(50606, 1, 50606),
(50607, 1, 50607),
(50608, 1, 50608),
(50609, 1, 50609),
(50610, 1, 50610),
(50611, 1, 50611),
(50612, 1, 50612),
(50613, 1, 50613),
(50614, 1, 50614),
(50615, 1, 50615),
(50616, 1, 50616),
(50617, 1, 50617),
(50618, 1, 50618),
(50619, 1, 50619),
(50620, 1, 50620),
(50621, 1, 50621),
(50622, 1, 50622),
(50623, 1, 50623),
(50624, 1, 50624),
(50625, 1, 50625),
(50626, 1, 50626),
(50627, 1, 50627),
(50701, 1, 50701),
(50702, 1, 50702),
(50703, 1, 50703),
(50704, 1, 50704),
(50705, 1, 50705),
(50706, 1, 50706),
(50707, 1, 50707),
(50708, 1, 50708),
(50709, 1, 50709),
(50710, 1, 50710),
(50711, 1, 50711);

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
(5, 'DefaultPO', NULL, 0, 1, 1, NOW());

-- The facility's default report print order (sysparms DefaultPO), which a new order takes.
INSERT IGNORE INTO `printorder` (`po_id`, `po_name`, `facility`, `lastmodified`) VALUES (1, 'Default', 1, NOW());

-- Web portal settings that 026_WP2LicenseManager updates; the portal starts unlicensed.
INSERT IGNORE INTO `paramsys` (`idx`, `type`, `key`, `value`, `description`, `facility`, `lastmodified`) VALUES
(1, 'web_portal', 'web_portal', 'false', 'Web portal licensed', NULL, NOW()),
(2, 'web_portal', 'licenses', '0', 'Web portal client licences', NULL, NOW());

-- The layout the sample report is rendered with (RenderReport reads it by key).
INSERT IGNORE INTO `paramsys` (`idx`, `type`, `key`, `report`, `facility`, `lastmodified`) VALUES
(3, 'reports', 'sample_report', 'crSampleReport.rpt', NULL, NOW());

-- Status line lights of the facility; a click opens DataServerLog(name, facility).
INSERT IGNORE INTO `statusline` (`sl_idx`, `sl_name`, `sl_text`, `sl_dialog`, `sl_dialogtype`, `facility`, `lastmodified`) VALUES
(1, 'DataServer', 'Data Server', 'DataServerLog', 'Dialog', 1, NOW()),
(2, 'SyncServer', 'Sync Server', 'DataServerLog', 'Dialog', 1, NOW());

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
