/*
 * Adds one user field to the OCTG table inside a transaction scope and prints progress to the
 * console. Main opens an SboConnection inside a scope from
 * TordeniaDbConnection.GetNewTransactionScope. It builds a column definition for an Alpha field
 * one character long and passes it with the table name to
 * SboUserFieldMDProvider.AddUpdateUserfield. The scope is completed only after the connection
 * block ends without an exception.
 */
using System;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace AddUFDs
{
    class Program
    {
        #region Private static constants
        private static string CONNECTION_STRING = "Server=localhost;CompanyDB=SBODemo_US_314;ExtraDb=TORDENIA_SBODemo_US_314;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2005;DBCultureInfo=en-US;LicenseServer=localhost:30000";
        #endregion

        #region Main
        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    // The connection is opened before the provider is built on it, and the
                    // provider uses it for the field call below.
                    conn.Open();
                    Console.WriteLine("Connection is open to database");

                    SboUserFieldMDProvider ufProv = new SboUserFieldMDProvider(conn);
                    // Creates the one character COD field on payment terms (OCTG); its name must
                    // equal SboPaymentTermsTypeTableMiviRex.Columns.Rembours.NAME.
                    SboColumnDefinitionAttribute z = new Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinitionAttribute("U_TORDENIA_LL_COD", "Rembours (COD)", Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 1, Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None);
                    // Default "N" is a one-character value, which fits the declared length of 1.
                    z.DefaultValue = "N";
                    // SboBooleanConvertor sits between the stored character and a bool, so code
                    // reading this column works with true/false.
                    z.SboBOColumnConverterType = typeof(SboBooleanConvertor);
                    ufProv.AddUpdateUserfield("OCTG", z);
                }
                // Complete is reached only if every call above returned; if AddUpdateUserfield
                // throws, the scope is disposed without Complete and the ambient transaction is
                // not committed.
                scope.Complete();
            }

            Console.WriteLine("Done ...");
        }
        #endregion 
    }
}
