-- The order system's tables, views and stored procedures (MariaDB, standing in for SQL Server).
-- stubs/mariadb/start loads this file into a new, empty database.

CREATE TABLE CumEveryoneClass (Id INT AUTO_INCREMENT PRIMARY KEY, AdId INT, Code VARCHAR(50));
CREATE TABLE PropertyData (Id INT AUTO_INCREMENT PRIMARY KEY, SelectCode VARCHAR(50), Code VARCHAR(50), Name VARCHAR(255), IsUse VARCHAR(10));
CREATE TABLE OrderProduct (ProductId VARCHAR(50) PRIMARY KEY, ProductName VARCHAR(255), Category VARCHAR(50));
CREATE TABLE ModuleSetting (ModuleID VARCHAR(50) PRIMARY KEY, ModuleName VARCHAR(255), ModuleMoney DOUBLE);
CREATE TABLE OrderModule (OrderModuleID VARCHAR(50) PRIMARY KEY, OrderDetailID VARCHAR(50), ModuleID VARCHAR(50),
  ModuleName VARCHAR(255), ModuleMoney DOUBLE, ModuleDescribe VARCHAR(1000), ModuleMark VARCHAR(1000),
  CreateUserId INT, CreateDate DATETIME, UpdateUserId INT, UpdateDate DATETIME);
CREATE TABLE CustomerDetail (CustomerID VARCHAR(50) PRIMARY KEY, CName VARCHAR(255), Level VARCHAR(10), AdId INT);
CREATE TABLE CustomerWebSite (WebSiteId INT AUTO_INCREMENT PRIMARY KEY, CustomerId VARCHAR(50), WebSiteName VARCHAR(255), Domain1 VARCHAR(255));
CREATE TABLE CustomerContact (Id INT AUTO_INCREMENT PRIMARY KEY, CustomerID VARCHAR(50), LinkMan VARCHAR(255), Tel VARCHAR(50));
CREATE TABLE AccountBook (Id INT AUTO_INCREMENT PRIMARY KEY, BankName VARCHAR(255), Account VARCHAR(255));
CREATE TABLE OrderDetail (OrderID VARCHAR(50) PRIMARY KEY, CustomerID VARCHAR(50), ProductId VARCHAR(50), Amount DECIMAL(18,2),
  BeHoveMoney DECIMAL(18,2), PayBank VARCHAR(255), Remittance VARCHAR(255), IsInitOrder VARCHAR(10), EspApprove VARCHAR(1000),
  EspApproveStatus VARCHAR(10), Rewards INT, TimeLimit DATETIME, FirstAudit VARCHAR(10), SecondAudit VARCHAR(10),
  DispatchMode VARCHAR(10), CurrentBarrier INT, Status VARCHAR(10), UnOrderStatus VARCHAR(10), UnOrderDate DATETIME,
  ISUse VARCHAR(10), ContactStatus VARCHAR(10), InvoiceStatus VARCHAR(10), WebSite VARCHAR(255), Remark VARCHAR(1000),
  CreateUserId INT, CreateDate DATETIME, UpdateUserId INT, UpdateDate DATETIME);
CREATE TABLE OrderInvoice (OrderInvoiceID INT AUTO_INCREMENT PRIMARY KEY, OrderDetailID VARCHAR(50), OrderInvoiceName VARCHAR(255),
  Money DECIMAL(18,2), PayMode VARCHAR(50), IsMailing VARCHAR(10), Address VARCHAR(255), Addressee VARCHAR(255),
  AddresseeTel VARCHAR(50), AddresseeZip VARCHAR(20), UpdateUserId INT, UpdateDate DATETIME);
CREATE TABLE OrderDispath (Id INT AUTO_INCREMENT PRIMARY KEY, OrderID VARCHAR(50), SaleMan VARCHAR(255), LinkMan VARCHAR(255),
  CWebSite VARCHAR(255), WebFunction VARCHAR(1000), WebSpace VARCHAR(255), WebStyle VARCHAR(255), FilePath VARCHAR(255), ReMark VARCHAR(1000));
