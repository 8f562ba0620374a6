using System;

namespace Fensanix.Foundation.CommandLine
{
    /// <summary>
    /// Marks a field that <see cref="Parser"/> fills from a command line switch: "-name:value" or
    /// "/name:value" (also "=" instead of ":"), where name is the LongName (the field name when not
    /// given) or the ShortName. A bool switch may stand alone ("-sil"), or end in "+" or "-".
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ArgumentAttribute : Attribute
    {
        private readonly ArgumentTypes m_type;

        public ArgumentAttribute(ArgumentTypes type)
        {
            m_type = type;
        }

        public ArgumentTypes Type
        {
            get { return m_type; }
        }

        public string ShortName { get; set; }

        public string LongName { get; set; }

        /// <summary>
        /// Value the field gets when its switch is not on the command line.
        /// </summary>
        public object DefaultValue { get; set; }

        public string HelpText { get; set; }
    }
}
