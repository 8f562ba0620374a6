using System;
using System.Workflow.Activities;
using Fensanix.Foundation.Messages;

namespace Fensanix.Foundation.Wwf.LocalServices
{
	/// <summary>
	/// Local service through which messages reach a running workflow: a workflow listens for
	/// MessageReceived with a HandleExternalEvent activity.
	/// </summary>
	[ExternalDataExchange]
	public interface IMessageService
	{
		event EventHandler<MessageEventArgs> MessageReceived;
	}

	/// <summary>
	/// A message for one workflow instance.
	/// </summary>
	[Serializable]
	public class MessageEventArgs : ExternalDataEventArgs
	{
		public MessageEventArgs(Guid instanceId, Message message)
			: base(instanceId)
		{
			Message = message;
		}

		public Message Message { get; private set; }
	}

	/// <summary>
	/// Sends messages to workflow instances. It is registered with the runtime's
	/// ExternalDataExchangeService.
	/// </summary>
	public class MessageService : IMessageService
	{
		public event EventHandler<MessageEventArgs> MessageReceived;

		/// <summary>
		/// Raises MessageReceived for the instance; the call returns once the workflow has taken
		/// the message and gone idle.
		/// </summary>
		public void SendMessageToWorkflow(Guid instanceId, Message message)
		{
			EventHandler<MessageEventArgs> handler = MessageReceived;
			if (handler != null)
			{
				MessageEventArgs args = new MessageEventArgs(instanceId, message);
				args.WaitForIdle = true;
				handler(null, args);
			}
		}
	}
}
