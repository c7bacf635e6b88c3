using System.Collections;

namespace LogicProcessor.Structures
{
    #region OrderRecord
    /// <summary>
    /// Plain holder for one shop order on its way into the accounting package. Items holds the
    /// ordered ItemRecords, each QuantityOnOrder being the quantity bought.
    /// </summary>
    public class OrderRecord
    {
        #region Private Members

        string orderId = string.Empty;
        string customerId = string.Empty;
        string customerName = string.Empty;
        string orderDate = string.Empty;
        double total;
        ArrayList items = new ArrayList();

        #endregion

        #region Properties

        public string OrderId { get { return orderId; } set { orderId = value; } }
        public string CustomerId { get { return customerId; } set { customerId = value; } }
        public string CustomerName { get { return customerName; } set { customerName = value; } }
        public string OrderDate { get { return orderDate; } set { orderDate = value; } }
        public double Total { get { return total; } set { total = value; } }
        public ArrayList Items { get { return items; } set { items = value; } }

        #endregion
    }
    #endregion
}
