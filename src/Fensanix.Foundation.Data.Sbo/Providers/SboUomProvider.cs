#region UsedNamespaces

using System;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for SboUom BO.
    /// </summary>
    public class SboUomProvider : Generics.SboUomProvider<SboUom>, ISboUomProvider
    {
        #region logging
        /// <summary>
        /// UoM provider. It also computes conversion coefficients between UoMs from the values
        /// returned by the conversion query.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SboUomProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">XS database connection to database with SboUom object.</param>
        public SboUomProvider(SboConnection conn)
        {
            this.Connection = conn;
        }
        #endregion

        #region methods
        /// <summary>
        /// Converts the sbo object to BO.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>SboUom object.</returns>
        protected override SboUom ConvertSboObjectToBO(object obj)
        {
            // A null input gives null. Otherwise the object must be a DI API UnitOfMeasurement.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.UnitOfMeasurement));

            return new SboUom((SAPbobsCOM.UnitOfMeasurement)obj);
        }

        /// <summary>
        /// Gets the coefficient for uom.
        /// </summary>
        /// <param name="toUomEntry">To uom entry.</param>
        /// <param name="fromUomEntry">From uom entry.</param>
        /// <param name="uomCoefficients">The uom coefficients.</param>
        /// <returns>coefficient between passed uoms </returns>
        public Double? GetCoefficientForUom(int toUomEntry, int fromUomEntry, TordeniaDictionary<int, double> uomCoefficients)
        {
            // Returns fromUom / toUom, or null if either value is missing or zero. The caller owns
            // uomCoefficients, and each entry is queried once and then cached, including zero
            // results. The "to" entry is resolved first; if it is zero or missing, "from" is
            // neither queried nor cached. Example: from 1000, to 500000 gives 0.002.
            Double? coefficient = null;
            double toUom;
            double fromUom;

            //get the "to" coefficient
            if (uomCoefficients.TryGetValue(toUomEntry, out toUom))
            {
                //we've got the value already
                //but it could be cached as zero
                if (toUom == 0)
                    return coefficient;
            }
            else
            {
                //need disc access to get the "to" conversion for the newly scanned uom
                string commandStr = SboCommands.GetConversionToMiligrams(toUomEntry, this.Connection.DbTool);
                // This queries only on a cache miss. The result is added, so the key is not yet
                // present.
                object tmpRes = this.Connection.CreateCommand(commandStr).ExecuteScalar();

                if (tmpRes is DBNull) //! BACHA conversion coefficient muze byt take definovany jako 0 
                {
                    // Caching here means later calls for this entry return null without querying
                    // again.
                    uomCoefficients.Add(toUomEntry, toUom);
                    return coefficient;
                }

                toUom = Convert.ToDouble(tmpRes);
                uomCoefficients.Add(toUomEntry, toUom);
            }

            //get the "from" coefficient
            if (uomCoefficients.TryGetValue(fromUomEntry, out fromUom))
            {
                //we've got the value already
                //but it could be cached as zero
                if (fromUom == 0)
                    return coefficient;
            }
            else
            {
                //need disc access to get the "from" conversion
                string commandStr = SboCommands.GetConversionToMiligrams(fromUomEntry, this.Connection.DbTool);

                object tmpRes = this.Connection.CreateCommand(commandStr).ExecuteScalar();

                if (tmpRes is DBNull)
                {
                    // Caching 0 makes later calls skip the query and return null.
                    uomCoefficients.Add(fromUomEntry, 0);
                    return coefficient;
                }

                fromUom = Convert.ToDouble(tmpRes);
                uomCoefficients.Add(fromUomEntry, fromUom);
            }

            //save 
            if (toUom != 0 && fromUom != 0)
            {
                // Both values are non-zero here, so the division is defined.
                coefficient = fromUom / toUom;
            }

            return coefficient;
        }

        /// <summary>
        /// Same as the overload above, except the "from" value is passed in directly. Zero gives
        /// null. Example: 250 with a cached "to" of 1000 gives 0.25.
        /// </summary>
        public Double? GetCoefficientForUom(int toUomEntry, double fromUomInMiligrams, TordeniaDictionary<int, double> uomCoefficients)
        {
            Double? coefficient = null;
            double toUom;
            double fromUom;

            //get the "to" coefficient
            if (uomCoefficients.TryGetValue(toUomEntry, out toUom))
            {
                //we've got the value already
                //but it could be cached as zero
                if (toUom == 0)
                    return coefficient;
            }
            else
            {
                //need disc access to get the "to" conversion for the newly scanned uom
                string commandStr = SboCommands.GetConversionToMiligrams(toUomEntry, this.Connection.DbTool);
                object tmpRes = this.Connection.CreateCommand(commandStr).ExecuteScalar();

                if (tmpRes is DBNull) //! BACHA conversion coefficient muze byt take definovany jako 0 
                {
                    // The missing value is cached, so later calls return null without a query.
                    uomCoefficients.Add(toUomEntry, toUom);
                    return coefficient;
                }

                toUom = Convert.ToDouble(tmpRes);
                uomCoefficients.Add(toUomEntry, toUom);
            }

            //get the "from" coefficient
            fromUom = fromUomInMiligrams;

            //save 
            if (toUom != 0 && fromUom != 0)
            {
                coefficient = fromUom / toUom;
            }

            return coefficient;
        }
        #endregion
    }
}
