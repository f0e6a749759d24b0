/*
 * Declares the Windows Workflow data-exchange contracts with a workflow. The host raises the
 * Request event into the workflow, and the workflow calls RaiseResponseEvent to hand back an
 * enumeration descriptor and items for its instance id.
 */
using System;
using System.Workflow.Activities;
using WSEnumeration;
using WSEnumeration.DataContract;

namespace WSEnumeration.Adapters
{
    [ExternalDataExchange]
    public interface IWSEnumerationLocalServiceOut
    {
        void RaiseResponseEvent(Guid workflowInstanceId, EnumerationDescriptor ed, object items);
    }

    [ExternalDataExchange]
    public interface IWSEnumerationLocalServiceIn
    {
        event EventHandler<RequestEventArgs> Request;
    }

    /// <summary>
    /// The argument of IWSEnumerationLocalServiceIn's Request event.
    /// </summary>
    public class RequestEventArgs : EventArgs
    {
    }
}
