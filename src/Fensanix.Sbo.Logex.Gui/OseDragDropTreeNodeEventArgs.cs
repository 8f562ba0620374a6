/*
 * Event data for dragging one OSE onto another: the source's type, code and whether it has leaves,
 * and the destination's type and code. It inherits the Cancel flag from CancelEventArgs, which
 * starts false.
 */
using System;
using System.ComponentModel;

namespace Fensanix.Sbo.Logex.Gui
{
    public class OseDragDropTreeNodeEventArgs : CancelEventArgs
    {
        private Type m_sourceOseType;
        public Type SourceOseType
        {
            get { return m_sourceOseType; }
            set { m_sourceOseType = value; }
        }

        private string m_sourceOseCode;
        public string SourceOseCode
        {
            get { return m_sourceOseCode; }
            set { m_sourceOseCode = value; }
        }

        /// <summary>
        /// The false initializer never lasts, because the only constructor always overwrites this
        /// field from sourceHasLeaves.
        /// </summary>
        private bool m_sourceHasLeaves = false;
        public bool SourceHasLeaves
        {
            get { return m_sourceHasLeaves; }
            set { m_sourceHasLeaves = value; }
        }

        private Type m_destinationOseType;
        public Type DestinationOseType
        {
            get { return m_destinationOseType; }
            set { m_destinationOseType = value; }
        }

        private string m_destinationOseCode;
        public string DestinationOseCode
        {
            get { return m_destinationOseCode; }
            set { m_destinationOseCode = value; }
        }

        /// <summary>
        /// The parameters come in source order (type, code, hasLeaves) and then destination order
        /// (type, code). The body assigns code before type, but each value still lands in its
        /// matching field.
        /// </summary>
        public OseDragDropTreeNodeEventArgs(Type sourceType, string sourceCode, bool sourceHasLeaves, Type destinationType, string destinationCode)
        {
            m_sourceOseCode = sourceCode;
            m_sourceOseType = sourceType;
            m_sourceHasLeaves = sourceHasLeaves;
            m_destinationOseCode = destinationCode;
            m_destinationOseType = destinationType;
        }
    }
}
