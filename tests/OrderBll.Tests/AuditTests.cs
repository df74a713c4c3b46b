/*
 * Exercises the audit flow against the seeded database. Orders placed through PlaceOrder are
 * listed by QueryOrderApproved until they are audited. After that, QueryMyAuditOrder lists them
 * for the auditing user, and GetOrderAuditCourse returns one row per audit call in the order the
 * calls were made. The theory inserts a bare OrderDetail row, runs a single AuditOrder and reads
 * back the order columns and the OrderAudit row with plain SQL.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace OrderBll.Tests
{
    public class AuditTests : DbTest
    {
        [Fact]
        public void AuditedOrderLeavesTheWaitingListForTheAuditorsList()
        {
            PlaceOrder("A1");
            PlaceOrder("A2");
            // Placed orders start at CurrentBarrier 2 (see NewOrder). With "3" as the last
            // argument both orders come back, while "2" on the next line returns none. The ids are
            // sorted before comparing, so the query's own row order is not checked.
            Assert.Equal(new[] { "A1", "A2" }, OrderTests.Ids(bll.QueryOrderApproved(10, 1, 0, 11, "", "", "张", "A", "2", "3")).OrderBy(i => i));
            Assert.Empty(OrderTests.Ids(bll.QueryOrderApproved(10, 1, 0, 11, "", "", "", "", "", "2")));

            // A1 is audited three times: audit types 2, 3 and 4, by users 11, 12 and 12. The
            // course check below expects the auditors in exactly this call order.
            bll.AuditOrder("A1", "2", "同意", 11, "2", 0, DateTime.Now);
            bll.AuditOrder("A1", "2", "再审同意", 12, "3", 0, DateTime.Now);
            bll.AuditOrder("A1", "2", "派人", 12, "4", 0, DateTime.Now);
            // Only A2, which was never audited, is still listed for user 11 when searching OrderID
            // with "A".
            Assert.Equal(new[] { "A2" }, OrderTests.Ids(bll.QueryOrderApproved(10, 1, 0, 11, "OrderID", "A", "", "", "", "")));
            Assert.Equal(new[] { "A1" }, OrderTests.Ids(bll.QueryMyAuditOrder(10, 1, 0, 11, "", "", "", "", "")));
            // User 10 audited nothing, so A1 is listed for user 11 but not for user 10.
            Assert.Empty(OrderTests.Ids(bll.QueryMyAuditOrder(10, 1, 0, 10, "", "", "", "", "")));
            var course = bll.GetOrderAuditCourse("A1").AsEnumerable().Select(r => r["Name"] + ":" + r["Opinion"]);
            Assert.Equal(new[] { "李四:同意", "王五:再审同意", "王五:派人" }, course);
        }

        //审核类型、结果、派单方式、特批状态 → 审核后订单各列
        [Theory]
        [InlineData("0", "2", "0", "0", "UnOrderStatus=2;Status=2")]
        [InlineData("1", "2", "0", "1", "EspApproveStatus=2;Rewards=5;TimeLimit=2027-01-31 00:00:00;CurrentBarrier=3;Status=1")]
        [InlineData("2", "2", "0", "0", "FirstAudit=2;CurrentBarrier=3;Status=1")]
        [InlineData("3", "2", "0", "0", "SecondAudit=2;CurrentBarrier=6;Status=2")]
        [InlineData("3", "2", "1", "0", "SecondAudit=2;CurrentBarrier=4;Status=1")]
        [InlineData("3", "2", "2", "0", "CurrentBarrier=5;Status=1")]
        [InlineData("4", "2", "3", "0", "CurrentBarrier=5;Status=1")]
        [InlineData("4", "2", "0", "0", "CurrentBarrier=6;Status=2")]
        [InlineData("5", "2", "2", "0", "CurrentBarrier=6;Status=2")]
        [InlineData("0", "3", "0", "0", "UnOrderStatus=3;Status=3")]
        [InlineData("1", "3", "0", "1", "EspApproveStatus=3;CurrentBarrier=1;Status=3")]
        [InlineData("2", "3", "0", "1", "FirstAudit=3;CurrentBarrier=1;Status=3")]
        [InlineData("2", "3", "0", "0", "FirstAudit=3;CurrentBarrier=2;Status=3")]
        [InlineData("3", "3", "0", "1", "FirstAudit=3;CurrentBarrier=1;Status=3")]
        [InlineData("3", "3", "0", "0", "FirstAudit=3;CurrentBarrier=2;Status=3")]
        public void AuditOrderMovesTheOrderAndRecordsTheAudit(string auditType, string result, string mode, string esp, string expected)
        {
            // CurrentBarrier is set to the audit type, so each case audits the order at the stage
            // it is on. Traced cases: with type 3 and result 2, mode 0 ends at CurrentBarrier 6
            // and Status 2, mode 1 at 4 and Status 1, and mode 2 at 5 without writing SecondAudit.
            // With result 3, esp 1 drops to barrier 1 and esp 0 to barrier 2. Type 3 with result 3
            // writes FirstAudit, not SecondAudit.
            Run($@"INSERT INTO OrderDetail (OrderID, Status, CurrentBarrier, DispatchMode, EspApproveStatus)
                VALUES ('A1', '1', {auditType}, '{mode}', '{esp}')");
            // The reward 5 and the date only show up in the type 1, result 2 case, as Rewards=5
            // and TimeLimit=2027-01-31.
            bll.AuditOrder("A1", result, "意见", 11, auditType, 5, new DateTime(2027, 1, 31));
            // Both sides are prefixed with the column name, so a failing pair names its column.
            foreach (var pair in expected.Split(';').Select(p => p.Split('=')))
                Assert.Equal(pair[0] + "=" + pair[1], pair[0] + "=" + Value($"SELECT CAST(`{pair[0]}` AS CHAR) FROM OrderDetail"));
            // The single OrderAudit row keeps the type, the result as Status, the opinion, user
            // 11, and 1 for a non-null AuditDate.
            Assert.Equal($"{auditType} {result} 意见 11 1", Value("SELECT CONCAT_WS(' ', AuditType, Status, Opinion, UserID, AuditDate IS NOT NULL) FROM OrderAudit WHERE OrderId = 'A1'"));
        }
    }
}
