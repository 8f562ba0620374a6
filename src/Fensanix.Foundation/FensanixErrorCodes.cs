namespace Fensanix.Foundation
{
    /// <summary>
    /// This class contains error codes.
    /// These error code are created by default and
    /// can be used in cross platform development with 
    /// C/C++.
    /// </summary>
    public static class FensanixErrorCodes
    {
        /// <summary>
        /// These values are const, so they are compiled into every caller, and C/C++ code may share
        /// them. Renumbering requires rebuilding all dependents.
        /// </summary>
        public const int UnexpectedError = 999;
        public const int ObjectIsNull = 1000;
        public const int StringIsNullOrEmpty = 1001;
        public const int ObjectHasUnexpectedType = 1002;
        public const int TypeIsNotAnInterface = 1003;
        public const int ObjectHasUnexpectedValue = 1004;
        public const int StringHasInvalidFormat = 1005;
        public const int TypeIsNotGeneric = 1006;
        public const int GuidIsEmpty = 1007;
        /// <summary>
        /// Codes are grouped by thousands, one range per area, with 999 as generic.
        /// </summary>
        public const int CompileErrorsWhileGeneratingMessageSinkAdapter = 2000;
        public const int DirectoryNotFound = 3000;
        public const int FileNotFound = 3001;
        public const int CannotCreateInstanceOfType = 4000;
        public const int AppConfigKeyNotFound = 5000;
        public const int NoConvertorForType = 6000;
    }
}
