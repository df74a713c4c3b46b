/*
 * Tests how an order and its parts are stored, changed and listed. SaveOrderDetail and
 * UpdateOrderDetail write the order with its modules, invoice, dispatch sheet and customer-service
 * sheet, and the read methods return those parts. QueryMyOrder pages and filters, UnOrder and
 * DeleteOrderById cancel and remove, and listing by department uses the department tree. Ids turns
 * a returned table into an array of OrderID strings and is shared with the audit and dispatch
 * tests.
 */
using System;
using System.Data;
using System.Linq;
using SubSonic.Generated;
using Xunit;

namespace OrderBll.Tests
{
    public class OrderTests : DbTest
    {
        [Fact]
        public void SaveOrderDetailStoresEveryPartOrNone()
        {
            PlaceOrder("A1");
            // Amount reads back with two decimals, next to the two saved modules and the three
            // sheets.
            Assert.Equal("1000.00 2 发票 张三 客服", Value(@"SELECT CONCAT_WS(' ', Amount, (SELECT COUNT(*) FROM OrderModule WHERE OrderDetailID = 'A1'),
                (SELECT OrderInvoiceName FROM OrderInvoice), (SELECT SaleMan FROM OrderDispath), (SELECT UserName FROM OrderDispatchCustomerService))
                FROM OrderDetail WHERE OrderID = 'A1'"));

            //第二个功能主键重复：订单与第一个功能都不留下
            Assert.ThrowsAny<Exception>(() => bll.SaveOrderDetail(NewOrder("A2"), Modules("A2", "A2-1", "A2-1"), new OrderInvoice { OrderDetailID = "A2" }, null, null));
            Assert.Equal("0 0", Value("SELECT CONCAT_WS(' ', (SELECT COUNT(*) FROM OrderDetail WHERE OrderID = 'A2'), (SELECT COUNT(*) FROM OrderModule WHERE OrderDetailID = 'A2'))"));
        }

        [Fact]
        public void UpdateOrderDetailReplacesModulesAndKeepsMoneyLeftNull()
        {
            PlaceOrder("A1");
            var order = NewOrder("A1");
            order.Amount = 2000m;
            // A null BeHoveMoney leaves the stored 800 in place. Modules are replaced, so only
            // A1-3 remains. The new invoice sets no Money, and the earlier 1000.00 stays.
            order.BeHoveMoney = null;
            order.Remark = "改";
            bll.UpdateOrderDetail(order, Modules("A1", "A1-3"), new OrderInvoice { OrderDetailID = "A1", OrderInvoiceName = "新发票" },
                new OrderDispath { OrderID = "A1", SaleMan = "李四" }, new OrderDispatchCustomerService { OrderID = "A1", UserName = "新客服" });
            Assert.Equal("2000.00 800.00 改 A1-3 新发票 1000.00 李四 新客服", Value(@"SELECT CONCAT_WS(' ', Amount, BeHoveMoney, Remark,
                (SELECT GROUP_CONCAT(OrderModuleID) FROM OrderModule), (SELECT CONCAT_WS(' ', OrderInvoiceName, Money) FROM OrderInvoice),
                (SELECT SaleMan FROM OrderDispath), (SELECT UserName FROM OrderDispatchCustomerService)) FROM OrderDetail"));

            // Only Status changes, to "3".
            bll.ModifyOrderStatus("A1", "3");
            Assert.Equal("3", Value("SELECT Status FROM OrderDetail"));
        }

        [Fact]
        public void ReadOrderGivesItsPartsBack()
        {
            PlaceOrder("A1");
            Run("INSERT INTO OrderAllocateFile (OrderDetailID, FileName, FilePath) VALUES ('A1', '需求.doc', '/files/1')");
            var order = bll.GetOrderDetailByID("A1").Rows[0];
            // The order row is joined with the customer's and product's names.
            Assert.Equal("客户一 网站建设", order["CName"] + " " + order["ProductName"]);
            var modules = bll.GetOrderModuleCollByOrderId("A1").OrderBy(m => m.OrderModuleID).ToList();
            Assert.Equal(new[] { "功能A1-1", "功能A1-2" }, modules.Select(m => m.ModuleName));
            // ModuleMoney comes back as the saved 100.5.
            Assert.Equal(100.5, modules[0].ModuleMoney);
            Assert.Equal("需求.doc", bll.GetOrderAllocateFileCollByOrderId("A1").Single().FileName);
            Assert.Equal("张三", bll.GetOrderDispath("A1").Rows[0]["SaleMan"]);
            Assert.Equal("客服", bll.GetOrderDispathCustomerService("A1").Rows[0]["UserName"]);
        }

        [Fact]
        public void MyOrdersArePagedNewestFirstAndFiltered()
        {
            Run(@"INSERT INTO OrderDetail (OrderID, CustomerID, ProductId, Status, CreateUserId, CreateDate) VALUES
                ('B1', 'C1', 'P1', '1', 10, '2026-01-01'), ('B2', 'C2', 'P1', '2', 10, '2026-01-02'), ('B3', 'C1', 'P2', '1', 10, '2026-01-03'), ('B4', 'C3', 'P1', '1', 11, '2026-01-04')");
            // With page size 2, page 1 holds user 10's two newest orders and page 2 holds B1. B4
            // belongs to user 11 and never appears.
            Assert.Equal(new[] { "B3", "B2" }, Ids(bll.QueryMyOrder(2, 1, 0, 10, "", "", "", "", "", "")));
            Assert.Equal(new[] { "B1" }, Ids(bll.QueryMyOrder(2, 2, 0, 10, "", "", "", "", "", "")));
            Assert.Equal(new[] { "B2" }, Ids(bll.QueryMyOrder(10, 1, 0, 10, "CName", "二", "", "", "", "")));
            // A last argument of "1" keeps the orders with Status '1', so B2 (Status '2') is
            // dropped.
            Assert.Equal(new[] { "B3", "B1" }, Ids(bll.QueryMyOrder(10, 1, 0, 10, "", "", "", "", "", "1")));
            // Only B3 uses P2, whose category is 'B', so "B" in the seventh position matches it
            // alone.
            Assert.Equal(new[] { "B3" }, Ids(bll.QueryMyOrder(10, 1, 0, 10, "", "", "B", "", "", "")));
            Assert.Empty(Ids(bll.QueryMyOrder(10, 1, 0, 99, "", "", "", "", "", "")));

            bll.UnOrder("B2");
            // Cancelling sets CurrentBarrier 0, Status 1 and UnOrderStatus 1, and stamps
            // UnOrderDate.
            Assert.Equal("0 1 1 1", Value("SELECT CONCAT_WS(' ', CurrentBarrier, Status, UnOrderStatus, UnOrderDate IS NOT NULL) FROM OrderDetail WHERE OrderID = 'B2'"));
            // After B1 is deleted by its creator, 10, only B3 and B2 remain for that user.
            bll.DeleteOrderById("B1", 10);
            Assert.Equal(new[] { "B3", "B2" }, Ids(bll.QueryMyOrder(10, 1, 0, 10, "", "", "", "", "", "")));
        }

        [Fact]
        public void DepartmentOrdersFollowTheDepartmentTree()
        {
            // Department 2 comes back together with its descendants, 3 and 4.
            Assert.Equal(new[] { 2, 3, 4 }, bll.QueryDepartmentByID(2).AsEnumerable().Select(r => Convert.ToInt32(r["Departid"])).OrderBy(d => d));
            Run(@"INSERT INTO OrderDetail (OrderID, CreateUserId, CreateDate) VALUES ('B1', 10, '2026-01-01'), ('B2', 11, '2026-01-02'), ('B3', 12, '2026-01-03')");
            // Given departments "2,3,4", B1 (user 10 in 3) and B2 (user 11 in 2) are listed. B3's
            // creator, 12, has no department link.
            Assert.Equal(new[] { "B2", "B1" }, Ids(bll.QueryOrderBySubDepartment(10, 1, 0, 10, "", "", "", "", "", "", "2,3,4", "")));
            // The last argument narrows the list to the order whose creator's name matches "张".
            Assert.Equal(new[] { "B1" }, Ids(bll.QueryOrderBySubDepartment(10, 1, 0, 10, "", "", "", "", "", "", "2,3,4", "张")));
            Assert.Equal(new[] { "B1" }, Ids(bll.QueryOrderBySubDepartment(10, 1, 0, 10, "", "", "", "", "", "", "3", "")));
        }

        internal static string[] Ids(DataTable table) => table.AsEnumerable().Select(r => r["OrderID"].ToString()).ToArray();
    }
}
