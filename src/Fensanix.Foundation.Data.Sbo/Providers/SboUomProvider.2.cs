using Fensanix.Foundation.Data;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Reflection;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Unit of measure provider that also works out conversion coefficients between units through
    /// their milligram equivalents.
    /// </summary>
    public class SboUomProvider : SboUomProvider<SboUom>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SboUomProvider()
            : base()
        {
        }

        public SboUomProvider(SboConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// A null object maps to null; any other object must be a UnitOfMeasurement, otherwise
        /// validation throws.
        /// </summary>
        protected override SboUom ConvertSboObjectToBO(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            else
            {
                Validate.IsNotNull(obj, "SboObject");
                Validate.IsOfType(obj, "SboObject", typeof(UnitOfMeasurement));

                return new SboUom((UnitOfMeasurement) obj);
            }
        }

        /// <summary>
        /// Counts coefficient for given UoMs related to their entries if the provided UoMEntries are found. (SB1-16331)
        /// It is possible to get NULL value.
        /// </summary>
        /// <param name="toUomEntry">To UoM entry</param>
        /// <param name="fromUomEntry">From UoM entry</param>
        /// <param name="uomCoefficients">UoM coefficients dictionary that is directly filled in if the count of coefficient is success</param>
        /// <returns>Actual coefficient of given UoM entries or NULL value</returns>
        public double? GetCoefficientForUom(int toUomEntry, int fromUomEntry, TordeniaDictionary<int, double> uomCoefficients)
        {
            double? actualCoefficient = null;

            double toUomCoefficient = 0.0;
            double fromUomCoefficient = 0.0;

            // The dictionary works as a cache owned by the caller. A stored 0 records an earlier
            // lookup that found nothing, so that entry gives null without another query.
            if (uomCoefficients.TryGetValue(toUomEntry, out toUomCoefficient))
            {
                if (toUomCoefficient == 0)
                {
                    return actualCoefficient;
                }
            }
            else
            {
                //Gets the conversion coefficient to standard quantity (mg in MSS) for TO UoM
                string query = SboCommands.GetConversionToMiligrams(toUomEntry, Connection.DbTool);
                Object scalarResult = Connection.CreateCommand(query).ExecuteScalar();

                if ((scalarResult is DBNull))
                {
                    // The entry is cached before returning. Because of this, a second call never
                    // runs the query again, and Add never meets a duplicate key.
                    uomCoefficients.Add(toUomEntry, toUomCoefficient);  //Coefficient 0 will be added to collection to prevent unnecessary database query
                    //In this situation no coefficient was found - we should return Default value which is NULL
                    return actualCoefficient;
                }
                else
                {
                    toUomCoefficient = Convert.ToDouble(scalarResult);
                    uomCoefficients.Add(toUomEntry, toUomCoefficient);  //Coefficient will be added to collection
                }
            }

            if (uomCoefficients.TryGetValue(fromUomEntry, out fromUomCoefficient))
            {
                if (fromUomCoefficient == 0)
                {
                    return actualCoefficient;
                }
            }
            else
            {
                //Gets the conversion coefficient to standard quantity (mg in MSS) for FROM UoM
                string query = SboCommands.GetConversionToMiligrams(fromUomEntry, Connection.DbTool);
                Object scalarResult = Connection.CreateCommand(query).ExecuteScalar();

                if ((scalarResult is DBNull))
                {
                    uomCoefficients.Add(fromUomEntry, 0.0);  //Coefficient 0 will be added to collection to prevent unnecessary database query
                    //In this situation no coefficient was found - we should return Default value which is NULL
                    return actualCoefficient;
                }
                else
                {
                    fromUomCoefficient = Convert.ToDouble(scalarResult);
                    uomCoefficients.Add(fromUomEntry, fromUomCoefficient);  //Coefficient will be added to collection
                }
            }

            // This check keeps the division from producing infinity or NaN. A database value of 0
            // is cached as it is and also gives null.
            if (toUomCoefficient != 0 && fromUomCoefficient != 0)
            {
                actualCoefficient = fromUomCoefficient / toUomCoefficient;
            }

            return actualCoefficient;
        }

        /// <summary>
        /// Counts coefficient for given UoMs and FromUomInMiligrams (this value being calculated elsewhere - e.g. MeasurementType).
        /// It is possible to get NULL value.
        /// </summary>
        /// <param name="toUomEntry">To UoM entry</param>
        /// <param name="fromUomInMiligrams">From UomInMiligrams (in mg)</param>
        /// <param name="uomCoefficients">UoM coefficients dictionary that is directly filled in if the count of coefficient is success</param>
        /// <returns>Actual coefficient of given UoM entries or NULL value</returns>
        public double? GetCoefficientForUom(int toUomEntry, double fromUomInMiligrams, TordeniaDictionary<int, double> uomCoefficients)
        {
            double? actualCoefficient = null;

            double toUomCoefficient = 0.0;
            double fromUomCoefficient = 0.0;

            if (uomCoefficients.TryGetValue(toUomEntry, out toUomCoefficient))
            {
                if (toUomCoefficient == 0)
                {
                    return actualCoefficient;
                }
            }
            else
            {
                //Gets the conversion coefficient to standard quantity (mg in MSS) for TO UoM
                string query = SboCommands.GetConversionToMiligrams(toUomEntry, Connection.DbTool);
                Object scalarResult = Connection.CreateCommand(query).ExecuteScalar();

                if ((scalarResult is DBNull))
                {
                    uomCoefficients.Add(toUomEntry, toUomCoefficient);  //Coefficient 0 will be added to collection to prevent unnecessary database query
                    //In this situation no coefficient was found - we should return Default value which is NULL
                    return actualCoefficient;
                }
                else
                {
                    toUomCoefficient = Convert.ToDouble(scalarResult);
                    uomCoefficients.Add(toUomEntry, toUomCoefficient);  //Coefficient will be added to collection
                }
            }

           
            //Gets the conversion coefficient to standard quantity (mg in MSS) for FROM UoM
            fromUomCoefficient = fromUomInMiligrams;

            // A fromUomInMiligrams of 0 gives null, the same as a missing coefficient.
            if (toUomCoefficient != 0 && fromUomCoefficient != 0)
            {
                actualCoefficient = fromUomCoefficient / toUomCoefficient;
            }

            return actualCoefficient;
        }
    }
}
