-- Menu rows of the Patients area: inquiry, history, receiving, merges, sample PDFs, EMR
-- results and the two dashboards under Patients (1), with the administrators' rights to each.
INSERT IGNORE INTO `mainmenu` (`m_id`, `m_Text`, `m_Item`, `m_Type`, `m_Parent`, `m_FormID`, `m_Tag`, `m_device`, `lastmodified`) VALUES
(102, 'Inquiry', 'cNewPatientInquiry', 'C', 1, 2, 2, NULL, NOW()),
(103, 'Patient History', 'cPatientHistory', 'C', 1, 3, 3, NULL, NOW()),
(104, 'Receive Samples', 'cReceiveSamplesHost', 'C', 1, 4, 4, NULL, NOW()),
(105, 'Merge Patients', 'cMergePatients', 'C', 1, 5, 5, NULL, NOW()),
(106, 'Portal Merge', 'cPortalMerge', 'C', 1, 6, 6, NULL, NOW()),
(107, 'Sample PDFs', 'cSamplePdfAdd', 'C', 1, 7, 7, NULL, NOW()),
(108, 'EMR Results', 'cResultsXemr', 'C', 1, 8, 8, NULL, NOW()),
(109, 'Dashboard', 'Dashboard', 'C', 1, 9, 9, NULL, NOW()),
(110, 'Sample Status', 'DashBoard', 'C', 1, 10, 10, NULL, NOW());

INSERT IGNORE INTO `xgrptomenu` (`x_id`, `x_grp`, `x_menu`) VALUES
(102, 1, 102),
(103, 1, 103),
(104, 1, 104),
(105, 1, 105),
(106, 1, 106),
(107, 1, 107),
(108, 1, 108),
(109, 1, 109),
(110, 1, 110);
