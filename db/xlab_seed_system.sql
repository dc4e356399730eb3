-- Menu rows of the System area (issue 20): under Utilities (5) system parameters, device setup,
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
-- saves a client: its xportalclient row under its facility, the facility of the client's code
-- (FacilityTypes.WebPortal = 3) by which Portal Clients names it.
INSERT IGNORE INTO `facilities` (`fid`, `fcode`, `fname`, `fmnemonic`, `ftype`, `fobs`, `lastmodified`) VALUES
(100, '100', 'Client 100', '100', 3, 0, NOW());
INSERT IGNORE INTO `xportalclient` (`location_id`, `ClientId`, `ClientUid`, `Name`, `Attributes`, `facility`, `lastmodified`) VALUES
(100, '100', '6f1c1f0e-0c57-4d4b-9a7e-2f7f6a0c0100', 'Client 100', 1, 100, NOW());
