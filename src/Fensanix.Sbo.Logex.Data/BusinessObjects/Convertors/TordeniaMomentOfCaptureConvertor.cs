/*
 * Translates the moment-of-capture keyword in an SBO column ("START" or "END") into
 * TordeniaMomentOfCapture and back. A null column goes to Validate.IsNotNull rather than being
 * defaulted. Any other string, including lower-case "start", reads as End.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("START", "Start")]
    [SboColumnValue("END", "End")]
    public class TordeniaMomentOfCaptureConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // This null check must run before columnValue.GetType(), which would throw a
            // NullReferenceException on null.
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            switch (columnValue as string)
            {
                case "START":
                    return TordeniaMomentOfCapture.Start;
                case "END":
                    return TordeniaMomentOfCapture.End;
                default:
                    return TordeniaMomentOfCapture.End;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaMomentOfCapture));

            switch ((TordeniaMomentOfCapture)propertyValue)
            {
                case TordeniaMomentOfCapture.Start:
                    return "START";
                case TordeniaMomentOfCapture.End:
                    return "END";
                // Any value other than Start and End is written as "END", matching the read
                // fallback. An unexpected value therefore settles on End after a round trip.
                default:
                    return "END";
            }
        }
    }
}
