/*
 * Declares an invoice queue with a setup call and a call that adds one OrderRecord.
 */
using SharedTools.ErrorReportingTools;
using LogicProcessor.Structures;
using SharedTools.StatusTools;

namespace ModuleManager.Interfaces.AccountingModuleInterfaces
{
    public interface IInvoiceQue
    {

        void addToQue(OrderRecord orderRecord);
        void setupQue();

    }

}
