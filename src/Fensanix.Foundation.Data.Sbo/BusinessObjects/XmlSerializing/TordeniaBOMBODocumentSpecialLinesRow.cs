/*
 * Holds one special-line row of a document for XmlSerializer: two nullable line numbers, the
 * line's own number and the number it follows, plus a free-text line type and text. Each number
 * uses the same trio as the serial-number rows: a getter that reports 0 when unset, a Specified
 * property that reports or clears presence, and a ShouldSerialize method driven by a write-once
 * flag.
 */
#pragma warning disable 1591

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    
    
    public partial class TordeniaBOMBODocumentSpecialLinesRow
    {
        
        /// <summary>
        /// Set to true by the matching setter and never reset here, even when the value is cleared
        /// through its Specified property.
        /// </summary>
        private bool _shouldSerializeAfterLineNumber;
        
        private bool _shouldSerializeLineNum;
        
        private System.Nullable<long> lineNumField;

        private System.Nullable<long> afterLineNumberField;

        private string lineTypeField;

        private string lineTextField;
        
        /// <summary>
        /// LineNum 0 may be a real value or mean unset. LineNumSpecified tells the two apart.
        /// </summary>
        public long LineNum
        {
            get
            {
                if ((this.lineNumField.HasValue == true))
                {
                    return this.lineNumField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // Storing any value, 0 included, also raises the flag, so the number is then
                // always offered for serialization.
                this.lineNumField = value;
                this._shouldSerializeLineNum = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineNumSpecified
        {
            get
            {
                return this.lineNumField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.lineNumField = new System.Nullable<long>();
                }
            }
        }
        
        /// <summary>
        /// AfterLineNumber reads 0 both when it is unset and when it is set to 0.
        /// </summary>
        public long AfterLineNumber
        {
            get
            {
                if ((this.afterLineNumberField.HasValue == true))
                {
                    return this.afterLineNumberField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.afterLineNumberField = value;
                this._shouldSerializeAfterLineNumber = true;
            }
        }
        
        /// <summary>
        /// Hidden from XML by XmlIgnore. Setting it to false clears the stored number, and setting
        /// it to true does nothing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AfterLineNumberSpecified
        {
            get
            {
                return this.afterLineNumberField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.afterLineNumberField = new System.Nullable<long>();
                }
            }
        }
        
        /// <summary>
        /// LineType and LineText are stored verbatim, with no whitespace-to-null normalization and
        /// no Specified companion.
        /// </summary>
        public string LineType
        {
            get
            {
                return this.lineTypeField;
            }
            set
            {
                this.lineTypeField = value;
            }
        }
        
        public string LineText
        {
            get
            {
                return this.lineTextField;
            }
            set
            {
                this.lineTextField = value;
            }
        }
        
        /// <summary>
        /// The flag wins. Without it, the lifted comparison returns true for null and false only
        /// for a stored 0.
        /// </summary>
        public virtual bool ShouldSerializeLineNum()
        {
            if ((this._shouldSerializeLineNum == true))
            {
                return true;
            }
            return (this.lineNumField != 0);
        }
        
        /// <summary>
        /// Same rule as ShouldSerializeLineNum: flag first, then field != 0, where a null field
        /// gives true.
        /// </summary>
        public virtual bool ShouldSerializeAfterLineNumber()
        {
            if ((this._shouldSerializeAfterLineNumber == true))
            {
                return true;
            }
            return (this.afterLineNumberField != 0);
        }
    }
}

#pragma warning restore 1591
