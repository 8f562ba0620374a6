/*
 * Registers two extension records and five extension parameters in the database. Each record is
 * created if it is missing; if it exists, its name and settings are overwritten. Main opens one
 * SboConnection inside a transaction scope and calls AddUpdateExtension twice before the five
 * AddUpdateExtensionParameter calls, so each parameter's extension code names an extension written
 * earlier in the same run. Both helpers look the record up by code, or else create a new business
 * object with that code, then copy the fields, add or update, and dispose the object in a finally
 * block.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Data.Common;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.Generators;
using Fensanix.Foundation.Reflection;
using System.ComponentModel;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController;
using Fensanix.Sbo.Logex.Minera.Generators.PickListProposalGenerators;
using Fensanix.Sbo.Logex.Minera.Generators.OpenSalesOrderController;
using Fensanix.Sbo.Logex.Minera.BusinessObjects.Definitions;

namespace AddUserFieldsAndUserQueries
{
    class Program
    {
        /// <summary>
        /// Passed unchanged to the single SboConnection that Main opens for every write in this
        /// program.
        /// </summary>
        private static string CONNECTION_STRING = "Server=sqlserver.example;CompanyDB=DEMO;ExtraDb=TORDENIA_DEMO;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2012;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        static void Main(string[] args)
        {
            // The scope wraps all seven writes; if any call throws, Complete is skipped and the
            // scope is disposed without being completed.
            using (TransactionScope tran = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();

                    Console.WriteLine("Connection is open to database");

                    // The Type stored for this extension is the type and assembly name that
                    // ReflectionHelper builds from MINERAOpenSalesOrderWithStockController, so
                    // renaming or moving that class changes what a rerun writes.
                    AddUpdateExtension("MINERA_OSO", "MINERA open sales orders", typeof(MINERAOpenSalesOrderWithStockController), "OS_ORD_C", conn);
                    // The extension codes must match IDs.ExtCode and the code in
                    // TordeniaExtensionCodesMINERA.
                    AddUpdateExtension("MINERA_PPG", "MINERA picklist proposals generator", typeof(MINERAGroupedCustomerPickListProposalGenerator), "PLP_GEN", conn);

                    // Each parameter code is the extension code, a dot and the general parameter
                    // code, matching the IDs constants of the generator; the generator itself
                    // looks up the short codes, such as PPG-TGIP and PBD-ORDB, in its parameter
                    // dictionary.
                    AddUpdateExtensionParameter("MINERA_PPG.PPGG-ER", "Add empty rows to the picklist proposal for rows that have no stock? (Y/N)", "MINERA_PPG", "CONVBOOL", "False", "PPGG-ER", conn);
                    AddUpdateExtensionParameter("MINERA_PPG.PST-ORDB", "Stock order by", "MINERA_PPG", "CONVVL", "FEFO_PickLocation", "PST-ORDB", conn);
                    // Default values are stored as text: the CONVBOOL entries use True or False,
                    // and the CONVVL entries use a value name; DocDueDate is also the fallback the
                    // generator uses when PBD-ORDB is absent.
                    AddUpdateExtensionParameter("MINERA_PPG.PBD-ORDB", "Base document - order by", "MINERA_PPG", "CONVVL", "DocDueDate", "PBD-ORDB", conn);
                    AddUpdateExtensionParameter("MINERA_PPG.PPGG-ERZ", "Add empty row when ToPick is zero? (Y/N)", "MINERA_PPG", "CONVBOOL", "False", "PPGG-ERZ", conn);
                    AddUpdateExtensionParameter("MINERA_PPG.PPG-TGIP", "Try to group items on 1 proposal? (Y/N)", "MINERA_PPG", "CONVBOOL", "True", "PPG-TGIP", conn);
                }

                // Reached only after every add and update above has returned without throwing.
                tran.Complete();
            }
        }

        /// <summary>
        /// Upserts one extension parameter by code. When GetBO returns null, a new business object
        /// gets the code and is added; otherwise the existing one has all five fields overwritten
        /// and is updated. Running the program twice leaves one record per code, holding the latest
        /// values.
        /// </summary>
        private static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, SboConnection conn)
        {
            TordeniaExtensionParameterProvider extensionParameterProvider = new TordeniaExtensionParameterProvider(conn);

            TordeniaExtensionParameter boExtParameter = null;

            try
            {
                bool shouldAddBo = false;

                boExtParameter = extensionParameterProvider.GetBO(code);

                if (boExtParameter == null)
                {
                    shouldAddBo = true;

                    boExtParameter = extensionParameterProvider.GetNewBO();
                    // Code is set only on a new object, so an existing record keeps its key.
                    boExtParameter.Code = code;
                }

                boExtParameter.Name = name;
                boExtParameter.ExtensionCode = extensionCode;
                boExtParameter.ConvertorCode = convertorCode;
                boExtParameter.DefaultValue = defaultValue;
                boExtParameter.GeneralParameterCode = generalParameterCode;

                if (shouldAddBo)
                {
                    extensionParameterProvider.AddBO(boExtParameter);
                }
                else
                {
                    extensionParameterProvider.UpdateBO(boExtParameter, false, false);
                }
            }
            finally
            {
                // The null check covers a GetBO or GetNewBO call that throws before any object has
                // been assigned.
                if (boExtParameter != null)
                {
                    boExtParameter.Dispose();
                }
            }
        }

        /// <summary>
        /// Same upsert pattern as AddUpdateExtensionParameter, keyed on the extension code; Name,
        /// ExtensionTypeCode and Type are rewritten on every run.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, SboConnection conn)
        {
            TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(conn);

            TordeniaExtension boExt = null;

            try
            {
                bool shouldAddBo = false;

                boExt = extensionProvider.GetBO(code);

                if (boExt == null)
                {
                    shouldAddBo = true;

                    boExt = extensionProvider.GetNewBO();
                    boExt.Code = code;
                }

                boExt.Name = name;
                boExt.ExtensionTypeCode = extensionTypeCode;
                boExt.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (shouldAddBo)
                {
                    extensionProvider.AddBO(boExt);
                }
                else
                {
                    extensionProvider.UpdateBO(boExt, false, false);
                }
            }
            finally
            {
                if (boExt != null)
                {
                    boExt.Dispose();
                }
            }
        }
    }
}
