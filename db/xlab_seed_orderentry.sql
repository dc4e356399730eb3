-- Menu row of the order entry: Patients (1) > Order Entry, with the administrators'
-- right to it.
INSERT IGNORE INTO `mainmenu` (`m_id`, `m_Text`, `m_Item`, `m_Type`, `m_Parent`, `m_FormID`, `m_Tag`, `m_device`, `lastmodified`) VALUES
(101, 'Order Entry', 'cOrderEntry', 'C', 1, 1, 1, NULL, NOW());

INSERT IGNORE INTO `xgrptomenu` (`x_id`, `x_grp`, `x_menu`) VALUES
(101, 1, 101);
