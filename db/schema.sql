-- The main database's tables and stored procedures, in MariaDB's dialect (the stand-in of SQL
-- Server runs it in MSSQL mode). Values are text in utf8mb4.

-- Password policy
CREATE TABLE TP_AccountPolicy (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  maxPwdAge INT NOT NULL
);

-- Users
CREATE TABLE Users (
  UserID VARCHAR(50) NOT NULL PRIMARY KEY,
  UserName VARCHAR(100) NULL,
  OrgID BIGINT NOT NULL DEFAULT 0,
  PositionID INT NOT NULL DEFAULT 0,
  Mobil VARCHAR(50) NULL,
  Email VARCHAR(200) NULL,
  RTXNo VARCHAR(50) NULL,
  Password VARCHAR(200) NULL,
  Password2 VARCHAR(200) NULL,
  PwdLastSet DATETIME NULL,
  PwdExpires DATETIME NULL,
  UserAccountControl INT NOT NULL DEFAULT 0,
  UserMustChangePasswordOnNextLogon BIT NOT NULL DEFAULT 0
);

-- New users staged for import: procedure TempAddNewUser moves those not yet in Users there.
CREATE TABLE AddNewUser (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserID VARCHAR(50) NOT NULL,
  UserName VARCHAR(100) NULL
);

CREATE TABLE Ba_PwdRuleException (
  UserID VARCHAR(50) NOT NULL,
  ExceptionType INT NOT NULL,
  PRIMARY KEY (UserID, ExceptionType)
);

CREATE TABLE UserAuthType (
  UserID VARCHAR(50) NOT NULL PRIMARY KEY,
  AuthType INT NOT NULL DEFAULT 0
);

-- Users barred from the AuthUser service interface.
CREATE TABLE UserBlock (
  UserID VARCHAR(50) NOT NULL PRIMARY KEY
);

CREATE TABLE MailServer (
  MailServerId INT NOT NULL PRIMARY KEY
);

CREATE TABLE UserMail (
  UserID VARCHAR(50) NOT NULL,
  Email VARCHAR(200) NOT NULL,
  MailServerId INT NOT NULL DEFAULT 0,
  PRIMARY KEY (UserID, Email)
);

DELIMITER //
-- The users matching strWhere (SQL text; empty for all), for UserService.GetListByProcedure.
CREATE PROCEDURE UP_GetUserList(IN strWhere VARCHAR(4000))
BEGIN
  SET @sql = CONCAT('SELECT * FROM Users', CASE WHEN COALESCE(strWhere, '') = '' THEN '' ELSE CONCAT(' WHERE ', strWhere) END, ' ORDER BY UserID');
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE PROCEDURE TempAddNewUser()
BEGIN
  INSERT INTO Users (UserID, UserName)
    SELECT a.UserID, a.UserName FROM AddNewUser a WHERE NOT EXISTS (SELECT 1 FROM Users u WHERE u.UserID = a.UserID);
  DELETE FROM AddNewUser;
END //
DELIMITER ;

-- Access control
CREATE TABLE Organization (
  OrgID BIGINT NOT NULL PRIMARY KEY,
  OrgName VARCHAR(200) NULL,
  ParentOrgID BIGINT NOT NULL DEFAULT 0
);

CREATE TABLE ConnectedSystem (
  SystemCode VARCHAR(50) NOT NULL PRIMARY KEY,
  SystemChName VARCHAR(200) NULL,
  ShortName VARCHAR(100) NULL,
  SystemURL VARCHAR(500) NULL,
  Display BIT NOT NULL DEFAULT 1,
  OrderIndex INT NOT NULL DEFAULT 0,
  SystemType INT NOT NULL DEFAULT 0,
  RootDirectory VARCHAR(500) NULL
);

-- A user's own allowance (Enabled = 1) or refusal (Enabled = 0) of one system.
CREATE TABLE UserConnectedSystem (
  UserID VARCHAR(50) NOT NULL,
  SystemCode VARCHAR(50) NOT NULL,
  Enabled BIT NOT NULL DEFAULT 1,
  PRIMARY KEY (UserID, SystemCode)
);

CREATE TABLE OrganizationConnectedSystem (
  OrgID BIGINT NOT NULL,
  SystemCode VARCHAR(50) NOT NULL,
  PRIMARY KEY (OrgID, SystemCode)
);

CREATE TABLE [Position] (
  PositionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PositionName VARCHAR(200) NULL
);

CREATE TABLE PositionConnectedSystem (
  PositionID INT NOT NULL,
  SystemCode VARCHAR(50) NOT NULL,
  PRIMARY KEY (PositionID, SystemCode)
);

CREATE TABLE [Group] (
  GroupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GroupName VARCHAR(200) NULL
);

CREATE TABLE GroupUser (
  GroupID INT NOT NULL,
  UserID VARCHAR(50) NOT NULL,
  PRIMARY KEY (GroupID, UserID)
);

