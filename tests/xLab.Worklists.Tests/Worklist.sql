-- The definitions and the ordered sample the worklist tests run on, for the seeded facility 1 and
-- its manual workstation 1 (device 1, instrument 1): a chemistry test with glucose and sodium
-- (numeric, default reference and critical ranges for either sex), an HIV test with an alpha
-- result (codes NEG and POS), a ratio test of the two with a calculated result and a fasting
-- glucose test whose range names no device, as Procedures saves it (both in the order entry's
-- Lab tab of the laboratory, its own client), the alpha flag (the seed holds the others and the
-- range comparisons), the call list of location 1, this client's report printer, the label printer and
-- script of the workstation.
INSERT IGNORE INTO `resulttypesstatic` (`rts_id`, `rts_code`, `rts_name`, `rts_enabled`) VALUES
(1, 'N', 'Numeric', 1), (2, 'A', 'Alpha', 1), (3, 'C', 'Calculated', 1);
INSERT IGNORE INTO `sampletype` (`st_idx`, `st_code`, `st_desc`) VALUES (1, 'SER', 'Serum');
INSERT IGNORE INTO `containerstatic` (`cs_id`, `cs_code`, `cs_name`, `cs_type`, `cs_labels`) VALUES (1, 'RED', 'Red Top', 1, 1);
INSERT IGNORE INTO `flagstatic` (`rfs_id`, `facility`, `rfs_code`, `rfs_disp`, `rfs_description`) VALUES (6, 1, 'A', 'A', 'Abnormal');
INSERT IGNORE INTO `sysparms` (`sys_id`, `sys_key`, `sys_bool`, `facility`) VALUES (9101, 'UseRefRng', 0, 1);
INSERT IGNORE INTO `resultstatic` (`rs_id`, `rs_code`, `rs_name`, `rs_type`, `rs_dp`, `rs_units`, `rs_alpharange`) VALUES
(1, 'GLU', 'Glucose', 1, 0, 'mg/dL', NULL), (2, 'NA', 'Sodium', 1, 0, 'mmol/L', NULL), (3, 'HIV', 'HIV Screen', 2, 0, NULL, 'NEG'),
(4, 'GNR', 'Glucose/sodium ratio', 3, 2, NULL, NULL), (5, 'FGLU', 'Fasting glucose', 1, 0, 'mg/dL', NULL);
INSERT IGNORE INTO `calcustatic` (`calc_idx`, `calc_rsid`, `calc_calc`) VALUES (1, 4, 'Result(''GLU'') / Result(''NA'')');
INSERT IGNORE INTO `teststatic` (`ts_id`, `ts_code`, `ts_name`, `ts_type`, `ts_primarycontainer`, `ts_noreport`) VALUES
(1, 'CHEM', 'Chemistry', 1, 1, 0), (2, 'HIV', 'HIV Screen', 1, 1, 0), (3, 'GNR', 'Glucose ratio', 2, 1, 0), (4, 'FGLU', 'Fasting glucose', 1, 1, 0);
INSERT IGNORE INTO `xtsrs` (`xtsrs_id`, `x_ts`, `x_rs`, `x_order`) VALUES (1, 1, 1, 1), (2, 1, 2, 2), (3, 2, 3, 1), (4, 3, 1, 1), (5, 3, 2, 2), (6, 3, 4, 3), (7, 4, 5, 1);
INSERT IGNORE INTO `xref_wstotest` (`x_wstotestid`, `x_wid`, `x_testid`) VALUES (1, 1, 1), (2, 1, 2), (3, 1, 3), (4, 1, 4);
INSERT IGNORE INTO `xwsres` (`x_id`, `x_wid`, `x_rsid`) VALUES (1, 1, 1), (2, 1, 2), (3, 1, 5);
INSERT IGNORE INTO `facilitytoclient` (`idx`, `client`, `clienttype`, `facility`) VALUES (1, 1, 1, 1);
-- The rows order entry adds for the ratio test are numbered past the fixed ones of Sample.sql.
ALTER TABLE `patient` AUTO_INCREMENT = 100000; ALTER TABLE `visit` AUTO_INCREMENT = 100000; ALTER TABLE `samples` AUTO_INCREMENT = 100000;
ALTER TABLE `orders` AUTO_INCREMENT = 100000; ALTER TABLE `container` AUTO_INCREMENT = 100000; ALTER TABLE `cups` AUTO_INCREMENT = 100000;
ALTER TABLE `ctests` AUTO_INCREMENT = 100000; ALTER TABLE `results` AUTO_INCREMENT = 100000; ALTER TABLE `cresults` AUTO_INCREMENT = 100000;
INSERT IGNORE INTO `xoets` (`xoe_idx`, `xoe_facility`, `xoe_tab`, `xoe_tscode`, `xoe_tsname`, `xoe_order`) VALUES (1, 1, 1, 'GNR', 'Glucose ratio', 0), (2, 1, 1, 'FGLU', 'Fasting glucose', 1);
INSERT IGNORE INTO `refrngnum` (`refrng_id`, `refrng_dev`, `refrng_rsid`, `refrng_sex`, `refrng_agelow`, `refrng_agehigh`, `refrng_low`, `refrng_high`, `refrng_criticallow`, `refrng_criticalhigh`) VALUES
(1, -3, 1, 'U', 0, 1314000, 70, 110, 40, 400), (2, -3, 2, 'U', 0, 1314000, 135, 145, 120, 160);
INSERT IGNORE INTO `refrngnum` (`refrng_id`, `refrng_rsid`, `refrng_sex`, `refrng_agelow`, `refrng_agehigh`, `refrng_low`, `refrng_high`, `refrng_criticallow`, `refrng_criticalhigh`) VALUES
(3, 5, 'U', 0, 1051200, 70, 99, 40, 450);
INSERT IGNORE INTO `alpharesultstatic` (`ars_id`, `ars_code`, `ars_desc`, `ars_flag`) VALUES (1, 'NEG', 'NEG', 1), (2, 'POS', 'POS', 6);
INSERT IGNORE INTO `xrsars` (`x_idx`, `x_rsid`, `x_arsid`, `x_devid`, `x_flagid`) VALUES (1, 3, 1, 1, 1), (2, 3, 2, 1, 6);


