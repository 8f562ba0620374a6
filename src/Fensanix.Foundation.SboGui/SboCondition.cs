/*
 * Holds one condition as an alias, an SboConditionOperation and a string value. The parameterless
 * constructor leaves all three at their defaults, null strings and the enum's zero value, for
 * callers to fill through the setters.
 */
namespace Fensanix.Foundation.SboGui {

	public class SboCondition {
		private SboConditionOperation m_operation;
		private string m_alias;
		private string m_value;

		public SboCondition() {
            // to be empty
		}

        public SboCondition(string alias, SboConditionOperation operation, string value) {
			m_alias = alias;
			m_operation = operation;
            m_value = value;
		}
		public SboConditionOperation Operation {
			get {
				return m_operation;
			}
			set {
				m_operation = value;
			}
		}
	
		public string Alias {
			get {
				return m_alias;
			}
			set {
				m_alias = value;
			}
		}

        public string Value {
			get {
				return m_value;
			}
			set {
				m_value = value;
			}
		}
}}
