using SAPbobsCOM;
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider for sending messages in SAP
    /// </summary>
    public class SboMessagesServiceProvider : SboProvider
    {
        /// <summary>
        /// Override which checks if Connection is of type SboConnection.
        /// </summary>
        protected override void ValidateConnectionType()
        {
            // This provider needs an SboConnection because SendMessage reaches the Company object
            // through it, so the type is checked before the base validation runs.
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
            base.ValidateConnectionType();
        }

        /// <summary>
        /// Create a SboMessagesServiceProvider with connection
        /// </summary>
        /// <param name="conn">Connection to use</param>
        public SboMessagesServiceProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Send a message to one or more users in the SAP
        /// </summary>
        /// <param name="fromSboUser">Sender user id or null. If null then the current user is used.</param>
        /// <param name="recipientsUserCodes">Array of target usernames</param>
        /// <param name="subject">Message subject</param>
        /// <param name="msgBody">Message content</param>
        public void SendMessage(int? fromSboUser, string[] recipientsUserCodes, string subject, string msgBody)
        {
            // Every COM object pushed into this collection is released when the using block ends,
            // including when sending throws.
            using (CollectionWithCOMRelease comCollection = new CollectionWithCOMRelease())
            {
                // The messages service comes from the company service of the current
                // SboConnection, so the message is sent under that session.
                MessagesService oMessagesService = ((ICompanyService)SboConnection.Company.GetCompanyService()).GetBusinessService(ServiceTypes.MessagesService) as MessagesService;

                comCollection.Push(oMessagesService);

                Message oMessage = (Message)oMessagesService.GetDataInterface(MessagesServiceDataInterfaces.msdiMessage);
                comCollection.Push(oMessage);

                // set sender id
                oMessage.User = (fromSboUser ?? SboConnection.InternalKeySboUser);

                // populate recipient collection
                for (int i = 0; i < recipientsUserCodes.Length; i++)
                {
                    // Item(i) must address the row added in this iteration, which holds only while
                    // the new message's recipient collection starts empty. A null array throws
                    // here, and an empty array produces a message with no recipients.
                    oMessage.RecipientCollection.Add();
                    oMessage.RecipientCollection.Item(i).UserCode = recipientsUserCodes[i];
                    // Recipients receive the message internally, as a user message inside the
                    // system.
                    oMessage.RecipientCollection.Item(i).SendInternal = BoYesNoEnum.tYES;
                }

                // set subject and priority
                oMessage.Subject = subject;
                // The priority is fixed, and callers cannot change it.
                oMessage.Priority = BoMsgPriorities.pr_Normal;

                // set message body
                oMessage.Text = msgBody;

                // send the message
                oMessagesService.SendMessage(oMessage);
            }
        }
    }
}
