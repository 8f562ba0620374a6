/*
 * Console setup program that prepares an SBO company database for the Velsario extensions in two
 * transactions that run one after the other. The first opens a connection and adds the
 * auto-create-pick-wave user field on ORDR when it is missing. It then creates or updates the user
 * table behind TordeniaDocumentSeriesSF and stores the document-series controller and the
 * pick-list robot as extension rows. The second starts only after the first has completed and been
 * disposed, and registers the same type as a user-defined object. Each helper method builds its
 * own provider on the connection passed in, so it must be called while that connection is open
 * inside a scope.
 */
using System;
using System.Transactions;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Velsario
{
    static class Program
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared by both passes; each pass opens its own SboConnection from it.
        /// </summary>
        private const string CONNECTION_STRING =
            "Server=localhost;CompanyDB=SBODemo_US;ExtraDb=TORDENIA_SBODemo_US;UseTrusted=False;DbUserName=sa;DbPassword=YOUR_DB_PASSWORD;UserName=manager;Password=YOUR_PASSWORD;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2005;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        static void Main(string[] args)
        {
            //we use the same logger for all the logging , setting it's appender to console !
            LogProvider.SetConsoleAppender("W");

            // Complete is reached only after every step inside has returned, so an exception from
            // any of them leaves this scope uncompleted when it is disposed.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();
                    Console.WriteLine("Connection is open to database");

                    #region add user fields


                    SboUserFieldMDProvider ufProvider = new SboUserFieldMDProvider(conn);

                    // A null result is taken to mean the field does not exist on ORDR yet. An
                    // existing field is left as it is, so changing the definition below has no
                    // effect on a database that already has it.
                    using (SboUserFieldMD table = ufProvider.GetBO("ORDR", "U_TORDENIA_SF_APWA"))
                    {

                        if (table == null)
                        {
                            // Name, description, Alpha type and length 1 repeat the constants of
                            // TordeniaSalesOrderSFTable.Columns.AutoCreatePickWaves as literals,
                            // so both places must change together.
                            var columnDefinition = new SboColumnDefinitionAttribute("U_TORDENIA_SF_APWA", "Auto create pick wave?", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 1, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None);
                            // The one-character field is converted through SboBooleanConvertor,
                            // and Y is set as its default value.
                            columnDefinition.SboBOColumnConverterType = typeof(Foundation.Data.Sbo.BusinessObjects.Convertors.SboBooleanConvertor);
                            columnDefinition.DefaultValue = "Y";
                            ufProvider.AddUpdateUserfield("ORDR", columnDefinition);
                        }
                    }

                    #endregion

                    #region add update user defined tables

                    Console.WriteLine("Add update UDT TordeniaDocumentSeriesSF");
                    // The table has to exist here because the second pass registers the
                    // user-defined object for the same type.
                    AddUpdateUserDefinedTable(typeof(Fensanix.Sbo.Logex.Velsario.BusinessObjects.TordeniaDocumentSeriesSF), conn);

                    #endregion

                    #region add update extensions

                    Console.WriteLine("Add update Config data");

                    // The code comes from each controller's IDs.ExtCode, so the row is found by
                    // that code on the next run and updated rather than added again. The fourth
                    // argument is stored as the extension type code.
                    AddUpdateExtension(Fensanix.Sbo.Logex.Velsario.Generators.DocumentSeriesController.VelsarioDocumentSeriesController.IDs.ExtCode,
                                       "IDocumentSeriesController - Velsario",
                                       typeof(Fensanix.Sbo.Logex.Velsario.Generators.DocumentSeriesController.VelsarioDocumentSeriesController),
                                       "DS_C",
                                       conn);
                    AddUpdateExtension(Fensanix.Sbo.Logex.Velsario.Generators.PickListRobot.PickListRobotControllerSF.IDs.ExtCode,
                                       "IPickListRobot - Velsario",
                                       typeof(Fensanix.Sbo.Logex.Velsario.Generators.PickListRobot.PickListRobotControllerSF),
                                        "PLRBT",
                                        conn);

                    #endregion
                }

                scope.Complete();
            }

            // Runs only after the first scope has been completed, so the user table created there
            // is already committed when the object is registered on it.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();
                    Console.WriteLine("Connection is open to database");

                    #region add user fields, tables , objects
                    Console.WriteLine("Add update Form for TordeniaDocumentSeriesSF");
                    AddUpdateUserDefinedObject(typeof(Fensanix.Sbo.Logex.Velsario.BusinessObjects.TordeniaDocumentSeriesSF), conn);

                    #endregion
                }

                scope.Complete();
            }
        }


        /// <summary>
        /// Adds or updates a user defined table
        /// </summary>
        /// <param name="type">The type to use for the table</param>
        /// <param name="conn">The connection to use</param>
        private static void AddUpdateUserDefinedTable(Type type, SboConnection conn)
        {
            SboUserTableMDProvider provider = new SboUserTableMDProvider(conn);
            provider.AddUpdateBO(type);
        }

        /// <summary>
        /// Adds or updates a user defined object
        /// </summary>
        /// <param name="type">The type to use for the object</param>
        /// <param name="conn">The connection to use</param>
        private static void AddUpdateUserDefinedObject(Type type, SboConnection conn)
        {
            SboUserObjectMDProvider provider = new SboUserObjectMDProvider(conn);
            provider.AddUpdateBO(type);
        }

        /// <summary>
        /// Adds or updates an extension
        /// </summary>
        /// <param name="code">The code to use</param>
        /// <param name="name">The name to use</param>
        /// <param name="type">The type to use</param>
        /// <param name="extensionTypeCode">The extension type code to use</param>
        /// <param name="conn">The connection to use</param>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, SboConnection conn)
        {
            TordeniaExtensionProvider provider = new TordeniaExtensionProvider(conn);
            TordeniaExtension extension = null;
            try
            {
                bool isNew = false;
                // The extension is looked up by code. A missing row is created with that code,
                // while an existing row keeps its code. In both cases name, type code and type
                // name are overwritten, so running setup again refreshes these three values.
                extension = provider.GetBO(code);

                if (extension == null)
                {
                    isNew = true;
                    extension = provider.GetNewBO();
                    extension.Code = code;
                }

                extension.Name = name;
                extension.ExtensionTypeCode = extensionTypeCode;
                // The type is stored as the type-and-assembly name string built by
                // ReflectionHelper from the type passed in.
                extension.Type = Fensanix.Foundation.Reflection.ReflectionHelper.GetTypeAndAssemblyName(type);

                if (isNew == true)
                {
                    provider.AddBO(extension);
                }
                else
                {
                    provider.UpdateBO(extension);
                }
            }
            finally
            {
                // Runs on success and on failure. extension is still null if GetBO or GetNewBO
                // threw, so the call is null-conditional.
                extension?.Dispose();
            }
        }
    }
}
