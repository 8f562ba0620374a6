/*
 * Wraps one exchanged message with its session id, sequence number, type, body, a confirmation key
 * and a salt. Each property reads or writes its backing field, and ToString gives a readable form.
 */
using System;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Data
{
    public class MessageContainer
    {
        private Guid m_sessionId;
        private int m_seqNr;
        private string m_message;
        private string m_confirmationKey;
        private int m_salt;

        public Guid SessionId
        {
            get
            {
                return m_sessionId;
            }
            set
            {
                m_sessionId = value;
            }
        }

        public int SeqNr
        {
            get
            {
                return m_seqNr;
            }
            set
            {
                m_seqNr = value;
            }
        }

        public string MessageType { get; set; }

        public string Message
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value;
            }
        }

        public string ConfirmationKey
        {
            get
            {
                return m_confirmationKey;
            }
            set
            {
                m_confirmationKey = value;
            }
        }

        public int Salt
        {
            get
            {
                return m_salt;
            }
            set
            {
                m_salt = value;
            }
        }

        /// <summary>
        /// Puts the session id and sequence number on the first line, then the type and the body on
        /// separate lines, so SeqNr 3 starts "&lt;guid&gt; seq 3". ConfirmationKey and Salt are not
        /// included.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} seq {1}\r\n{2}\r\n{3}", m_sessionId, m_seqNr, MessageType, m_message);
        }
    }
}
