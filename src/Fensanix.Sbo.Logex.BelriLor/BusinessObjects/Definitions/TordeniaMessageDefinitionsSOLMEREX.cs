/*
 * Defines the single character that separates parts of a message code.
 */
namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions {
    public static class TordeniaMessageDefinitionsSOLMEREX {
        public const char MESSAGE_CODE_SEPERATOR = '|';
    }
}
