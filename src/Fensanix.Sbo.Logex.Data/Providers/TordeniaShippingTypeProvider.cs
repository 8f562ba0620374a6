using System;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using SAPbobsCOM;
using Fensanix.Foundation.Utilities;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaShippingTypeProvider : SboShippingTypeProvider<TordeniaShippingType>
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaShippingTypeProvider() { }

        public TordeniaShippingTypeProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Converts the SAPbobsCOM's ShippingType object to Business object 
        /// </summary>
        /// <param name="obj">SAPbobsCOM's ShippingTypes object</param>
        /// <returns> Business object TordeniaShippingType </returns>
        protected override TordeniaShippingType ConvertSboObjectToBO(object obj)
        {
            // Null input gives null before validation, so the IsNotNull check below never fails
            // here; only a non-IShippingTypes object throws.
            if (obj == null)
            {
                return null;
            }
            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(IShippingTypes));

            return new TordeniaShippingType((IShippingTypes)obj);
        }

        /// <summary>
        /// Checks whether a shipping type is an automatic shipping type.
        /// </summary>
        /// <param name = "code" >Field Code of the shipping type.</param>
        /// <returns>Auto shipping flag of the shipping type.</returns>
        public bool IsAutomaticShipping(int code)
        {
            bool result = false;
            SboBooleanConvertor convertor = new SboBooleanConvertor();

            String queryString = SboCommands.GetQueryGetShippingtypeInfo(code, Connection.DbCultureInfo);
            using (ISboRecordset resultSet = SboRecordsetHelper.RunQuery(s_log, queryString, Connection, null))
            {
                if (!resultSet.EoF)
                {                   
                    // The cast assumes the convertor returns a boolean for this column; any other
                    // result type throws.
                    result = (bool)convertor.ConvertColumnToBOProperty(resultSet["U_TORDENIA_AUSH"]);                    
                }
            }
            return result;
        }        
    }
}
