// Generated data layer: one ActiveRecord class a table; Columns holds the column names the BLL names.
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SubSonic;

namespace SubSonic.Generated
{
    /// <summary>
    /// Declares no properties, so it only names a table for CreateQuery and supplies the AdId
    /// column name for its filters.
    /// </summary>
    public class CumEveryoneClass : ActiveRecord<CumEveryoneClass>
    {
        public static class Columns { public const string AdId = "AdId"; }
    }

    /// <summary>
    /// The table is PropertyData, not PropertyDatum, because the base class takes the Table
    /// attribute's name before it falls back to the type name.
    /// </summary>
    [Table("PropertyData")]
    public class PropertyDatum : ActiveRecord<PropertyDatum>
    {
        /// <summary>
        /// Both constants name columns for queries only; with no properties there is no typed way
        /// to read them from a record.
        /// </summary>
        public static class Columns { public const string SelectCode = "SelectCode", IsUse = "IsUse"; }
    }

    public class OrderProduct : ActiveRecord<OrderProduct>
    {
        public static class Columns { public const string ProductId = "ProductId"; }
        /// <summary>
        /// Each accessor hands its own property name to Get or Set through CallerMemberName, so the
        /// property name is the column name, and renaming a property moves it to another column.
        /// </summary>
        public string ProductId { get => Get<string>(); set => Set(value); }
        public string ProductName { get => Get<string>(); set => Set(value); }
        public string Category { get => Get<string>(); set => Set(value); }
    }

    /// <summary>
    /// Has neither column constants nor properties, so only the table name and the members of the
    /// base class are usable.
    /// </summary>
    public class ModuleSetting : ActiveRecord<ModuleSetting> { }