CREATE TABLE GroupConnectedSystem (
  GroupID INT NOT NULL,
  SystemCode VARCHAR(50) NOT NULL,
  PRIMARY KEY (GroupID, SystemCode)
);

CREATE TABLE AuthInfo (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserID VARCHAR(50) NOT NULL,
  SystemCode VARCHAR(50) NOT NULL
);

CREATE TABLE Policy (
  PolicyID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PolicyName VARCHAR(200) NULL,
  Description VARCHAR(500) NULL
);

-- Categories of connected systems; roots have ParentSystemCategoryId 0.
CREATE TABLE SystemCategory (
  SystemCategoryId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SystemCategoryName VARCHAR(200) NULL,
  ParentSystemCategoryId INT NOT NULL DEFAULT 0
);

CREATE TABLE SystemCategoryRel (
  SystemCategoryId INT NOT NULL,
  SystemCode VARCHAR(50) NOT NULL,
  PRIMARY KEY (SystemCategoryId, SystemCode)
);

CREATE TABLE DictionaryTable (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  DictionaryType VARCHAR(50) NOT NULL,
  DictionaryName VARCHAR(200) NULL,
  DictionaryValue VARCHAR(500) NULL
);

-- Verification codes and messages
-- A user's latest code (or temporary password) for one business code.
CREATE TABLE VerifyCode (
  BizCode INT NOT NULL,
  UserID VARCHAR(50) NOT NULL,
  SerialNo VARCHAR(10) NULL,
  VerifyCode VARCHAR(50) NULL,
  CreateTime DATETIME NOT NULL,
  ExpireTime DATETIME NOT NULL,
  ErrorCount INT NOT NULL DEFAULT 0,
  PRIMARY KEY (BizCode, UserID)
);

CREATE TABLE SMSVerifyCodeFail (
  UserID VARCHAR(50) NOT NULL PRIMARY KEY,
  EffectiveTime DATETIME NOT NULL,
  Deadline INT NOT NULL DEFAULT 0
);

-- Logs, settings and upgrades
CREATE TABLE [Log] (
  LogID CHAR(36) NOT NULL PRIMARY KEY,
  UserID VARCHAR(50) NULL,
  LogTime DATETIME NOT NULL,
  SystemCode VARCHAR(50) NULL,
  LoginIP VARCHAR(50) NULL,
  AuthNum VARCHAR(100) NULL,
  AuthToke VARCHAR(500) NULL,
  AuthMAC VARCHAR(100) NULL,
  LogType INT NOT NULL,
  Message VARCHAR(2000) NULL
);

CREATE TABLE ActivityLog (
  Id CHAR(36) NOT NULL PRIMARY KEY,
  LogTime DATETIME NOT NULL,
  UserID VARCHAR(50) NULL,
  LogType INT NOT NULL,
  Message VARCHAR(2000) NULL,
  LoginIP VARCHAR(50) NULL
);

CREATE TABLE SystemSetting (
  ID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Content VARCHAR(4000) NULL,
  CreateTime DATETIME NOT NULL
);

-- A time window (RunningDate, from HourStart to HourEnd o'clock) in which upgrades may run.
CREATE TABLE UpKeyDatetimeSetting (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IsOpen BIT NOT NULL,
  RunningDate DATETIME NOT NULL,
  HourStart INT NOT NULL,
  HourEnd INT NOT NULL,
  CreateTime DATETIME NOT NULL,
  CreateUserID VARCHAR(50) NULL,
  CreateUserName VARCHAR(100) NULL
);

CREATE TABLE UPSystemUpgrade (
  VersionNo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UpTimeID INT NOT NULL,
  TaskType INT NOT NULL,
  IsOpen BIT NOT NULL,
  Flness BIT NOT NULL,
  CreateTime DATETIME NOT NULL
);

-- One connected system's part of an upgrade.
CREATE TABLE UPSystemVersionUpgrade (
  VersionNo INT NOT NULL,
  SystemCode VARCHAR(50) NOT NULL,
  SystemName VARCHAR(200) NULL,
  SysURL VARCHAR(500) NULL,
  RootDirectory VARCHAR(500) NULL,
  CompletedState BIT NOT NULL,
  OptionTime DATETIME NOT NULL,
  Message VARCHAR(2000) NULL,
  PRIMARY KEY (VersionNo, SystemCode)
);

CREATE TABLE UpAttachment (
  ID CHAR(36) NOT NULL PRIMARY KEY,
  FileName VARCHAR(260) NULL,
  TargetPath VARCHAR(500) NULL,
  IsDeleted BIT NOT NULL DEFAULT 0
);

-- Links an attachment to an upgrade (VersionNo).
CREATE TABLE UpAttachmentRel (
  VersionNo INT NOT NULL,
  AttID CHAR(36) NOT NULL,
  Type INT NOT NULL,
  PRIMARY KEY (VersionNo, AttID)
);
