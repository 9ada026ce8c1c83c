// Stand-in for Logo Objects (UnityObjects): the data object types that the agent posts.
namespace UnityObjects
{
    public enum DataObjectType
    {
        doMaterialSlip,
        doSalesOrderSlip,
        doSalesInvoice,
        doSalesDispatch,
        doAccountsRP,
        doARAPVoucher,
        doSafeDepositTrans,
        doBankVoucher,
        doDemand
    }
}
