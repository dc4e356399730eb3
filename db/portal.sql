-- The web portal's own database (named `portal` by db/load.sh): its clients, the LORVOLIX
-- credential of each, the customer's branding, and portal-wide settings. No database name is
-- written here, so the file loads into any database. Seed rows at the end.

CREATE TABLE IF NOT EXISTS `clients` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `client_id` VARCHAR(10) NOT NULL,
  `client_uid` VARCHAR(40) NULL,
  `db_name` VARCHAR(64) NOT NULL,
  PRIMARY KEY (`idx`),
  UNIQUE KEY `client_id` (`client_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `lorvolix_credentials` (
  `cred_id` INT NOT NULL AUTO_INCREMENT,
  `client_idx` INT NOT NULL,
  `password` VARCHAR(100) NOT NULL,
  PRIMARY KEY (`cred_id`)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS `customer` (
  `idx` INT NOT NULL AUTO_INCREMENT,
  `logo` LONGBLOB NULL,
  `logo_content_type` VARCHAR(60) NULL,
  `tag_lines` BLOB NULL,
  `ad_lines` BLOB NULL,
  PRIMARY KEY (`idx`)
) DEFAULT CHARSET=utf8;

-- Portal-wide settings, shaped like a client's param table; lorvolix/base_url is the address
-- of the LORVOLIX service.
CREATE TABLE IF NOT EXISTS `param` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `module_name` VARCHAR(40) NOT NULL,
  `name` VARCHAR(40) NOT NULL,
  `value` VARCHAR(255) NULL,
  `description` VARCHAR(255) NULL,
  PRIMARY KEY (`id`),
  UNIQUE KEY `module_name` (`module_name`, `name`)
) DEFAULT CHARSET=utf8;

-- Seed: client 100 (database cl100) with its LORVOLIX credential, the LORVOLIX address of
-- stubs/LORVOLIX, the customer's tag line.
INSERT INTO `clients` (`idx`, `client_id`, `client_uid`, `db_name`) VALUES
  (1, '100', '6f1c1f0e-0c57-4d4b-9a7e-2f7f6a0c0100', 'cl100');
INSERT INTO `lorvolix_credentials` (`client_idx`, `password`) VALUES (1, 'lorvolix-100');
INSERT INTO `customer` (`tag_lines`, `ad_lines`) VALUES ('Clinical laboratory web portal', '');
INSERT INTO `param` (`module_name`, `name`, `value`, `description`) VALUES
  ('lorvolix', 'base_url', 'http://127.0.0.1:5078/', 'Address of the LORVOLIX service');
