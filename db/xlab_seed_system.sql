-- Menu rows of the System area: under Utilities (5) system parameters, device setup,
-- web portal clients, instruments and hosts; under Maintenance (506) the portal clients list;
-- with the administrators' rights to each.
INSERT IGNORE INTO `mainmenu` (`m_id`, `m_Text`, `m_Item`, `m_Type`, `m_Parent`, `m_FormID`, `m_Tag`, `m_device`, `lastmodified`) VALUES
(501, 'System Parameters', 'cSysMaint', 'C', 5, 1, 1, NULL, NOW()),
(502, 'Device Setup', 'cDeviceSite', 'C', 5, 2, 2, NULL, NOW()),
(503, 'Web Portal', 'ScreenControls.cWebPortalSetUp', 'C', 5, 3, 3, NULL, NOW()),
(504, 'Instrument Setup', 'cInstSetup', 'C', 5, 4, 4, NULL, NOW()),
(505, 'Host Setup', 'cHostSetup', 'C', 5, 5, 5, NULL, NOW()),
(506, 'Maintenance', NULL, NULL, 5, 6, 6, NULL, NOW()),
(50626, 'Portal Clients', 'cPortalMaint', 'C', 506, 26, 26, NULL, NOW());

INSERT IGNORE INTO `xgrptomenu` (`x_id`, `x_grp`, `x_menu`) VALUES
(501, 1, 501),
(502, 1, 502),
(503, 1, 503),
(504, 1, 504),
(505, 1, 505),
(506, 1, 506),
(50626, 1, 50626);

-- The facility's system parameters that the System Parameters screen shows and saves (sysparms,
-- as SysParms names them): collection by sample, visits, pain management, medications, report
-- review, required results, the backup reminder (days), the colours ("back,fore") of required
-- and selected fields, and the report layout (ReportOptions' packed groups: last name first, no
-- comment lines, no technologist, logo upper left, header centred, sample report).
INSERT IGNORE INTO `sysparms` (`sys_id`, `sys_key`, `sys_string`, `sys_bool`, `sys_int`, `facility`, `lastmodified`) VALUES
(501, 'CollectAll', NULL, 0, NULL, 1, NOW()),
(502, 'UseVisit', NULL, 0, NULL, 1, NOW()),
(503, 'UsePM', NULL, 0, NULL, 1, NOW()),
(504, 'PmAlways', NULL, 0, NULL, 1, NOW()),
(505, 'MedForward', NULL, 0, NULL, 1, NOW()),
(506, 'MedRequire', NULL, 0, NULL, 1, NOW()),
(507, 'Consitentonscreen', NULL, 0, NULL, 1, NOW()),
(508, 'ReportReview', NULL, 0, NULL, 1, NOW()),
(509, 'ResRequired', NULL, 0, NULL, 1, NOW()),
(510, 'BackupCheck', NULL, 0, 7, 1, NOW()),
(511, 'Required', '#00FFFF,#000000', 0, NULL, 1, NOW()),
(512, 'Selected', '#EAC637,#400040', 0, NULL, 1, NOW()),
(513, 'UseRefRng', NULL, 0, NULL, 1, NOW()),
(514, 'ReportOption', '0~0|0|0~0~0~0~0|0~UL~CTR|0', 0, NULL, 1, NOW());

