-- Menu rows of the Definitions area: the test definition, calculation, comment, reflex,
-- panel, drug and micro dictionary screens under Utilities > Maintenance (506) and their imports
-- under Utilities > Import (507), with the administrators' rights to each.
INSERT IGNORE INTO `mainmenu` (`m_id`, `m_Text`, `m_Item`, `m_Type`, `m_Parent`, `m_FormID`, `m_Tag`, `m_device`, `lastmodified`) VALUES
(506, 'Maintenance', NULL, NULL, 5, 6, 6, NULL, NOW()),
(507, 'Import', NULL, NULL, 5, 7, 7, NULL, NOW()),
(50601, 'Procedures', 'cProcedures', 'C', 506, 1, 1, NULL, NOW()),
(50602, 'Calculations', 'cCalcResults', 'C', 506, 2, 2, NULL, NOW()),
(50603, 'Comments', 'cComments', 'C', 506, 3, 3, NULL, NOW()),
(50604, 'Interpretive Comments', 'cInterpComments', 'C', 506, 4, 4, NULL, NOW()),
(50605, 'Reflex', 'cReflex', 'C', 506, 5, 5, NULL, NOW()),
(50606, 'Panels', 'cPanels', 'C', 506, 6, 6, NULL, NOW()),
(50612, 'Drug Setup', 'cDsetup', 'C', 506, 12, 12, NULL, NOW()),
(50622, 'Bulk Test Modify', 'cBulkTestModify', 'C', 506, 22, 22, NULL, NOW()),
(50623, 'Micro Dictionary', 'MicroDictionary', 'C', 506, 23, 23, NULL, NOW()),
(50701, 'Comments', 'dImportComments', 'P', 507, 1, 1, NULL, NOW()),
(50706, 'Procedures', 'dImportProcedures', 'P', 507, 6, 6, NULL, NOW()),
(50710, 'Genes', 'dImportGenes', 'P', 507, 10, 10, NULL, NOW()),
(50711, 'Calculations', 'dImportCalc', 'P', 507, 11, 11, NULL, NOW());

INSERT IGNORE INTO `xgrptomenu` (`x_id`, `x_grp`, `x_menu`) VALUES
(506, 1, 506),
(507, 1, 507),
(50601, 1, 50601),
(50602, 1, 50602),
(50603, 1, 50603),
(50604, 1, 50604),
(50605, 1, 50605),
(50606, 1, 50606),
(50612, 1, 50612),
(50622, 1, 50622),
(50623, 1, 50623),
(50701, 1, 50701),
(50706, 1, 50706),
(50710, 1, 50710),
(50711, 1, 50711);
