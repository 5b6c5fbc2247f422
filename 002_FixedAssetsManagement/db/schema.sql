-- Tables of the Fixed Assets Management site, in plain T-SQL that SQL Server runs as it is.
create table ERP_Users (UserID varchar(20) not null primary key, Pwd varchar(100));
create table ERP_LoginSessions (SessionID varchar(40) not null primary key, UserID varchar(20), HostName varchar(100), IPAddress varchar(50), LoginTime datetime);
create table ERP_Store_ItemMaster (Code varchar(20) not null primary key, Name varchar(100), FixedAssets int);
create table ERP_Vendor (Code varchar(20) not null primary key, Name varchar(100));
create table ERP_commoncontacts (Code varchar(20) not null primary key, Name varchar(100));
create table ERP_Patients (PatNo varchar(20) not null primary key, Name varchar(100), Age int, Sex varchar(10), RoomNo varchar(20));
create table ERP_FA_LocationMasterNew (ACode varchar(20) not null primary key, LocName varchar(100));
create table ERP_FA_FixedAssets (Code varchar(20) not null primary key, Description varchar(200), ICode varchar(20), ModelNo varchar(50), SERIAL varchar(50), Make varchar(50), BatchNo varchar(50), OurSNO varchar(50), CURRLOC varchar(100), CurrLocCode varchar(20), FACost float, FALife float, AfterLifeCost float, CostingDate datetime);
create table ERP_FA_LocationTR (Code varchar(20) not null primary key, FACode varchar(20), Location varchar(20), ChangeReason varchar(200), FromDate datetime, ChangeDate datetime);
create table ERP_FA_AMCS (Code varchar(20) not null primary key, FACode varchar(20), Vendor varchar(20), StartDate datetime, EndDate datetime, VRefNo varchar(50), Remarks varchar(200), SerContractTyp varchar(50), IDate datetime);
create table ERP_FA_UserTR (Code varchar(20) not null primary key, FACode varchar(20), FromTime datetime, ToTime datetime, UserName varchar(100), Remarks varchar(200), PatNo varchar(20));
create table ERP_FA_Complaints (Code varchar(20) not null primary key, FACode varchar(20), Vendor varchar(20), Remarks varchar(200), IDate datetime, ExpResolveDate datetime, CompleteDate datetime);
