-- The main xLab database (named `xlab` by db/load.sh): every table and column that the SQL of
-- 028_xLab and 029_xLabCommon names, typed from the DTOs that carry them (029, 032, 023) and
-- from how the SQL uses them. Keys that the code gets back from an insert are AUTO_INCREMENT;
-- a table whose code names no key gets one (`<table>_id`) so that an insert still returns an id.
-- Every other column is nullable or has a default, since the code's inserts leave many out.
-- Enum-valued columns hold the enum's number. No database name is written here, so the file
-- loads into any database (db/load.sh --xlab <name>); it can be loaded again without harm.
-- The lab's ICD, state and medical-necessity tables live in db/commonxlab.sql; the web portal's
-- in db/portal.sql and db/portal_client.sql.

CREATE TABLE IF NOT EXISTS `alpharesultstatic` (
  `ars_id` INT NOT NULL AUTO_INCREMENT,
  `ars_code` VARCHAR(255) DEFAULT NULL,
  `ars_desc` TEXT,
  `ars_flag` INT DEFAULT NULL,
  PRIMARY KEY (`ars_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `aoeorders` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `aoe_idx` INT DEFAULT NULL,
  `oid` INT DEFAULT NULL,
  `value` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `aoeq` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `aoe_uid` BIGINT DEFAULT NULL,
  `aoecode` VARCHAR(255) DEFAULT NULL,
  `aoeoptions` TEXT,
  `aoequestion` VARCHAR(255) DEFAULT NULL,
  `aoeshared` TINYINT(1) DEFAULT 0,
  `aoetype` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `aoetest` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `aoeq_idx` INT DEFAULT NULL,
  `required` TINYINT(1) DEFAULT 0,
  `testid` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `archive_dsqueue` (
  `archive_dsqueue_id` INT NOT NULL AUTO_INCREMENT,
  `fenrilia_data` LONGBLOB,
  `fenrilia_datatype` INT DEFAULT NULL,
  `fenrilia_destdevice` VARCHAR(255) DEFAULT NULL,
  `fenrilia_dtadd` DATETIME DEFAULT NULL,
  `fenrilia_dtcomplete` DATETIME DEFAULT NULL,
  `fenrilia_dtdstry` DATETIME DEFAULT NULL,
  `fenrilia_exceptions` TEXT,
  `fenrilia_facility` INT DEFAULT NULL,
  `fenrilia_messagetype` INT DEFAULT NULL,
  `fenrilia_sourcedevice` VARCHAR(255) DEFAULT NULL,
  `fenrilia_sourceUID` VARCHAR(255) DEFAULT NULL,
  `fenrilia_status` INT DEFAULT NULL,
  `fenrilia_type` INT DEFAULT NULL,
  `fenrilia_typeid` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`archive_dsqueue_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `archive_faxque` (
  `archive_faxque_id` INT NOT NULL AUTO_INCREMENT,
  `fax_data` LONGBLOB,
  `fax_destdevice` VARCHAR(255) DEFAULT NULL,
  `fax_dt` DATETIME DEFAULT NULL,
  `fax_facility` INT DEFAULT NULL,
  `fax_message` TEXT,
  `fax_messageUid` VARCHAR(255) DEFAULT NULL,
  `fax_phone` VARCHAR(255) DEFAULT NULL,
  `fax_priority` INT NOT NULL DEFAULT 0,
  `fax_sid` INT DEFAULT NULL,
  `fax_status` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`archive_faxque_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `autonum` (
  `an_id` VARCHAR(32),
  `an_max` VARCHAR(255) DEFAULT NULL,
  `an_num` VARCHAR(255) DEFAULT NULL,
  `an_start` VARCHAR(255) DEFAULT NULL,
  `an_wrap` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`an_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `billingtype` (
  `bt_id` INT NOT NULL AUTO_INCREMENT,
  `bt_code` VARCHAR(255) DEFAULT NULL,
  `bt_description` TEXT,
  `lastmodified` DATETIME,
  PRIMARY KEY (`bt_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `billschedule` (
  `bs_id` INT NOT NULL AUTO_INCREMENT,
  `bs_billtype` INT DEFAULT NULL,
  `bs_cost` DECIMAL(18,4) DEFAULT NULL,
  `bs_facility` INT DEFAULT NULL,
  `bs_item` INT DEFAULT NULL,
  `bs_itemtype` INT DEFAULT NULL,
  `bs_price` DECIMAL(18,4) DEFAULT NULL,
  `bs_workload` DECIMAL(18,4) DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`bs_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `calcustatic` (
  `calc_idx` INT NOT NULL AUTO_INCREMENT,
  `calc_rsid` INT DEFAULT NULL,
  `calc_calc` TEXT,
  `lastmodified` DATETIME,
  PRIMARY KEY (`calc_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `cellcarrier` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `carrier_name` VARCHAR(255) DEFAULT NULL,
  `carrier_url` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `cellstyles` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `backcolor` VARCHAR(255) DEFAULT NULL,
  `font` VARCHAR(255) DEFAULT NULL,
  `forecolor` VARCHAR(255) DEFAULT NULL,
  `stylename` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `comments` (
  `comments_id` INT NOT NULL AUTO_INCREMENT,
  `cmt_cmt` TEXT,
  `cmt_code` VARCHAR(255) DEFAULT NULL,
  `cmt_type` INT DEFAULT NULL,
  PRIMARY KEY (`comments_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `commonlab` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `Facility` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  `Test` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `compendiumtypes` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(255) DEFAULT NULL,
  `type` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `compxlsxmap` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `columnname` VARCHAR(255) DEFAULT NULL,
  `compidx` INT DEFAULT NULL,
  `xlabtype` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `container` (
  `cont_idx` INT NOT NULL AUTO_INCREMENT,
  `cont_bycollected` INT DEFAULT NULL,
  `cont_byReceived` INT DEFAULT NULL,
  `cont_bystored` INT DEFAULT NULL,
  `cont_byverified` INT DEFAULT NULL,
  `cont_collected` TINYINT(1) DEFAULT 0,
  `cont_comment` TEXT,
  `cont_contid` INT DEFAULT NULL,
  `cont_dtcollected` DATETIME DEFAULT NULL,
  `cont_dtordered` DATETIME DEFAULT NULL,
  `cont_dtreceived` DATETIME DEFAULT NULL,
  `cont_dtreported` DATETIME DEFAULT NULL,
  `cont_dtrequested` DATETIME DEFAULT NULL,
  `cont_dtshipped` DATETIME DEFAULT NULL,
  `cont_dtstarted` DATETIME DEFAULT NULL,
  `cont_dtstored` DATETIME DEFAULT NULL,
  `cont_dtuploaded` DATETIME DEFAULT NULL,
  `cont_dtverified` DATETIME DEFAULT NULL,
  `cont_freezer` VARCHAR(255) DEFAULT NULL,
  `cont_id` VARCHAR(255) DEFAULT NULL,
  `cont_orderedby` INT DEFAULT NULL,
  `cont_rack` VARCHAR(255) DEFAULT NULL,
  `cont_rackposition` VARCHAR(255) DEFAULT NULL,
  `cont_receivedby` INT DEFAULT NULL,
  `cont_reflab` INT DEFAULT NULL,
  `cont_shippedby` INT DEFAULT NULL,
  `cont_shippingmethod` INT DEFAULT NULL,
  `cont_sid` INT DEFAULT NULL,
  `cont_site` INT DEFAULT NULL,
  `cont_trackingno` VARCHAR(255) DEFAULT NULL,
  `cont_usedvol` DECIMAL(18,4) DEFAULT NULL,
  `cont_vol` DECIMAL(18,4) DEFAULT NULL,
  `facility` INT DEFAULT NULL,
  PRIMARY KEY (`cont_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `containerevents` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `contidx` INT DEFAULT NULL,
  `timestamp` DATETIME DEFAULT NULL,
  `by` INT DEFAULT NULL,
  `item_event` INT DEFAULT NULL,
  `notes` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `containersite` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `code` VARCHAR(255) DEFAULT NULL,
  `contid` INT DEFAULT NULL,
  `requirecmt` TINYINT(1) DEFAULT 0,
  `desc` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `containerstatic` (
  `cs_id` INT NOT NULL AUTO_INCREMENT,
  `cs_code` VARCHAR(255) DEFAULT NULL,
  `cs_labels` INT DEFAULT NULL,
  `cs_name` VARCHAR(255) DEFAULT NULL,
  `cs_notes` TEXT,
  `cs_requiresite` TINYINT(1) DEFAULT 0,
  `cs_type` INT DEFAULT NULL,
  `cs_volume` DECIMAL(18,4) DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`cs_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `cresults` (
  `cr_idx` INT NOT NULL AUTO_INCREMENT,
  `cr_comment` TEXT,
  `cr_ctest` INT DEFAULT NULL,
  `cr_cup` INT DEFAULT NULL,
  `cr_dtdwn` DATETIME DEFAULT NULL,
  `cr_dwn` VARCHAR(255) DEFAULT NULL,
  `cr_raw` VARCHAR(255) DEFAULT NULL,
  `cr_refrng` VARCHAR(255) DEFAULT NULL,
  `cr_resflag` VARCHAR(255) DEFAULT NULL,
  `cr_resultrequired` TINYINT(1) DEFAULT 0,
  `cr_rid` INT DEFAULT NULL,
  `cr_rsid` INT DEFAULT NULL,
  `cr_rstatus` VARCHAR(255) DEFAULT NULL,
  `cr_status` VARCHAR(255) DEFAULT NULL,
  `cr_units` VARCHAR(255) DEFAULT NULL,
  `cr_wid` INT DEFAULT NULL,
  PRIMARY KEY (`cr_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `criticalcallaudit` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `callto` INT DEFAULT NULL,
  `calltoname` VARCHAR(255) DEFAULT NULL,
  `comments` TEXT,
  `containerid` INT DEFAULT NULL,
  `dtcall` DATETIME DEFAULT NULL,
  `facility` INT DEFAULT NULL,
  `mrn` VARCHAR(255) DEFAULT NULL,
  `reflocation` INT DEFAULT NULL,
  `sid` INT DEFAULT NULL,
  `tech` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `criticalnotification` (
  `cn_idx` INT NOT NULL AUTO_INCREMENT,
  `allowconfirm` TINYINT(1) DEFAULT 0,
  `enabled` TINYINT(1) DEFAULT 0,
  `facility` INT DEFAULT NULL,
  `locationref` INT DEFAULT NULL,
  `name` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`cn_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `criticalnotifyemail` (
  `ne_idx` INT NOT NULL AUTO_INCREMENT,
  `email` VARCHAR(255) DEFAULT NULL,
  `enabled` TINYINT(1) DEFAULT 0,
  `ne_cnidx` INT DEFAULT NULL,
  `password` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`ne_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `criticalnotifyphone` (
  `np_idx` INT NOT NULL AUTO_INCREMENT,
  `enabled` TINYINT(1) DEFAULT 0,
  `np_cnidx` INT DEFAULT NULL,
  `phone` VARCHAR(255) DEFAULT NULL,
  `priority` INT DEFAULT NULL,
  PRIMARY KEY (`np_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `criticalresults` (
  `cr_idx` INT NOT NULL AUTO_INCREMENT,
  `audit_idx` INT DEFAULT NULL,
  `ack` TINYINT(1) DEFAULT 0,
  `comments` TEXT,
  `inhouse` INT DEFAULT NULL,
  `r_flag` VARCHAR(255) DEFAULT NULL,
  `r_name` VARCHAR(255) DEFAULT NULL,
  `r_value` TEXT,
  `rs_code` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`cr_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `ctests` (
  `ct_idx` INT NOT NULL AUTO_INCREMENT,
  `ct_cup` INT DEFAULT NULL,
  `ct_dtdwn` DATETIME DEFAULT NULL,
  `ct_dwn` VARCHAR(255) DEFAULT NULL,
  `ct_oid` INT DEFAULT NULL,
  `ct_status` VARCHAR(255) DEFAULT NULL,
  `ct_tsid` INT DEFAULT NULL,
  `ct_wid` INT DEFAULT NULL,
  PRIMARY KEY (`ct_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `cups` (
  `cup_idx` INT NOT NULL AUTO_INCREMENT,
  `cup_collected` TINYINT(1) DEFAULT 0,
  `cup_container` INT DEFAULT NULL,
  `cup_containerid` INT DEFAULT NULL,
  `cup_dtcollected` DATETIME DEFAULT NULL,
  `cup_id` VARCHAR(255) DEFAULT NULL,
  `cup_instrument` INT DEFAULT NULL,
  `cup_referenceby` INT DEFAULT NULL,
  `cup_seq` VARCHAR(255) DEFAULT NULL,
  `cup_sid` INT DEFAULT NULL,
  `cup_status` VARCHAR(255) DEFAULT NULL,
  `cup_stype` INT DEFAULT NULL,
  `cup_trayCup` VARCHAR(255) DEFAULT NULL,
  `cup_wid` INT DEFAULT NULL,
  `res_composit` VARCHAR(45) DEFAULT NULL,
  PRIMARY KEY (`cup_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `defaults` (
  `def_id` INT NOT NULL AUTO_INCREMENT,
  `def_ptype` VARCHAR(255) DEFAULT NULL,
  `def_name` VARCHAR(255) DEFAULT NULL,
  `def_field` VARCHAR(255) DEFAULT NULL,
  `def_group` VARCHAR(255) DEFAULT NULL,
  `def_type` VARCHAR(255) DEFAULT NULL,
  `def_value` TEXT,
  `def_dvalue` TEXT,
  `def_errortext` TEXT,
  `def_labeltext` TEXT,
  `def_order` INT DEFAULT NULL,
  `def_required` TINYINT(1) DEFAULT 0,
  `def_visable` TINYINT(1) DEFAULT 0,
  `def_facility` INT DEFAULT NULL,
  PRIMARY KEY (`def_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `deltarng` (
  `delta_id` INT NOT NULL AUTO_INCREMENT,
  `delta_species` INT DEFAULT NULL,
  `delta_agehigh` INT DEFAULT NULL,
  `delta_agelow` INT DEFAULT NULL,
  `delta_rnga` DECIMAL(18,4) DEFAULT NULL,
  `delta_rngb` DECIMAL(18,4) DEFAULT NULL,
  `delta_rsid` INT DEFAULT NULL,
  `delta_sex` VARCHAR(255) DEFAULT NULL,
  `delta_typea` VARCHAR(255) DEFAULT NULL,
  `delta_typeb` VARCHAR(255) DEFAULT NULL,
  `delta_facility` INT DEFAULT NULL,
  PRIMARY KEY (`delta_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `devices` (
  `dev_id` INT NOT NULL AUTO_INCREMENT,
  `dev_alias` VARCHAR(255) DEFAULT NULL,
  `dev_dir` INT NOT NULL DEFAULT 0,
  `dev_facility` INT DEFAULT NULL,
  `dev_guid` VARCHAR(255) DEFAULT NULL,
  `dev_location` INT NOT NULL DEFAULT 0,
  `dev_name` VARCHAR(255) DEFAULT NULL,
  `dev_parent` VARCHAR(255) DEFAULT NULL,
  `dev_status` INT NOT NULL DEFAULT 0,
  `dev_type` INT NOT NULL DEFAULT 0,
  `devid` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`dev_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `drugfamily` (
  `drgf_idx` INT NOT NULL AUTO_INCREMENT,
  `drgf_name` VARCHAR(255) DEFAULT NULL,
  `drgf_order` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`drgf_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `drugorder` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `class_idx` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  `Metabolite_idx` INT DEFAULT NULL,
  `order` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `drugparent` (
  `drugp_idx` INT NOT NULL AUTO_INCREMENT,
  `drugp_code` VARCHAR(255) DEFAULT NULL,
  `drugp_name` VARCHAR(255) DEFAULT NULL,
  `drugp_class` INT DEFAULT NULL,
  PRIMARY KEY (`drugp_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `drugspecimeninterp` (
  `dsvi_idx` INT NOT NULL AUTO_INCREMENT,
  `dsvi_comment` TEXT,
  `dsvi_dsv_idx` INT DEFAULT NULL,
  `dsvi_rnghigh` DECIMAL(18,4) DEFAULT NULL,
  `dsvi_rnglow` DECIMAL(18,4) DEFAULT NULL,
  PRIMARY KEY (`dsvi_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `drugspecimenvalidity` (
  `dsv_idx` INT NOT NULL AUTO_INCREMENT,
  `dsv_rsid` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`dsv_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `drugstatic` (
  `sdrug_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `sdrug_dectrnghigh` INT DEFAULT NULL,
  `sdrug_dectrnglow` INT DEFAULT NULL,
  `sdrug_detectionwin` VARCHAR(255) DEFAULT NULL,
  `sdrug_drgf_idx` INT DEFAULT NULL,
  `sdrug_hrs` INT DEFAULT NULL,
  `sdrug_isparent` TINYINT(1) DEFAULT 0,
  `sdrug_noana_rx` VARCHAR(255) DEFAULT NULL,
  `sdrug_norx_ana` VARCHAR(255) DEFAULT NULL,
  `sdrug_order` INT DEFAULT NULL,
  `sdrug_rsid` INT DEFAULT NULL,
  PRIMARY KEY (`sdrug_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `drugxparentmeta` (
  `drugx_idx` INT NOT NULL AUTO_INCREMENT,
  `drugx_metabolite` INT DEFAULT NULL,
  `drugx_parent` INT DEFAULT NULL,
  PRIMARY KEY (`drugx_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `dsqueue` (
  `fenrilia_id` INT NOT NULL AUTO_INCREMENT,
  `fenrilia_data` LONGBLOB,
  `fenrilia_datatype` INT DEFAULT NULL,
  `fenrilia_destdevice` VARCHAR(255) DEFAULT NULL,
  `fenrilia_dtadd` DATETIME DEFAULT NULL,
  `fenrilia_dtcomplete` DATETIME DEFAULT NULL,
  `fenrilia_dtdstry` DATETIME DEFAULT NULL,
  `fenrilia_exceptions` TEXT,
  `fenrilia_facility` INT DEFAULT NULL,
  `fenrilia_messagetype` INT DEFAULT NULL,
  `fenrilia_sourcedevice` VARCHAR(255) DEFAULT NULL,
  `fenrilia_sourceUID` VARCHAR(255) DEFAULT NULL,
  `fenrilia_status` INT DEFAULT NULL,
  `fenrilia_type` INT DEFAULT NULL,
  `fenrilia_typeid` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`fenrilia_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `email` (
  `email_id` INT NOT NULL AUTO_INCREMENT,
  `email_attributes` INT DEFAULT NULL,
  `email_auto` TINYINT(1) DEFAULT 0,
  `email_devid` INT DEFAULT NULL,
  `email_dt` DATETIME DEFAULT NULL,
  `email_facility` INT DEFAULT NULL,
  `email_message` TEXT,
  `email_status` INT DEFAULT NULL,
  `email_to` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`email_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `emaillog` (
  `email_id` INT NOT NULL AUTO_INCREMENT,
  `email_facility` INT DEFAULT NULL,
  `email_message` TEXT,
  `email_status` INT DEFAULT NULL,
  `email_to` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`email_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `emailserver` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `device_id` INT DEFAULT NULL,
  `emailaddress` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  `name` VARCHAR(255) DEFAULT NULL,
  `password` VARCHAR(255) DEFAULT NULL,
  `port` INT DEFAULT NULL,
  `server` VARCHAR(255) DEFAULT NULL,
  `ssl` TINYINT(1) DEFAULT 0,
  `username` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `errorlog` (
  `err_idx` INT NOT NULL AUTO_INCREMENT,
  `err_dtlogged` DATETIME DEFAULT NULL,
  `err_msg` TEXT,
  `err_statline` VARCHAR(255) DEFAULT NULL,
  `err_name` VARCHAR(255) DEFAULT NULL,
  `err_type` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`err_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `ethnicgroup` (
  `e_idx` INT NOT NULL AUTO_INCREMENT,
  `e_code` VARCHAR(255) DEFAULT NULL,
  `e_name` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`e_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `events` (
  `evn_idx` INT NOT NULL AUTO_INCREMENT,
  `evn_dt` DATETIME DEFAULT NULL,
  `evn_facility` INT DEFAULT NULL,
  `evn_info` VARCHAR(255) DEFAULT NULL,
  `evn_type` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`evn_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `facilities` (
  `fid` INT NOT NULL AUTO_INCREMENT,
  `faddr1` VARCHAR(255) DEFAULT NULL,
  `faddr2` VARCHAR(255) DEFAULT NULL,
  `fcity` VARCHAR(255) DEFAULT NULL,
  `fclianumber` VARCHAR(255) DEFAULT NULL,
  `fcode` VARCHAR(255) DEFAULT NULL,
  `fdirectortitle` VARCHAR(255) DEFAULT NULL,
  `fdirfirstname` VARCHAR(255) DEFAULT NULL,
  `fdirinitial` VARCHAR(255) DEFAULT NULL,
  `fdirlastname` VARCHAR(255) DEFAULT NULL,
  `femail` VARCHAR(255) DEFAULT NULL,
  `ffax` VARCHAR(255) DEFAULT NULL,
  `flabdirector` VARCHAR(255) DEFAULT NULL,
  `fmedicaldir` VARCHAR(255) DEFAULT NULL,
  `fmnemonic` VARCHAR(255) DEFAULT NULL,
  `fname` VARCHAR(255) DEFAULT NULL,
  `fobs` TINYINT(1) DEFAULT 0,
  `fphone` VARCHAR(255) DEFAULT NULL,
  `fstate` VARCHAR(255) DEFAULT NULL,
  `ftype` INT NOT NULL DEFAULT 0,
  `fzip` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`fid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `facilitytoclient` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `client` INT NOT NULL DEFAULT 0,
  `clienttype` INT NOT NULL DEFAULT 0,
  `facility` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `faxes` (
  `fax_id` INT NOT NULL AUTO_INCREMENT,
  `fax_auto` TINYINT(1) DEFAULT 0,
  `fax_devid` INT DEFAULT NULL,
  `fax_dt` DATETIME DEFAULT NULL,
  `fax_flags` INT DEFAULT NULL,
  `fax_port` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`fax_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `faxque` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `fax_data` LONGBLOB,
  `fax_destdevice` VARCHAR(255) DEFAULT NULL,
  `fax_dt` DATETIME DEFAULT NULL,
  `fax_facility` INT DEFAULT NULL,
  `fax_message` TEXT,
  `fax_messageUid` VARCHAR(255) DEFAULT NULL,
  `fax_phone` VARCHAR(255) DEFAULT NULL,
  `fax_priority` INT NOT NULL DEFAULT 0,
  `fax_sid` INT DEFAULT NULL,
  `fax_status` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `faxrecipients` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `company` VARCHAR(255) DEFAULT NULL,
  `facility` INT DEFAULT NULL,
  `faxnumber` VARCHAR(255) DEFAULT NULL,
  `fname` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  `lname` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `flagstatic` (
  `rfs_id` INT NOT NULL AUTO_INCREMENT,
  `facility` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  `rfs_code` VARCHAR(255) DEFAULT NULL,
  `rfs_composit` VARCHAR(255) DEFAULT NULL,
  `rfs_description` TEXT,
  `rfs_disp` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`rfs_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `functions` (
  `func_id` INT NOT NULL AUTO_INCREMENT,
  `func_key` VARCHAR(255) DEFAULT NULL,
  `func_description` VARCHAR(255) DEFAULT NULL,
  `func_tooltip` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`func_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `genes` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `cpt` VARCHAR(255) DEFAULT NULL,
  `lastModified` DATETIME,
  `modifier` VARCHAR(255) DEFAULT NULL,
  `name` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `genetoresult` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `geneidx` INT DEFAULT NULL,
  `ncbi` VARCHAR(255) DEFAULT NULL,
  `rsid` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `groups` (
  `grp_id` INT NOT NULL AUTO_INCREMENT,
  `grp_name` VARCHAR(255) DEFAULT NULL,
  `grp_permissions` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`grp_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hl7segments` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `segment` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `host_toloc` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `hostid` INT DEFAULT NULL,
  `locid` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hostparam` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `param_host` INT DEFAULT NULL,
  `param_key` VARCHAR(255) DEFAULT NULL,
  `param_value` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hostparameters` (
  `hostparameters_id` INT NOT NULL AUTO_INCREMENT,
  `hostparmhostid` INT DEFAULT NULL,
  `hostparmencoding` VARCHAR(255) DEFAULT NULL,
  `hostparmsendapp` VARCHAR(255) DEFAULT NULL,
  `hostparmsendfacility` VARCHAR(255) DEFAULT NULL,
  `hostparmrecapp` VARCHAR(255) DEFAULT NULL,
  `hostparmrecfacility` VARCHAR(255) DEFAULT NULL,
  `hostparmtest` VARCHAR(255) DEFAULT NULL,
  `hostparmack` TINYINT(1) DEFAULT 0,
  `hostparmconnection` INT DEFAULT NULL,
  `hostparmpath` VARCHAR(255) DEFAULT NULL,
  `hostparmnametype` INT DEFAULT NULL,
  `hostparmfilename` VARCHAR(255) DEFAULT NULL,
  `hostparmexttype` INT DEFAULT NULL,
  `hostparmextname` VARCHAR(255) DEFAULT NULL,
  `hostparmip` VARCHAR(255) DEFAULT NULL,
  `hostparmport` VARCHAR(255) DEFAULT NULL,
  `hostparmorc` TINYINT(1) DEFAULT 0,
  `hostparmAttrib` INT DEFAULT NULL,
  `hostparmLastName` INT DEFAULT NULL,
  `hostparmFirstName` INT DEFAULT NULL,
  `hostparmlabel` INT DEFAULT NULL,
  `msh3` VARCHAR(255) DEFAULT NULL,
  `msh4` VARCHAR(255) DEFAULT NULL,
  `msh5` VARCHAR(255) DEFAULT NULL,
  `msh6` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`hostparameters_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hosts` (
  `host_id` INT NOT NULL AUTO_INCREMENT,
  `host_attributes` INT DEFAULT NULL,
  `host_auto` TINYINT(1) DEFAULT 0,
  `host_devid` INT DEFAULT NULL,
  `host_dir` INT DEFAULT NULL,
  `host_dt` DATETIME DEFAULT NULL,
  `host_group` VARCHAR(255) DEFAULT NULL,
  `host_type` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  `host_guid` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`host_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hxaoeq` (
  `hxaoeq_id` INT NOT NULL AUTO_INCREMENT,
  `hxaoe_aoeidx` INT DEFAULT NULL,
  `hxaoe_code` VARCHAR(255) DEFAULT NULL,
  `hxaoe_host` INT DEFAULT NULL,
  PRIMARY KEY (`hxaoeq_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hxdoctors` (
  `hxdoctors_id` INT NOT NULL AUTO_INCREMENT,
  `hxd_code` VARCHAR(255) DEFAULT NULL,
  `hxd_docid` INT DEFAULT NULL,
  `hxd_host` INT DEFAULT NULL,
  PRIMARY KEY (`hxdoctors_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hxlocations` (
  `hxlocations_id` INT NOT NULL AUTO_INCREMENT,
  `code` VARCHAR(255) DEFAULT NULL,
  `host` INT DEFAULT NULL,
  `locid` INT DEFAULT NULL,
  PRIMARY KEY (`hxlocations_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hxmedications` (
  `hxm_idx` INT NOT NULL AUTO_INCREMENT,
  `hxm_host` INT DEFAULT NULL,
  `hxm_icode` VARCHAR(255) DEFAULT NULL,
  `hxm_medid` INT DEFAULT NULL,
  PRIMARY KEY (`hxm_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hxorder` (
  `hxorder_id` INT NOT NULL AUTO_INCREMENT,
  `hxo_code` VARCHAR(255) DEFAULT NULL,
  `hxo_host` INT DEFAULT NULL,
  `hxo_order` INT DEFAULT NULL,
  `hxo_tsid` INT DEFAULT NULL,
  PRIMARY KEY (`hxorder_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hxpanel` (
  `hxpanel_id` INT NOT NULL AUTO_INCREMENT,
  `hxp_code` VARCHAR(255) DEFAULT NULL,
  `hxp_host` INT DEFAULT NULL,
  `hxp_order` INT DEFAULT NULL,
  `hxp_pid` INT DEFAULT NULL,
  PRIMARY KEY (`hxpanel_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hxraces` (
  `hxraces_id` INT NOT NULL AUTO_INCREMENT,
  `code` VARCHAR(255) DEFAULT NULL,
  `host` INT DEFAULT NULL,
  `raceid` INT DEFAULT NULL,
  PRIMARY KEY (`hxraces_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hxrelationship` (
  `hxrelationship_id` INT NOT NULL AUTO_INCREMENT,
  `hxrel_code` VARCHAR(255) DEFAULT NULL,
  `hxrel_host` INT DEFAULT NULL,
  `hxrel_relid` INT DEFAULT NULL,
  PRIMARY KEY (`hxrelationship_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hxresults` (
  `hxresults_id` INT NOT NULL AUTO_INCREMENT,
  `hxr_code` VARCHAR(255) DEFAULT NULL,
  `hxr_host` INT DEFAULT NULL,
  `hxr_order` INT DEFAULT NULL,
  `hxr_rsid` INT DEFAULT NULL,
  PRIMARY KEY (`hxresults_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `hxtech` (
  `hxt_idx` INT NOT NULL AUTO_INCREMENT,
  `hxt_code` VARCHAR(255) DEFAULT NULL,
  `hxt_host` INT DEFAULT NULL,
  `hxt_UID` INT DEFAULT NULL,
  PRIMARY KEY (`hxt_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `icd` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `icd_code` VARCHAR(255) DEFAULT NULL,
  `icd_desc` TEXT,
  `lastmodified` DATETIME,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `instruments` (
  `inst_id` INT NOT NULL AUTO_INCREMENT,
  `inst_attributes` INT DEFAULT NULL,
  `inst_devid` INT DEFAULT NULL,
  `inst_dl_devid` INT DEFAULT NULL,
  `inst_referenceby` INT NOT NULL DEFAULT 0,
  `inst_reflab` INT DEFAULT NULL,
  `inst_type` INT NOT NULL DEFAULT 0,
  `inst_wstype` INT NOT NULL DEFAULT 0,
  `lastmodified` DATETIME,
  PRIMARY KEY (`inst_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `insurance` (
  `ins_id` INT NOT NULL AUTO_INCREMENT,
  `ins_addr1` VARCHAR(255) DEFAULT NULL,
  `ins_addr2` VARCHAR(255) DEFAULT NULL,
  `ins_billtype` INT DEFAULT NULL,
  `ins_carriercode` VARCHAR(255) DEFAULT NULL,
  `ins_city` VARCHAR(255) DEFAULT NULL,
  `ins_fax` VARCHAR(255) DEFAULT NULL,
  `ins_name` VARCHAR(255) DEFAULT NULL,
  `ins_phone` VARCHAR(255) DEFAULT NULL,
  `ins_state` VARCHAR(255) DEFAULT NULL,
  `ins_zip` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  `ins_contact` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`ins_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `interpcomments` (
  `ic_idx` INT NOT NULL AUTO_INCREMENT,
  `ic_facility` INT DEFAULT NULL,
  `ic_name` VARCHAR(255) DEFAULT NULL,
  `ic_rsid` INT DEFAULT NULL,
  `ic_script` TEXT,
  `ic_text` TEXT,
  `lastmodified` DATETIME,
  PRIMARY KEY (`ic_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `labels` (
  `lpd_id` INT NOT NULL AUTO_INCREMENT,
  `lpd_devid` INT DEFAULT NULL,
  `lpd_model` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`lpd_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `lblscript` (
  `lbl_id` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `lbl_facility` INT DEFAULT NULL,
  `lbl_inst` INT DEFAULT NULL,
  `lbl_model` VARCHAR(255) DEFAULT NULL,
  `lbl_name` VARCHAR(255) DEFAULT NULL,
  `lbl_script` TEXT,
  PRIMARY KEY (`lbl_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `limitcutoffvalues` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `rsid` INT DEFAULT NULL,
  `devid` INT DEFAULT NULL,
  `sampletype` INT DEFAULT NULL,
  `cutoff` DECIMAL(18,4) DEFAULT NULL,
  `upperlimit` DECIMAL(18,4) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `locking` (
  `lockid` INT NOT NULL AUTO_INCREMENT,
  `lockrectype` INT DEFAULT NULL,
  `lockrecno` INT DEFAULT NULL,
  `lockrecid` VARCHAR(255) DEFAULT NULL,
  `lockedby` INT DEFAULT NULL,
  `lockdt` DATETIME DEFAULT NULL,
  `lockguid` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`lockid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `locations` (
  `loc_id` INT NOT NULL AUTO_INCREMENT,
  `lastModified` DATETIME,
  `loc_addr1` VARCHAR(255) DEFAULT NULL,
  `loc_Addr2` VARCHAR(255) DEFAULT NULL,
  `loc_city` VARCHAR(255) DEFAULT NULL,
  `loc_code` VARCHAR(255) DEFAULT NULL,
  `loc_country` VARCHAR(255) DEFAULT NULL,
  `loc_email` VARCHAR(255) DEFAULT NULL,
  `loc_facility` INT DEFAULT NULL,
  `loc_fax` VARCHAR(255) DEFAULT NULL,
  `loc_faxvalidate` TINYINT(1) DEFAULT 0,
  `loc_guid` VARCHAR(255) DEFAULT NULL,
  `loc_icdrequired` TINYINT(1) DEFAULT 0,
  `loc_name` VARCHAR(255) DEFAULT NULL,
  `loc_password` VARCHAR(255) DEFAULT NULL,
  `loc_phone` VARCHAR(255) DEFAULT NULL,
  `loc_state` VARCHAR(255) DEFAULT NULL,
  `loc_zip` VARCHAR(255) DEFAULT NULL,
  `useqrcode` TINYINT(1) DEFAULT 0,
  `loc_requireicd` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`loc_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `loincclasses` (
  `loincclasses_id` INT NOT NULL AUTO_INCREMENT,
  `CLASS` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`loincclasses_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `loinccodes` (
  `loinccodes_id` INT NOT NULL AUTO_INCREMENT,
  `CLASS` VARCHAR(255) DEFAULT NULL,
  `loinc_num` VARCHAR(255) DEFAULT NULL,
  `code` VARCHAR(255) DEFAULT NULL,
  `shortname` VARCHAR(255) DEFAULT NULL,
  `component` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`loinccodes_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_antibiotics` (
  `a_idx` INT NOT NULL AUTO_INCREMENT,
  `a_code` VARCHAR(255) DEFAULT NULL,
  `a_name` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`a_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_ctests` (
  `m_ctests_id` INT NOT NULL AUTO_INCREMENT,
  `ct_cup` INT DEFAULT NULL,
  `ct_tsid` INT DEFAULT NULL,
  PRIMARY KEY (`m_ctests_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_cups` (
  `cup_idx` INT NOT NULL AUTO_INCREMENT,
  `cup_container` INT DEFAULT NULL,
  `cup_sid` INT DEFAULT NULL,
  `cup_status` VARCHAR(255) DEFAULT NULL,
  `cup_wid` INT DEFAULT NULL,
  PRIMARY KEY (`cup_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_media` (
  `m_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `m_code` VARCHAR(255) DEFAULT NULL,
  `m_name` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`m_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_miccodes` (
  `mc_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `mc_code` VARCHAR(255) DEFAULT NULL,
  `mc_name` VARCHAR(255) DEFAULT NULL,
  `mc_order` INT DEFAULT NULL,
  `mr_antibioticcode` VARCHAR(255) DEFAULT NULL,
  `mr_miccode` VARCHAR(255) DEFAULT NULL,
  `mr_orgclass` VARCHAR(255) DEFAULT NULL,
  `mr_value` TEXT,
  `org_class` VARCHAR(255) DEFAULT NULL,
  `org_code` VARCHAR(255) DEFAULT NULL,
  `org_name` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`mc_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_micranges` (
  `mr_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `mc_code` VARCHAR(255) DEFAULT NULL,
  `mc_name` VARCHAR(255) DEFAULT NULL,
  `mc_order` INT DEFAULT NULL,
  `mr_antibioticcode` VARCHAR(255) DEFAULT NULL,
  `mr_miccode` VARCHAR(255) DEFAULT NULL,
  `mr_orgclass` VARCHAR(255) DEFAULT NULL,
  `mr_value` TEXT,
  `org_class` VARCHAR(255) DEFAULT NULL,
  `org_code` VARCHAR(255) DEFAULT NULL,
  `org_name` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`mr_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_organisms` (
  `org_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `mc_code` VARCHAR(255) DEFAULT NULL,
  `mc_name` VARCHAR(255) DEFAULT NULL,
  `mc_order` INT DEFAULT NULL,
  `mr_antibioticcode` VARCHAR(255) DEFAULT NULL,
  `mr_miccode` VARCHAR(255) DEFAULT NULL,
  `mr_orgclass` VARCHAR(255) DEFAULT NULL,
  `mr_value` TEXT,
  `org_class` VARCHAR(255) DEFAULT NULL,
  `org_code` VARCHAR(255) DEFAULT NULL,
  `org_name` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`org_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_orgclass` (
  `oc_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `oc_code` VARCHAR(255) DEFAULT NULL,
  `oc_name` VARCHAR(255) DEFAULT NULL,
  `oc_reportable` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`oc_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_smear` (
  `smr_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `smr_class` VARCHAR(255) DEFAULT NULL,
  `smr_code` VARCHAR(255) DEFAULT NULL,
  `smr_name` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`smr_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_sources` (
  `src_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `src_code` VARCHAR(255) DEFAULT NULL,
  `src_name` VARCHAR(255) DEFAULT NULL,
  `src_type` INT DEFAULT NULL,
  PRIMARY KEY (`src_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_srctomedia` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `x_medidx` INT DEFAULT NULL,
  `x_srcidx` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_tests` (
  `ts_id` INT NOT NULL AUTO_INCREMENT,
  `ts_alqcontainer` INT DEFAULT NULL,
  `ts_billcode` VARCHAR(255) DEFAULT NULL,
  `ts_code` VARCHAR(255) DEFAULT NULL,
  `ts_confidential` TINYINT(1) DEFAULT 0,
  `ts_cpt` VARCHAR(255) DEFAULT NULL,
  `ts_group` INT DEFAULT NULL,
  `ts_lastmodified` DATETIME DEFAULT NULL,
  `ts_loinc` VARCHAR(255) DEFAULT NULL,
  `ts_name` VARCHAR(255) DEFAULT NULL,
  `ts_noreport` TINYINT(1) DEFAULT 0,
  `ts_note` TEXT,
  `ts_primarycontainer` INT DEFAULT NULL,
  `ts_type` INT DEFAULT NULL,
  `ts_uid` VARCHAR(255) DEFAULT NULL,
  `ts_volume` DECIMAL(18,4) DEFAULT NULL,
  PRIMARY KEY (`ts_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_tstomedia` (
  `m_tstomedia_id` INT NOT NULL AUTO_INCREMENT,
  `x_media` INT DEFAULT NULL,
  `x_ts` INT DEFAULT NULL,
  PRIMARY KEY (`m_tstomedia_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_tstosource` (
  `m_tstosource_id` INT NOT NULL AUTO_INCREMENT,
  `x_source` INT DEFAULT NULL,
  `x_ts` INT DEFAULT NULL,
  PRIMARY KEY (`m_tstosource_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_workstations` (
  `w_id` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `w_code` VARCHAR(255) DEFAULT NULL,
  `w_download` TINYINT(1) DEFAULT 0,
  `w_facility` INT DEFAULT NULL,
  `w_instrument` INT DEFAULT NULL,
  `w_labelprinter` INT DEFAULT NULL,
  `w_labelscount` INT DEFAULT NULL,
  `w_labelscript` INT DEFAULT NULL,
  `w_name` VARCHAR(255) DEFAULT NULL,
  `w_referenceby` INT NOT NULL DEFAULT 0,
  `w_sampletype` INT DEFAULT NULL,
  `w_status` INT NOT NULL DEFAULT 0,
  `w_type` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`w_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_xref_wstotest` (
  `x_wstotestid` INT NOT NULL AUTO_INCREMENT,
  `x_testid` INT DEFAULT NULL,
  `x_wid` INT DEFAULT NULL,
  PRIMARY KEY (`x_wstotestid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `m_xwsres` (
  `x_id` INT NOT NULL AUTO_INCREMENT,
  `x_rsid` INT DEFAULT NULL,
  `x_wid` INT DEFAULT NULL,
  PRIMARY KEY (`x_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `mainmenu` (
  `m_id` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `m_device` VARCHAR(255) DEFAULT NULL,
  `m_FormID` INT DEFAULT NULL,
  `m_Item` VARCHAR(255) DEFAULT NULL,
  `m_Parent` INT NOT NULL DEFAULT 0,
  `m_Tag` INT DEFAULT NULL,
  `m_Text` VARCHAR(255) DEFAULT NULL,
  `m_Type` VARCHAR(4) DEFAULT NULL,
  PRIMARY KEY (`m_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `medication` (
  `pmed_idx` INT NOT NULL AUTO_INCREMENT,
  `pmed_class` INT DEFAULT NULL,
  `pmed_name` VARCHAR(255) DEFAULT NULL,
  `pmed_all` TINYINT(1) DEFAULT 0,
  `lastmodified` DATETIME,
  PRIMARY KEY (`pmed_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `mr_growth` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `media` INT DEFAULT NULL,
  `smear` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `mr_isolare` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `isolatenumber` INT DEFAULT NULL,
  `isolatestatus` INT DEFAULT NULL,
  `organismid` INT DEFAULT NULL,
  `panelresults` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `mr_media` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `byinoculated` INT DEFAULT NULL,
  `byread` INT DEFAULT NULL,
  `dtinoculated` DATETIME DEFAULT NULL,
  `dtreadnext` DATETIME DEFAULT NULL,
  `dtreadon` DATETIME DEFAULT NULL,
  `media` INT DEFAULT NULL,
  `mediaidx` INT DEFAULT NULL,
  `mrtestidx` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `mr_mic` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `drugidx` INT DEFAULT NULL,
  `isolate` INT DEFAULT NULL,
  `micvalue` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `mr_panelresults` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `growthid` INT DEFAULT NULL,
  `panelid` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `mr_test` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `cupidx` INT DEFAULT NULL,
  `growthid` INT DEFAULT NULL,
  `orderid` INT DEFAULT NULL,
  `sourceid` INT DEFAULT NULL,
  `test` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `ooutlist` (
  `oo_idx` INT NOT NULL AUTO_INCREMENT,
  `oo_devid` INT DEFAULT NULL,
  `oo_dt` DATETIME DEFAULT NULL,
  `oo_oid` INT DEFAULT NULL,
  `oo_outtype` INT DEFAULT NULL,
  `oo_rpttype` INT DEFAULT NULL,
  PRIMARY KEY (`oo_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `ordercancelhistory` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `cancel_by` INT DEFAULT NULL,
  `cancel_orderid` INT DEFAULT NULL,
  `cancel_reason` TEXT,
  `cancel_sid` INT DEFAULT NULL,
  `cancel_timestamp` DATETIME DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `orders` (
  `o_id` INT NOT NULL AUTO_INCREMENT,
  `o_billed` TINYINT(1) DEFAULT 0,
  `o_collected` TINYINT(1) DEFAULT 0,
  `o_collectedby` INT DEFAULT NULL,
  `o_containerid` INT DEFAULT NULL,
  `o_dtbilled` DATETIME DEFAULT NULL,
  `o_dtcollected` DATETIME DEFAULT NULL,
  `o_dtedited` DATETIME DEFAULT NULL,
  `o_dtordered` DATETIME DEFAULT NULL,
  `o_dtreviewed` DATETIME DEFAULT NULL,
  `o_dtstarted` DATETIME DEFAULT NULL,
  `o_dtverified` DATETIME DEFAULT NULL,
  `o_editby` INT DEFAULT NULL,
  `o_final` TINYINT(1) DEFAULT 0,
  `o_orderedby` INT DEFAULT NULL,
  `o_placer` VARCHAR(255) DEFAULT NULL,
  `o_priority` VARCHAR(255) DEFAULT NULL,
  `o_reflab` INT DEFAULT NULL,
  `o_reviewed` TINYINT(1) DEFAULT 0,
  `o_reviewedby` INT DEFAULT NULL,
  `o_sid` INT DEFAULT NULL,
  `o_startedby` INT DEFAULT NULL,
  `o_status` VARCHAR(255) DEFAULT NULL,
  `o_testid` INT DEFAULT NULL,
  `o_verifiedby` INT DEFAULT NULL,
  `o_vid` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`o_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `panels` (
  `pan_id` INT NOT NULL AUTO_INCREMENT,
  `facility` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  `pan_code` VARCHAR(255) DEFAULT NULL,
  `pan_cpt` VARCHAR(255) DEFAULT NULL,
  `pan_loinc` VARCHAR(255) DEFAULT NULL,
  `pan_name` VARCHAR(255) DEFAULT NULL,
  `pan_uid` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`pan_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `params` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `description` TEXT,
  `facility` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  `module` VARCHAR(255) DEFAULT NULL,
  `name` VARCHAR(255) DEFAULT NULL,
  `value` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `paramsys` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `type` VARCHAR(255) DEFAULT NULL,
  `key` VARCHAR(255) DEFAULT NULL,
  `value` TEXT,
  `report` VARCHAR(255) DEFAULT NULL,
  `description` TEXT,
  `lastmodified` DATETIME,
  `facility` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `patient` (
  `pt_idx` INT NOT NULL AUTO_INCREMENT,
  `pt_dob` DATETIME DEFAULT NULL,
  `pt_facility` INT DEFAULT NULL,
  `pt_fname` VARCHAR(255) DEFAULT NULL,
  `pt_lname` VARCHAR(255) DEFAULT NULL,
  `pt_mi` VARCHAR(255) DEFAULT NULL,
  `pt_mrn` VARCHAR(64) DEFAULT NULL,
  `pt_placermrn` VARCHAR(255) DEFAULT NULL,
  `pt_primaryphysician` INT DEFAULT NULL,
  `pt_race` INT DEFAULT NULL,
  `pt_sex` VARCHAR(255) DEFAULT NULL,
  `pt_species` INT DEFAULT NULL,
  `pt_ssn` VARCHAR(255) DEFAULT NULL,
  `pt_maidenname` VARCHAR(255) DEFAULT NULL,
  `pt_ethnicgroup` INT DEFAULT NULL,
  `pt_addr1` VARCHAR(255) DEFAULT NULL,
  `pt_addr2` VARCHAR(255) DEFAULT NULL,
  `pt_city` VARCHAR(255) DEFAULT NULL,
  `pt_city2` VARCHAR(255) DEFAULT NULL,
  `pt_state` VARCHAR(255) DEFAULT NULL,
  `pt_zip` VARCHAR(255) DEFAULT NULL,
  `pt_country` VARCHAR(255) DEFAULT NULL,
  `pt_hphone` VARCHAR(255) DEFAULT NULL,
  `pt_wphone` VARCHAR(255) DEFAULT NULL,
  `pt_cell` VARCHAR(255) DEFAULT NULL,
  `pt_email` VARCHAR(255) DEFAULT NULL,
  `pt_comments` TEXT,
  `pt_createby` INT DEFAULT NULL,
  `pt_dtcreate` DATETIME DEFAULT NULL,
  `pt_emrmrn` VARCHAR(255) DEFAULT NULL,
  `pt_primarylocation` INT DEFAULT NULL,
  `pt_salesrep` INT DEFAULT NULL,
  `pt_tob` DATETIME DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`pt_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `patientpdf` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `exclude` VARCHAR(255) DEFAULT NULL,
  `file` VARCHAR(255) DEFAULT NULL,
  `key` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `physicians` (
  `doc_id` INT NOT NULL AUTO_INCREMENT,
  `active` TINYINT(1) DEFAULT 0,
  `doc_addr1` VARCHAR(255) DEFAULT NULL,
  `doc_addr2` VARCHAR(255) DEFAULT NULL,
  `doc_city` VARCHAR(255) DEFAULT NULL,
  `doc_code` VARCHAR(255) DEFAULT NULL,
  `doc_country` VARCHAR(255) DEFAULT NULL,
  `doc_email` VARCHAR(255) DEFAULT NULL,
  `doc_facility` INT DEFAULT NULL,
  `doc_fax` VARCHAR(255) DEFAULT NULL,
  `doc_faxvalidate` TINYINT(1) DEFAULT 0,
  `doc_fname` VARCHAR(255) DEFAULT NULL,
  `doc_lname` VARCHAR(255) DEFAULT NULL,
  `doc_location` INT DEFAULT NULL,
  `doc_middlename` VARCHAR(255) DEFAULT NULL,
  `doc_password` VARCHAR(255) DEFAULT NULL,
  `doc_phone` VARCHAR(255) DEFAULT NULL,
  `doc_practice` VARCHAR(255) DEFAULT NULL,
  `doc_prefix` VARCHAR(255) DEFAULT NULL,
  `doc_state` VARCHAR(255) DEFAULT NULL,
  `doc_suffix` VARCHAR(255) DEFAULT NULL,
  `doc_upin` VARCHAR(255) DEFAULT NULL,
  `doc_zip` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  `signature_blob` LONGBLOB,
  PRIMARY KEY (`doc_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `phytolocs` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `docid` INT DEFAULT NULL,
  `locId` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `printorder` (
  `po_id` INT NOT NULL AUTO_INCREMENT,
  `po_name` VARCHAR(255) DEFAULT NULL,
  `facility` INT DEFAULT NULL,
  `lastmodified` DATETIME DEFAULT NULL,
  PRIMARY KEY (`po_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `priority` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `backcolor` VARCHAR(255) DEFAULT NULL,
  `code` VARCHAR(255) DEFAULT NULL,
  `font` VARCHAR(255) DEFAULT NULL,
  `forecolor` VARCHAR(255) DEFAULT NULL,
  `desc` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `prioritylimits` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `facilityid` INT DEFAULT NULL,
  `limit` INT DEFAULT NULL,
  `priorityid` INT DEFAULT NULL,
  `turnaroundType` INT DEFAULT NULL,
  `typeid` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qcalphadef` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `qcinstid` INT DEFAULT NULL,
  `qcmid` INT DEFAULT NULL,
  `rsid` INT DEFAULT NULL,
  `value` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qcalphavalues` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `qcadef` INT DEFAULT NULL,
  `value` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qccomments` (
  `qcc_id` INT NOT NULL AUTO_INCREMENT,
  `qcc_comment` TEXT,
  `qcc_dt` DATETIME DEFAULT NULL,
  `qcc_qcrid` INT DEFAULT NULL,
  `qcc_status` VARCHAR(255) DEFAULT NULL,
  `qcc_type` INT DEFAULT NULL,
  `qcc_user` INT DEFAULT NULL,
  PRIMARY KEY (`qcc_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qccresults` (
  `qccr_id` INT NOT NULL AUTO_INCREMENT,
  `qccr_qccid` INT DEFAULT NULL,
  `qccr_rsid` INT DEFAULT NULL,
  `qccr_status` VARCHAR(255) DEFAULT NULL,
  `qccr_result` VARCHAR(255) DEFAULT NULL,
  `qccr_dtrun` DATETIME DEFAULT NULL,
  `qccr_sd` VARCHAR(255) DEFAULT NULL,
  `qccr_wg` VARCHAR(255) DEFAULT NULL,
  `qccr_comments` TEXT,
  PRIMARY KEY (`qccr_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qccup` (
  `qcc_id` INT NOT NULL AUTO_INCREMENT,
  `qcc_cup` VARCHAR(255) DEFAULT NULL,
  `qcc_dtcreated` DATETIME DEFAULT NULL,
  `qcc_qcmid` INT DEFAULT NULL,
  `qcc_status` VARCHAR(255) DEFAULT NULL,
  `qcc_wid` INT DEFAULT NULL,
  `qcc_instid` INT DEFAULT NULL,
  `qcc_seq` VARCHAR(255) DEFAULT NULL,
  `qcc_traycup` VARCHAR(255) DEFAULT NULL,
  `qcc_referenceby` INT DEFAULT NULL,
  PRIMARY KEY (`qcc_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qcdcomments` (
  `qcd_id` INT NOT NULL AUTO_INCREMENT,
  `comment` TEXT,
  `modifiedresult_timestamp` DATETIME DEFAULT NULL,
  `qcm_id` INT DEFAULT NULL,
  `rsid` INT DEFAULT NULL,
  `timestamp` DATETIME DEFAULT NULL,
  `userid` INT DEFAULT NULL,
  PRIMARY KEY (`qcd_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qcdef` (
  `qcd_id` INT NOT NULL AUTO_INCREMENT,
  `effectiveDate` DATETIME DEFAULT NULL,
  `lastmodified` DATETIME,
  `qcd_2sd` VARCHAR(255) DEFAULT NULL,
  `qcd_a2sd` VARCHAR(255) DEFAULT NULL,
  `qcd_amean` VARCHAR(255) DEFAULT NULL,
  `qcd_dp` INT DEFAULT NULL,
  `qcd_instid` INT DEFAULT NULL,
  `qcd_mean` VARCHAR(255) DEFAULT NULL,
  `qcd_qcmid` INT DEFAULT NULL,
  `qcd_rsid` INT DEFAULT NULL,
  `qcd_wid` INT DEFAULT NULL,
  PRIMARY KEY (`qcd_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qcmap` (
  `qcmap_id` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `qcmap_cuph` VARCHAR(255) DEFAULT NULL,
  `qcmap_cupl` VARCHAR(255) DEFAULT NULL,
  `qcmap_instid` INT DEFAULT NULL,
  `qcmap_qcmid` INT DEFAULT NULL,
  PRIMARY KEY (`qcmap_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qcmaterial` (
  `qcm_id` INT NOT NULL AUTO_INCREMENT,
  `facility` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  `qcm_dtend` DATETIME DEFAULT NULL,
  `qcm_dtstart` DATETIME DEFAULT NULL,
  `qcm_lotno` VARCHAR(255) DEFAULT NULL,
  `qcm_name` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`qcm_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qcresults` (
  `qcr_id` INT NOT NULL AUTO_INCREMENT,
  `qcr_dtrun` DATETIME DEFAULT NULL,
  `qcr_instid` INT DEFAULT NULL,
  `qcr_qcmid` INT DEFAULT NULL,
  `qcr_result` VARCHAR(255) DEFAULT NULL,
  `qcr_rsid` INT DEFAULT NULL,
  `qcr_sd` VARCHAR(255) DEFAULT NULL,
  `qcr_status` VARCHAR(255) DEFAULT NULL,
  `qcr_user` INT DEFAULT NULL,
  `qcr_wgviol` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`qcr_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `qcwestgard` (
  `qcw_id` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `qcw_instid` INT DEFAULT NULL,
  `qcw_qcmid` INT DEFAULT NULL,
  `qcw_wgid` INT DEFAULT NULL,
  PRIMARY KEY (`qcw_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `queries` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `qname` VARCHAR(255) DEFAULT NULL,
  `qquery` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `racestatic` (
  `sr_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `sr_code` VARCHAR(255) DEFAULT NULL,
  `sr_desc` TEXT,
  `sr_type` INT DEFAULT NULL,
  PRIMARY KEY (`sr_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `recollecthistory` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `cont_idx` INT DEFAULT NULL,
  `dtcreated` DATETIME DEFAULT NULL,
  `facility` INT DEFAULT NULL,
  `patient_mrn` VARCHAR(255) DEFAULT NULL,
  `reason` TEXT,
  `sid` INT DEFAULT NULL,
  `user` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `referencelabs` (
  `ref_idx` INT NOT NULL AUTO_INCREMENT,
  `addr1` VARCHAR(255) DEFAULT NULL,
  `addr2` VARCHAR(255) DEFAULT NULL,
  `city` VARCHAR(255) DEFAULT NULL,
  `code` VARCHAR(255) DEFAULT NULL,
  `contact` VARCHAR(255) DEFAULT NULL,
  `email` VARCHAR(255) DEFAULT NULL,
  `facility` INT DEFAULT NULL,
  `filefolder` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  `name` VARCHAR(255) DEFAULT NULL,
  `phone` VARCHAR(255) DEFAULT NULL,
  `ref_attributes` INT DEFAULT NULL,
  `ref_datatype` INT DEFAULT NULL,
  `ref_devid` INT DEFAULT NULL,
  `ref_inboundinst` INT DEFAULT NULL,
  `ref_indatatype` INT DEFAULT NULL,
  `ref_outboundinst` INT DEFAULT NULL,
  `ref_outdatatype` INT DEFAULT NULL,
  `ref_referenceby` INT DEFAULT NULL,
  `ref_type` INT DEFAULT NULL,
  `state` VARCHAR(255) DEFAULT NULL,
  `uploadtype` TINYINT(1) DEFAULT 0,
  `weburl` VARCHAR(255) DEFAULT NULL,
  `zip` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`ref_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `reflabaoe` (
  `aoe_idx` INT NOT NULL AUTO_INCREMENT,
  `defaultvalue` TEXT,
  `question` VARCHAR(255) DEFAULT NULL,
  `reflab_id` INT DEFAULT NULL,
  `required` TINYINT(1) DEFAULT 0,
  `type` INT DEFAULT NULL,
  PRIMARY KEY (`aoe_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `reflabcb` (
  `cb_idx` INT NOT NULL AUTO_INCREMENT,
  `reflabaoe_id` INT DEFAULT NULL,
  `value` TEXT,
  `key` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`cb_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `reflabmedequate` (
  `reflabmedequate_id` INT NOT NULL AUTO_INCREMENT,
  `code` VARCHAR(255) DEFAULT NULL,
  `medidx` INT DEFAULT NULL,
  `meidx` INT DEFAULT NULL,
  `reflabidx` INT DEFAULT NULL,
  PRIMARY KEY (`reflabmedequate_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `reflex` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `facility` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  `name` VARCHAR(255) DEFAULT NULL,
  `script` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `refrngnum` (
  `refrng_id` INT NOT NULL AUTO_INCREMENT,
  `refrng_dev` INT DEFAULT -3,
  `refrng_rsid` INT DEFAULT NULL,
  `refrng_species` INT DEFAULT NULL,
  `refrng_agehigh` INT DEFAULT NULL,
  `refrng_agelow` INT DEFAULT NULL,
  `refrng_criticalhigh` DECIMAL(18,4) DEFAULT NULL,
  `refrng_criticallow` DECIMAL(18,4) DEFAULT NULL,
  `refrng_high` DECIMAL(18,4) DEFAULT NULL,
  `refrng_low` DECIMAL(18,4) DEFAULT NULL,
  `refrng_sex` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`refrng_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `refsamples` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `instid` INT DEFAULT NULL,
  `recieved` DATETIME DEFAULT NULL,
  `sid` INT DEFAULT NULL,
  `status` VARCHAR(255) DEFAULT NULL,
  `uploaded` DATETIME DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `relationships` (
  `rel_id` INT NOT NULL AUTO_INCREMENT,
  `rel_code` VARCHAR(255) DEFAULT NULL,
  `rel_codecode` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`rel_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `reportprinters` (
  `rpd_id` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `rpd_auto` TINYINT(1) DEFAULT 0,
  `rpd_devid` INT DEFAULT NULL,
  `rpd_dt` DATETIME DEFAULT NULL,
  `rpd_flags` INT DEFAULT NULL,
  `rpd_online` TINYINT(1) DEFAULT 0,
  `rpd_regname` VARCHAR(255) DEFAULT NULL,
  `rpd_regset` TINYINT(1) DEFAULT 0,
  `rpd_regvalue` TEXT,
  PRIMARY KEY (`rpd_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `requiredfields` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `fdefault` VARCHAR(255) DEFAULT NULL,
  `fdto` VARCHAR(255) DEFAULT NULL,
  `fid` INT DEFAULT NULL,
  `frequired` TINYINT(1) DEFAULT 0,
  `ftag` VARCHAR(255) DEFAULT NULL,
  `fvisible` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `requisition` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `accno` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  `requisition` LONGBLOB,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `resultequate` (
  `reid` INT NOT NULL AUTO_INCREMENT,
  `download` TINYINT(1) DEFAULT 0,
  `icode` VARCHAR(255) DEFAULT NULL,
  `instid` INT DEFAULT NULL,
  `rsid` INT DEFAULT NULL,
  `type` INT DEFAULT NULL,
  PRIMARY KEY (`reid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `resultpdf` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `file` VARCHAR(255) DEFAULT NULL,
  `key` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `results` (
  `r_id` INT NOT NULL AUTO_INCREMENT,
  `r_ancil` INT DEFAULT NULL,
  `r_comment` TEXT,
  `r_ctests` INT DEFAULT NULL,
  `r_cutoff` DECIMAL(18,4) DEFAULT NULL,
  `r_deltaflag` VARCHAR(255) DEFAULT NULL,
  `r_deltarange` VARCHAR(255) DEFAULT NULL,
  `r_deviceid` INT DEFAULT NULL,
  `r_dtresultin` DATETIME DEFAULT NULL,
  `r_dtverified` DATETIME DEFAULT NULL,
  `r_fltres` FLOAT DEFAULT NULL,
  `r_limit` DECIMAL(18,4) DEFAULT NULL,
  `r_range` VARCHAR(255) DEFAULT NULL,
  `r_raw` VARCHAR(255) DEFAULT NULL,
  `r_refflag` VARCHAR(255) DEFAULT NULL,
  `r_resultinby` INT DEFAULT NULL,
  `r_resultinfrom` VARCHAR(255) DEFAULT NULL,
  `r_resultrequired` TINYINT(1) DEFAULT 0,
  `r_rsid` INT DEFAULT NULL,
  `r_sid` INT DEFAULT NULL,
  `r_status` VARCHAR(255) DEFAULT NULL,
  `r_type` INT DEFAULT NULL,
  `r_units` VARCHAR(255) DEFAULT NULL,
  `r_verifiedby` INT DEFAULT NULL,
  PRIMARY KEY (`r_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `resultstatic` (
  `rs_id` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `rs_class` INT DEFAULT NULL,
  `rs_code` VARCHAR(255) DEFAULT NULL,
  `rs_dp` INT NOT NULL DEFAULT 0,
  `rs_excludefromdoh` TINYINT(1) DEFAULT 0,
  `rs_name` VARCHAR(255) DEFAULT NULL,
  `rs_techrnghigh` DECIMAL(18,4) DEFAULT NULL,
  `rs_techrnglow` DECIMAL(18,4) DEFAULT NULL,
  `rs_type` INT DEFAULT NULL,
  `rs_units` VARCHAR(255) DEFAULT NULL,
  `rs_loinc` VARCHAR(255) DEFAULT NULL,
  `rs_loinctext` TEXT,
  `rs_alpharange` VARCHAR(255) DEFAULT NULL,
  `rs_resultrequired` TINYINT(1) DEFAULT 0,
  `rs_urid` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`rs_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `resulttypesstatic` (
  `rts_id` INT NOT NULL AUTO_INCREMENT,
  `rts_code` VARCHAR(255) DEFAULT NULL,
  `rts_name` VARCHAR(255) DEFAULT NULL,
  `display` VARCHAR(255) DEFAULT NULL,
  `ts_id` INT DEFAULT NULL,
  `rts_enabled` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`rts_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `routingrules` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `deviceid` INT DEFAULT NULL,
  `rule_itm` INT DEFAULT NULL,
  `rule_type` INT DEFAULT NULL,
  `testid` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `salesrep` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `active` TINYINT(1) DEFAULT 0,
  `addr1` VARCHAR(255) DEFAULT NULL,
  `addr2` VARCHAR(255) DEFAULT NULL,
  `cellphone` VARCHAR(255) DEFAULT NULL,
  `city` VARCHAR(255) DEFAULT NULL,
  `code` VARCHAR(255) DEFAULT NULL,
  `email` VARCHAR(255) DEFAULT NULL,
  `emailpassword` VARCHAR(255) DEFAULT NULL,
  `faxphone` VARCHAR(255) DEFAULT NULL,
  `firstname` VARCHAR(255) DEFAULT NULL,
  `homephone` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  `lastname` VARCHAR(255) DEFAULT NULL,
  `middle` VARCHAR(255) DEFAULT NULL,
  `state` VARCHAR(255) DEFAULT NULL,
  `zip` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `salesreptoloc` (
  `xidx` INT NOT NULL AUTO_INCREMENT,
  `locId` INT DEFAULT NULL,
  `repid` INT DEFAULT NULL,
  PRIMARY KEY (`xidx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `sampleaoe` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `reflabaoe_id` INT DEFAULT NULL,
  `sid` INT DEFAULT NULL,
  `value` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `sampledrug` (
  `sd_idx` INT NOT NULL AUTO_INCREMENT,
  `sd_hrs` INT DEFAULT NULL,
  `sd_mid` INT DEFAULT NULL,
  `sd_sid` INT DEFAULT NULL,
  PRIMARY KEY (`sd_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `samplepdf` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `exclude` VARCHAR(255) DEFAULT NULL,
  `file` VARCHAR(255) DEFAULT NULL,
  `key` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `samplepriority` (
  `samplepriority_id` INT NOT NULL AUTO_INCREMENT,
  `sp_code` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`samplepriority_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `samplereports` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `accno` VARCHAR(255) DEFAULT NULL,
  `report` LONGBLOB,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `samples` (
  `s_id` INT NOT NULL AUTO_INCREMENT,
  `s_accno` VARCHAR(255) DEFAULT NULL,
  `s_billed` TINYINT(1) DEFAULT 0,
  `s_bycollected` INT DEFAULT NULL,
  `s_bycreated` INT DEFAULT NULL,
  `s_byordered` INT DEFAULT NULL,
  `s_byreceived` INT DEFAULT NULL,
  `s_cdcsymp` VARCHAR(255) DEFAULT NULL,
  `s_clientUid` VARCHAR(255) DEFAULT NULL,
  `s_collected` TINYINT(1) DEFAULT 0,
  `s_comments` TEXT,
  `s_dtbilled` DATETIME DEFAULT NULL,
  `s_dtcollected` DATETIME DEFAULT NULL,
  `s_dtcreate` DATETIME DEFAULT NULL,
  `s_dtordered` DATETIME DEFAULT NULL,
  `s_dtreceived` DATETIME DEFAULT NULL,
  `s_dtreviewed` DATETIME DEFAULT NULL,
  `s_eplinhealth` VARCHAR(255) DEFAULT NULL,
  `s_fasting` TINYINT(1) DEFAULT 0,
  `s_fastinghrs` DECIMAL(18,4) DEFAULT NULL,
  `s_fillersample` VARCHAR(255) DEFAULT NULL,
  `s_hostid` INT DEFAULT NULL,
  `s_orderlocation` INT DEFAULT NULL,
  `s_orderphysician` INT DEFAULT NULL,
  `s_placersample` VARCHAR(255) DEFAULT NULL,
  `s_pregnant` VARCHAR(255) DEFAULT NULL,
  `s_priority` INT DEFAULT NULL,
  `s_referencelab` INT DEFAULT NULL,
  `s_reviewed` TINYINT(1) DEFAULT 0,
  `s_reviewedby` INT DEFAULT NULL,
  `s_rincc` VARCHAR(255) DEFAULT NULL,
  `s_status` VARCHAR(255) DEFAULT NULL,
  `s_symptomonset` DATETIME DEFAULT NULL,
  `s_visit` VARCHAR(255) DEFAULT NULL,
  `s_vol` DECIMAL(18,4) DEFAULT NULL,
  `s_volunit` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`s_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `sampletype` (
  `st_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `st_code` VARCHAR(255) DEFAULT NULL,
  `st_desc` TEXT,
  PRIMARY KEY (`st_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `sexstatic` (
  `sex_code` VARCHAR(255) DEFAULT NULL,
  `sex_desc` TEXT,
  `sexstatic_id` INT NOT NULL AUTO_INCREMENT,
  `sex_exclude` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`sexstatic_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `soutlist` (
  `so_idx` INT NOT NULL AUTO_INCREMENT,
  `so_devid` INT DEFAULT NULL,
  `so_dt` DATETIME DEFAULT NULL,
  `so_outtype` INT DEFAULT NULL,
  `so_rpttype` INT DEFAULT NULL,
  `so_sid` INT DEFAULT NULL,
  PRIMARY KEY (`so_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `statusevent` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `containerid` INT DEFAULT NULL,
  `deviceid` INT DEFAULT NULL,
  `facilityid` INT DEFAULT NULL,
  `kvcommand` INT DEFAULT NULL,
  `kvstatus` INT DEFAULT NULL,
  `kvtype` INT DEFAULT NULL,
  `sampleid` INT DEFAULT NULL,
  `Status` INT DEFAULT NULL,
  `timestamp` DATETIME DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `statusline` (
  `sl_idx` INT NOT NULL AUTO_INCREMENT,
  `sl_name` VARCHAR(255) DEFAULT NULL,
  `sl_text` TEXT,
  `sl_dialog` VARCHAR(255) DEFAULT NULL,
  `sl_dialogtype` VARCHAR(255) DEFAULT NULL,
  `facility` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`sl_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `sysparms` (
  `sys_id` INT NOT NULL AUTO_INCREMENT,
  `facility` INT DEFAULT NULL,
  `sys_bool` TINYINT(1) DEFAULT 0,
  `sys_decimal` DECIMAL(18,4) DEFAULT NULL,
  `sys_field` VARCHAR(255) DEFAULT NULL,
  `sys_int` INT DEFAULT NULL,
  `sys_key` VARCHAR(255) DEFAULT NULL,
  `sys_string` VARCHAR(255) DEFAULT NULL,
  `sys_type` INT DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`sys_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `testequate` (
  `teid` INT NOT NULL AUTO_INCREMENT,
  `download` TINYINT(1) DEFAULT 0,
  `icode` VARCHAR(255) DEFAULT NULL,
  `instid` INT DEFAULT NULL,
  `tsid` INT DEFAULT NULL,
  `type` INT DEFAULT NULL,
  PRIMARY KEY (`teid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `testgroup` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `gcode` VARCHAR(255) DEFAULT NULL,
  `gname` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `teststatic` (
  `ts_id` INT NOT NULL AUTO_INCREMENT,
  `ts_code` VARCHAR(255) DEFAULT NULL,
  `ts_group` INT DEFAULT NULL,
  `ts_name` VARCHAR(255) DEFAULT NULL,
  `ts_noreport` TINYINT(1) DEFAULT 0,
  `ts_primarycontainer` INT DEFAULT NULL,
  `ts_type` INT DEFAULT NULL,
  `ts_volume` DECIMAL(18,4) DEFAULT NULL,
  `ts_alqcontainer` INT DEFAULT NULL,
  `ts_confidential` TINYINT(1) DEFAULT 0,
  `ts_cpt` VARCHAR(255) DEFAULT NULL,
  `ts_billcode` VARCHAR(255) DEFAULT NULL,
  `ts_note` TEXT,
  `ts_uid` VARCHAR(255) DEFAULT NULL,
  `ts_loinc` VARCHAR(255) DEFAULT NULL,
  `ts_lastmodified` DATETIME DEFAULT NULL,
  `ts_frequency` INT DEFAULT NULL,
  `ts_preliminary` TINYINT(1) DEFAULT 0,
  `ts_prelimtext` TEXT,
  `ts_DOHreporting` TINYINT(1) DEFAULT 0,
  `ts_device_ident` VARCHAR(255) DEFAULT NULL,
  `ts_bloodcoll_required` TINYINT(1) DEFAULT 0,
  `ts_supporticd` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`ts_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `testtypestatic` (
  `tt_idx` INT NOT NULL AUTO_INCREMENT,
  `tt_code` VARCHAR(255) DEFAULT NULL,
  `tt_name` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`tt_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `tocollect` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `cont_idx` INT DEFAULT NULL,
  `dtcreated` DATETIME DEFAULT NULL,
  `facility` INT DEFAULT NULL,
  `patient_mrn` VARCHAR(255) DEFAULT NULL,
  `reason` TEXT,
  `reasoncode` INT DEFAULT NULL,
  `sid` INT DEFAULT NULL,
  `Status` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `turnaroundtime` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `facilityid` INT DEFAULT NULL,
  `limit` INT DEFAULT NULL,
  `priorityid` INT DEFAULT NULL,
  `priorotyid` INT DEFAULT NULL,
  `testid` INT DEFAULT NULL,
  `time` VARCHAR(255) DEFAULT NULL,
  `typeid` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `turnaroundtype` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `desc` TEXT,
  `typeid` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `users` (
  `UID` INT NOT NULL AUTO_INCREMENT,
  `ucode` VARCHAR(255) DEFAULT NULL,
  `UFname` VARCHAR(255) DEFAULT NULL,
  `ULname` VARCHAR(255) DEFAULT NULL,
  `ULogin` VARCHAR(255) DEFAULT NULL,
  `UPassword` VARCHAR(255) DEFAULT NULL,
  `UPermission` VARCHAR(255) DEFAULT NULL,
  `UType` INT DEFAULT NULL,
  `USignPass` VARCHAR(255) DEFAULT NULL,
  `USignature` TEXT,
  `ugroup` INT DEFAULT NULL,
  `ustartup` INT DEFAULT NULL,
  `clientUid` VARCHAR(255) DEFAULT NULL,
  `lastmodified` DATETIME,
  `facility` INT DEFAULT NULL,
  `uDNU` TINYINT(1) DEFAULT 0,
  `Permissions` INT NOT NULL DEFAULT 0,
  `wplogin` VARCHAR(255) DEFAULT NULL,
  `allow_autoadd` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`UID`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `usertofacility` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `userid` INT DEFAULT NULL,
  `facility` INT DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `versions` (
  `versions_id` INT NOT NULL AUTO_INCREMENT,
  `schema_version` VARCHAR(255) DEFAULT NULL,
  `ver_build` VARCHAR(255) DEFAULT NULL,
  `ver_dt` DATETIME DEFAULT NULL,
  `ver_major` VARCHAR(255) DEFAULT NULL,
  `ver_minor` VARCHAR(255) DEFAULT NULL,
  `ver_revision` VARCHAR(255) DEFAULT NULL,
  `ver_type` INT NOT NULL DEFAULT 0,
  `ver_who` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`versions_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `visit` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `v_billtype` INT DEFAULT NULL,
  `v_dtadmit` DATETIME DEFAULT NULL,
  `v_id` VARCHAR(255) DEFAULT NULL,
  `v_ptmrn` VARCHAR(255) DEFAULT NULL,
  `v_room` VARCHAR(255) DEFAULT NULL,
  `v_ward` VARCHAR(255) DEFAULT NULL,
  `v_type` INT DEFAULT NULL,
  `v_placerVisit` VARCHAR(255) DEFAULT NULL,
  `v_emr` VARCHAR(255) DEFAULT NULL,
  `v_pointofcare` VARCHAR(255) DEFAULT NULL,
  `v_heightunits` VARCHAR(255) DEFAULT NULL,
  `v_weightunits` VARCHAR(255) DEFAULT NULL,
  `v_height` DECIMAL(18,4) DEFAULT NULL,
  `v_weight` DECIMAL(18,4) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `visitins` (
  `vins_idx` INT NOT NULL AUTO_INCREMENT,
  `vins_vid` VARCHAR(255) DEFAULT NULL,
  `vins_glname` VARCHAR(255) DEFAULT NULL,
  `vins_gfname` VARCHAR(255) DEFAULT NULL,
  `vins_gmi` VARCHAR(255) DEFAULT NULL,
  `vins_gaddr1` VARCHAR(255) DEFAULT NULL,
  `vins_gaddr2` VARCHAR(255) DEFAULT NULL,
  `vins_gcity` VARCHAR(255) DEFAULT NULL,
  `vins_gcity2` VARCHAR(255) DEFAULT NULL,
  `vins_gstate` VARCHAR(255) DEFAULT NULL,
  `vins_gcountry` VARCHAR(255) DEFAULT NULL,
  `vins_gzip` VARCHAR(255) DEFAULT NULL,
  `vins_grelationship` INT DEFAULT NULL,
  `vins_workmanscomp` TINYINT(1) DEFAULT 0,
  `vins_pinsurance` INT DEFAULT NULL,
  `vins_pfname` VARCHAR(255) DEFAULT NULL,
  `vins_plname` VARCHAR(255) DEFAULT NULL,
  `vins_pmi` VARCHAR(255) DEFAULT NULL,
  `vins_pgroup` VARCHAR(255) DEFAULT NULL,
  `vins_pplancode` VARCHAR(255) DEFAULT NULL,
  `vins_ppolicy` VARCHAR(255) DEFAULT NULL,
  `vins_prelationship` INT DEFAULT NULL,
  `vins_sinsurance` INT DEFAULT NULL,
  `vins_sfname` VARCHAR(255) DEFAULT NULL,
  `vins_slname` VARCHAR(255) DEFAULT NULL,
  `vins_smi` VARCHAR(255) DEFAULT NULL,
  `vins_sgroup` VARCHAR(255) DEFAULT NULL,
  `vins_splancode` VARCHAR(255) DEFAULT NULL,
  `vins_spolicy` VARCHAR(255) DEFAULT NULL,
  `vins_srelationship` INT DEFAULT NULL,
  PRIMARY KEY (`vins_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `visittypestatic` (
  `vt_id` INT NOT NULL AUTO_INCREMENT,
  `vt_code` VARCHAR(255) DEFAULT NULL,
  `vt_desc` TEXT,
  PRIMARY KEY (`vt_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `volumeunits` (
  `volumeunits_id` INT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) DEFAULT NULL,
  `Name` VARCHAR(255) DEFAULT NULL,
  `units` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`volumeunits_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `wgrules` (
  `wg_id` INT NOT NULL AUTO_INCREMENT,
  `wg_code` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`wg_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `workstations` (
  `w_id` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `w_allowaddtests` TINYINT(1) DEFAULT 0,
  `w_code` VARCHAR(255) DEFAULT NULL,
  `w_download` TINYINT(1) DEFAULT 0,
  `w_facility` INT DEFAULT NULL,
  `w_instrument` INT DEFAULT NULL,
  `w_labelprinter` INT DEFAULT NULL,
  `w_labelscount` INT DEFAULT NULL,
  `w_labelscript` INT DEFAULT NULL,
  `w_name` VARCHAR(255) DEFAULT NULL,
  `w_referenceby` INT NOT NULL DEFAULT 0,
  `w_sampletype` INT DEFAULT NULL,
  `w_status` INT NOT NULL DEFAULT 0,
  `w_type` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`w_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xclient` (
  `xclient_id` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `xclient_code` VARCHAR(255) DEFAULT NULL,
  `xclient_dtcreated` DATETIME DEFAULT NULL,
  `xclient_facility` INT DEFAULT NULL,
  `xclient_flags` INT DEFAULT NULL,
  `xclient_guid` VARCHAR(255) DEFAULT NULL,
  `xClient_IP` VARCHAR(255) DEFAULT NULL,
  `xclient_labelprinter` VARCHAR(255) DEFAULT NULL,
  `xclient_name` VARCHAR(255) DEFAULT NULL,
  `xclient_printer` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`xclient_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xdataserver` (
  `xds_id` INT NOT NULL AUTO_INCREMENT,
  `xds_guid` VARCHAR(255) DEFAULT NULL,
  `xds_ip` VARCHAR(255) DEFAULT NULL,
  `xds_port` VARCHAR(255) DEFAULT NULL,
  `xds_name` VARCHAR(255) DEFAULT NULL,
  `xds_tls` TINYINT(1) DEFAULT 0,
  `xds_dtcreated` DATETIME DEFAULT NULL,
  PRIMARY KEY (`xds_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xfptodocloc` (
  `xfptodocloc_id` INT NOT NULL AUTO_INCREMENT,
  `xdlf_fpid` INT DEFAULT NULL,
  `xdlf_type` INT DEFAULT NULL,
  `xdlf_dlid` INT DEFAULT NULL,
  PRIMARY KEY (`xfptodocloc_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xgrptomenu` (
  `x_id` INT NOT NULL AUTO_INCREMENT,
  `x_grp` INT DEFAULT NULL,
  `x_menu` INT DEFAULT NULL,
  PRIMARY KEY (`x_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `maptoxlsx` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `facility` INT DEFAULT NULL,
  `map_code` VARCHAR(255) DEFAULT NULL,
  `map_name` VARCHAR(255) DEFAULT NULL,
  `map_desc` VARCHAR(255) DEFAULT NULL,
  `map_select` TEXT,
  `map_where` TEXT,
  `map_orderby` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xlsxtoxlab` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `map_idx` INT DEFAULT NULL,
  `key` VARCHAR(255) DEFAULT NULL,
  `value` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xlsxparameters` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `parameter` VARCHAR(255) DEFAULT NULL,
  `paramtype` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xlsxtranslator` (
  `xlsxtranslator_id` INT NOT NULL AUTO_INCREMENT,
  `xlab_type` INT DEFAULT NULL,
  `xlab_value` TEXT,
  `xlsx_name` VARCHAR(255) DEFAULT NULL,
  `xlsx_value` TEXT,
  PRIMARY KEY (`xlsxtranslator_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xltodocloc` (
  `xltodocloc_id` INT NOT NULL AUTO_INCREMENT,
  `xlp_dlid` INT DEFAULT NULL,
  `xlp_lpid` INT DEFAULT NULL,
  `xlp_type` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`xltodocloc_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xmedtodrug` (
  `xmd_idx` INT NOT NULL AUTO_INCREMENT,
  `xmd_pmed_idx` INT DEFAULT NULL,
  `xmd_drugp_idx` INT DEFAULT NULL,
  PRIMARY KEY (`xmd_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xmedtomet` (
  `xmedtomet_id` INT NOT NULL AUTO_INCREMENT,
  `med` INT DEFAULT NULL,
  `met` INT DEFAULT NULL,
  PRIMARY KEY (`xmedtomet_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xoets` (
  `xoe_idx` INT NOT NULL AUTO_INCREMENT,
  `lastmodified` DATETIME,
  `xoe_allowpriority` TINYINT(1) DEFAULT 0,
  `xoe_facility` INT DEFAULT NULL,
  `xoe_order` INT DEFAULT NULL,
  `xoe_requires_approval` TINYINT(1) DEFAULT 0,
  `xoe_tab` INT DEFAULT NULL,
  `xoe_tscode` VARCHAR(255) DEFAULT NULL,
  `xoe_tsname` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`xoe_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xordtoicd` (
  `x_idx` INT NOT NULL AUTO_INCREMENT,
  `x_icd` VARCHAR(255) DEFAULT NULL,
  `x_oid` INT DEFAULT NULL,
  PRIMARY KEY (`x_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xpantosid` (
  `xpan_id` INT NOT NULL AUTO_INCREMENT,
  `xpan_sid` INT DEFAULT NULL,
  PRIMARY KEY (`xpan_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xpantotest` (
  `xpantotest_id` INT NOT NULL AUTO_INCREMENT,
  `x_panid` INT DEFAULT NULL,
  `x_testid` INT DEFAULT NULL,
  PRIMARY KEY (`xpantotest_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xportalclient` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `location_id` INT DEFAULT NULL,
  `Addr1` VARCHAR(255) DEFAULT NULL,
  `Addr2` VARCHAR(255) DEFAULT NULL,
  `Attributes` INT DEFAULT NULL,
  `City` VARCHAR(255) DEFAULT NULL,
  `ClientId` VARCHAR(255) DEFAULT NULL,
  `ClientUid` VARCHAR(255) DEFAULT NULL,
  `facility` INT DEFAULT NULL,
  `InstDT` DATETIME DEFAULT NULL,
  `lastmodified` DATETIME,
  `License` VARCHAR(255) DEFAULT NULL,
  `LicenseExp` DATETIME DEFAULT NULL,
  `Name` VARCHAR(255) DEFAULT NULL,
  `Physician` INT DEFAULT NULL,
  `ServerUid` VARCHAR(255) DEFAULT NULL,
  `State` VARCHAR(255) DEFAULT NULL,
  `Zip` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xportalclientcompendium` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `clientUid` VARCHAR(255) DEFAULT NULL,
  `testid` INT DEFAULT NULL,
  `order` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xportalicd` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `clientUid` VARCHAR(255) DEFAULT NULL,
  `Code` VARCHAR(255) DEFAULT NULL,
  `Description` TEXT,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xportalphysicians` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `ClientUid` VARCHAR(255) DEFAULT NULL,
  `PhysicianCode` VARCHAR(255) DEFAULT NULL,
  `PhysicianFirstName` VARCHAR(255) DEFAULT NULL,
  `PhysicianId` INT DEFAULT NULL,
  `PhysicianLastName` VARCHAR(255) DEFAULT NULL,
  `PhysicianMiddle` VARCHAR(255) DEFAULT NULL,
  `PhysicianNPI` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xportalrequired` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `ClientUid` VARCHAR(255) DEFAULT NULL,
  `fdefault` VARCHAR(255) DEFAULT NULL,
  `fdto` VARCHAR(255) DEFAULT NULL,
  `fid` INT DEFAULT NULL,
  `field_description` TEXT,
  `frequired` TINYINT(1) DEFAULT 0,
  `ftag` VARCHAR(255) DEFAULT NULL,
  `fvisible` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xportalrequireddefault` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `clientUid` VARCHAR(255) DEFAULT NULL,
  `fdefault` VARCHAR(255) DEFAULT NULL,
  `fdto` VARCHAR(255) DEFAULT NULL,
  `fid` INT DEFAULT NULL,
  `field_description` TEXT,
  `frequired` TINYINT(1) DEFAULT 0,
  `ftag` VARCHAR(255) DEFAULT NULL,
  `fvisible` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xportalusers` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `clientUid` VARCHAR(255) DEFAULT NULL,
  `Uid` INT DEFAULT NULL,
  `userCode` VARCHAR(255) DEFAULT NULL,
  `userFname` VARCHAR(255) DEFAULT NULL,
  `userLname` VARCHAR(255) DEFAULT NULL,
  `userLogin` VARCHAR(255) DEFAULT NULL,
  `userPassword` VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xref_wstotest` (
  `x_wstotestid` INT NOT NULL AUTO_INCREMENT,
  `x_testid` INT DEFAULT NULL,
  `x_wid` INT DEFAULT NULL,
  PRIMARY KEY (`x_wstotestid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xrptodocloc` (
  `xrptodocloc_id` INT NOT NULL AUTO_INCREMENT,
  `xdl_dlid` INT DEFAULT NULL,
  `xdl_rpid` INT DEFAULT NULL,
  `xdl_type` INT DEFAULT NULL,
  PRIMARY KEY (`xrptodocloc_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xrsars` (
  `x_idx` INT NOT NULL AUTO_INCREMENT,
  `x_arsid` INT DEFAULT NULL,
  `x_devid` INT DEFAULT NULL,
  `x_flagid` INT DEFAULT NULL,
  `x_rsid` INT DEFAULT NULL,
  PRIMARY KEY (`x_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xrspr` (
  `x_idx` INT NOT NULL AUTO_INCREMENT,
  `x_poid` INT DEFAULT NULL,
  `x_tspid` INT DEFAULT NULL,
  `x_rs` INT DEFAULT NULL,
  `x_rsord` INT DEFAULT NULL,
  PRIMARY KEY (`x_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xsamptodoc` (
  `xsamptodoc_id` INT NOT NULL AUTO_INCREMENT,
  `x_docid` INT DEFAULT NULL,
  `x_sid` INT DEFAULT NULL,
  PRIMARY KEY (`xsamptodoc_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xsamptoicd` (
  `xsamptoicd_id` INT NOT NULL AUTO_INCREMENT,
  `x_icd` VARCHAR(255) DEFAULT NULL,
  `x_seq` INT DEFAULT NULL,
  `x_sid` INT DEFAULT NULL,
  PRIMARY KEY (`xsamptoicd_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xtspo` (
  `x_idx` INT NOT NULL AUTO_INCREMENT,
  `x_pid` INT DEFAULT NULL,
  `x_pts` INT DEFAULT NULL,
  `x_ptsorder` INT DEFAULT NULL,
  PRIMARY KEY (`x_idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xtsrs` (
  `xtsrs_id` INT NOT NULL AUTO_INCREMENT,
  `x_order` INT DEFAULT NULL,
  `x_rs` INT DEFAULT NULL,
  `x_ts` INT DEFAULT NULL,
  PRIMARY KEY (`xtsrs_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `xwsres` (
  `x_id` INT NOT NULL AUTO_INCREMENT,
  `x_rsid` INT DEFAULT NULL,
  `x_wid` INT DEFAULT NULL,
  PRIMARY KEY (`x_id`)
) DEFAULT CHARSET=utf8;

-- DashBoard.SampleStatus.cs asks the server whether a container is reported, from three counts: the
-- sample's orders, those orders with a reported out-list row, the sample's reported out-list
-- rows. Reported means a sample report went out, or every order was reported; the screen
-- compares the answer with the text 'false'.
CREATE FUNCTION IF NOT EXISTS `ContainerIsReported`(orders INT, ordersReported INT, sampleReported INT)
RETURNS VARCHAR(5) DETERMINISTIC
RETURN IF(sampleReported > 0 OR (orders > 0 AND ordersReported >= orders), 'true', 'false');
