-- Menu rows of the Reports area: the reports, logs, export and query screens under
-- Reports (2), and the export definitions and zip-and-e-mail screens under Utilities >
-- Maintenance (506), with the administrators' rights to each.
INSERT IGNORE INTO `mainmenu` (`m_id`, `m_Text`, `m_Item`, `m_Type`, `m_Parent`, `m_FormID`, `m_Tag`, `m_device`, `lastmodified`) VALUES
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
(506, 'Maintenance', NULL, NULL, 5, 6, 6, NULL, NOW()),
(50624, 'Export Definitions', 'ScreenControls.cExportMaint', 'C', 506, 24, 24, NULL, NOW()),
(50625, 'Zip and Email', 'ScreenControls.cZipAndEmail', 'C', 506, 25, 25, NULL, NOW());

INSERT IGNORE INTO `xgrptomenu` (`x_id`, `x_grp`, `x_menu`) VALUES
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
(506, 1, 506),
(50624, 1, 50624),
(50625, 1, 50625);
