using System;
using System.Data.SqlClient;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System.Data.Common;
using Fensanix.Foundation.Utilities;


namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    public class ExceptionsHelper : Fensanix.Foundation.Utilities.ExceptionHelper
    {
        /// <summary>
        /// This method determines if exception is about deadlock or timeout.
        /// It does so by looping through the whole innermost exceptions searching for certain
        /// keywords and SqlException codes.
        /// </summary>
        public static bool IsErrorDeadlockOrTimeout(Exception ex)
        {
            bool hasDeadlockOrTimeout = false;

            // Walks the whole InnerException chain. One match anywhere makes the result true, and
            // later exceptions never reset it.
            for ( Exception e = ex; e != null; e = e.InnerException)
            {
                // 'codes' 3930 an 3998 may be generated if transaction open durring timeout or deadlock err.
                // So every code which identifies timeout/deadlock/open transaction situation is acceptable.
                if (e.Message.ToLower().Contains("deadlock"))
                {
                    hasDeadlockOrTimeout = true;
                }
                // TCP provider: The semaphore timeout period has expired.
                else if (e.Message.ToLower().Contains("timeout"))
                {
                    hasDeadlockOrTimeout = true;
                }
                else if (e.Message.ToLower().Contains("timed out"))
                {
                    hasDeadlockOrTimeout = true;
                }
                else if (e.Message.ToLower().Contains("'-2038'"))
                {
                    // The quoted '-2038' is matched as text in the message, not as an error code.
                    hasDeadlockOrTimeout = true;
                }
                else if (e.Message.ToLower().Contains("uncommittable transaction"))
                {
                    hasDeadlockOrTimeout = true;
                }
                else if (e.Message.ToLower().Contains("current transaction cannot be committed"))
                {
                    hasDeadlockOrTimeout = true;
                }

                SqlException se = e as SqlException;
                FensanixException pe = e as FensanixException;

                if (se != null)
                {
                    // 1205 is the SQL Server deadlock-victim error. 3930 and 3998 report a
                    // transaction that can no longer commit.
                    switch (se.Number)
                    {
                        // locked
                        case 1205:

                        // is in another transaction
                        case 3930:
      
                        case 3998:
      
                            hasDeadlockOrTimeout = true;

                            break;
                    }
                }
                else if (pe != null)
                {
                    // A FensanixException counts only through this error code. Its message was
                    // already tested above.
                    if (pe.Error != null && pe.Error.ErrorCode == FensanixErrorCodes.StartTransactionIdDifferentFromEndTransactionId)
                    {
                        hasDeadlockOrTimeout = true;
                    }
                }
            }

            return hasDeadlockOrTimeout;
        }
    }
}
