/*
 * Covers what happens to orders after audit: customer-service tracking rows through DispatchKeFu
 * and AutoDispatchOrder, technician dispatch through DispatchOrder and DispatchOver, the
 * auto-dispatch setting rows, dispatch sheets, and manager or director lookup through department
 * roles. Rows are inserted with Run and checked through controller queries or plain SQL.
 */
using System;
using System.Data;
using System.Linq;
using SubSonic.Generated;
using Xunit;

namespace OrderBll.Tests
{
    public class DispatchTests : DbTest
    {
        [Fact]
        public void FinishedOrderGoesToCustomerServiceAndTechnician()
        {
            Run(@"INSERT INTO OrderDetail (OrderID, CustomerID, ProductId, Status, DispatchMode, CreateDate) VALUES
                ('A1', 'C1', 'P1', '2', '1', '2026-01-01'), ('A2', 'C2', 'P1', '2', '2', '2026-01-02'), ('A3', 'C1', 'P1', '1', '1', '2026-01-03')");
            // A3, with Status '1', is left out. A1 and A2 come back newest CreateDate first. With
            // "0" in the seventh position, neither has a tracking row yet.
            Assert.Equal(new[] { "A2", "A1" }, OrderTests.Ids(bll.GetOrderDispath(10, 1, 0, 1, "", "", "0", "", "", "")));
            // With "A" and a last argument of "1", only A1 remains.
            Assert.Equal(new[] { "A1" }, OrderTests.Ids(bll.GetOrderDispath(10, 1, 0, 1, "", "", "", "A", "", "1")));

            // Once A1 has a tracking row for employee 12, it leaves the "0" list and shows in the
            // "1" list. There KeFu holds that employee's name, which also matches the "王" filter.
            bll.DispatchKeFu(new CustomerServiceTracking { CustomerID = "C1", EmployeeID = 12, Cstate = "1", OrderId = "A1", StartTime = DateTime.Now });
            Assert.Equal(new[] { "A2" }, OrderTests.Ids(bll.GetOrderDispath(10, 1, 0, 1, "", "", "0", "", "", "")));
            Assert.Equal("A1 王五", string.Join(";", bll.GetOrderDispath(10, 1, 0, 1, "", "", "1", "", "王", "").AsEnumerable().Select(r => r["OrderID"] + " " + r["KeFu"])));
            // A3 has no tracking row of its own but shares customer C1 with A1, and gets employee
            // 12 back. An unknown order gives an empty table.
            Assert.Equal("12", bll.GetCustomerServiceTracking("A3").Rows[0]["EmployeeID"].ToString());
            Assert.Equal(0, bll.GetCustomerServiceTracking("X").Rows.Count);
            Assert.Equal("王五", bll.GetEmployeeNameByID("12"));
            Assert.Equal("", bll.GetEmployeeNameByID("99"));
            bll.UpdateIsUse("A1", "1");
            Assert.Equal("1", Value("SELECT ISUse FROM OrderDetail WHERE OrderID = 'A1'"));

            // Both orders go to technician 11. Only A1 is then closed by DispatchOver, so its
            // ISFinish reads 1 and A2's reads 0. User 12 created the dispatches but is not
            // assigned, so their list is empty.
            bll.DispatchOrder(new OrderDispathTechnology { OrderID = "A1", UserID = 11, CreateUserId = 12, CreateDate = new DateTime(2026, 1, 5) });
            bll.DispatchOrder(new OrderDispathTechnology { OrderID = "A2", UserID = 11, CreateUserId = 12, CreateDate = new DateTime(2026, 1, 4) });
            bll.DispatchOver("A1", 11);
            var mine = bll.GetDispatchJiShuMe(10, 1, 0, 11).AsEnumerable().Select(r => r["OrderID"] + " " + r["CName"] + " " + r["ISFinish"]);
            Assert.Equal(new[] { "A2 客户二 0", "A1 客户一 1" }, mine);
            Assert.Empty(bll.GetDispatchJiShuMe(10, 1, 0, 12).AsEnumerable());
        }

        [Fact]
        public void DispatchKeFuFillsAnOpenTrackingRowElseAddsOne()
        {
            Run("INSERT INTO CustomerServiceTracking (CustomerID, EmployeeID, Cstate) VALUES ('C1', 12, '1'), ('C2', 12, '2')");
            // The first call fills the open C1/12 row with null OrderId (Id 1) with A1. The second
            // finds no such row left and adds Id 3. Row 2, with Cstate '2', is never touched,
            // which gives "1:A1,2:,3:A2".
            bll.DispatchKeFu(new CustomerServiceTracking { CustomerID = "C1", EmployeeID = 12, Cstate = "1", OrderId = "A1", StartTime = DateTime.Now });
            bll.DispatchKeFu(new CustomerServiceTracking { CustomerID = "C1", EmployeeID = 12, Cstate = "1", OrderId = "A2", StartTime = DateTime.Now });
            Assert.Equal("1:A1,2:,3:A2", Value("SELECT GROUP_CONCAT(CONCAT(Id, ':', IFNULL(OrderId, '')) ORDER BY Id) FROM CustomerServiceTracking"));

            // Only C2 with employee 12, whose row has Cstate '2', returns "2". C1 with employee 12
            // and C2 with employee 11 both return "0".
            Assert.Equal("2", bll.IsKeFu("C2", "12"));
            Assert.Equal("0", bll.IsKeFu("C1", "12"));
            Assert.Equal("0", bll.IsKeFu("C2", "11"));
        }

        [Fact]
        public void AutoDispatchOrderGoesToTheLeastUsedSetting()
        {
            PlaceOrder("A1");
            // With no settings, a message comes back and no tracking row is written.
            Assert.Equal("无自动派单人员，请先设定客服自动派单人员", bll.AutoDispatchOrder("A1"));
            Assert.Equal("0", Value("SELECT COUNT(*) FROM CustomerServiceTracking"));

            // Among the Mode '1' rows, counts are 3, 1 and 1. Users 11 and 12 tie at 1 and the
            // earlier row, user 11, is chosen. Its count goes to 2, giving "3 2 1 0", and the Mode
            // '2' row stays 0. The tracking row carries C1, employee 11, Cstate 1 and A1.
            Run("INSERT INTO AutoDispatchOrderSetting (UserID, Mode, `Count`) VALUES (10, '1', 3), (11, '1', 1), (12, '1', 1), (10, '2', 0)");
            Assert.Equal("", bll.AutoDispatchOrder("A1"));
            Assert.Equal("3 2 1 0", Value("SELECT GROUP_CONCAT(`Count` ORDER BY ID SEPARATOR ' ') FROM AutoDispatchOrderSetting"));
            Assert.Equal("C1 11 1 A1", Value("SELECT CONCAT_WS(' ', CustomerID, EmployeeID, Cstate, OrderId) FROM CustomerServiceTracking"));
        }

        [Fact]
        public void AutoDispatchSettingsAreAddedSwappedAndDeleted()
        {
            bll.AddAutoDispatchSetting(new AutoDispatchOrderSetting { UserID = 10, Mode = "1", Count = 4 });
            bll.AddAutoDispatchSetting(new AutoDispatchOrderSetting { UserID = 11, Mode = "1" });
            Assert.True(bll.IsAutoSetting("10"));
            Assert.False(bll.IsAutoSetting("12"));
            // The second setting was added without a Count and lists as 0.
            Assert.Equal(new[] { "张三 4", "李四 0" }, bll.QueryAutoDispatchSetting("1").AsEnumerable().Select(r => r["Name"] + " " + r["Count"]));

            // Swapping 10 and 11 exchanges UserID and Count between rows 1 and 2, while the IDs
            // stay in place. Swapping with 12, who has no setting, changes nothing.
            bll.TransformationAutoSetting("1", "10", "11");
            Assert.Equal("1:11:0,2:10:4", Value("SELECT GROUP_CONCAT(CONCAT_WS(':', ID, UserID, `Count`) ORDER BY ID) FROM AutoDispatchOrderSetting"));
            bll.TransformationAutoSetting("1", "10", "12");
            Assert.Equal("1:11:0,2:10:4", Value("SELECT GROUP_CONCAT(CONCAT_WS(':', ID, UserID, `Count`) ORDER BY ID) FROM AutoDispatchOrderSetting"));

            // Row 2 now holds user 10 and is removed. Row 1 holds user 11, so the call naming user
            // 10 leaves it, and 11 stays set.
            bll.DeleteAutoDispatchSetting("2", "10");
            bll.DeleteAutoDispatchSetting("1", "10");
            Assert.False(bll.IsAutoSetting("10"));
            Assert.True(bll.IsAutoSetting("11"));
        }

        [Fact]
        public void DispatchSheetIsSavedAndModified()
        {
            Assert.Equal("张三", bll.GetEmployee("10").Rows[0]["Name"]);
            bll.SaveOrderDispath(new OrderDispath { OrderID = "A1", SaleMan = "张三", WebSpace = "1G", LinkMan = "甲" });
            // The modify call replaces WebSpace and LinkMan, but SaleMan keeps its first value.
            bll.ModifyOrderDispath(new OrderDispath { OrderID = "A1", SaleMan = "李四", WebSpace = "2G", LinkMan = "乙" });
            Assert.Equal("张三 2G 乙", Value("SELECT CONCAT_WS(' ', SaleMan, WebSpace, LinkMan) FROM OrderDispath WHERE OrderID = 'A1'"));
        }

        [Fact]
        public void ManagerAndDirectorFollowDepartmentRoleAndLink()
        {
            // User 10 is in department 3. The manager comes from role 1, with values 3 and '02',
            // linked to user 11. The director comes from role 2, with values 2 and '03', linked to
            // user 12.
            Run(@"INSERT INTO Role VALUES (1, 3, '02'), (2, 2, '03');
                INSERT INTO AdminRolesLink (AdId, RoId) VALUES (11, 1), (12, 2)");
            Assert.Equal("李四", bll.GetDepartmentManager("10"));
            Assert.Equal("王五", bll.GetDepartmentDirector("10"));
            // Users 11 (department 2) and 12 (no department link) get "" for both lookups, as does
            // user 10 once the role links are deleted.
            Assert.Equal("", bll.GetDepartmentManager("11"));
            Assert.Equal("", bll.GetDepartmentDirector("11"));
            Assert.Equal("", bll.GetDepartmentManager("12"));
            Run("DELETE FROM AdminRolesLink");
            Assert.Equal("", bll.GetDepartmentManager("10"));
            Assert.Equal("", bll.GetDepartmentDirector("10"));
        }
    }
}