    /// <summary>
    /// One row per module of an order; OrderDetailID holds the owning order's OrderID, as the
    /// example sets it, and is the only constant, used to look modules up by order.
    /// </summary>
    public class OrderModule : ActiveRecord<OrderModule>
    {
        public static class Columns { public const string OrderDetailID = "OrderDetailID"; }
        /// <summary>
        /// A string the caller has to supply before Save; the example builds it from the order ID
        /// plus -1, -2 in list order.
        /// </summary>
        public string OrderModuleID { get => Get<string>(); set => Set(value); }
        public string OrderDetailID { get => Get<string>(); set => Set(value); }
        public string ModuleID { get => Get<string>(); set => Set(value); }
        public string ModuleName { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// A double, while OrderDetail.Amount is a decimal, so comparing a module total with the
        /// order amount needs a conversion on one side.
        /// </summary>
        public double ModuleMoney { get => Get<double>(); set => Set(value); }
        public string ModuleDescribe { get => Get<string>(); set => Set(value); }
        public string ModuleMark { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Non-nullable int and DateTime properties read as 0 and DateTime.MinValue when the column
        /// is null or was never set, because Get falls back to the default; the nullable update
        /// pair reads as null.
        /// </summary>
        public int CreateUserId { get => Get<int>(); set => Set(value); }
        public DateTime CreateDate { get => Get<DateTime>(); set => Set(value); }
        public int? UpdateUserId { get => Get<int?>(); set => Set(value); }
        public DateTime? UpdateDate { get => Get<DateTime?>(); set => Set(value); }
    }

    /// <summary>
    /// A List of OrderModule whose SaveAll saves each item in list order and whose
    /// LoadAndCloseReader appends one record per reader row.
    /// </summary>
    public class OrderModuleCollection : ActiveList<OrderModule, OrderModuleCollection> { }

    /// <summary>
    /// Only a CustomerID constant for filtering; no values can be read through this class.
    /// </summary>
    public class CustomerDetail : ActiveRecord<CustomerDetail>
    {
        public static class Columns { public const string CustomerID = "CustomerID"; }
    }

    /// <summary>
    /// WebSiteId and CustomerId are the only columns it names, both for filtering.
    /// </summary>
    public class CustomerWebSite : ActiveRecord<CustomerWebSite>
    {
        public static class Columns { public const string WebSiteId = "WebSiteId", CustomerId = "CustomerId"; }
    }

    /// <summary>
    /// Same shape as CustomerDetail: a single CustomerID constant and no properties.
    /// </summary>
    public class CustomerContact : ActiveRecord<CustomerContact>
    {
        public static class Columns { public const string CustomerID = "CustomerID"; }
    }

    /// <summary>
    /// Like ModuleSetting, it maps the table name only.
    /// </summary>
    public class AccountBook : ActiveRecord<AccountBook> { }

    /// <summary>
    /// The order header row; its string OrderID is what OrderModule.OrderDetailID and
    /// OrderInvoice.OrderDetailID point back to in the example.
    /// </summary>
    public class OrderDetail : ActiveRecord<OrderDetail>
    {
        /// <summary>
        /// Columns has no entry for ProductId, ContactStatus, InvoiceStatus, CreateUserId or
        /// CreateDate, so queries on those must spell the name out.
        /// </summary>
        public static class Columns
        {
            public const string OrderID = "OrderID", CustomerID = "CustomerID", Amount = "Amount", BeHoveMoney = "BeHoveMoney",
                PayBank = "PayBank", Remittance = "Remittance", IsInitOrder = "IsInitOrder", EspApprove = "EspApprove",
                EspApproveStatus = "EspApproveStatus", Rewards = "Rewards", TimeLimit = "TimeLimit", FirstAudit = "FirstAudit",
                SecondAudit = "SecondAudit", DispatchMode = "DispatchMode", CurrentBarrier = "CurrentBarrier", Status = "Status",
                UnOrderStatus = "UnOrderStatus", UnOrderDate = "UnOrderDate", ISUse = "ISUse", WebSite = "WebSite",
                Remark = "Remark", UpdateUserId = "UpdateUserId", UpdateDate = "UpdateDate";
        }
        public string OrderID { get => Get<string>(); set => Set(value); }
        public string CustomerID { get => Get<string>(); set => Set(value); }
        public string ProductId { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Amount is required as a plain decimal, while BeHoveMoney next to it is nullable and
        /// reads as null when absent.
        /// </summary>
        public decimal Amount { get => Get<decimal>(); set => Set(value); }
        public decimal? BeHoveMoney { get => Get<decimal?>(); set => Set(value); }
        public string PayBank { get => Get<string>(); set => Set(value); }
        public string Remittance { get => Get<string>(); set => Set(value); }
        public string IsInitOrder { get => Get<string>(); set => Set(value); }
        public string EspApprove { get => Get<string>(); set => Set(value); }
        public string EspApproveStatus { get => Get<string>(); set => Set(value); }
        public int? Rewards { get => Get<int?>(); set => Set(value); }
        public DateTime? TimeLimit { get => Get<DateTime?>(); set => Set(value); }
        public string FirstAudit { get => Get<string>(); set => Set(value); }
        public string SecondAudit { get => Get<string>(); set => Set(value); }
        public string DispatchMode { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// An int, so an unset or null value reads as 0; the example saves 2 and prints it again
        /// after each audit.
        /// </summary>
        public int CurrentBarrier { get => Get<int>(); set => Set(value); }
        /// <summary>
        /// Kept as a string, so codes such as the example's "1" are written and compared as text,
        /// not as numbers.
        /// </summary>
        public string Status { get => Get<string>(); set => Set(value); }
        public string UnOrderStatus { get => Get<string>(); set => Set(value); }
        public DateTime? UnOrderDate { get => Get<DateTime?>(); set => Set(value); }
        public string ISUse { get => Get<string>(); set => Set(value); }
        public string ContactStatus { get => Get<string>(); set => Set(value); }
        public string InvoiceStatus { get => Get<string>(); set => Set(value); }
        public string WebSite { get => Get<string>(); set => Set(value); }
        public string Remark { get => Get<string>(); set => Set(value); }
        public int CreateUserId { get => Get<int>(); set => Set(value); }
        public DateTime CreateDate { get => Get<DateTime>(); set => Set(value); }
        public int? UpdateUserId { get => Get<int?>(); set => Set(value); }
        public DateTime? UpdateDate { get => Get<DateTime?>(); set => Set(value); }
    }

    /// <summary>
    /// Linked to its order through OrderDetailID; the example fills only that, the invoice name and
    /// Money.
    /// </summary>
    public class OrderInvoice : ActiveRecord<OrderInvoice>
    {
        public static class Columns
        {
            public const string OrderDetailID = "OrderDetailID", OrderInvoiceName = "OrderInvoiceName", Money = "Money",
                PayMode = "PayMode", IsMailing = "IsMailing", Address = "Address", Addressee = "Addressee",
                AddresseeTel = "AddresseeTel", AddresseeZip = "AddresseeZip", UpdateUserId = "UpdateUserId", UpdateDate = "UpdateDate";
        }
        /// <summary>
        /// An int key that the example leaves unset; it then stays out of the INSERT column list
        /// and reads as 0 on that object until the object is loaded from a row.
        /// </summary>
        public int OrderInvoiceID { get => Get<int>(); set => Set(value); }
        public string OrderDetailID { get => Get<string>(); set => Set(value); }
        public string OrderInvoiceName { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Nullable, unlike OrderDetail.Amount, so an invoice without a sum reads as null and not
        /// as 0.
        /// </summary>
        public decimal? Money { get => Get<decimal?>(); set => Set(value); }
        public string PayMode { get => Get<string>(); set => Set(value); }
        public string IsMailing { get => Get<string>(); set => Set(value); }
        public string Address { get => Get<string>(); set => Set(value); }
        public string Addressee { get => Get<string>(); set => Set(value); }
        public string AddresseeTel { get => Get<string>(); set => Set(value); }
        public string AddresseeZip { get => Get<string>(); set => Set(value); }
        public int? UpdateUserId { get => Get<int?>(); set => Set(value); }
        public DateTime? UpdateDate { get => Get<DateTime?>(); set => Set(value); }
    }

    /// <summary>
    /// Per-order dispatch details with an int Id and OrderID naming the order; Columns covers every
    /// property except Id, and all of those are strings.
    /// </summary>
    public class OrderDispath : ActiveRecord<OrderDispath>
    {
        public static class Columns
        {
            public const string OrderID = "OrderID", SaleMan = "SaleMan", LinkMan = "LinkMan", CWebSite = "CWebSite",
                WebFunction = "WebFunction", WebSpace = "WebSpace", WebStyle = "WebStyle", FilePath = "FilePath", ReMark = "ReMark";
        }
        public int Id { get => Get<int>(); set => Set(value); }
        public string OrderID { get => Get<string>(); set => Set(value); }
        public string SaleMan { get => Get<string>(); set => Set(value); }
        public string LinkMan { get => Get<string>(); set => Set(value); }
        public string CWebSite { get => Get<string>(); set => Set(value); }
        public string WebFunction { get => Get<string>(); set => Set(value); }
        public string WebSpace { get => Get<string>(); set => Set(value); }
        public string WebStyle { get => Get<string>(); set => Set(value); }
        public string FilePath { get => Get<string>(); set => Set(value); }
        public string ReMark { get => Get<string>(); set => Set(value); }
    }

    /// <summary>
    /// Columns again covers everything but Id; the money columns are nullable decimals and both
    /// dates nullable, so any of them can read as null.
    /// </summary>
    public class OrderDispatchCustomerService : ActiveRecord<OrderDispatchCustomerService>
    {
        public static class Columns
        {
            public const string OrderID = "OrderID", UserName = "UserName", LinkMan = "LinkMan", CustomerEMail = "CustomerEMail",
                WebSite = "WebSite", Area = "Area", KeyWord = "KeyWord", DayBudget = "DayBudget", BaiDuMoney = "BaiDuMoney",
                WangmengMoney = "WangmengMoney", BackMoney = "BackMoney", AdvanceDate = "AdvanceDate",
                AllMoneyDate = "AllMoneyDate", Remark = "Remark";
        }
        public int Id { get => Get<int>(); set => Set(value); }
        public string OrderID { get => Get<string>(); set => Set(value); }
        public string UserName { get => Get<string>(); set => Set(value); }
        public string LinkMan { get => Get<string>(); set => Set(value); }
        public string CustomerEMail { get => Get<string>(); set => Set(value); }
        public string WebSite { get => Get<string>(); set => Set(value); }
        public string Area { get => Get<string>(); set => Set(value); }
        public string KeyWord { get => Get<string>(); set => Set(value); }
        public decimal? DayBudget { get => Get<decimal?>(); set => Set(value); }
        public decimal? BaiDuMoney { get => Get<decimal?>(); set => Set(value); }
        public decimal? WangmengMoney { get => Get<decimal?>(); set => Set(value); }
        public decimal? BackMoney { get => Get<decimal?>(); set => Set(value); }
        public DateTime? AdvanceDate { get => Get<DateTime?>(); set => Set(value); }
        public DateTime? AllMoneyDate { get => Get<DateTime?>(); set => Set(value); }
        public string Remark { get => Get<string>(); set => Set(value); }
    }

    /// <summary>
    /// Only OrderID, ISFinish and FinishDate have constants; UserID and CreateUserId are plain ints
    /// and read as 0 when unset.
    /// </summary>
    public class OrderDispathTechnology : ActiveRecord<OrderDispathTechnology>
    {
        public static class Columns { public const string OrderID = "OrderID", ISFinish = "ISFinish", FinishDate = "FinishDate"; }
        public int Id { get => Get<int>(); set => Set(value); }
        public string OrderID { get => Get<string>(); set => Set(value); }
        public int UserID { get => Get<int>(); set => Set(value); }
        public int CreateUserId { get => Get<int>(); set => Set(value); }
        public DateTime CreateDate { get => Get<DateTime>(); set => Set(value); }
        public string ISFinish { get => Get<string>(); set => Set(value); }
        public DateTime? FinishDate { get => Get<DateTime?>(); set => Set(value); }
    }

    /// <summary>
    /// File records of an order, found through OrderDetailID, which is its only constant.
    /// </summary>
    public class OrderAllocateFile : ActiveRecord<OrderAllocateFile>
    {
        public static class Columns { public const string OrderDetailID = "OrderDetailID"; }
        public int Id { get => Get<int>(); set => Set(value); }
        public string OrderDetailID { get => Get<string>(); set => Set(value); }
        public string FileName { get => Get<string>(); set => Set(value); }
        public string FilePath { get => Get<string>(); set => Set(value); }
    }

    /// <summary>
    /// Loads and saves several OrderAllocateFile records at once, in the same way as
    /// OrderModuleCollection.
    /// </summary>
    public class OrderAllocateFileCollection : ActiveList<OrderAllocateFile, OrderAllocateFileCollection> { }

    /// <summary>
    /// Has no Columns class, so any query on it names columns literally; its order key is spelt
    /// OrderId, not OrderID as in OrderDetail.
    /// </summary>
    public class OrderAudit : ActiveRecord<OrderAudit>
    {
        public int Id { get => Get<int>(); set => Set(value); }
        public string OrderId { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// AuditType and Status are strings; the example passes the audit types "2", "3" and "4" in
        /// that order.
        /// </summary>
        public string AuditType { get => Get<string>(); set => Set(value); }
        public string Status { get => Get<string>(); set => Set(value); }
        public string Opinion { get => Get<string>(); set => Set(value); }
        public int UserID { get => Get<int>(); set => Set(value); }
        public DateTime AuditDate { get => Get<DateTime>(); set => Set(value); }
    }

    /// <summary>
    /// Only AdId and Name constants, for looking employees up.
    /// </summary>
    public class Employee : ActiveRecord<Employee>
    {
        public static class Columns { public const string AdId = "AdId", Name = "Name"; }
    }

    /// <summary>
    /// Columns names every property except StartTime, including the int Id.
    /// </summary>
    public class CustomerServiceTracking : ActiveRecord<CustomerServiceTracking>
    {
        public static class Columns
        {
            public const string Id = "Id", CustomerID = "CustomerID", EmployeeID = "EmployeeID", Cstate = "Cstate", OrderId = "OrderId";
        }
        public int Id { get => Get<int>(); set => Set(value); }
        public string CustomerID { get => Get<string>(); set => Set(value); }
        public int EmployeeID { get => Get<int>(); set => Set(value); }
        public string Cstate { get => Get<string>(); set => Set(value); }
        public string OrderId { get => Get<string>(); set => Set(value); }
        public DateTime StartTime { get => Get<DateTime>(); set => Set(value); }
    }

    public class AutoDispatchOrderSetting : ActiveRecord<AutoDispatchOrderSetting>
    {
        /// <summary>
        /// Id maps to the text "ID", upper case unlike the property; a value loaded under ID is
        /// still found by the Id property because the base class looks values up ignoring case.
        /// </summary>
        public static class Columns { public const string Id = "ID", UserID = "UserID", Mode = "Mode", Count = "Count"; }
        public int Id { get => Get<int>(); set => Set(value); }
        public int UserID { get => Get<int>(); set => Set(value); }
        public string Mode { get => Get<string>(); set => Set(value); }
        public int Count { get => Get<int>(); set => Set(value); }
    }

    /// <summary>
    /// Pairs AdId with DeId; only the column names are declared.
    /// </summary>
    public class AdminDepartLink : ActiveRecord<AdminDepartLink>
    {
        public static class Columns { public const string AdId = "AdId", DeId = "DeId"; }
    }

    /// <summary>
    /// Role rows are filtered by RoleId, Departid or Job; no properties are declared.
    /// </summary>
    public class Role : ActiveRecord<Role>
    {
        public static class Columns { public const string RoleId = "RoleId", Departid = "Departid", Job = "Job"; }
    }

    /// <summary>
    /// Pairs AdId with RoId, in the same form as AdminDepartLink.
    /// </summary>
    public class AdminRolesLink : ActiveRecord<AdminRolesLink>
    {
        public static class Columns { public const string AdId = "AdId", RoId = "RoId"; }
    }

    /// <summary>
    /// Departid and ParDepartid are the only names declared, both for queries.
    /// </summary>
    public class Department : ActiveRecord<Department>
    {
        public static class Columns { public const string Departid = "Departid", ParDepartid = "ParDepartid"; }
    }

    /// <summary>
    /// A single Rank constant; the table's values are reached only through queries.
    /// </summary>
    public class Area : ActiveRecord<Area>
    {
        public static class Columns { public const string Rank = "Rank"; }
    }
}
