-- Menu rows of the worklist area: the seeded workstation 1's worklist under Worklists
-- (m_FormID is the workstation id, as MenuModel.AddWorkstation writes it) and the critical calls
-- screen under Q.A, with the administrators' rights to them.
INSERT IGNORE INTO `mainmenu` (`m_id`, `m_Text`, `m_Item`, `m_Type`, `m_Parent`, `m_FormID`, `m_Tag`, `m_device`, `lastmodified`) VALUES
(301, 'Manual Worklist', 'cTestBased', 'C', 3, 1, 1, NULL, NOW()),
(401, 'Critical Calls', 'cCriticalCalls', 'C', 4, 1, 1, NULL, NOW());

INSERT IGNORE INTO `xgrptomenu` (`x_id`, `x_grp`, `x_menu`) VALUES
(301, 1, 301),
(401, 1, 401);
