/*
 * Checks customer, catalogue and department-order lookups on top of the customers, products and
 * department links seeded by DbTest. Each test adds its own rows with Run, calls the controller
 * and compares columns of the returned DataTable or DataSet.
 */
using System.Data;
using System.Linq;
using SubSonic.Generated;
using Xunit;

namespace OrderBll.Tests
{
    public class CustomerTests : DbTest
    {
        [Fact]
        public void CustomerLookUpForAnOrder()
        {
            // The PropertyData rows with IsUse '0' and with SelectCode '29' must be left out by
            // GetCustomerCategory. Because the check uses Single, one stray row would fail it.
            // GetWebFunction later picks the '29' row alone.
            Run(@"INSERT INTO CumEveryoneClass (AdId, Code) VALUES (10, '01'), (11, '02');
                INSERT INTO PropertyData (SelectCode, Code, Name, IsUse) VALUES ('28', '01', '大客户', '1'), ('28', '02', '停用', '0'), ('29', '01', '留言板', '1');
                INSERT INTO CustomerWebSite (CustomerId, WebSiteName, Domain1) VALUES ('C1', '主站', 'a.com'), ('C1', '分站', 'b.com');
                INSERT INTO CustomerContact (CustomerID, LinkMan, Tel) VALUES ('C1', '甲', '123')");
            Assert.Equal("01", bll.QueryCustomerCategory(10).Rows.Cast<DataRow>().Single()["Code"]);
            Assert.Equal("大客户", bll.GetCustomerCategory().Rows.Cast<DataRow>().Single()["Name"]);
            Assert.Equal(new[] { "C1", "C2" }, bll.QueryCustomer("", "", "", "", 10).AsEnumerable().Select(r => r["CustomerID"]));
            // The field "CName" searched with "二" matches only the second customer's name.
            Assert.Equal(new[] { "C2" }, bll.QueryCustomer("CName", "二", "", "", 10).AsEnumerable().Select(r => r["CustomerID"]));
            Assert.Equal(new[] { "C1" }, bll.QueryCustomer("", "", "1", "", 10).AsEnumerable().Select(r => r["CustomerID"]));
            Assert.Empty(bll.QueryCustomer("", "", "", "C3", 10).AsEnumerable());
            Assert.Equal("客户一", bll.GetCustomerName("C1"));
            // An unknown id gives an empty string, not null.
            Assert.Equal("", bll.GetCustomerName("X"));
            Assert.Equal("3", bll.GetCustomerByID("C3").Rows[0]["Level"]);
            // C1 has two sites, but only the first one comes back, formatted as name[domain]. A
            // customer with no site gives "".
            Assert.Equal("主站[a.com]", bll.GetCustomerWebSite("C1"));
            Assert.Equal("", bll.GetCustomerWebSite("C2"));
            Assert.Equal("123", bll.GetCustomerContact("C1").Rows[0]["Tel"]);
        }

        [Fact]
        public void CatalogueIsReadAndAddedTo()
        {
            Run(@"INSERT INTO ModuleSetting VALUES ('M1', '留言板', 300);
                INSERT INTO AccountBook (BankName, Account) VALUES ('工商银行', '6222');
                INSERT INTO PropertyData (SelectCode, Code, Name, IsUse) VALUES ('29', '01', '留言板', '1'), ('28', '01', '大客户', '1');
                INSERT INTO Area VALUES (1, '北京', 1), (2, '朝阳', 2), (3, '望京', 3)");
            bll.AddProduct(new OrderProduct { ProductId = "P3", ProductName = "邮箱", Category = "C" });
            Assert.Equal("邮箱", bll.GetProduct("P3").Rows[0]["ProductName"]);
            // The count is 3: the two seeded products plus P3.
            Assert.Equal(3, bll.QueryProducts().Rows.Count);
            bll.AddOrderModule(new OrderModule { OrderModuleID = "X1", OrderDetailID = "A1", ModuleID = "M1", ModuleName = "留言板", ModuleMoney = 300 });
            // The module is found through its OrderDetailID, A1.
            Assert.Equal("X1", bll.GetOrderModuleByCumId("A1").Rows[0]["OrderModuleID"]);
            Assert.Equal("留言板", bll.GetAllModule().Rows[0]["ModuleName"]);
            Assert.Equal("6222", bll.GetBank().Rows[0]["Account"]);
            Assert.Equal("29", bll.GetWebFunction().Rows.Cast<DataRow>().Single()["SelectCode"]);
            // Of the three Area rows, only those whose last value is 1 or 2 are returned.
            Assert.Equal(new[] { "北京", "朝阳" }, bll.GetAllArea().AsEnumerable().Select(r => r["Name"]));
        }

        [Fact]
        public void BigMediumAndSmallCustomerOrders()
        {
            // The orders belong to customers of Level 1, 2 and 3 in turn. Each list returns the
            // order for one level. Departid is the department linked to the order's creator: user
            // 10 is linked to 3 and user 11 to 2.
            Run("INSERT INTO OrderDetail (OrderID, CustomerID, CreateUserId) VALUES ('A1', 'C1', 10), ('A2', 'C2', 10), ('A3', 'C3', 11)");
            Assert.Equal("A1 3", string.Join(";", bll.OrderDragonList().Tables[0].AsEnumerable().Select(r => r["OrderID"] + " " + r["Departid"])));
            Assert.Equal("A2 3", string.Join(";", bll.OrderDepartList().Tables[0].AsEnumerable().Select(r => r["OrderID"] + " " + r["Departid"])));
            Assert.Equal("A3 2", string.Join(";", bll.OrderMarList().Tables[0].AsEnumerable().Select(r => r["OrderID"] + " " + r["Departid"])));
            // The department name gets "部门" appended. An unknown id gives "".
            Assert.Equal("销售一部部门", bll.getDepartName("3"));
            Assert.Equal("", bll.getDepartName("99"));
        }
    }
}
