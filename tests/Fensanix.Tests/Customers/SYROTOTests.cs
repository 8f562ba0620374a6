/*
 * Runs the import twice on one temporary .xml path: while the file exists it returns null, and
 * after the file is deleted it throws a FensanixException.
 */
using System;
using System.IO;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.SYROTO.Extensions.Interfacing;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// SYROTO's advance shipping notice import picks its parser by the file's ending.
    /// </summary>
    public class SYROTOTests
    {
        [Fact]
        public void AFileThatIsNeitherTxtNorCsvIsSkippedAndAMissingFileRefused()
        {
            var import = new TordeniaAdvanceShippingNoticeInterfaceSYROTO();
            // A fresh Guid name keeps concurrent runs from colliding on the same temp file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, "H\t1");
            try
            {
                Assert.Null(import.ImportAdvanceShippingNotice(file, null));
            }
            finally
            {
                File.Delete(file);
            }
            // The finally block has already deleted the file, so this call gets a path that no
            // longer exists.
            Assert.Throws<FensanixException>(() => import.ImportAdvanceShippingNotice(file, null));
        }
    }
}
