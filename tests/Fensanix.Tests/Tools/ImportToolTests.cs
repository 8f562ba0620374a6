using System;
using System.Reflection;
using System.Runtime.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Tools.ImportTool;
using Xunit;

namespace Fensanix.Tests.Tools
{
    /// <summary>
    /// The import tool's CSV imports put each row's values onto the object's properties named by
    /// the header line (ImportForm.SetValues, which uses nothing of the form).
    /// </summary>
    public class ImportToolTests
    {
        private static void SetValues(SboBusinessObject bo, string[] columns, string[] values)
        {
            // The form's constructor connects to the company, so the routine is called on a bare
            // instance.
            object form = FormatterServices.GetUninitializedObject(typeof(ImportForm));
            GC.SuppressFinalize(form);
            MethodInfo setValues = typeof(ImportForm).GetMethod("SetValues", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                setValues.Invoke(form, new object[] { bo, columns, values });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        [Fact]
        public void CsvRow_SetsNamedPropertiesByTheirTypes()
        {
            var packagingType = new TordeniaItemPackagingType { ItemLabelReportKey = 5 };

            SetValues(packagingType,
                new[] { "PackagingTypeCode", "AskDuringReception", "HideDuringEnteringQuantity", "ItemLabelReportNumberOfCopies", "ItemLabelReportKey" },
                new[] { "BOX", "Y", "y", "2", "" });

            Assert.Equal("BOX", packagingType.PackagingTypeCode);
            // Only an upper-case Y is true.
            Assert.True(packagingType.AskDuringReception);
            Assert.False(packagingType.HideDuringEnteringQuantity);
            Assert.Equal(2, packagingType.ItemLabelReportNumberOfCopies);
            // An empty cell for a nullable number keeps the value the object had.
            Assert.Equal(5, packagingType.ItemLabelReportKey);
        }

        [Fact]
        public void CsvRow_UnknownColumnOrBadNumber_StopsTheRowNamingTheCell()
        {
            var packagingType = new TordeniaItemPackagingType();

            Exception unknown = Assert.ThrowsAny<Exception>(() => SetValues(packagingType, new[] { "PackagingTypeCode", "Colour" }, new[] { "BOX", "red" }));
            Exception badNumber = Assert.ThrowsAny<Exception>(() => SetValues(packagingType, new[] { "ItemLabelReportNumberOfCopies" }, new[] { "two" }));

            Assert.Equal("Field Colour unknown for type TordeniaItemPackagingType !", unknown.Message);
            Assert.Equal("Error while assigning value 'two' to field ItemLabelReportNumberOfCopies", badNumber.Message);
        }
    }
}
