/*
 * Business layer for orders, built on SubSonic generated record and query classes. Most methods
 * either read rows and return the first DataTable of the result, or build one insert, update or
 * delete and run it at once. The class holds no fields, so calls share no state except the
 * database rows they read and write. SaveOrderDetail, UpdateOrderDetail and AuditOrder wrap their
 * writes in a TransactionScope, so the order and its related rows commit together or all roll
 * back. Dispatching runs AutoDispatchOrder into DispatchKeFu into DispatchKeFuAorU: it picks the
 * least-used auto-dispatch user, then either reuses an open tracking row or inserts a new one.
 */
using System;
using System.Linq;
using SubSonic;
using System.Transactions;
using System.Data;
using System.Data.SqlClient;
using SubSonic.Generated;

namespace OrderBll
{
    /// <summary>
    /// The class has no fields and no constructor logic, so each call stands alone. Only
    /// SaveOrderDetail, UpdateOrderDetail and AuditOrder group their writes in a transaction. Every
    /// other write commits on its own as soon as it executes.
    /// </summary>
    public class OrderBllController
    {
       #region 根据登陆身份，查询其可以分配客户的类型
       /// <summary>
       /// Returns every CumEveryoneClass row whose AdId equals userId. An id with no rows gives an
       /// empty table, not null, because the select still produces a table.
       /// </summary>
       public DataTable QueryCustomerCategory(int userId)
       {
           
           var sq = CumEveryoneClass.CreateQuery();
           sq.AddWhere(CumEveryoneClass.Columns.AdId, userId);
           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];

       }
      


        #endregion

       #region 查询客户
       /// <summary>
       /// All five filters and adid go unchanged to the SpGetOrderCustomer stored procedure, which
       /// does the matching. Only its first result set is returned.
       /// </summary>
       public DataTable QueryCustomer(string condition, string conditionValue, string level, string customerID,int adid)
       {

           var ds = SPs.SpGetOrderCustomer(condition, conditionValue, level, customerID, adid).GetDataSet();

           return ds.Tables[0];

       }

       #endregion

