-- The lab-wide lookup database (named `commonxlab` by db/load.sh): the ICD catalogue (IcdModel),
-- the medical-necessity rules per state and CPT (MedicalNecessityModel, which also names it as
-- `commonxlab`.`medicalnecessity` from the main database) and the US states (UsStateModel).
-- No database name is written here, so the file loads into any database; the state rows use
-- INSERT IGNORE, so loading it again adds nothing. ICD codes and rules are entered in xLab
-- (Utilities > Maintenance > ICD-9 / Medical Necessity) or imported.

CREATE TABLE IF NOT EXISTS `icd` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `icd_code` VARCHAR(20) DEFAULT NULL,
  `icd_desc` TEXT,
  `lastmodified` DATETIME DEFAULT NULL,
  PRIMARY KEY (`idx`),
  KEY (`icd_code`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `medicalnecessity` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `state` VARCHAR(2) DEFAULT NULL,
  `cpt` VARCHAR(20) DEFAULT NULL,
  `icd` VARCHAR(20) DEFAULT NULL,
  `frequency` INT NOT NULL DEFAULT 0,
  `experimental` TINYINT(1) DEFAULT 0,
  PRIMARY KEY (`idx`),
  KEY (`cpt`)
) DEFAULT CHARSET=utf8;

-- abbr is the postal code, code the FIPS state code.
CREATE TABLE IF NOT EXISTS `states` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `state` VARCHAR(40) DEFAULT NULL,
  `abbr` VARCHAR(2) DEFAULT NULL,
  `code` VARCHAR(2) DEFAULT NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

INSERT IGNORE INTO `states` (`idx`, `state`, `abbr`, `code`) VALUES
(1, 'Alabama', 'AL', '01'), (2, 'Alaska', 'AK', '02'), (3, 'Arizona', 'AZ', '04'),
(4, 'Arkansas', 'AR', '05'), (5, 'California', 'CA', '06'), (6, 'Colorado', 'CO', '08'),
(7, 'Connecticut', 'CT', '09'), (8, 'Delaware', 'DE', '10'), (9, 'District of Columbia', 'DC', '11'),
(10, 'Florida', 'FL', '12'), (11, 'Georgia', 'GA', '13'), (12, 'Hawaii', 'HI', '15'),
(13, 'Idaho', 'ID', '16'), (14, 'Illinois', 'IL', '17'), (15, 'Indiana', 'IN', '18'),
(16, 'Iowa', 'IA', '19'), (17, 'Kansas', 'KS', '20'), (18, 'Kentucky', 'KY', '21'),
(19, 'Louisiana', 'LA', '22'), (20, 'Maine', 'ME', '23'), (21, 'Maryland', 'MD', '24'),
(22, 'Massachusetts', 'MA', '25'), (23, 'Michigan', 'MI', '26'), (24, 'Minnesota', 'MN', '27'),
(25, 'Mississippi', 'MS', '28'), (26, 'Missouri', 'MO', '29'), (27, 'Montana', 'MT', '30'),
(28, 'Nebraska', 'NE', '31'), (29, 'Nevada', 'NV', '32'), (30, 'New Hampshire', 'NH', '33'),
(31, 'New Jersey', 'NJ', '34'), (32, 'New Mexico', 'NM', '35'), (33, 'New York', 'NY', '36'),
(34, 'North Carolina', 'NC', '37'), (35, 'North Dakota', 'ND', '38'), (36, 'Ohio', 'OH', '39'),
(37, 'Oklahoma', 'OK', '40'), (38, 'Oregon', 'OR', '41'), (39, 'Pennsylvania', 'PA', '42'),
(40, 'Rhode Island', 'RI', '44'), (41, 'South Carolina', 'SC', '45'), (42, 'South Dakota', 'SD', '46'),
(43, 'Tennessee', 'TN', '47'), (44, 'Texas', 'TX', '48'), (45, 'Utah', 'UT', '49'),
(46, 'Vermont', 'VT', '50'), (47, 'Virginia', 'VA', '51'), (48, 'Washington', 'WA', '53'),
(49, 'West Virginia', 'WV', '54'), (50, 'Wisconsin', 'WI', '55'), (51, 'Wyoming', 'WY', '56');