CREATE TABLE OrderDispatchCustomerService (Id INT AUTO_INCREMENT PRIMARY KEY, OrderID VARCHAR(50), UserName VARCHAR(255),
  LinkMan VARCHAR(255), CustomerEMail VARCHAR(255), WebSite VARCHAR(255), Area VARCHAR(255), KeyWord VARCHAR(1000),
  DayBudget DECIMAL(18,2), BaiDuMoney DECIMAL(18,2), WangmengMoney DECIMAL(18,2), BackMoney DECIMAL(18,2),
  AdvanceDate DATETIME, AllMoneyDate DATETIME, Remark VARCHAR(1000));
CREATE TABLE OrderDispathTechnology (Id INT AUTO_INCREMENT PRIMARY KEY, OrderID VARCHAR(50), UserID INT, CreateUserId INT,
  CreateDate DATETIME, ISFinish VARCHAR(10) DEFAULT '0', FinishDate DATETIME);
CREATE TABLE OrderAllocateFile (Id INT AUTO_INCREMENT PRIMARY KEY, OrderDetailID VARCHAR(50), FileName VARCHAR(255), FilePath VARCHAR(255));
CREATE TABLE OrderAudit (Id INT AUTO_INCREMENT PRIMARY KEY, OrderId VARCHAR(50), AuditType VARCHAR(10), Status VARCHAR(10),
  Opinion VARCHAR(1000), UserID INT, AuditDate DATETIME DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE Employee (AdId INT PRIMARY KEY, Name VARCHAR(255));
CREATE TABLE CustomerServiceTracking (Id INT AUTO_INCREMENT PRIMARY KEY, CustomerID VARCHAR(50), EmployeeID INT, Cstate VARCHAR(10),
  OrderId VARCHAR(50), StartTime DATETIME);
CREATE TABLE AutoDispatchOrderSetting (ID INT AUTO_INCREMENT PRIMARY KEY, UserID INT, Mode VARCHAR(10), `Count` INT DEFAULT 0);
CREATE TABLE AdminDepartLink (Id INT AUTO_INCREMENT PRIMARY KEY, AdId INT, DeId INT);
CREATE TABLE Role (RoleId INT PRIMARY KEY, Departid INT, Job VARCHAR(10));
CREATE TABLE AdminRolesLink (Id INT AUTO_INCREMENT PRIMARY KEY, AdId INT, RoId INT);
CREATE TABLE Department (Departid INT PRIMARY KEY, ParDepartid INT, Name VARCHAR(255));
CREATE TABLE Area (AreaId INT PRIMARY KEY, Name VARCHAR(255), `Rank` INT);

-- Orders with their customer's name and level, the product, and the creator's name, department and its parent.
CREATE VIEW VOrder AS
SELECT o.*, c.CName, c.Level, p.ProductName, p.Category, e.Name, l.DeId, d.ParDepartid
FROM OrderDetail o
LEFT JOIN CustomerDetail c ON c.CustomerID = o.CustomerID
LEFT JOIN OrderProduct p ON p.ProductId = o.ProductId
LEFT JOIN Employee e ON e.AdId = o.CreateUserId
LEFT JOIN AdminDepartLink l ON l.AdId = o.CreateUserId
LEFT JOIN Department d ON d.Departid = l.DeId;

DELIMITER //

-- The paged lists end here: rows of ListRows whose column pCond contains pValue ('' keeps all), page pIndex (from 1) of pSize rows in RowNo order.
CREATE PROCEDURE PageRows(pCond VARCHAR(64), pValue VARCHAR(255), pSize INT, pIndex INT)
BEGIN
  SET @value = IF(pCond = '', '', pValue), @size = pSize, @skip = (pIndex - 1) * pSize;
  PREPARE stmt FROM CONCAT('SELECT * FROM ListRows WHERE ', IF(pCond = '', '''''', CONCAT('`', REPLACE(pCond, '`', '``'), '`')),
    ' LIKE CONCAT(''%'', ?, ''%'') ORDER BY RowNo LIMIT ? OFFSET ?');
  EXECUTE stmt USING @value, @size, @skip;
  DEALLOCATE PREPARE stmt;
END //

-- The customers pAdId owns, narrowed by level and customer id, whose column pCond contains pValue.
CREATE PROCEDURE SpGetOrderCustomer(pCond VARCHAR(64), pValue VARCHAR(255), pLevel VARCHAR(10), pCustomerID VARCHAR(50), pAdId INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE ListRows AS SELECT ROW_NUMBER() OVER (ORDER BY CustomerID) RowNo, c.* FROM CustomerDetail c
  WHERE AdId = pAdId AND (pLevel = '' OR Level = pLevel) AND (pCustomerID = '' OR CustomerID = pCustomerID);
  CALL PageRows(pCond, pValue, 2147483647, 1);
END //

-- The order with its customer's and product's names.
CREATE PROCEDURE SpGetOrderById(pOrderID VARCHAR(50))
SELECT * FROM VOrder WHERE OrderID = pOrderID //

-- The order's modules.
CREATE PROCEDURE SpGetOrderModuleByOrderID(pOrderID VARCHAR(50))
SELECT * FROM OrderModule WHERE OrderDetailID = pOrderID //

-- A page of the orders pAdId created, newest first, narrowed by category, contact, invoice and order status.
CREATE PROCEDURE SpGetMyOrder(pSize INT, pIndex INT, pMaxPage INT, pAdId INT, pCond VARCHAR(64), pValue VARCHAR(255),
  pCategory VARCHAR(50), pContact VARCHAR(10), pInvoice VARCHAR(10), pStatus VARCHAR(10))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE ListRows AS SELECT ROW_NUMBER() OVER (ORDER BY CreateDate DESC) RowNo, v.* FROM VOrder v
  WHERE CreateUserId = pAdId AND (pCategory = '' OR Category = pCategory) AND (pContact = '' OR ContactStatus = pContact)
    AND (pInvoice = '' OR InvoiceStatus = pInvoice) AND (pStatus = '' OR Status = pStatus);
  CALL PageRows(pCond, pValue, pSize, pIndex);
END //

-- The department and every department below it, at any depth.
CREATE PROCEDURE SpGetSubDepartment(pDepartid INT)
WITH RECURSIVE Sub AS (SELECT * FROM Department WHERE Departid = pDepartid
  UNION ALL SELECT d.* FROM Department d JOIN Sub ON d.ParDepartid = Sub.Departid)
SELECT * FROM Sub //

-- A page of the orders whose creator is in one of the departments pDepartIds (ids, comma-separated), narrowed as SpGetMyOrder and by creator name.
CREATE PROCEDURE SpGetOrderByDepartmentId(pSize INT, pIndex INT, pMaxPage INT, pDepartIds VARCHAR(4000), pEmployee VARCHAR(255),
  pCond VARCHAR(64), pValue VARCHAR(255), pCategory VARCHAR(50), pContact VARCHAR(10), pInvoice VARCHAR(10), pStatus VARCHAR(10))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE ListRows AS SELECT ROW_NUMBER() OVER (ORDER BY CreateDate DESC) RowNo, v.* FROM VOrder v
  WHERE (pDepartIds = '' OR FIND_IN_SET(DeId, pDepartIds)) AND (pEmployee = '' OR Name LIKE CONCAT('%', pEmployee, '%'))
    AND (pCategory = '' OR Category = pCategory) AND (pContact = '' OR ContactStatus = pContact)
    AND (pInvoice = '' OR InvoiceStatus = pInvoice) AND (pStatus = '' OR Status = pStatus);
  CALL PageRows(pCond, pValue, pSize, pIndex);
END //

-- A page of the orders waiting for an audit (Status '1', CurrentBarrier 0-5), narrowed by creator name, category, department and its parent.
CREATE PROCEDURE SpGetOrderApproved(pSize INT, pIndex INT, pMaxPage INT, pAdId INT, pModule VARCHAR(10), pEmployee VARCHAR(255),
  pCond VARCHAR(64), pValue VARCHAR(255), pCategory VARCHAR(50), pUnitID VARCHAR(10), pDepartID VARCHAR(10))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE ListRows AS SELECT ROW_NUMBER() OVER (ORDER BY CreateDate DESC) RowNo, v.* FROM VOrder v
  WHERE Status = '1' AND CurrentBarrier BETWEEN 0 AND 5 AND (pEmployee = '' OR Name LIKE CONCAT('%', pEmployee, '%'))
    AND (pCategory = '' OR Category = pCategory) AND (pUnitID = '' OR ParDepartid = pUnitID) AND (pDepartID = '' OR DeId = pDepartID);
  CALL PageRows(pCond, pValue, pSize, pIndex);
END //

-- The order's audits, oldest first, with the auditor's name.
CREATE PROCEDURE SpGetOrderAuditCourse(pOrderID VARCHAR(50))
SELECT a.*, e.Name FROM OrderAudit a LEFT JOIN Employee e ON e.AdId = a.UserID WHERE a.OrderId = pOrderID ORDER BY a.AuditDate, a.Id //

-- A page of the orders pAdId audited, narrowed by creator name, department and its parent.
CREATE PROCEDURE SpGetOrderByMyAudit(pSize INT, pIndex INT, pMaxPage INT, pCond VARCHAR(64), pValue VARCHAR(255),
  pEmployee VARCHAR(255), pUnitID VARCHAR(10), pDepartID VARCHAR(10), pAdId INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE ListRows AS SELECT ROW_NUMBER() OVER (ORDER BY CreateDate DESC) RowNo, v.* FROM VOrder v
  WHERE OrderID IN (SELECT OrderId FROM OrderAudit WHERE UserID = pAdId) AND (pEmployee = '' OR Name LIKE CONCAT('%', pEmployee, '%'))
    AND (pUnitID = '' OR ParDepartid = pUnitID) AND (pDepartID = '' OR DeId = pDepartID);
  CALL PageRows(pCond, pValue, pSize, pIndex);
END //

-- A page of the finished orders (Status '2') with their customer-service employee KeFu (tracking Cstate '1' of the order);
-- pStatus '0' not yet dispatched, '1' dispatched; narrowed by category, KeFu's name and dispatch mode.
CREATE PROCEDURE SpGetOrderDispatch(pSize INT, pIndex INT, pMaxPage INT, pAdId INT, pCond VARCHAR(64), pValue VARCHAR(255),
  pStatus VARCHAR(10), pCategory VARCHAR(50), pKeFu VARCHAR(255), pMode VARCHAR(10))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE ListRows AS SELECT ROW_NUMBER() OVER (ORDER BY v.CreateDate DESC) RowNo, v.*, t.EmployeeID, k.Name KeFu
  FROM VOrder v LEFT JOIN CustomerServiceTracking t ON t.OrderId = v.OrderID AND t.Cstate = '1' LEFT JOIN Employee k ON k.AdId = t.EmployeeID
  WHERE v.Status = '2' AND (pStatus = '' OR pStatus = IF(t.Id IS NULL, '0', '1')) AND (pCategory = '' OR v.Category = pCategory)
    AND (pKeFu = '' OR k.Name LIKE CONCAT('%', pKeFu, '%')) AND (pMode = '' OR v.DispatchMode = pMode);
  CALL PageRows(pCond, pValue, pSize, pIndex);
END //

-- A page of the orders sent to technician pAdId, unfinished first, with the customer's name.
CREATE PROCEDURE SpGetOrderByMe(pSize INT, pIndex INT, pMaxPage INT, pAdId INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE ListRows AS SELECT ROW_NUMBER() OVER (ORDER BY t.ISFinish, t.CreateDate DESC) RowNo, t.*, v.CName
  FROM OrderDispathTechnology t LEFT JOIN VOrder v ON v.OrderID = t.OrderID WHERE t.UserID = pAdId;
  CALL PageRows('', '', pSize, pIndex);
END //

-- The automatic dispatch settings of the mode, with the employee's name.
CREATE PROCEDURE SpGetAutoDispatchSetting(pMode VARCHAR(10))
SELECT s.*, e.Name FROM AutoDispatchOrderSetting s LEFT JOIN Employee e ON e.AdId = s.UserID WHERE s.Mode = pMode //

-- Orders of big customers (Level '1') with the creator's department.
CREATE PROCEDURE OrderDragonList()
SELECT v.*, DeId Departid FROM VOrder v WHERE Level = '1' //

-- Orders of medium customers (Level '2') with the creator's department.
CREATE PROCEDURE OrderDepartList()
SELECT v.*, DeId Departid FROM VOrder v WHERE Level = '2' //

-- Orders of small customers (Level '3') with the creator's department.
CREATE PROCEDURE OrderMarList()
SELECT v.*, DeId Departid FROM VOrder v WHERE Level = '3' //

-- The department's name.
CREATE PROCEDURE GetDepartName(pDepartid INT)
SELECT Name FROM Department WHERE Departid = pDepartid //

DELIMITER ;
