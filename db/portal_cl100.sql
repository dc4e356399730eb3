-- The seeded web portal client 100's own rows, loaded into cl100 after portal_client.sql
-- (db/load.sh): its physician DOC1, whom xLab's seed holds as the client's physician too
-- (xlab_seed_system.sql), its user (admin, password admin, every permission) and the
-- relationships the screen copies from xLab's seed (the seed has no races).
INSERT INTO `physicians` (`Physician_code`, `Physician_upin`, `Physician_lname`, `Physician_fname`, `Physician_mname`, `Enabled`) VALUES
  ('DOC1', 'UPIN0001', 'Smith', 'John', NULL, 1);
INSERT INTO `user` (`enabled`, `user_code`, `user_fname`, `user_lname`, `full_name`, `username`, `password`, `action_name`, `permissions`) VALUES
  (1, 'ADMIN', 'Portal', 'Administrator', 'Portal Administrator', 'admin',
   '100000:Ihkeodtxb4a93QyE+zXOaR2AviiXgG5K:HWEDkB1gHXXyJledZYiv5QMFzas=', '/portal/inbox', 511);
INSERT INTO `relationships` (`Code`, `Desc`) VALUES ('S', 'Self'), ('SP', 'Spouse'), ('C', 'Child'), ('O', 'Other');
