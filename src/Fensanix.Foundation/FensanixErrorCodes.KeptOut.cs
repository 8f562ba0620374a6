/*
 * Integer error codes for the general foundation library, grouped by thousands. 999 is the
 * catch-all, the 1000s cover null, type, value and format checks, and higher blocks cover code
 * generation, files, instance creation, config keys and converters. These stay clear of the
 * 51000-range GS1 codes.
 */
using System;

namespace Fensanix.Foundation
{
  public static class FensanixErrorCodes
  {
    public const Int32 UnexpectedError = 999;

    public const Int32 ObjectIsNull = 1000;
    public const Int32 StringIsNullOrEmpty = 1001;
    public const Int32 ObjectHasUnexpectedType = 1002;
    public const Int32 TypeIsNotAnInterface = 1003;
    public const Int32 ObjectHasUnexpectedValue = 1004;
    public const Int32 StringHasInvalidFormat = 1005;
    public const Int32 TypeIsNotGeneric = 1006;
    public const Int32 GuidIsEmpty = 1007;

    public const Int32 CompileErrorsWhileGeneratingMessageSinkAdapter = 2000;

    public const Int32 DirectoryNotFound = 3000;
    public const Int32 FileNotFound = 3001;

    public const Int32 CannotCreateInstanceOfType = 4000;

    public const Int32 AppConfigKeyNotFound = 5000;

    public const Int32 NoConvertorForType = 6000;
  }
}