-- The web portal's seeded client 100 (db/portal.sql, database cl100) as the Web Portal screen
-- saves a client: its xportalclient row, with the address the screen requires, by whose Name
-- Portal Clients names it, under its facility, of the client's code (FacilityTypes.WebPortal = 3);
-- its device (WebPortalClient 18, Full 3, Outside 2, Outgoing 2) and location, both keyed by the
-- client's guid; its host (WebPortal 5, Both 3; Final 2 and PreDateTimeOut 4 out) with the
-- parameters and order/receive/collect defaults a new client gets; its physician DOC1, whom cl100
-- holds (db/portal_cl100.sql) and for whom an Update makes a portal user from this row.
INSERT IGNORE INTO `facilities` (`fid`, `fcode`, `fname`, `fmnemonic`, `ftype`, `fobs`, `lastmodified`) VALUES
(100, '100', 'Client 100', '100', 3, 0, NOW());
INSERT IGNORE INTO `xportalclient` (`idx`, `location_id`, `ClientId`, `ClientUid`, `Name`, `Addr1`, `Addr2`, `City`, `State`, `Zip`, `Attributes`, `facility`, `lastmodified`) VALUES
(100, 100, '100', '6f1c1f0e-0c57-4d4b-9a7e-2f7f6a0c0100', 'Client 100', '100 Main St', '', 'Springfield', 'IL', '62701', 1, 100, NOW());
INSERT IGNORE INTO `devices` (`dev_id`, `dev_alias`, `dev_name`, `dev_guid`, `dev_type`, `dev_status`, `dev_location`, `dev_dir`, `dev_parent`, `dev_facility`, `lastmodified`) VALUES
(100, 'WebPortalClient', 'Client 100', '6f1c1f0e-0c57-4d4b-9a7e-2f7f6a0c0100', 18, 3, 2, 2, NULL, 100, NOW());
INSERT IGNORE INTO `locations` (`loc_id`, `loc_code`, `loc_name`, `loc_addr1`, `loc_Addr2`, `loc_city`, `loc_state`, `loc_zip`, `loc_guid`, `loc_facility`, `lastModified`) VALUES
(100, '100', 'Client 100', '100 Main St', '', 'Springfield', 'IL', '62701', '6f1c1f0e-0c57-4d4b-9a7e-2f7f6a0c0100', 100, NOW());
INSERT IGNORE INTO `hosts` (`host_id`, `host_attributes`, `host_auto`, `host_devid`, `host_dir`, `host_dt`, `host_group`, `host_type`, `lastmodified`) VALUES
(100, 6, 1, 100, 3, NOW(), '', 5, NOW());
INSERT IGNORE INTO `hostparameters` (`hostparameters_id`, `hostparmhostid`, `hostparmencoding`, `hostparmsendapp`, `hostparmsendfacility`, `hostparmrecapp`, `hostparmrecfacility`, `hostparmtest`, `hostparmack`, `hostparmconnection`, `hostparmpath`, `hostparmnametype`, `hostparmfilename`, `hostparmexttype`, `hostparmextname`, `hostparmip`, `hostparmport`, `hostparmorc`, `hostparmAttrib`, `hostparmLastName`, `hostparmFirstName`) VALUES
(100, 100, '|^~\\$', 'xLab', '', 'xPortal', '', 'P', 1, 0, '', 0, '', 0, '', '', '', 0, 15515648, 0, 0);
INSERT IGNORE INTO `hostparam` (`idx`, `param_host`, `param_key`, `param_value`) VALUES
(100, 100, 'default_OrderDT', 'Use Host'),
(101, 100, 'default_OrderBy', 'None'),
(102, 100, 'default_ReceivedDT', 'Use Host'),
(103, 100, 'default_ReceivedBy', 'None'),
(104, 100, 'default_CollectedDT', 'Use Host'),
(105, 100, 'default_CollectedBy', 'None');
INSERT IGNORE INTO `physicians` (`doc_id`, `doc_code`, `doc_upin`, `doc_lname`, `doc_fname`, `active`, `doc_facility`, `lastmodified`) VALUES
(100, 'DOC1', 'UPIN0001', 'Smith', 'John', 1, 100, NOW());
INSERT IGNORE INTO `xportalphysicians` (`idx`, `ClientUid`, `PhysicianCode`, `PhysicianFirstName`, `PhysicianId`, `PhysicianLastName`, `PhysicianNPI`) VALUES
(100, '6f1c1f0e-0c57-4d4b-9a7e-2f7f6a0c0100', 'DOC1', 'John', 100, 'Smith', 'UPIN0001');
