// Generated data layer: the stored procedures of Schema.sql, arguments in the order of the call.
using SubSonic;

namespace SubSonic.Generated
{
    /// <summary>
    /// Each method only packs a procedure name and its arguments into a StoredProcedure; nothing
    /// reaches the database until GetDataSet is called on the result. The arguments travel in the
    /// order listed, so every parameter list here has to keep the procedure's own order, and
    /// swapping two parameters of the same type still compiles.
    /// </summary>
    public static class SPs
    {
        /// <summary>
        /// All four leading arguments are strings, so the compiler cannot catch condition,
        /// conditionValue, level and customerID being passed in the wrong order.
        /// </summary>
        public static StoredProcedure SpGetOrderCustomer(string condition, string conditionValue, string level, string customerID, int adid)
            => new StoredProcedure("SpGetOrderCustomer", condition, conditionValue, level, customerID, adid);

        /// <summary>
        /// Because orderID is typed as string, a null here still becomes a one-element argument
        /// array and not a null array.
        /// </summary>
        public static StoredProcedure SpGetOrderById(string orderID) => new StoredProcedure("SpGetOrderById", orderID);

        public static StoredProcedure SpGetOrderModuleByOrderID(string orderID) => new StoredProcedure("SpGetOrderModuleByOrderID", orderID);

        /// <summary>
        /// The ints pageSize, pageIndex and maxPage lead this call and every other list query
        /// below, while the user id adid follows them here as the fourth argument.
        /// </summary>
        public static StoredProcedure SpGetMyOrder(int pageSize, int pageIndex, int maxPage, int adid, string condition, string conditionValue,
            string productCategory, string contactStatus, string invoiceStatus, string orderStatus)
            => new StoredProcedure("SpGetMyOrder", pageSize, pageIndex, maxPage, adid, condition, conditionValue,
                productCategory, contactStatus, invoiceStatus, orderStatus);

        /// <summary>
        /// The department is an int here, while SpGetOrderByDepartmentId below takes departmentID
        /// as a string.
        /// </summary>
        public static StoredProcedure SpGetSubDepartment(int departmentID) => new StoredProcedure("SpGetSubDepartment", departmentID);

        public static StoredProcedure SpGetOrderByDepartmentId(int pageSize, int pageIndex, int maxPage, string departmentID, string employeeName,
            string condition, string conditionValue, string productCategory, string contactStatus, string invoiceStatus, string orderStatus)
            => new StoredProcedure("SpGetOrderByDepartmentId", pageSize, pageIndex, maxPage, departmentID, employeeName,
                condition, conditionValue, productCategory, contactStatus, invoiceStatus, orderStatus);

        /// <summary>
        /// adid is fourth here but last in SpGetOrderByMyAudit, so argument lists cannot be copied
        /// between these wrappers.
        /// </summary>
        public static StoredProcedure SpGetOrderApproved(int pageSize, int pageIndex, int maxPage, int adid, string module, string employeeName,
            string condition, string conditionValue, string category, string unitID, string departID)
            => new StoredProcedure("SpGetOrderApproved", pageSize, pageIndex, maxPage, adid, module, employeeName,
                condition, conditionValue, category, unitID, departID);

        public static StoredProcedure SpGetOrderAuditCourse(string orderID) => new StoredProcedure("SpGetOrderAuditCourse", orderID);

        /// <summary>
        /// employeeName comes after the condition pair here but before it in SpGetOrderApproved and
        /// SpGetOrderByDepartmentId.
        /// </summary>
        public static StoredProcedure SpGetOrderByMyAudit(int pageSize, int pageIndex, int maxPage, string condition, string conditionValue,
            string employeeName, string unitID, string departID, int adid)
            => new StoredProcedure("SpGetOrderByMyAudit", pageSize, pageIndex, maxPage, condition, conditionValue,
                employeeName, unitID, departID, adid);

        public static StoredProcedure SpGetOrderDispatch(int pageSize, int pageIndex, int maxPage, int adid, string condition, string conditionValue,
            string status, string productCategory, string kefu, string mode)
            => new StoredProcedure("SpGetOrderDispatch", pageSize, pageIndex, maxPage, adid, condition, conditionValue,
                status, productCategory, kefu, mode);

        public static StoredProcedure SpGetOrderByMe(int pageSize, int pageIndex, int maxPage, int adid)
            => new StoredProcedure("SpGetOrderByMe", pageSize, pageIndex, maxPage, adid);

        public static StoredProcedure SpGetAutoDispatchSetting(string mode) => new StoredProcedure("SpGetAutoDispatchSetting", mode);

        /// <summary>
        /// The argument array is empty, so the call carries no parameters; the same holds for the
        /// two lists below.
        /// </summary>
        public static StoredProcedure OrderDragonList() => new StoredProcedure("OrderDragonList");

        public static StoredProcedure OrderDepartList() => new StoredProcedure("OrderDepartList");

        public static StoredProcedure OrderMarList() => new StoredProcedure("OrderMarList");

        /// <summary>
        /// departid is the only argument and is passed as an int.
        /// </summary>
        public static StoredProcedure GetDepartName(int departid) => new StoredProcedure("GetDepartName", departid);
    }
}
