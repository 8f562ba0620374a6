namespace Fensanix.Foundation.Data.Sbo.Providers
{
    using Fensanix.Foundation.Collections;

    using SAPbobsCOM;

    /// <summary>
    /// The SBO Service provider class
    /// </summary>
    public class SboMessagesServiceProvider : SboProvider
    {
        /// <summary>
        /// Checks if Connection is of the type supported or not.
        /// </summary>
        /// <exception cref="FensanixException">Connection is not set or not set to correct type.</exception>
        /// <exception cref="Fensanix.Foundation.Validate.ValidateException">Connection is not of type <see cref="SboConnection"/>.</exception>
        /// <exception cref="Fensanix.Foundation.Validate.ValidateException">Connection is not valid, consult inner exception for details.</exception>
        protected override void ValidateConnectionType()
        {
            // Only SboConnection instances are accepted, because SendMessage needs the DI API
            // Company object.
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));    // $NON-NLS-1$
            base.ValidateConnectionType();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SboMessagesServiceProvider"/> class.
        /// </summary>
        /// <param name="conn">The TORDENIA DB connection.</param>
        public SboMessagesServiceProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="fromSboUser">From SBO user.</param>
        /// <param name="recipientsUserCodes">The recipients user codes.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="msgBody">The MSG body.</param>
        public void SendMessage(int? fromSboUser, string[] recipientsUserCodes, string subject, string msgBody)
        {
            // Each COM object is pushed here so it is released on dispose, even when SendMessage
            // throws.
            using (var cleanupkeeper = new CollectionWithCOMRelease())
            {
                var oMessagesService = this.SboConnection.Company.GetCompanyService().GetBusinessService(ServiceTypes.MessagesService) as MessagesService;
                cleanupkeeper.Push(oMessagesService);

                var oMessage = (Message)oMessagesService.GetDataInterface(MessagesServiceDataInterfaces.msdiMessage);
                cleanupkeeper.Push(oMessage);
                // Without a sender the connection's own SBO user is used.
                oMessage.User = fromSboUser.HasValue ? fromSboUser.Value : SboConnection.InternalKeySboUser;

                // A null recipients array throws here; an empty one sends a message with no
                // recipients.
                for (int i = 0; i < recipientsUserCodes.Length; i++)
                {
                    // Add appends a row, so the new row's index equals i only while the collection
                    // starts empty.
                    oMessage.RecipientCollection.Add();
                    oMessage.RecipientCollection.Item(i).UserCode = recipientsUserCodes[i];
                    // Each recipient receives the message as an internal SBO message.
                    oMessage.RecipientCollection.Item(i).SendInternal = BoYesNoEnum.tYES;
                }

                oMessage.Subject = subject;
                oMessage.Priority = BoMsgPriorities.pr_Normal;
                oMessage.Text = msgBody;
                oMessagesService.SendMessage(oMessage);
            }
        }
    }
}
