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

-- Verification codes and messages

-- Logs, settings and upgrades