-- This client (its identity is set by the test) prints to report printer WLPRN, a local printer
-- whose name is the file the printout goes to.
INSERT IGNORE INTO `xclient` (`xclient_id`, `xclient_guid`, `xclient_code`, `xclient_name`, `xclient_facility`, `xclient_printer`, `xclient_flags`) VALUES
(9001, '{5a0c1e2f-7b3d-4c8e-9f60-1d2e3f4a5b6c}', 'WLTEST', 'Worklist test client', 1, 'WLPRN', 0);
INSERT IGNORE INTO `devices` (`dev_id`, `dev_alias`, `dev_name`, `dev_guid`, `dev_type`, `dev_status`, `dev_location`, `dev_dir`, `dev_facility`) VALUES
(9001, 'WLPRN', '@PRINTFILE@', '{6b1d2f30-8c4e-4d9f-a071-2e3f4a5b6c7d}', 7, 1, 1, 2, 1);
INSERT IGNORE INTO `reportprinters` (`rpd_id`, `rpd_devid`, `rpd_flags`, `rpd_auto`) VALUES (9001, 9001, 0, 0);

-- Location 1 (where the ordered patient is) and its call list for critical results: one phone number.
INSERT IGNORE INTO `locations` (`loc_id`, `loc_code`, `loc_name`, `loc_facility`) VALUES (1, 'WARD1', 'Ward 1', 1);
INSERT IGNORE INTO `criticalnotification` (`cn_idx`, `name`, `enabled`, `allowconfirm`, `locationref`, `facility`) VALUES (9001, 'Ward 1', 1, 1, 1, 1);
INSERT IGNORE INTO `criticalnotifyphone` (`np_idx`, `np_cnidx`, `priority`, `phone`, `enabled`) VALUES (9001, 9001, 1, '555-0101', 1);

-- The workstation's label printer (its name is the file the labels go to), two labels of the
-- script per container.
INSERT IGNORE INTO `devices` (`dev_id`, `dev_alias`, `dev_name`, `dev_guid`, `dev_type`, `dev_status`, `dev_location`, `dev_dir`, `dev_facility`) VALUES
(9002, 'WLLBL', '@LABELFILE@', '{7c2e3041-9d5f-4ea0-b182-3f4a5b6c7d8e}', 8, 1, 1, 2, 1);
INSERT IGNORE INTO `labels` (`lpd_id`, `lpd_devid`, `lpd_model`) VALUES (9002, 9002, 'ZPL');
INSERT IGNORE INTO `lblscript` (`lbl_id`, `lbl_name`, `lbl_script`, `lbl_facility`) VALUES (9002, 'Worklist', '''WORKLIST LABEL''', 1);
UPDATE `workstations` SET `w_labelprinter` = 9002, `w_labelscript` = 9002, `w_labelscount` = 2 WHERE `w_id` = 1;

-- QC: control Level 1 of glucose on instrument 1 with mean 100 (2 SD 10, 1 decimal) since 2020
-- and two accepted runs.
INSERT IGNORE INTO `qcmaterial` (`qcm_id`, `qcm_name`, `qcm_lotno`, `qcm_dtstart`, `qcm_dtend`, `facility`) VALUES (9001, 'Level 1', 'L1', '2020-01-01', '2099-12-31', 1);
INSERT IGNORE INTO `qcdef` (`qcd_id`, `qcd_qcmid`, `qcd_rsid`, `qcd_instid`, `qcd_wid`, `qcd_mean`, `qcd_2sd`, `qcd_dp`, `effectiveDate`) VALUES (9001, 9001, 1, 1, 1, '100', '10', 1, '2020-01-01');
INSERT IGNORE INTO `qcresults` (`qcr_id`, `qcr_qcmid`, `qcr_rsid`, `qcr_instid`, `qcr_dtrun`, `qcr_result`, `qcr_sd`, `qcr_status`, `qcr_user`) VALUES
(9001, 9001, 1, 1, NOW() - INTERVAL 1 DAY, '105', '5', 'A', 1), (9002, 9001, 1, 1, NOW() - INTERVAL 1 HOUR, '95', '-5', 'A', 1);
