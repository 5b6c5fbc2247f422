-- Seed rows for the SQL Server stand-in: only what no page of this module creates. Runs once on a new database.
-- User admin, password admin123, stored as vbcommon.GetEncryptedPassword makes it (UTF-8 bytes in hex).
insert into ERP_Users (UserID, Pwd) values ('admin', convert_from(decode('C3B865C2B53623C2B121C3BD34C3AE5426C387E28099C3A5C3833AC3B8C38227', 'hex'), 'UTF8'));
insert into ERP_Store_ItemMaster (Code, Name, FixedAssets) values ('IT001', 'Infusion Pump', 1), ('IT002', 'ECG Monitor', 1), ('IT003', 'Wheel Chair', 1), ('IT004', 'Printer Paper', 0);
insert into ERP_Vendor (Code, Name) values ('V001', 'MediServ Ltd'), ('V002', 'CarePlus Services');
insert into ERP_commoncontacts (Code, Name) values ('V001', 'MediServ Ltd'), ('V002', 'CarePlus Services');
insert into ERP_Patients (PatNo, Name, Age, Sex, RoomNo) values ('P0001', 'Ravi Kumar', 45, 'M', 'R101'), ('P0002', 'Anita Das', 32, 'F', 'R205');
-- The locations and assets the complaints refer to.
insert into ERP_FA_LocationMasterNew (ACode, LocName) values ('LC0001', 'ICU'), ('LC0002', 'Ward A');
insert into ERP_FA_FixedAssets (Code, Description, ICode, ModelNo, SERIAL, Make, CurrLocCode, FACost, FALife, AfterLifeCost) values
  ('FA000001', 'Infusion Pump 1', 'IT001', 'IP-200', 'S1001', 'Medex', 'LC0001', 45000, 5, 5000),
  ('FA000002', 'ECG Monitor 1', 'IT002', 'EM-10', 'S2001', 'Cardia', 'LC0002', 90000, 7, 9000),
  ('FA000003', 'Wheel Chair 1', 'IT003', 'WC-1', 'S3001', 'Movo', 'LC0002', 8000, 4, 500);
insert into ERP_FA_Complaints (Code, FACode, Vendor, Remarks, IDate, ExpResolveDate, CompleteDate) values
  ('CP0001', 'FA000001', 'V001', 'Pump alarm not working', current_date - 2, current_date + 3, null),
  ('CP0002', 'FA000002', 'V002', 'Display flickers', current_date - 10, current_date - 5, current_date - 6),
  ('CP0003', 'FA000003', 'V001', 'Wheel jammed', current_date, current_date + 1, null);
