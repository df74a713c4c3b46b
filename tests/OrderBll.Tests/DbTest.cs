// Test helper: each test starts on an emptied database with a few shared rows, and reads back with plain SQL.
using System;
using System.Linq;
using MySqlConnector;
using OrderBll;
using SubSonic.Generated;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OrderBll.Tests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so the constructor's reset runs before each
    /// one. Parallel runs are disabled at assembly level because every test shares one database.
    /// </summary>
    public abstract class DbTest
    {
        /// <summary>
        /// The ORDERBLL_DB environment variable overrides the local default connection string.
        /// </summary>
        private static readonly string Connection = Environment.GetEnvironmentVariable("ORDERBLL_DB")
            ?? "Server=localhost;Database=orderbll;User ID=orderbll;Password=orderbll";

        protected readonly OrderBllController bll = new OrderBllController();

        protected DbTest()
        {
            // The base tables of the current schema come back as one comma-joined string. This is
            // split again to build a single batch with one TRUNCATE per table.
            var tables = Value("SELECT GROUP_CONCAT(TABLE_NAME) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE'");
            Run(string.Join(";", tables.Split(',').Select(t => $"TRUNCATE TABLE `{t}`")));
            // The seeded data is as follows. The department tree is 1→2→3→4, with the parent in
            // the second column, which QueryDepartmentByID relies on. Employees are 10–12. Users
            // 10 and 11 are linked to departments 3 and 2, and 12 to none. Customers C1–C3 have
            // Levels 1–3, and products P1/P2 have categories A/B.
            Run(@"INSERT INTO Department VALUES (1, 0, '总部'), (2, 1, '销售中心'), (3, 2, '销售一部'), (4, 3, '一组');
                INSERT INTO Employee VALUES (10, '张三'), (11, '李四'), (12, '王五');
                INSERT INTO AdminDepartLink (AdId, DeId) VALUES (10, 3), (11, 2);
                INSERT INTO CustomerDetail VALUES ('C1', '客户一', '1', 10), ('C2', '客户二', '2', 10), ('C3', '客户三', '3', 11);
                INSERT INTO OrderProduct VALUES ('P1', '网站建设', 'A'), ('P2', '推广', 'B')");
        }

        /// <summary>
        /// Each call opens its own connection, which is disposed when the method returns.
        /// </summary>
        protected static void Run(string sql)
        {
            using var conn = new MySqlConnection(Connection);
            conn.Open();
            new MySqlCommand(sql, conn).ExecuteNonQuery();
        }

        protected static string Value(string sql)
        {
            using var conn = new MySqlConnection(Connection);
            conn.Open();
            // ExecuteScalar reads the first column of the first row. No row gives null, and an SQL
            // NULL gives "", since DBNull converts to an empty string.
            return new MySqlCommand(sql, conn).ExecuteScalar()?.ToString();
        }

        //订单：客户 C1，产品 P1，张三(10) 所建，等待初审
        protected static OrderDetail NewOrder(string id) => new OrderDetail
        {
            OrderID = id, CustomerID = "C1", ProductId = "P1", Amount = 1000m, BeHoveMoney = 800m, Status = "1", CurrentBarrier = 2,
            DispatchMode = "1", EspApproveStatus = "0", CreateUserId = 10, CreateDate = DateTime.Now
        };

        protected static OrderModuleCollection Modules(string orderId, params string[] ids)
        {
            var coll = new OrderModuleCollection();
            foreach (var id in ids)
                coll.Add(new OrderModule { OrderModuleID = id, OrderDetailID = orderId, ModuleName = "功能" + id, ModuleMoney = 100.5, CreateUserId = 10, CreateDate = DateTime.Now });
            return coll;
        }

        /// <summary>
        /// A single SaveOrderDetail call stores the order, modules id-1 and id-2, a 1000 invoice,
        /// the dispatch sheet and the customer-service sheet.
        /// </summary>
        protected void PlaceOrder(string id) => bll.SaveOrderDetail(NewOrder(id), Modules(id, id + "-1", id + "-2"),
            new OrderInvoice { OrderDetailID = id, OrderInvoiceName = "发票", Money = 1000m },
            new OrderDispath { OrderID = id, SaleMan = "张三" }, new OrderDispatchCustomerService { OrderID = id, UserName = "客服" });
    }
}
