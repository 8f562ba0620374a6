/*
 * Holds one captured quality value with its type code, convertor, key, moment of capture and base
 * type, and converts implicitly from the Shared.DataObjects class of the same name.
 */
using System;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class QualityValueInfo
    {
        public string QualityTypeCode { get; set; }
        public string ValueConvertor { get; set; }
        public string QualityValue { get; set; }
        public int? InternalKey { get; set; }
        public TordeniaMomentOfCapture MomentOfCapture { get; set; }
        public string BaseType { get; set; }

        /// <summary>
        /// Copies the fields one to one and maps MomentOfCapture between the two enum types by
        /// name: the source value's ToString is parsed into this namespace's
        /// TordeniaMomentOfCapture, so a name the target enum lacks makes Enum.Parse throw
        /// ArgumentException, and the match is case-sensitive. Null in gives null out.
        /// </summary>
        public static implicit operator QualityValueInfo(Fensanix.Sbo.Logex.Shared.DataObjects.QualityValueInfo qualityValueInfo)
        {
            if (qualityValueInfo != null)
            {
                return new QualityValueInfo
                       {
                           BaseType = qualityValueInfo.BaseType,
                           InternalKey = qualityValueInfo.InternalKey,
                           MomentOfCapture = 
                               (Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaMomentOfCapture)Enum.Parse(
                                   typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaMomentOfCapture), 
                                   qualityValueInfo.MomentOfCapture.ToString()),
                           QualityTypeCode = qualityValueInfo.QualityTypeCode,
                           QualityValue = qualityValueInfo.QualityValue,
                           ValueConvertor = qualityValueInfo.ValueConvertor
                       };
            }
            return null;
        }
    }
}
