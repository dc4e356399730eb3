-- One ordered sample N (1-9) of patient 900001: its visit, the two orders, the received
-- container and its cup on workstation 1 with the tests and their empty results.
INSERT IGNORE INTO `patient` (`pt_idx`, `pt_mrn`, `pt_fname`, `pt_lname`, `pt_dob`, `pt_sex`, `pt_facility`) VALUES
(9001, '900001', 'Ann', 'Tester', '1970-05-01', 'F', 1);
INSERT IGNORE INTO `visit` (`idx`, `v_id`, `v_ptmrn`, `v_dtadmit`) VALUES (900@N, '990000@N', '900001', NOW());
INSERT IGNORE INTO `samples` (`s_id`, `s_accno`, `s_visit`, `s_dtcollected`, `s_dtreceived`, `s_dtordered`, `s_status`, `s_orderlocation`) VALUES
(900@N, '880000@N', '990000@N', NOW(), NOW(), NOW(), 'R', 1);
INSERT IGNORE INTO `orders` (`o_id`, `o_sid`, `o_testid`, `o_status`, `o_dtordered`) VALUES (90@N1, 900@N, 1, 'O', NOW()), (90@N2, 900@N, 2, 'O', NOW());
INSERT IGNORE INTO `container` (`cont_idx`, `cont_id`, `cont_contid`, `cont_sid`, `cont_dtreceived`, `facility`) VALUES (900@N, 'C880000@N', 1, 900@N, NOW(), 1);
INSERT IGNORE INTO `cups` (`cup_idx`, `cup_id`, `cup_sid`, `cup_wid`, `cup_instrument`, `cup_status`, `cup_container`, `cup_containerid`, `cup_referenceby`) VALUES
(900@N, 'C880000@N', 900@N, 1, 1, 'C', 1, 900@N, 1);
INSERT IGNORE INTO `ctests` (`ct_idx`, `ct_cup`, `ct_tsid`, `ct_wid`, `ct_oid`, `ct_status`, `ct_dtdwn`) VALUES
(90@N1, 900@N, 1, 1, 90@N1, 'O', '0001-01-01'), (90@N2, 900@N, 2, 1, 90@N2, 'O', '0001-01-01');
INSERT IGNORE INTO `results` (`r_id`, `r_sid`, `r_rsid`, `r_status`, `r_raw`, `r_type`) VALUES
(90@N1, 900@N, 1, 'O', '', 1), (90@N2, 900@N, 2, 'O', '', 1), (90@N3, 900@N, 3, 'O', '', 2);
INSERT IGNORE INTO `cresults` (`cr_idx`, `cr_cup`, `cr_ctest`, `cr_rsid`, `cr_rid`, `cr_wid`, `cr_status`, `cr_rstatus`, `cr_raw`, `cr_dtdwn`) VALUES
(90@N1, 900@N, 1, 1, 90@N1, 1, 'O', 'O', '', '0001-01-01'), (90@N2, 900@N, 1, 2, 90@N2, 1, 'O', 'O', '', '0001-01-01'),
(90@N3, 900@N, 2, 3, 90@N3, 1, 'O', 'O', '', '0001-01-01');