       #region 查询产品
       /// <summary>
       /// Loads the whole OrderProduct table, with no filter and no ordering.
       /// </summary>
       public DataTable QueryProducts()
       {
           var sq = OrderProduct.CreateQuery();

           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];
       }
       #endregion

       /// <summary>
       /// SubSonic's Save inserts when the record is new and updates when it was loaded from the
       /// database. The caller therefore chooses insert or update by how it built the object.
       /// </summary>
       public void AddProduct(OrderProduct opc)
       {
           opc.Save();
       }

       #region 查询客户类别
       /// <summary>
       /// Returns the PropertyDatum rows in the group with SelectCode "28", keeping only those with
       /// IsUse "1". Both values are passed as strings.
       /// </summary>
       public DataTable GetCustomerCategory()
       {
           var sq = PropertyDatum.CreateQuery();
           sq.AddWhere(PropertyDatum.Columns.SelectCode, "28");
           sq.AddWhere(PropertyDatum.Columns.IsUse, "1");
           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];
       }
       #endregion

       #region 获得订单下所选功能
       /// <summary>
       /// The value is matched against OrderModule.OrderDetailID. updateModule fills that column
       /// with an order's OrderID, so this returns one order's chosen modules.
       /// </summary>
       public DataTable GetOrderModuleByCumId(string cumID)
       {
           var sq = OrderModule.CreateQuery();
           sq.AddWhere(OrderModule.Columns.OrderDetailID, cumID);

           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];
       }
       #endregion

       #region 获得所有功能
       /// <summary>
       /// Loads every ModuleSetting row, with no filter.
       /// </summary>
       public DataTable GetAllModule()
       {
           var sq = ModuleSetting.CreateQuery();
           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];
       }
       #endregion

       #region 插入订单所选功能表
       /// <summary>
       /// Writes a single module row on its own. UpdateOrderDetail instead replaces all of an
       /// order's modules inside its transaction.
       /// </summary>
       public void AddOrderModule(OrderModule om)
       {
           om.Save();
       }
       #endregion

       #region 获取客戶信息
       /// <summary>
       /// Returns CName from the first matching CustomerDetail row, or "" when no row matches.
       /// Callers cannot tell an unknown id from a blank name.
       /// </summary>
       public string GetCustomerName(string customerID)
       {
           var sq = CustomerDetail.CreateQuery();
           sq.AddWhere(CustomerDetail.Columns.CustomerID, customerID);
           var ds = sq.ExecuteDataSet();

           var result = ds.Tables[0];
           if (result.Rows.Count > 0)
           {
               return result.Rows[0]["CName"].ToString();
           }
           else
           {
               return "";
           }
       }
       #endregion

       

       #region 获取产品信息
       /// <summary>
       /// Returns a table, not a single record. An unknown productID gives zero rows.
       /// </summary>
       public DataTable GetProduct(string productID)
       {
           var sq = OrderProduct.CreateQuery();
           sq.AddWhere(OrderProduct.Columns.ProductId, productID);

           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];
       }

       #endregion

       #region 获取客户网站
       /// <summary>
       /// Sorting by WebSiteId ascending makes Rows[0] the customer's site with the lowest id. The
       /// result has the form WebSiteName[Domain1]: a site named "Shop" with domain "a.com" gives
       /// "Shop[a.com]". A customer with no site gives "".
       /// </summary>
       public string GetCustomerWebSite(string customerID)
       {
           var sq = CustomerWebSite.CreateQuery();
           sq.AddWhere(CustomerWebSite.Columns.CustomerId, customerID);
           sq.ORDER_BY(CustomerWebSite.Columns.WebSiteId, "asc");

           var ds = sq.ExecuteDataSet();
           var result = ds.Tables[0];
           if (result.Rows.Count > 0)
           {
               return result.Rows[0]["WebSiteName"].ToString() + "[" +  result.Rows[0]["Domain1"].ToString() + "]";
           }
           else
           {
               return "";
           }
       }
       #endregion

       #region 获取以公司为主体的银行账户
       /// <summary>
       /// Loads every AccountBook row, with no filter.
       /// </summary>
       public DataTable GetBank()
       {
           var sq = AccountBook.CreateQuery();

           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];
       }
       #endregion

      

       #region 管理员处理异常操作
       /// <summary>
       /// Inserts or saves a whole order in one TransactionScope: first the order, then its module
       /// rows, then the invoice, then the optional dispatch rows. orderDetail and orderInvoice
       /// must be supplied. The module collection and both dispatch records may be null and are
       /// then skipped. An exception anywhere before Complete leaves the scope uncommitted, and
       /// disposing it rolls back every row written so far.
       /// </summary>
       public void SaveOrderDetail(OrderDetail orderDetail, OrderModuleCollection orderModule, OrderInvoice orderInvoice,OrderDispath od,OrderDispatchCustomerService odc)
       {
           //增加、修改、删除事务控制
           using (var ts = new TransactionScope())
           {
               //订单数据
               orderDetail.Save();

               //订单产品明细表
               if (orderModule != null && orderModule.Count > 0)
               {
                   // A null or empty collection writes no module rows. Otherwise SaveAll saves
                   // each record in the collection.
                   orderModule.SaveAll();
               }

               //增加发票数据
               orderInvoice.Save();

               //增加派单订单数据
               if (od != null)
               {
                   // With no office dispatch record, that table gets no row for this order.
                   od.Save();
               }

               //增加派单订单数据(客服部)
               if (odc != null)
               {
                   // The customer-service dispatch row is also optional and is written last, still
                   // inside the same scope.
                   odc.Save();
               }


               // Without this call, disposing the scope at the end of the using block rolls back
               // the order, modules, invoice and dispatch rows together.
               ts.Complete();
           }
       }


       /// <summary>
       /// Edits an existing order in one transaction using explicit UPDATE statements instead of
       /// Save. Only the listed columns change; others such as Status, CurrentBarrier and the audit
       /// flags keep their stored values. The invoice is updated by order id. Module rows are
       /// deleted and inserted again. Dispatch rows are updated only when a record is passed. Any
       /// exception before Complete undoes every step.
       /// </summary>
       public void UpdateOrderDetail(OrderDetail orderDetail, OrderModuleCollection orderModule, OrderInvoice orderInvoice, OrderDispath od, OrderDispatchCustomerService odc)
       {
           //事务控制
           using (var ts = new TransactionScope())
           {
               //修改订单
               var sq = OrderDetail.CreateQuery();
               // The order update and the module replacement are keyed on orderDetail.OrderID. The
               // invoice update is keyed on the invoice's own OrderDetailID, and each dispatch
               // update on the passed record's OrderID. The in-memory OrderDetail needs only its
               // key and the listed fields filled in.
               sq.AddWhere(OrderDetail.Columns.OrderID, orderDetail.OrderID);
               sq.AddUpdateSetting(OrderDetail.Columns.Amount, orderDetail.Amount);
               // BeHoveMoney is written only when it has a value. A null therefore leaves the
               // stored amount as it is instead of clearing it.
               if (orderDetail.BeHoveMoney != null)
               {
                   sq.AddUpdateSetting(OrderDetail.Columns.BeHoveMoney, orderDetail.BeHoveMoney);
               }
               sq.AddUpdateSetting(OrderDetail.Columns.PayBank, orderDetail.PayBank);
               sq.AddUpdateSetting(OrderDetail.Columns.Remittance, orderDetail.Remittance);
               sq.AddUpdateSetting(OrderDetail.Columns.IsInitOrder, orderDetail.IsInitOrder);

               sq.AddUpdateSetting(OrderDetail.Columns.EspApprove, orderDetail.EspApprove);

               sq.AddUpdateSetting(OrderDetail.Columns.WebSite, orderDetail.WebSite);
               sq.AddUpdateSetting(OrderDetail.Columns.Remark, orderDetail.Remark);
               
               sq.AddUpdateSetting(OrderDetail.Columns.UpdateDate, orderDetail.UpdateDate);
               sq.AddUpdateSetting(OrderDetail.Columns.UpdateUserId, orderDetail.UpdateUserId);

               // Setting QueryType to Update turns the collected where and set clauses into one
               // UPDATE statement. Without it the query would not run as an update.
               sq.QueryType = QueryType.Update;
               sq.Execute();

               //"修改发票信息"
               updateInvoice(orderInvoice);

               //"修改订单明细"
               updateModule(orderModule,orderDetail.OrderID);
               // A null dispatch record leaves that table untouched; it does not clear it.
               if(od!=null)
               {
                  //"修改订单下单数据"
                   updateOrderDispatch(od);
               }
               if(odc!=null)
               {
                   //"修改派单订单数据(客服部)"
                   updateOrderDispatchCustomerService(odc);
               }
               // Commits the order, invoice, module and dispatch changes together.
               ts.Complete();
           }

       }
        

      
        //更新订单下派数据(客服部)
       private void updateOrderDispatchCustomerService(OrderDispatchCustomerService odc)
       {
           // Sets thirteen columns of the customer-service dispatch rows that have this OrderID,
           // each taken from the passed record. None is guarded by a null check the way
           // BeHoveMoney and Money are, so the caller should pass a fully filled record.
           var sqq = OrderDispatchCustomerService.CreateQuery();
           sqq.AddWhere(OrderDispatchCustomerService.Columns.OrderID, odc.OrderID);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.AdvanceDate, odc.AdvanceDate);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.AllMoneyDate, odc.AllMoneyDate);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.Area, odc.Area);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.BackMoney, odc.BackMoney);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.BaiDuMoney, odc.BaiDuMoney);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.CustomerEMail, odc.CustomerEMail);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.DayBudget, odc.DayBudget);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.KeyWord, odc.KeyWord);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.LinkMan, odc.LinkMan);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.Remark, odc.Remark);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.UserName, odc.UserName);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.WangmengMoney, odc.WangmengMoney);
           sqq.AddUpdateSetting(OrderDispatchCustomerService.Columns.WebSite, odc.WebSite);
           sqq.QueryType = QueryType.Update;
           sqq.Execute();
       }

        //更新订单下派数据
       private void updateOrderDispatch(OrderDispath od)
       {
           // Sets eight columns, including SaleMan and WebFunction. ModifyOrderDispath below
           // updates the same table but leaves those two columns as stored.
           var sqq = OrderDispath.CreateQuery();
           sqq.AddWhere(OrderDispath.Columns.OrderID, od.OrderID);
           sqq.AddUpdateSetting(OrderDispath.Columns.CWebSite, od.CWebSite);
           sqq.AddUpdateSetting(OrderDispath.Columns.FilePath, od.FilePath);
           sqq.AddUpdateSetting(OrderDispath.Columns.LinkMan, od.LinkMan);
           sqq.AddUpdateSetting(OrderDispath.Columns.ReMark, od.ReMark);
           sqq.AddUpdateSetting(OrderDispath.Columns.SaleMan, od.SaleMan);
           sqq.AddUpdateSetting(OrderDispath.Columns.WebFunction, od.WebFunction);
           sqq.AddUpdateSetting(OrderDispath.Columns.WebSpace, od.WebSpace);
           sqq.AddUpdateSetting(OrderDispath.Columns.WebStyle, od.WebStyle);
           sqq.QueryType = QueryType.Update;
           sqq.Execute();
       }

        //更新发票
       private void updateInvoice(OrderInvoice orderInvoice)
       {
           // Keyed on the invoice's OrderDetailID. Inside UpdateOrderDetail it runs in the
           // caller's ambient transaction, so a failure here also undoes the order update that ran
           // before it.
           var sq = OrderInvoice.CreateQuery();
           sq.AddWhere(OrderInvoice.Columns.OrderDetailID, orderInvoice.OrderDetailID);
           sq.AddUpdateSetting(OrderInvoice.Columns.Address, orderInvoice.Address);
           sq.AddUpdateSetting(OrderInvoice.Columns.Addressee, orderInvoice.Addressee);
           sq.AddUpdateSetting(OrderInvoice.Columns.AddresseeTel, orderInvoice.AddresseeTel);
           sq.AddUpdateSetting(OrderInvoice.Columns.AddresseeZip, orderInvoice.AddresseeZip);
           sq.AddUpdateSetting(OrderInvoice.Columns.IsMailing, orderInvoice.IsMailing);
           if (orderInvoice.Money != null)
           {
               sq.AddUpdateSetting(OrderInvoice.Columns.Money, orderInvoice.Money);
           }
           sq.AddUpdateSetting(OrderInvoice.Columns.OrderInvoiceName, orderInvoice.OrderInvoiceName);
           sq.AddUpdateSetting(OrderInvoice.Columns.PayMode, orderInvoice.PayMode);
           sq.AddUpdateSetting(OrderInvoice.Columns.UpdateDate, orderInvoice.UpdateDate);
           sq.AddUpdateSetting(OrderInvoice.Columns.UpdateUserId, orderInvoice.UpdateUserId);

           sq.QueryType = QueryType.Update;
           sq.Execute();
       }

        //更新功能
       private void updateModule(OrderModuleCollection coll, string orderID)
       {
           //删除功能
           var sq = OrderModule.CreateQuery();
           // Replaces the module rows: first every row for the order is deleted, then each item in
           // coll is inserted. A null or empty collection leaves the order with no modules at all.
           sq.AddWhere(OrderModule.Columns.OrderDetailID, orderID);
           sq.QueryType = QueryType.Delete;
           sq.Execute();
           //保存新功能
           if(coll!=null&&coll.Count>0)
           {
               foreach (var mo in coll)
               {
                   // MarkNew forces Save to insert. Items loaded from the database, such as those
                   // from GetOrderModuleCollByOrderId, would otherwise be saved as updates against
                   // rows that were just deleted, and nothing would be written.
                   mo.MarkNew();
                   mo.Save();
               }
           }
       }

       /// <summary>
       /// Sets only Status, outside any transaction. orderDetailID is compared with the OrderID
       /// column.
       /// </summary>
       public void ModifyOrderStatus(string orderDetailID, string status)
       {
           var sqOrderUpdate = OrderDetail.CreateQuery();
           sqOrderUpdate.AddWhere(OrderDetail.Columns.OrderID, orderDetailID);
           sqOrderUpdate.AddUpdateSetting(OrderDetail.Columns.Status, status);
           sqOrderUpdate.QueryType = QueryType.Update;
           sqOrderUpdate.Execute();
       }
        #endregion

       #region 查询订单
       /// <summary>
       /// 运营部订单状态
       /// </summary>
       public DataTable GetOrderDetailByID(string strDetailID)
       {
           // Returns the first result set of SpGetOrderById. AutoDispatchOrder reads CustomerID
           // from its first row, so that column must be present there.
           var ds = SPs.SpGetOrderById(strDetailID).GetDataSet();

           return ds.Tables[0];
       }

       /// <summary>
       /// 查询订单模块
       /// </summary>
       public OrderModuleCollection GetOrderModuleCollByOrderId(string strOrderID)
       {
           // Builds OrderModule objects by hand from the stored procedure's rows. Each column is
           // converted through its string form.
           OrderModuleCollection coll = new OrderModuleCollection();
           var dsOrderModule = SPs.SpGetOrderModuleByOrderID(strOrderID).GetDataSet();
           DataTable dtMode = dsOrderModule.Tables[0];
           foreach (DataRow dr in dtMode.Rows)
           {
               var om = new OrderModule();
               om.OrderModuleID = dr["OrderModuleID"].ToString();
               om.OrderDetailID = dr["OrderDetailID"].ToString();
               om.ModuleID = dr["ModuleID"].ToString();
               om.ModuleDescribe = dr["ModuleDescribe"].ToString();
               om.ModuleMark = dr["ModuleMark"].ToString();
               // CreateUserId, CreateDate and ModuleMoney are parsed without a check. A NULL in
               // any of them becomes "" through ToString, and then int.Parse, DateTime.Parse or
               // double.Parse throws FormatException.
               om.CreateUserId = int.Parse(dr["CreateUserId"].ToString());
               om.CreateDate = DateTime.Parse(dr["CreateDate"].ToString());
               // The update columns are optional. A DBNull value turns into "" here, so the
               // property is simply left unset.
               if (dr["UpdateUserId"].ToString() != "")
                   om.UpdateUserId = int.Parse(dr["UpdateUserId"].ToString());
               if (dr["UpdateDate"].ToString() != "")
                   om.UpdateDate = DateTime.Parse(dr["UpdateDate"].ToString());
               om.ModuleName = dr["ModuleName"].ToString();
               // ToString and double.Parse both use the current culture, so the decimal text
               // round-trips on the same thread. For example, 12.5 stays 12.5.
               om.ModuleMoney = double.Parse(dr["ModuleMoney"].ToString());
               coll.Add(om);
           }
           return coll;
       }

       /// <summary>
       /// 查询订单附件
       /// </summary>
       public OrderAllocateFileCollection GetOrderAllocateFileCollByOrderId(string strOrderID)
       {
           // LoadAndCloseReader fills the collection from the data reader and closes the reader,
           // so no reader stays open after the method returns.
           var sq = OrderAllocateFile.CreateQuery();
           sq.AddWhere(OrderAllocateFile.Columns.OrderDetailID, strOrderID);

           var allFile = new OrderAllocateFileCollection();
           allFile.LoadAndCloseReader(sq.ExecuteReader());

           return allFile;

       }

       
       #region 我的订单
       /// <summary>
       /// The paging and filter values go unchanged to SpGetMyOrder. The procedure decides how
       /// pageIndex and maxPage are used.
       /// </summary>
       public DataTable QueryMyOrder(int pageSize, int pageIndex, int maxPage, int adid, string condition, string conditionValue, string productCategory, string contactStatus, string invoiceStatus, string orderStatus)
       {
           var ds = SPs.SpGetMyOrder(pageSize, pageIndex, maxPage, adid, condition, conditionValue, productCategory, contactStatus, invoiceStatus, orderStatus).GetDataSet();

           return ds.Tables[0];
       }


       /// <summary>
       /// Deletes only the OrderDetail row. Module, invoice and dispatch rows keyed on the same
       /// order are not touched here, and nothing runs in a transaction.
       /// </summary>
       public void DeleteOrderById(string strID, int adID)
       {
           
           var sq = OrderDetail.CreateQuery();
           sq.AddWhere(OrderDetail.Columns.OrderID, strID);
           sq.QueryType = QueryType.Delete;
           sq.Execute();
       }


       /// <summary>
       /// Records a cancellation request. CurrentBarrier goes back to 0, Status and UnOrderStatus
       /// are set to "1", and UnOrderDate takes the server's local time. AuditOrder with auditType
       /// "0" later changes UnOrderStatus to "2" or "3".
       /// </summary>
       public void UnOrder(string orderID)
       {
           var sq = OrderDetail.CreateQuery();
           sq.AddWhere(OrderDetail.Columns.OrderID, orderID);
           sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 0);
           sq.AddUpdateSetting(OrderDetail.Columns.Status, "1");
           sq.AddUpdateSetting(OrderDetail.Columns.UnOrderDate, DateTime.Now);
           sq.AddUpdateSetting(OrderDetail.Columns.UnOrderStatus, "1");
           sq.QueryType = QueryType.Update;
           sq.Execute();
       }
       #endregion

       #region 查询分销部别(所有子部别)
       /// <summary>
       /// Returns the first result set of SpGetSubDepartment for the given department.
       /// </summary>
       public DataTable QueryDepartmentByID(int departmentID)
       {
           var ds = SPs.SpGetSubDepartment(departmentID).GetDataSet();
           return ds.Tables[0];
       }

       #endregion

       #region 查询部别订单
       /// <summary>
       /// The procedure takes departmentID and employeeName before the condition arguments. Its
       /// argument order is therefore not the same as this method's parameter list.
       /// </summary>
       public DataTable QueryOrderBySubDepartment(int pageSize, int pageIndex, int maxPage, int adid, string condition, string conditionValue, string productCategory, string contactStatus, string invoiceStatus, string orderStatus,string departmentID,string employeeName)
       {
           var ds = SPs.SpGetOrderByDepartmentId(pageSize, pageIndex, maxPage, departmentID, employeeName, condition, conditionValue, productCategory, contactStatus, invoiceStatus, orderStatus).GetDataSet();

           return ds.Tables[0];
       }
       #endregion
       #endregion

        #region 订单审批
       /// <summary>
       /// The fixed string "DDS" is passed as the fifth argument, between adid and employeeName.
       /// The caller's filters fill the rest.
       /// </summary>
       public DataTable QueryOrderApproved(int pageSize, int pageIndex, int maxPage, int adid, string condition, string conditionValue,string employeeName,string category,string unitID,string departID)
       {
           var ds = SPs.SpGetOrderApproved(pageSize, pageIndex, maxPage, adid, "DDS",employeeName, condition, conditionValue, category,unitID,departID).GetDataSet();

           return ds.Tables[0];
       }


       /// <summary>
       /// Records one audit decision and moves the order to its next stage. The order row is read
       /// first, and its DispatchMode and EspApproveStatus choose the branch. The OrderAudit insert
       /// and one OrderDetail UPDATE then commit together. rewards and timeLimit matter only for an
       /// approved auditType "1".
       /// </summary>
       public void AuditOrder(string orderID, string result, string opinion, int adid, string auditType,int rewards,DateTime timeLimit)
       {
           var sqOrder = OrderDetail.CreateQuery();
           sqOrder.AddWhere(OrderDetail.Columns.OrderID,orderID);

           // This read happens before the TransactionScope opens. The branches that index Rows[0]
           // need the order to exist. For an unknown orderID they throw IndexOutOfRangeException
           // inside the scope, which also rolls back the audit row already saved.
           var dsOrderDetail = sqOrder.ExecuteDataSet();
           
           using (TransactionScope ts = new TransactionScope())
           {
               #region 保存审核记录

               // The audit record is saved inside the scope, so the record and the order change
               // stand or fall together.
               var oa = new OrderAudit();
               oa.AuditType = auditType;
               oa.OrderId = orderID;
               oa.Opinion = opinion;
               oa.Status = result;
               oa.UserID = adid;
               oa.Save();

               #endregion

               var sq = OrderDetail.CreateQuery();
               sq.AddWhere(OrderDetail.Columns.OrderID, orderID);
               // Only the exact string "2" counts as approval. Any other result, including null,
               // takes the rejection branch.
               if (result == "2")
               {
                   // An auditType outside "0" to "5" reaches default and adds no approval setting.
                   switch (auditType)
                   {
                       case "0"://onwere撤单审核
                           sq.AddUpdateSetting(OrderDetail.Columns.UnOrderStatus, "2");
                           sq.AddUpdateSetting(OrderDetail.Columns.Status, "2");
                           break;
                       case "1"://marketing终审
                           sq.AddUpdateSetting(OrderDetail.Columns.EspApproveStatus, "2");
                           // This is the only case that writes rewards and timeLimit. Every other
                           // branch ignores those arguments.
                           sq.AddUpdateSetting(OrderDetail.Columns.Rewards,rewards);
                           sq.AddUpdateSetting(OrderDetail.Columns.TimeLimit, timeLimit);
                           sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 3);
                           break;
                       case "2"://director初审
                           sq.AddUpdateSetting(OrderDetail.Columns.FirstAudit, "2");
                           sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 3);
                           break;
                       case "3"://director再审
                           sq.AddUpdateSetting(OrderDetail.Columns.SecondAudit, "2");
                           // DispatchMode picks the next barrier. "0" gives 6 and also sets Status
                           // to "2". "1" and "3" give 4. "2" gives 5. Any other value leaves
                           // CurrentBarrier as it was, while SecondAudit is still set.
                           if (dsOrderDetail.Tables[0].Rows[0][OrderDetail.Columns.DispatchMode].ToString() == "0")//派人
                           {



                               sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 6);
                               sq.AddUpdateSetting(OrderDetail.Columns.Status, "2");
                           }
                           else if (dsOrderDetail.Tables[0].Rows[0][OrderDetail.Columns.DispatchMode].ToString() == "1")//旁氏无忧
                           {
                               sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 4);
                           }
                           else if (dsOrderDetail.Tables[0].Rows[0][OrderDetail.Columns.DispatchMode].ToString() == "2")//全程无忧
                           {
                               sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 5);
                           }
                           else if (dsOrderDetail.Tables[0].Rows[0][OrderDetail.Columns.DispatchMode].ToString() == "3")//定制化开发
                           {
                               sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 4);
                           }
                           break;
                       case "4"://drafter派人同意
                           // Modes "3" and "2" move on to barrier 5. Any other mode, for example
                           // "0" or "1", goes to barrier 6 and also sets Status "2".
                           bool flg = dsOrderDetail.Tables[0].Rows[0][OrderDetail.Columns.DispatchMode].ToString() == "3"
                               || dsOrderDetail.Tables[0].Rows[0][OrderDetail.Columns.DispatchMode].ToString() == "2";
                           if (flg)
                           {
                               sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 5);
                           }
                           else
                           {
                               sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 6);
                               //最终审核时，订单直接结束
                               sq.AddUpdateSetting(OrderDetail.Columns.Status, "2");
                           }
                           break;
                       case "5"://drafter：全程无忧同意时，订单直接结束
                           // Same end state as mode "0" under auditType "3": barrier 6 and Status
                           // "2".
                           sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 6);
                           sq.AddUpdateSetting(OrderDetail.Columns.Status, "2");
                           break;
                       default:
                           break;
                   }
               
               }
               else//拒绝通过
               {//订单状态：审核未通过
                   // This is set before the switch, so every rejection marks the order "3"
                   // whatever the audit type, including types the switch does not list.
                   sq.AddUpdateSetting(OrderDetail.Columns.Status, "3");
                   switch (auditType)
                   {
                       case "0"://onwere撤单审核
                           sq.AddUpdateSetting(OrderDetail.Columns.UnOrderStatus, "3");
                           break;
                       case "1"://marketing终审
                           sq.AddUpdateSetting(OrderDetail.Columns.EspApproveStatus, "3");
                           break;
                       case "2"://director初审
                           sq.AddUpdateSetting(OrderDetail.Columns.FirstAudit, "3");
                           // When EspApproveStatus is "0", a first-audit rejection leaves the
                           // barrier unchanged. The second-audit branch below moves it to 2 in
                           // that same case.
                           if (dsOrderDetail.Tables[0].Rows[0][OrderDetail.Columns.EspApproveStatus].ToString() != "0")
                           {
                               sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 1);
                           }
                           break;
                       case "3"://director再审
                           sq.AddUpdateSetting(OrderDetail.Columns.FirstAudit, "3");//再审时变初审未通过
                           if (dsOrderDetail.Tables[0].Rows[0][OrderDetail.Columns.EspApproveStatus].ToString() != "0")
                           {
                               sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 1);
                           }
                           else//营销中心撤单
                           {
                               sq.AddUpdateSetting(OrderDetail.Columns.CurrentBarrier, 2);
                           }
                           break;
                       default:
                           break;
                   }
               }

               // One UPDATE, keyed on orderID, carries every setting collected above.
               sq.QueryType = QueryType.Update;
               sq.Execute();

               // Commits the audit record and the order update as one unit.
               ts.Complete();

           }
       }

       public DataTable GetOrderAuditCourse(string orderID)
       {
           // Returns the first result set of SpGetOrderAuditCourse for the order.
           var ds = SPs.SpGetOrderAuditCourse(orderID).GetDataSet();
           return ds.Tables[0];
       }


        /// <summary>
       /// 查询我审核的订单
        /// </summary>
       /// <param name="pageSize"></param>
       /// <param name="pageIndex"></param>
       /// <param name="maxPage"></param>
       /// <param name="adid"></param>
       /// <param name="condition"></param>
       /// <param name="conditionValue"></param>
       /// <param name="employeeName"></param>
       /// <param name="unitID"></param>
       /// <param name="departID"></param>
       /// <returns></returns>
       public DataTable QueryMyAuditOrder(int pageSize, int pageIndex, int maxPage, int adid, string condition, string conditionValue, string employeeName, string unitID, string departID)
       {
           // adid is passed as the procedure's last argument, after unitID and departID, even
           // though it comes fourth in this method's parameter list.
           var ds = SPs.SpGetOrderByMyAudit(pageSize, pageIndex, maxPage, condition, conditionValue, employeeName,unitID,departID,adid).GetDataSet();

           return ds.Tables[0];
       }

       #endregion

       #region 客服分发

       #region 查询客户
       public DataTable GetCustomerByID(string customerID)
       {
           // Returns all CustomerDetail columns for the customer. Unlike GetCustomerName, the
           // caller gets every matching row.
           var sq = CustomerDetail.CreateQuery();
           sq.AddWhere(CustomerDetail.Columns.CustomerID, customerID);
           var ds = sq.ExecuteDataSet();
           return ds.Tables[0];
       }
       #endregion

       #region 查询客服分发订单
       public DataTable GetOrderDispath(int pageSize, int pageIndex, int maxPage, int adid, string condition, string conditionValue, 
           string status, string productCategory, string kefu, string mode)
       {
           // All filters, including kefu and mode, go unchanged to SpGetOrderDispatch, and its
           // first result set is returned.
           var ds = SPs.SpGetOrderDispatch(pageSize, pageIndex, maxPage, adid, condition, conditionValue, status, productCategory, kefu, mode).GetDataSet();
           return ds.Tables[0];
       }
       #endregion

       #region 获取订单客服跟踪信息
       public DataTable GetCustomerServiceTracking(string orderID)
       {
           // Works in two steps. First it looks up the order to find its CustomerID. Then it
           // returns that customer's tracking rows with Cstate "1". For an unknown order it
           // returns the empty OrderDetail table, so callers get zero rows shaped like OrderDetail
           // instead of like the tracking table.
           var sq = OrderDetail.CreateQuery();
           sq.AddWhere(OrderDetail.Columns.OrderID, orderID);
           var dsOrder = sq.ExecuteDataSet();
           if (dsOrder.Tables[0].Rows.Count > 0)
           {
               var sqCST = CustomerServiceTracking.CreateQuery();
               // The OrderDetail row is indexed with CustomerServiceTracking's column name, so
               // both tables must use the same name for the customer column.
               sqCST.AddWhere(CustomerServiceTracking.Columns.CustomerID, dsOrder.Tables[0].Rows[0][CustomerServiceTracking.Columns.CustomerID].ToString());
               sqCST.AddWhere(CustomerServiceTracking.Columns.Cstate, "1");
               var ds = sqCST.ExecuteDataSet();
               return ds.Tables[0];
           }
           else
               return dsOrder.Tables[0];
       }
       #endregion

       #region 获取客服姓名
       public string GetEmployeeNameByID(string id)
       {
           // Returns "" when no employee has this AdId. GetDepartmentManager and
           // GetDepartmentDirector pass that value through unchanged.
           var sq = Employee.CreateQuery();
           sq.AddWhere(Employee.Columns.AdId, id);
           var ds = sq.ExecuteDataSet();
           if (ds.Tables[0].Rows.Count > 0)
           {
               return ds.Tables[0].Rows[0][Employee.Columns.Name].ToString();
           }
           else
               return "";
       }
       #endregion

       #region 分发订单给客服
       public void DispatchOrder(OrderDispathTechnology odt)
       {
          
           // Save inserts or updates depending on the record's state. Nothing here checks for an
           // existing dispatch row for the same order.
           odt.Save();
       }
       #endregion

       #region 判断客服关系表是否有该客户
       public string IsKeFu(string customerID, string adid)
       {
           // Only the first row for this customer and employee pair is checked. Cstate "2" returns
           // "2"; any other state, or no row at all, returns "0".
           var sqCust = CustomerServiceTracking.CreateQuery();
           sqCust.AddWhere(CustomerServiceTracking.Columns.CustomerID, customerID);
           sqCust.AddWhere(CustomerServiceTracking.Columns.EmployeeID, adid);
           var ds = sqCust.ExecuteDataSet();
           if (ds.Tables[0].Rows.Count > 0)
           {
               if (ds.Tables[0].Rows[0][CustomerServiceTracking.Columns.Cstate].ToString() == "2")
               {
                   return "2";
               }
               else
               {
                   return "0";
               }
           }
           else
           {
               return "0";
           }
       }
       #endregion

       #region 派单给客服
       public void DispatchKeFu(CustomerServiceTracking cst)
       {
           // Tries to reuse an open tracking row first. DispatchKeFuAorU looks for a row with the
           // same customer and employee whose OrderId is NULL. If one is found, only its OrderId
           // is filled in. Otherwise the passed record is saved, which normally inserts it. For
           // example, a link created earlier without an order takes this order's id instead of a
           // second row being added.
           string customerServiceTrackingID = DispatchKeFuAorU(cst);
           if (customerServiceTrackingID != "")
           {
               var sqCST = CustomerServiceTracking.CreateQuery();
               sqCST.AddWhere(CustomerServiceTracking.Columns.Id, customerServiceTrackingID);
               // Only OrderId changes on the reused row. Cstate and StartTime from the passed
               // record are not written to it.
               sqCST.AddUpdateSetting(CustomerServiceTracking.Columns.OrderId, cst.OrderId);
               sqCST.QueryType = QueryType.Update;
               sqCST.Execute();
           }
           else
           {
               cst.Save();
           }
       }

       private string DispatchKeFuAorU(CustomerServiceTracking cst)
       {
           var sq = CustomerServiceTracking.CreateQuery();
           // Comparison.Is with null produces an IS NULL test, because an equality test against
           // NULL matches no row in SQL.
           sq.AddWhere(CustomerServiceTracking.Columns.OrderId, Comparison.Is, null);
           sq.AddWhere(CustomerServiceTracking.Columns.CustomerID, cst.CustomerID);
           sq.AddWhere(CustomerServiceTracking.Columns.EmployeeID, cst.EmployeeID);
           var ds = sq.ExecuteDataSet();
           // Returns the Id of the first matching row as a string, or "" when there is none.
           // DispatchKeFu checks for that empty string.
           if (ds.Tables[0].Rows.Count > 0)
           {
               return ds.Tables[0].Rows[0][CustomerServiceTracking.Columns.Id].ToString();
           }
           else
               return "";
       }
       #endregion

       #region 修改客服客户关系
       public void UpdateIsUse(string orderID, string status)
       {
           // Writes the ISUse column of OrderDetail for the given order, outside any transaction.
           var sq = OrderDetail.CreateQuery();
           sq.AddWhere(OrderDetail.Columns.OrderID, orderID);
           sq.AddUpdateSetting(OrderDetail.Columns.ISUse, status);
           sq.QueryType = QueryType.Update;
           sq.Execute();
       }
       #endregion

       #region 获取客服派单给我的技术支持中心订单
       public DataTable GetDispatchJiShuMe(int pageSize, int pageIndex, int maxPage, int adid)
       {
           // Returns the first result set of SpGetOrderByMe for this user and page.
           var ds = SPs.SpGetOrderByMe(pageSize, pageIndex, maxPage, adid).GetDataSet();

           return ds.Tables[0];
       }
       #endregion

       #region 派单完成
       public void DispatchOver(string orderID, int adid)
       {
           // Marks every OrderDispathTechnology row for the order as finished, with the current
           // local time as FinishDate.
           var sq = OrderDispathTechnology.CreateQuery();
           sq.AddWhere(OrderDispathTechnology.Columns.OrderID, orderID);
           sq.AddUpdateSetting(OrderDispathTechnology.Columns.ISFinish, "1");
           sq.AddUpdateSetting(OrderDispathTechnology.Columns.FinishDate, DateTime.Now);
           sq.QueryType = QueryType.Update;
           sq.Execute();
       }
       #endregion

       #region 自动派单给客服
       /// <summary>
       /// Hands the order to the auto-dispatch user with the smallest Count among Mode "1"
       /// settings. Ties go to the lowest ID. That user becomes the order's customer-service
       /// employee through DispatchKeFu, and their Count then goes up by one, which spreads later
       /// orders across users. Returns "" on success, or a message when no Mode "1" setting exists.
       /// </summary>
       public string AutoDispatchOrder(string orderID)
       {
           var sq = OrderDetail.CreateQuery();
           sq.AddWhere(OrderDetail.Columns.OrderID, orderID);
           DataTable dtOrder = sq.ExecuteDataSet().Tables[0];

           var sqAuto = AutoDispatchOrderSetting.CreateQuery();
           sqAuto.AddWhere(AutoDispatchOrderSetting.Columns.Mode, "1");//派单方式：1，运营部
           DataView dvData = sqAuto.ExecuteDataSet().Tables[0].AsDataView();
           // Sorts in memory through a DataView, so the result table must have columns named Count
           // and ID. For example, rows (ID 1, Count 3), (ID 2, Count 1) and (ID 3, Count 1) sort
           // with ID 2 first, so that row's user is chosen.
           dvData.Sort = "Count asc,ID asc";//派单次数排序
           DataTable dtSort = dvData.ToTable();
           if (dtSort.Rows.Count > 0)
           {
               var cst = new CustomerServiceTracking();
               cst.Cstate = "1"; //客服状态.0:解除，1：使用
               // Rows[0] requires the order to exist. An unknown orderID throws here, before any
               // tracking row or count is written.
               cst.CustomerID = GetOrderDetailByID(orderID).Rows[0][OrderDetail.Columns.CustomerID].ToString();
               cst.EmployeeID = int.Parse(dtSort.Rows[0][AutoDispatchOrderSetting.Columns.UserID].ToString());
               cst.StartTime = DateTime.Now;
               cst.OrderId = orderID;

               DispatchKeFu(cst);

               //更新派单次数
               var sqUpdate = AutoDispatchOrderSetting.CreateQuery();
               sqUpdate.AddWhere(AutoDispatchOrderSetting.Columns.Id, dtSort.Rows[0][AutoDispatchOrderSetting.Columns.Id].ToString());
               // The new Count is the value read above plus one. For example, 1 becomes 2, which
               // puts this user behind any others still at 1 on the next call.
               sqUpdate.AddUpdateSetting(AutoDispatchOrderSetting.Columns.Count, int.Parse(dtSort.Rows[0][AutoDispatchOrderSetting.Columns.Count].ToString()) + 1);
               sqUpdate.QueryType = QueryType.Update;
               sqUpdate.Execute();
           }
           else
           {
               // Nothing is written when this message is returned.
               return "无自动派单人员，请先设定客服自动派单人员";
           }

           return "";
       }
       #endregion
       #endregion

       #region 订单平台类

       #region 获取网站功能
       public DataTable GetWebFunction()
       {
           // Returns rows with SelectCode "29". Unlike GetCustomerCategory, there is no IsUse
           // filter, so inactive rows are included.
           var sq = PropertyDatum.CreateQuery();
           sq.AddWhere(PropertyDatum.Columns.SelectCode, "29");
           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];
       }
       #endregion

       #region 获取客户联系人
       public DataTable GetCustomerContact(string customerID)
       {
           // Returns every contact row for the customer, in no set order.
           var sq = CustomerContact.CreateQuery();
           sq.AddWhere(CustomerContact.Columns.CustomerID, customerID);
           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];
       }
       #endregion

       #region 获取订单派单表信息
       public DataTable GetOrderDispath(string orderID)
       {
           // Returns the office dispatch rows for the order; there may be none.
           var sq = OrderDispath.CreateQuery();
           sq.AddWhere(OrderDispath.Columns.OrderID, orderID);
           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];
       }
       #endregion

       #region 获取某ID是否存在，并获取部门编号
       public DataTable GetEmployee(string id)
       {
           // An empty table means no employee has this AdId. Otherwise the caller reads the
           // department and other columns from the first row.
           var sq = Employee.CreateQuery();
           sq.AddWhere(Employee.Columns.AdId, id);
           var ds = sq.ExecuteDataSet();

           return ds.Tables[0];
       }
       #endregion

       #region 添加派单表信息
       public void SaveOrderDispath(OrderDispath od)
       {
           
            // Inserts or updates depending on the record's state, outside any transaction.
            od.Save();
       }
       #endregion

       #region 修改派单表信息
       public void ModifyOrderDispath(OrderDispath od)
       {
           // Sets six columns of the dispatch rows for this order. SaleMan and WebFunction keep
           // their stored values, unlike in updateOrderDispatch.
           var sqDispatch = OrderDispath.CreateQuery();
           sqDispatch.AddWhere(OrderDispath.Columns.OrderID, od.OrderID);
           sqDispatch.AddUpdateSetting(OrderDispath.Columns.CWebSite, od.CWebSite);
           sqDispatch.AddUpdateSetting(OrderDispath.Columns.FilePath, od.FilePath);
           sqDispatch.AddUpdateSetting(OrderDispath.Columns.LinkMan, od.LinkMan);
           sqDispatch.AddUpdateSetting(OrderDispath.Columns.ReMark, od.ReMark);
           sqDispatch.AddUpdateSetting(OrderDispath.Columns.WebSpace, od.WebSpace);
           sqDispatch.AddUpdateSetting(OrderDispath.Columns.WebStyle, od.WebStyle);
           sqDispatch.QueryType = QueryType.Update;
           sqDispatch.Execute();
       }
       #endregion

       #region 查询部门经理
       public string GetDepartmentManager(string id)
       {
           // Walks a chain of lookups: the user's department from AdminDepartLink, then the role
           // with Job "02" in that department, then the first admin linked to that role, and
           // finally that admin's name. Each step uses only its first row. Any step that finds
           // nothing makes the method return "".
           var sqAD = AdminDepartLink.CreateQuery();
           sqAD.AddWhere(AdminDepartLink.Columns.AdId, id);
           var dsAD = sqAD.ExecuteDataSet();
           if (dsAD.Tables[0].Rows.Count > 0)
           {
               var sqRole = Role.CreateQuery();
               sqRole.AddWhere(Role.Columns.Job, "02");//部门经理
               sqRole.AddWhere(Role.Columns.Departid, dsAD.Tables[0].Rows[0][AdminDepartLink.Columns.DeId].ToString());
               var dsRole = sqRole.ExecuteDataSet();
               if (dsRole.Tables[0].Rows.Count > 0)
               {
                   var sqRoleLink = AdminRolesLink.CreateQuery();
                   sqRoleLink.AddWhere(AdminRolesLink.Columns.RoId, dsRole.Tables[0].Rows[0][Role.Columns.RoleId].ToString());
                   var dsRoleLink = sqRoleLink.ExecuteDataSet();
                   if (dsRoleLink.Tables[0].Rows.Count > 0)
                   {
                       return this.GetEmployeeNameByID(dsRoleLink.Tables[0].Rows[0][AdminRolesLink.Columns.AdId].ToString());
                   }
               }
           }
           return "";
       }
       #endregion

       #region 查询总监
       public string GetDepartmentDirector(string id)
       {
           // Same chain as GetDepartmentManager, but one level higher. The role with Job "03" is
           // looked up in the parent department, ParDepartid, not in the user's own department.
           var sqAD = AdminDepartLink.CreateQuery();
           sqAD.AddWhere(AdminDepartLink.Columns.AdId, id);
           var dsAD = sqAD.ExecuteDataSet();
           if (dsAD.Tables[0].Rows.Count > 0)
           {
               var sqDepart = Department.CreateQuery();
               sqDepart.AddWhere(Department.Columns.Departid, dsAD.Tables[0].Rows[0][AdminDepartLink.Columns.DeId].ToString());
               var dsDepart = sqDepart.ExecuteDataSet();
               if (dsDepart.Tables[0].Rows.Count > 0)
               {
                   var sqRole = Role.CreateQuery();
                   sqRole.AddWhere(Role.Columns.Job, "03");//总监
                   sqRole.AddWhere(Role.Columns.Departid, dsDepart.Tables[0].Rows[0][Department.Columns.ParDepartid].ToString());
                   var dsRole = sqRole.ExecuteDataSet();
                   if (dsRole.Tables[0].Rows.Count > 0)
                   {
                       var sqRoleLink = AdminRolesLink.CreateQuery();
                       sqRoleLink.AddWhere(AdminRolesLink.Columns.RoId, dsRole.Tables[0].Rows[0][Role.Columns.RoleId].ToString());
                       var dsRoleLink = sqRoleLink.ExecuteDataSet();
                       if (dsRoleLink.Tables[0].Rows.Count > 0)
                       {
                           return this.GetEmployeeNameByID(dsRoleLink.Tables[0].Rows[0][AdminRolesLink.Columns.AdId].ToString());
                       }
                   }
               }
           }
           return "";
       }
       #endregion

       #region 查询省份一级地区(用来作为北京、上海的前缀)
       public DataTable GetAllArea()
       {
           var sqArea = Area.CreateQuery();
           // Keeps only areas with Rank 2 or less, so deeper levels are left out.
           sqArea.AddWhere(Area.Columns.Rank,Comparison.LessOrEquals,2);
           var dsArea = sqArea.ExecuteDataSet();

           return dsArea.Tables[0];
       }
       #endregion

       #region 查询订单下派客服数据
       public DataTable GetOrderDispathCustomerService(string orderID)
       {
           // Returns the customer-service dispatch rows for the order; there may be none.
           var sqODC = OrderDispatchCustomerService.CreateQuery();
           sqODC.AddWhere(OrderDispatchCustomerService.Columns.OrderID, orderID);
           var dsODC = sqODC.ExecuteDataSet();

           return dsODC.Tables[0];
       }


       #endregion

       #region 自动派单设置
       public bool IsAutoSetting(string adid)
       {
           // Mode is not filtered, so a row in any mode counts as an existing setting.
           var sqAuto = AutoDispatchOrderSetting.CreateQuery();
           sqAuto.AddWhere(AutoDispatchOrderSetting.Columns.UserID, adid);
           var dsAuto = sqAuto.ExecuteDataSet();
           if (dsAuto.Tables[0].Rows.Count > 0)
           {
               return true;
           }
           else
           {
               return false;
           }
       }

       public void AddAutoDispatchSetting(AutoDispatchOrderSetting ado)
       {
           // Writes without checking for an existing row for the same user and mode. IsAutoSetting
           // offers that check.
           ado.Save();
       }

       public DataTable QueryAutoDispatchSetting(string mode)
       {
           // Returns the first result set of SpGetAutoDispatchSetting for the mode.
           var ds = SPs.SpGetAutoDispatchSetting(mode).GetDataSet();

           return ds.Tables[0];

       }
       public void DeleteAutoDispatchSetting(string mode, string adid)
       {
           // Deletes every row for this user in this mode. Rows in other modes remain.
           var sq = AutoDispatchOrderSetting.CreateQuery();
           sq.AddWhere(AutoDispatchOrderSetting.Columns.UserID, adid);
           sq.AddWhere(AutoDispatchOrderSetting.Columns.Mode, mode);
           sq.QueryType = QueryType.Delete;
           sq.Execute();

       }

       public void TransformationAutoSetting(string mode, string adid1, string adid2)
       {
           // Swaps the UserID and Count of the first rows found for the two users in this mode.
           // Each user thereby takes over the other's place in AutoDispatchOrder's ordering. For
           // example, A at Count 5 on row 1 and B at Count 2 on row 4 become B at 2 on row 1 and A
           // at 5 on row 4. With equal counts this changes who wins the ID tie-break.
           var sq = AutoDispatchOrderSetting.CreateQuery();
           sq.AddWhere(AutoDispatchOrderSetting.Columns.Mode, mode);
           sq.AddWhere(AutoDispatchOrderSetting.Columns.UserID, adid1);

           var dsOne = sq.ExecuteDataSet().Tables[0];

           var sqTwo = AutoDispatchOrderSetting.CreateQuery();
           sqTwo.AddWhere(AutoDispatchOrderSetting.Columns.Mode, mode);
           sqTwo.AddWhere(AutoDispatchOrderSetting.Columns.UserID, adid2);

           var dsTwo = sqTwo.ExecuteDataSet().Tables[0];
           // Nothing changes unless both users already have a row in this mode.
           if (dsOne.Rows.Count > 0 && dsTwo.Rows.Count > 0)
           {
               var sqUpdateOne = AutoDispatchOrderSetting.CreateQuery();
               sqUpdateOne.AddWhere(AutoDispatchOrderSetting.Columns.Id, dsOne.Rows[0][AutoDispatchOrderSetting.Columns.Id].ToString());
               // Both rows were read before either update runs, so the second update still copies
               // row one's original values.
               sqUpdateOne.AddUpdateSetting(AutoDispatchOrderSetting.Columns.UserID, dsTwo.Rows[0][AutoDispatchOrderSetting.Columns.UserID].ToString());
               sqUpdateOne.AddUpdateSetting(AutoDispatchOrderSetting.Columns.Count, dsTwo.Rows[0][AutoDispatchOrderSetting.Columns.Count].ToString());
               sqUpdateOne.QueryType = QueryType.Update;
               sqUpdateOne.Execute();

               var sqUpdateTwo = AutoDispatchOrderSetting.CreateQuery();
               sqUpdateTwo.AddWhere(AutoDispatchOrderSetting.Columns.Id, dsTwo.Rows[0][AutoDispatchOrderSetting.Columns.Id].ToString());
               sqUpdateTwo.AddUpdateSetting(AutoDispatchOrderSetting.Columns.UserID, dsOne.Rows[0][AutoDispatchOrderSetting.Columns.UserID].ToString());
               sqUpdateTwo.AddUpdateSetting(AutoDispatchOrderSetting.Columns.Count, dsOne.Rows[0][AutoDispatchOrderSetting.Columns.Count].ToString());
               sqUpdateTwo.QueryType = QueryType.Update;
               // The two updates run separately, not in a transaction.
               sqUpdateTwo.Execute();
           }
       }
       #endregion

       #region 订单查询大中小客户

        //大客户查询
       public DataSet OrderDragonList()
       {
           // Returns the whole DataSet instead of Tables[0], so callers see every result set the
           // procedure produces.
           return SPs.OrderDragonList().GetDataSet();
       }

       //中客户查询
       public DataSet OrderDepartList()
       {
           // Also returns the whole DataSet from its stored procedure.
           return SPs.OrderDepartList().GetDataSet();
       }
       //小客户查询
       public DataSet OrderMarList()
       {
           // Also returns the whole DataSet from its stored procedure.
           return SPs.OrderMarList().GetDataSet();
       }

       public string getDepartName(string Departid)
       {
           string departName = "";
           // Convert.ToInt16 throws FormatException for non-numeric text and OverflowException for
           // values above 32767. A null string converts to 0.
           DataSet dts = SPs.GetDepartName(Convert.ToInt16(Departid)).GetDataSet();
           if (dts.Tables[0].Rows.Count > 0)
           {
               // Appends the fixed suffix "部门" to the Name from the first row. An id with no row
               // keeps the initial "".
               departName = dts.Tables[0].Rows[0]["Name"].ToString() + "部门";
           }
           return departName;
       }
       #endregion

       #endregion
    }
}
