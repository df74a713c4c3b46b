// Example: places an order with two modules and an invoice, reads it back, and sends it through the audits.
using System;
using System.Data;
using OrderBll;
using SubSonic.Generated;

// Every call after the save is keyed by the single order ID built below, so the save has to run
// before any read or audit. The order and the audit history come back as DataTables read by column
// name, while the modules come back as objects with typed properties.
var bll = new OrderBllController();
// The ID changes only once a second, so two runs within the same second produce the same ID.
var id = "EX" + DateTime.Now.ToString("yyyyMMddHHmmss");

//下单：订单、两个功能、发票
var modules = new OrderModuleCollection();
// Count is read before Add, so the modules get IDs ending in -1 and -2; their money, 300 plus 800,
// matches the order's Amount of 1100.
foreach (var (name, money) in new[] { ("留言板", 300.0), ("产品展示", 800.0) })
    modules.Add(new OrderModule { OrderModuleID = id + "-" + (modules.Count + 1), OrderDetailID = id, ModuleName = name, ModuleMoney = money, CreateUserId = 1, CreateDate = DateTime.Now });
bll.SaveOrderDetail(new OrderDetail { OrderID = id, CustomerID = "C1", Amount = 1100m, Status = "1", CurrentBarrier = 2, DispatchMode = "1", EspApproveStatus = "0", CreateUserId = 1, CreateDate = DateTime.Now },
    modules, new OrderInvoice { OrderDetailID = id, OrderInvoiceName = "示例公司", Money = 1100m }, null, null);

//读回订单与功能
var order = bll.GetOrderDetailByID(id).Rows[0];
Console.WriteLine($"订单 {order["OrderID"]}: 客户 {order["CustomerID"]}, 金额 {order["Amount"]}, 状态 {order["Status"]}, 待审关卡 {order["CurrentBarrier"]}");
foreach (var m in bll.GetOrderModuleCollByOrderId(id))
    Console.WriteLine($"  功能 {m.OrderModuleID} {m.ModuleName} {m.ModuleMoney}");

//审核：初审、再审、派人
foreach (var (auditType, opinion) in new[] { ("2", "初审同意"), ("3", "再审同意"), ("4", "派人同意") })
{
    bll.AuditOrder(id, "2", opinion, 1, auditType, 0, DateTime.Now);
    // The row is fetched again after each audit because the DataRow read earlier does not change
    // by itself.
    order = bll.GetOrderDetailByID(id).Rows[0];
    Console.WriteLine($"审核 {auditType} 之后: 状态 {order["Status"]}, 待审关卡 {order["CurrentBarrier"]}");
}
Console.WriteLine("审核过程:");
foreach (DataRow audit in bll.GetOrderAuditCourse(id).Rows)
    Console.WriteLine($"  {audit["AuditDate"]:yyyy-MM-dd HH:mm:ss} 类型 {audit["AuditType"]} 结果 {audit["Status"]} 审核人 {audit["UserID"]} {audit["Opinion"]}");
