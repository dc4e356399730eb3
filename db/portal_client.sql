-- Template of a web portal client's database (`cl` + client id, e.g. cl100): its patients,
-- visits, samples and test orders, its lists and settings, its users. Tables and columns as
-- 022_WebPortalServices and 024_WebPortalUI spell them. No database name is written here, so the
-- file loads into any database. The default rows of a client follow the tables; a new client's
-- users, physicians, races and relationships are written by xLab's Web Portal screen (the seeded
-- client 100's are in portal_cl100.sql).

CREATE TABLE IF NOT EXISTS `patient` (
  `Patient_id` INT NOT NULL AUTO_INCREMENT,
  `Patient_mrn` VARCHAR(30) NOT NULL,
  `Patient_ssn` VARCHAR(12) NULL,
  `Patient_dob` DATETIME NULL,
  `Patient_sex` VARCHAR(1) NULL,
  `Patient_maiden` VARCHAR(30) NULL,
  `Patient_lname` VARCHAR(100) NULL,
  `Patient_fname` VARCHAR(100) NULL,
  `Patient_initial` VARCHAR(1) NULL,
  `Patient_race` VARCHAR(4) NULL,
  `Patient_ethnicity` VARCHAR(2) NULL,
  `Addr1` VARCHAR(60) NULL,
  `Addr2` VARCHAR(60) NULL,
  `City` VARCHAR(60) NULL,
  `State` VARCHAR(2) NULL,
  `Zip` VARCHAR(10) NULL,
  `Country` VARCHAR(20) NULL,
  `Homephone` VARCHAR(14) NULL,
  `Workphone` VARCHAR(14) NULL,
  `Cellphone` VARCHAR(14) NULL,
  `Email` VARCHAR(60) NULL,
  `Island` VARCHAR(30) NULL,
  `primary_physician` INT NULL,
  PRIMARY KEY (`Patient_id`),
  UNIQUE KEY `Patient_mrn` (`Patient_mrn`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `visit` (
  `Idx` INT NOT NULL AUTO_INCREMENT,
  `Visitid` VARCHAR(30) NULL,
  `Patientid` INT NOT NULL,
  `Patient_mrn` VARCHAR(30) NULL,
  `HeightUnits` VARCHAR(10) NULL,
  `Height` VARCHAR(10) NULL,
  `WeightUnits` VARCHAR(10) NULL,
  `Weight` VARCHAR(10) NULL,
  `Room` VARCHAR(20) NULL,
  `Ward` VARCHAR(20) NULL,
  `Admitdatetime` DATETIME NULL,
  `BillingCode` INT NULL,
  PRIMARY KEY (`Idx`),
  UNIQUE KEY `Visitid` (`Visitid`),
  KEY `Patientid` (`Patientid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `visitinsurance` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `visit` INT NOT NULL,
  `glastname` VARCHAR(100) NULL,
  `gfirstname` VARCHAR(100) NULL,
  `gmi` VARCHAR(1) NULL,
  `gaddr1` VARCHAR(60) NULL,
  `gaddr2` VARCHAR(60) NULL,
  `gcity` VARCHAR(60) NULL,
  `gstate` VARCHAR(2) NULL,
  `gzip` VARCHAR(10) NULL,
  `grelationship` VARCHAR(4) NULL,
  `workmanscomp` TINYINT(1) NOT NULL DEFAULT 0,
  `pinsid` INT NULL,
  `pgroupnumber` VARCHAR(30) NULL,
  `pplancode` VARCHAR(30) NULL,
  `ppolicynumber` VARCHAR(30) NULL,
  `pfirstname` VARCHAR(100) NULL,
  `plastname` VARCHAR(100) NULL,
  `pmi` VARCHAR(1) NULL,
  `prelationship` VARCHAR(4) NULL,
  `sinsid` INT NULL,
  `sgroupnumber` VARCHAR(30) NULL,
  `splancode` VARCHAR(30) NULL,
  `spolicynumber` VARCHAR(30) NULL,
  `sfirstname` VARCHAR(100) NULL,
  `slastname` VARCHAR(100) NULL,
  `smi` VARCHAR(1) NULL,
  `srelationship` VARCHAR(4) NULL,
  PRIMARY KEY (`idx`),
  KEY `visit` (`visit`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `sample` (
  `Sid` INT NOT NULL AUTO_INCREMENT,
  `Sample_id` VARCHAR(30) NOT NULL,
  `visit_rn` VARCHAR(30) NULL,
  `Visit_id` INT NULL,
  `Patient_id` INT NULL,
  `Placer` VARCHAR(30) NULL,
  `Filler` VARCHAR(30) NULL,
  `Status` VARCHAR(2) NULL,
  `Fasting` TINYINT(1) NOT NULL DEFAULT 0,
  `Collectedby` INT NULL,
  `Orderedby` INT NULL,
  `Dtordered` DATETIME NULL,
  `patient_mrn` VARCHAR(30) NULL,
  `Ordering_provider` INT NULL,
  `Dtcollected` DATETIME NULL,
  `reviewed` TINYINT(1) NOT NULL DEFAULT 0,
  `dt_reviewed` DATETIME NULL,
  PRIMARY KEY (`Sid`),
  UNIQUE KEY `Sample_id` (`Sample_id`),
  KEY `Visit_id` (`Visit_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `orders` (
  `order_id` INT NOT NULL AUTO_INCREMENT,
  `sample_sid` INT NOT NULL,
  `test` INT NOT NULL,
  `requestor_identifier` INT NULL,
  `requested_timestamp` DATETIME NULL,
  `collected_timestamp` DATETIME NULL,
  `collector_identifier` INT NULL,
  `received_timestamp` DATETIME NULL,
  `reported_timestamp` DATETIME NULL,
  `specimen_source` VARCHAR(30) NULL,
  `ordering_provider` INT NULL,
  `status` VARCHAR(2) NULL,
  `fasting` TINYINT(1) NOT NULL DEFAULT 0,
  `priority` VARCHAR(2) NULL,
  PRIMARY KEY (`order_id`),
  KEY `sample_sid` (`sample_sid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `order_icd` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `oid` INT NOT NULL,
  `icd_idx` INT NOT NULL,
  `sid` INT NOT NULL,
  PRIMARY KEY (`idx`),
  KEY `oid` (`oid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `sample_meds` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `sid` INT NOT NULL,
  `med_idx` INT NULL,
  `hrs` INT NULL,
  PRIMARY KEY (`idx`),
  KEY `sid` (`sid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `sample_reports` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `sid` INT NOT NULL,
  `report` LONGBLOB NULL,
  PRIMARY KEY (`idx`),
  KEY `sid` (`sid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `aoe_questions` (
  `aoeq_id` INT NOT NULL AUTO_INCREMENT,
  `aoeq_code` VARCHAR(20) NULL,
  `aoeq_uid` BIGINT NOT NULL,
  `aoeq_text` VARCHAR(255) NULL,
  `aoeq_ui` VARCHAR(20) NULL,
  `aoeq_options` TEXT NULL,
  `aoeq_shared` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`aoeq_id`),
  KEY `aoeq_uid` (`aoeq_uid`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `aoe_test_questions` (
  `aoetq_id` INT NOT NULL AUTO_INCREMENT,
  `aoetq_test_id` INT NOT NULL,
  `aoetq_question_uid` BIGINT NOT NULL,
  `aoetq_required` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`aoetq_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `medications` (
  `Idx` INT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(100) NOT NULL,
  PRIMARY KEY (`Idx`),
  UNIQUE KEY `Name` (`Name`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `physicians` (
  `Physician_id` INT NOT NULL AUTO_INCREMENT,
  `Physician_code` VARCHAR(12) NOT NULL,
  `Physician_upin` VARCHAR(21) NOT NULL,
  `Physician_lname` VARCHAR(100) NULL,
  `Physician_fname` VARCHAR(100) NULL,
  `Physician_mname` VARCHAR(20) NULL,
  `Enabled` TINYINT(1) NOT NULL DEFAULT 1,
  PRIMARY KEY (`Physician_id`),
  UNIQUE KEY `Physician_code` (`Physician_code`),
  UNIQUE KEY `Physician_upin` (`Physician_upin`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `races` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `code` VARCHAR(4) NOT NULL,
  `desc` VARCHAR(60) NULL,
  `type` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `ethnic_group` (
  `eg_id` INT NOT NULL AUTO_INCREMENT,
  `eg_code` VARCHAR(2) NOT NULL,
  `eg_name` VARCHAR(60) NULL,
  PRIMARY KEY (`eg_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `relationships` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(4) NOT NULL,
  `Desc` VARCHAR(60) NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `icd` (
  `Idx` INT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(15) NOT NULL,
  `Description` VARCHAR(200) NULL,
  PRIMARY KEY (`Idx`),
  UNIQUE KEY `Code` (`Code`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `insurance` (
  `Idx` INT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(100) NOT NULL,
  `Addr1` VARCHAR(60) NULL,
  `Addr2` VARCHAR(60) NULL,
  `City` VARCHAR(60) NULL,
  `State` VARCHAR(2) NULL,
  `Zip` VARCHAR(10) NULL,
  `Phone` VARCHAR(20) NULL,
  `Fax` VARCHAR(20) NULL,
  `Contact` VARCHAR(60) NULL,
  `CarrierCode` VARCHAR(20) NULL,
  PRIMARY KEY (`Idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `billingtype` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `code` VARCHAR(10) NOT NULL,
  `desc` VARCHAR(60) NULL,
  `req_insurance` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `systests` (
  `ts_id` INT NOT NULL AUTO_INCREMENT,
  `ts_order` INT NOT NULL DEFAULT 0,
  `ts_name` VARCHAR(60) NULL,
  `ts_code` VARCHAR(20) NOT NULL,
  `ts_container` VARCHAR(60) NULL,
  `ts_instructions` VARCHAR(255) NULL,
  `ts_visible` TINYINT(1) NOT NULL DEFAULT 1,
  `ts_requires_approval` TINYINT(1) NOT NULL DEFAULT 0,
  `ts_supports_priority` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`ts_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `systest_priority` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `code` VARCHAR(2) NOT NULL,
  `desc` VARCHAR(60) NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

-- Settings by module: system_settings (Y/N flags, formats, ACCNO_GENERATE), and the code lists
-- genders, height_units, weight_units (name = code, value = text).
CREATE TABLE IF NOT EXISTS `param` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `module_name` VARCHAR(40) NOT NULL,
  `name` VARCHAR(40) NOT NULL,
  `value` VARCHAR(255) NULL,
  `description` VARCHAR(255) NULL,
  PRIMARY KEY (`id`),
  UNIQUE KEY `module_name` (`module_name`, `name`)
) DEFAULT CHARSET=utf8;

-- Order form fields: fid is the field's metadata tag (e.g. Patient_Patient_lname).
CREATE TABLE IF NOT EXISTS `requiredfields` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `fdto` VARCHAR(40) NOT NULL,
  `ftag` VARCHAR(60) NULL,
  `fdefault` VARCHAR(60) NOT NULL DEFAULT '',
  `frequired` TINYINT(1) NOT NULL DEFAULT 0,
  `fvisible` TINYINT(1) NOT NULL DEFAULT 1,
  `fid` VARCHAR(60) NOT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `user` (
  `user_id` INT NOT NULL AUTO_INCREMENT,
  `enabled` TINYINT(1) NOT NULL DEFAULT 1,
  `user_code` VARCHAR(12) NOT NULL,
  `user_fname` VARCHAR(100) NULL,
  `user_lname` VARCHAR(100) NULL,
  `full_name` VARCHAR(201) NULL,
  `username` VARCHAR(20) NOT NULL,
  `password` VARCHAR(255) NOT NULL,
  `action_name` VARCHAR(60) NULL,
  `permissions` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`user_id`),
  UNIQUE KEY `user_code` (`user_code`),
  UNIQUE KEY `username` (`username`)
) DEFAULT CHARSET=utf8;

-- Menu entries, shown to users whose permissions share a bit with Permission.
CREATE TABLE IF NOT EXISTS `navstrip` (
  `Idx` INT NOT NULL AUTO_INCREMENT,
  `Title` VARCHAR(40) NOT NULL,
  `Url` VARCHAR(60) NULL,
  `Parent` INT NOT NULL DEFAULT 0,
  `Order` INT NOT NULL DEFAULT 0,
  `Permission` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`Idx`)
) DEFAULT CHARSET=utf8;

-- Record number counters (type ACCNO: the accession numbers of samples).
CREATE TABLE IF NOT EXISTS `autonumber` (
  `type` VARCHAR(20) NOT NULL,
  `prefix` VARCHAR(10) NOT NULL DEFAULT '',
  `value` BIGINT NOT NULL DEFAULT 0,
  PRIMARY KEY (`type`)
) DEFAULT CHARSET=utf8;

-- The schema version xLab's portal tools read.
CREATE TABLE IF NOT EXISTS `db_schema` (
  `version` VARCHAR(20) NULL,
  `schema_version` VARCHAR(20) NULL
) DEFAULT CHARSET=utf8;

-- Default rows of a client.
INSERT INTO `db_schema` (`version`, `schema_version`) VALUES ('21050701', '21050701');
INSERT INTO `autonumber` (`type`, `prefix`, `value`) VALUES ('ACCNO', 'W', 100000);
INSERT INTO `param` (`module_name`, `name`, `value`, `description`) VALUES
  ('system_settings', 'dateformat', 'MM/dd/yyyy', 'Date format'),
  ('system_settings', 'timeformat', 'HH:mm', 'Time format'),
  ('system_settings', 'require_insurance', 'N', 'Require insurance based on billing type'),
  ('system_settings', 'require_icd', 'N', 'Require at least one ICD per test order'),
  ('system_settings', 'carrymeds', 'N', 'Carry forward previous medications'),
  ('system_settings', 'carryforwardvisit', 'N', 'Carry forward previous insurance'),
  ('system_settings', 'readonly_auto_rn', 'N', 'Prevent manual entry of record numbers'),
  ('system_settings', 'use_encounters', 'Y', 'Enable usage of encounters/visits'),
  ('system_settings', 'ACCNO_GENERATE', '0', 'Accession numbers: 0 counts up, else time based'),
  ('genders', 'M', 'Male', NULL),
  ('genders', 'F', 'Female', NULL),
  ('genders', 'U', 'Unknown', NULL),
  ('height_units', 'in', 'Inches', NULL),
  ('height_units', 'cm', 'Centimeters', NULL),
  ('weight_units', 'lb', 'Pounds', NULL),
  ('weight_units', 'kg', 'Kilograms', NULL);
INSERT INTO `requiredfields` (`fdto`, `ftag`, `fdefault`, `frequired`, `fvisible`, `fid`) VALUES
  ('Patient', 'Patient_lname', '', 1, 1, 'Patient_Patient_lname'),
  ('Patient', 'Patient_fname', '', 1, 1, 'Patient_Patient_fname'),
  ('Patient', 'Patient_dob', '', 1, 1, 'Patient_Patient_dob'),
  ('Patient', 'Patient_sex', '', 1, 1, 'Patient_Patient_sex');
INSERT INTO `navstrip` (`Idx`, `Title`, `Url`, `Parent`, `Order`, `Permission`) VALUES
  (1, 'Orders', '/portal/orders', 0, 1, 1),
  (2, 'Collections', '/portal/collections', 0, 2, 2),
  (3, 'Inbox', '/portal/inbox', 0, 3, 4),
  (4, 'Dashboard', '/portal/dashboard', 0, 4, 8),
  (5, 'Admin', NULL, 0, 5, 16),
  (6, 'Users', '/portal/admin/users', 5, 1, 64),
  (7, 'Physicians', '/portal/admin/physicians', 5, 2, 128),
  (8, 'Settings', '/portal/admin/settings', 5, 3, 256),
  (9, 'Logout', '/auth/logout', 0, 6, 32),
  (10, 'Patients', '/portal/admin/patients', 5, 4, 16);
INSERT INTO `ethnic_group` (`eg_code`, `eg_name`) VALUES ('H', 'Hispanic'), ('N', 'Not Hispanic'), ('U', 'Unknown');
INSERT INTO `billingtype` (`code`, `desc`, `req_insurance`) VALUES ('C', 'Client', 0), ('I', 'Insurance', 1), ('P', 'Patient', 0);
INSERT INTO `systest_priority` (`code`, `desc`) VALUES ('RR', 'Routine'), ('ST', 'Stat');
INSERT INTO `systests` (`ts_id`, `ts_order`, `ts_name`, `ts_code`, `ts_container`, `ts_visible`, `ts_supports_priority`) VALUES
  (1, 1, 'Glucose', 'GLU', 'Gray top', 1, 1),
  (2, 2, 'Complete blood count', 'CBC', 'Lavender top', 1, 1),
  (3, 3, 'Lipid panel', 'LIPID', 'Gold top', 1, 0);
INSERT INTO `medications` (`Name`) VALUES ('Aspirin'), ('Metformin');
INSERT INTO `icd` (`Code`, `Description`) VALUES
  ('E11.9', 'Type 2 diabetes mellitus without complications'),
  ('I10', 'Essential (primary) hypertension');
