using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Xml;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the TordeniaLocalizationKey business object.
    /// </summary>
    public class TordeniaLocalizationKeyProvider : Generics.TordeniaDataInternalKeyProvider<TordeniaLocalizationKey>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static List<int> s_cacheExistingLanguagesCodes = new List<int>();

        /// <summary>
        /// Create a new instance of a TordeniaLocalizationKeyProvider.
        /// </summary>
        public TordeniaLocalizationKeyProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a TordeniaLocalizationKeyProvider.
        /// </summary>
        public TordeniaLocalizationKeyProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Performs specific validation on TordeniaLocalizationKey
        /// </summary>
        /// <param name="bo">The TordeniaLocalizationKey to be checked.</param>
        /// <param name="baseDocumentIsClosing">Specifies if the base document is closing and the closing should be checked too.</param>
        /// <param name="errors">The collection of business object errors.</param>
        protected override void CheckBO(Collection<Foundation.FensanixError> errors, TordeniaLocalizationKey bo, bool baseDocumentIsClosing)
        {
            // Base checks run first, and all errors are collected in one list rather than stopping
            // at the first one.
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            if (String.IsNullOrEmpty(bo.LocalizationKey))
            {
                errors.Add(FensanixErrors.LocalizationKeyNotFilledIn(s_log));
            }

            if (String.IsNullOrEmpty(bo.ApplicationTypeCode))
            {
                errors.Add(FensanixErrors.ApplicationTypeCodeIsNotFilledIn(s_log));
            }

            List<String> listLocalizationPropertyCodes = new List<string>();

            // A key without properties reports a single error and returns early, so the
            // per-property checks below never run on an empty collection.
            if (bo.LocalizationProperties.Count < 1)
            {
                errors.Add(FensanixErrors.LocalizationKeyHasNoLocalizationProperties(s_log, bo.LocalizationKey));
                return;
            }

            foreach (TordeniaLocalizationProperty lopr in bo.LocalizationProperties)
            {
                // A null property name adds an error but does not stop the loop, so the same
                // property is still checked for missing values.
                if (lopr.LocalizationProperty == null)
                {
                    errors.Add(FensanixErrors.LocalizationPropertyCanNotBeNull(s_log, bo.LocalizationKey));
                }

                if (lopr.LocalizationValues.Count < 1)
                {
                    errors.Add(FensanixErrors.LocalizationPropertyHasNoLocalizationValues(s_log, bo.LocalizationKey, lopr.LocalizationProperty));
                }
            }
        }

        /// <summary>
        /// Create and add new localization properties to localization key business object.
        /// </summary>
        /// <param name="loky">Localization key business object.</param>
        /// <returns>Localization property business object.</returns>
        public TordeniaLocalizationProperty GetNewAddedLocalizationProperty(TordeniaLocalizationKey loky)
        {
            // The new property is created for this key and added to it, and the same instance is
            // returned for the caller to fill in.
            TordeniaLocalizationProperty lopr = this.GetNewLineOfBO<TordeniaLocalizationProperty>(loky);
            loky.LocalizationProperties.Add(lopr);
            return lopr;
        }

        /// <summary>
        /// Create and add new localization value to localization property business object.
        /// </summary>
        /// <param name="lopr">Localization property business object.</param>
        /// <returns>Localization value business object.</returns>
        public TordeniaLocalizationValue GetNewAddedLocalizationValue(TordeniaLocalizationProperty lopr)
        {
            // The new value is created for this property and added to it, and the same instance is
            // returned for the caller to fill in.
            TordeniaLocalizationValue lova = this.GetNewLineOfLine<TordeniaLocalizationValue>(lopr);
            lopr.LocalizationValues.Add(lova);
            return lova;
        }

        /// <summary>
        /// Get all the values of localization keys, properties and the in the database existing languages.
        /// </summary>
        /// <param name="applicationTypeCodes">The application types to get the localizations for. If its null or empty it returns the localizations for each available application type.</param>
        /// <returns>Localization view object.</returns>
        public TordeniaLocalizationView GetAllLocalizationData(string[] applicationTypeCodes)
        {
            var cmdProvider = new TordeniaCommandProviderInternal(Connection);
            // Per the summary, null or empty application type codes return the data for every
            // application type.
            var queryString = SboCommands.GetAllLocalizationData(applicationTypeCodes, this.Connection.DbCultureInfo);
            return cmdProvider.RunQuery<TordeniaLocalizationView>(queryString);
        }

        /// <summary>
        /// Get the localization key by localization key
        /// </summary>
        /// <param name="localizationKey">localization key</param>
        /// <param name="applicationTypeCode">the application type which the key belongs to</param>
        /// <param name="ignoreThisCode">the localization key with this business object code will be ignored.</param>
        /// <returns>Localization key view object.</returns>
        public TordeniaLocalizationKey GetLocalizationKeyByLocalizationKey(string localizationKey, string applicationTypeCode, int? ignoreThisCode)
        {
            s_log.DebugFormat("Getting localization key with loacalizationkey '{0}' for application type code '{1}'", localizationKey, applicationTypeCode);

            var queryString = SboCommands.GetQueryGetLocalizationKeyByLocalizationKey(localizationKey, applicationTypeCode, ignoreThisCode, this.Connection.DbCultureInfo);

            using (ISboRecordset rec = SboRecordsetHelper.RunQuery(s_log, queryString, Connection))
            {
                int commandRecordCount = rec.RecordCount;

                // The key must be unique per application type. No match returns null, one match
                // loads the full object by InternalKey, and two or more matches throw instead of
                // picking one.
                switch (commandRecordCount)
                {
                    case 0:
                        s_log.DebugFormat("No localization key found with localization key '{0}' for application type code '{1}'", localizationKey, applicationTypeCode);
                        return null;
                    case 1:
                        {
                            s_log.DebugFormat("Localization key found with localization key '{0}' for application type code '{1}'", localizationKey, applicationTypeCode);
                            return this.GetBO((int)rec["InternalKey"]);
                        }
                    default:
                        s_log.DebugFormat("'{0}' localization keys found with localization key '{1}' for application type code '{2}'", commandRecordCount, localizationKey, applicationTypeCode);
                        throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaLocalizationKey).ToString(), commandRecordCount));
                }
            }
        }

        /// <summary>
        /// Reads the localization file definition from files and calls the update mechanism.
        /// </summary>
        /// <param name="assembly">Assembly the definition file is located in.</param>
        /// <param name="resourceName">Name of the resource file that contains the localization.</param>
        /// <param name="progressMessageDelegate">The delegate for receivification of messages about the each done step.</param>
        public void AddUpdateLocalizations(Assembly assembly, string resourceName, ProgressMessageDelegate progressMessageDelegate)
        {
            // GetManifestResourceStream returns null when the resource name is not found in the
            // assembly.
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                using (XmlTextReader reader = new XmlTextReader(stream))
                {
                    // The loop scans the resource for TordeniaLocalizationKey elements and
                    // processes each one independently.
                    while (!reader.EOF)
                    {
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "TordeniaLocalizationKey")
                        {
                            XmlSerializer mySerializer = new XmlSerializer(typeof(TordeniaLocalizationKey));
                            // Each deserialized key is disposed once its import has finished.
                            using (TordeniaLocalizationKey loky = (TordeniaLocalizationKey)mySerializer.Deserialize(reader))
                            {
                                // Each key gets its own transaction scope. A failure rolls back
                                // only the current key, and keys processed earlier stay committed,
                                // but the exception still ends the import.
                                using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                                {
                                    // The connection is enlisted in the ambient transaction so the
                                    // lookup, delete and add below all run in the same unit of
                                    // work.
                                    this.Connection.EnlistTransaction(Transaction.Current);

                                    TordeniaLocalizationKey existingLoky = this.GetLocalizationKeyByLocalizationKey(loky.LocalizationKey, loky.ApplicationTypeCode, null);
                                    try
                                    {
                                        if (existingLoky != null) //its already existing
                                        {
                                            // The flag becomes true whenever the database copy
                                            // must be replaced or deleted. It starts false, so an
                                            // identical key leaves the database untouched.
                                            bool localizationKeyAlreadyUpdated = false;
                                            //if canceled -> delete
                                            //else if the file key data is the same as the data from the db, do not update
                                            if (loky.Canceled == false &&// not to be canceled
                                                existingLoky.LocalizationProperties.Count == loky.LocalizationProperties.Count) //has the same number of properties
                                            {
                                                foreach (TordeniaLocalizationProperty fileProp in loky.LocalizationProperties)
                                                {
                                                    // Properties are matched by name, and a file
                                                    // property with no counterpart in the database flags
                                                    // the key.
                                                    TordeniaLocalizationProperty existingProp = existingLoky.LocalizationProperties.FirstOrDefault(x => x.LocalizationProperty == fileProp.LocalizationProperty);

                                                    if (existingProp != null)
                                                    {
                                                        // If the value counts differ, the key is flagged. If
                                                        // they are equal, the values are matched by language
                                                        // code.
                                                        if (existingProp.LocalizationValues.Count == fileProp.LocalizationValues.Count)  //for each prop; has the same number of values
                                                        {
                                                            int foundPropValuesInDb = 0;

                                                            foreach (TordeniaLocalizationValue existingPropValue in existingProp.LocalizationValues)
                                                            {
                                                                foreach (TordeniaLocalizationValue filePropValue in fileProp.LocalizationValues)
                                                                {
                                                                    if (existingPropValue.LanguageCode == filePropValue.LanguageCode)
                                                                    {
                                                                        if (existingPropValue.LocalizationValue != filePropValue.LocalizationValue)
                                                                        {
                                                                            localizationKeyAlreadyUpdated = true;
                                                                        }

                                                                        foundPropValuesInDb++;
                                                                        // Only the first file value with a matching language
                                                                        // is counted for each database value.
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            // Equal counts can still hide different languages.
                                                            // For example, if the database has languages 1 and 2
                                                            // and the file has 1 and 3, only 1 matches, 1 is not
                                                            // 2, and the key is replaced.
                                                            if (foundPropValuesInDb != existingProp.LocalizationValues.Count)
                                                            {
                                                                localizationKeyAlreadyUpdated = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            localizationKeyAlreadyUpdated = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        localizationKeyAlreadyUpdated = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                localizationKeyAlreadyUpdated = true;
                                            }


                                            if (localizationKeyAlreadyUpdated == true)
                                            {
                                                if (loky.Canceled == false)
                                                {
                                                    if (progressMessageDelegate != null)
                                                    {
                                                        progressMessageDelegate(string.Format("Replace {0}", loky.LocalizationKey));
                                                    }
                                                    // Replacing means deleting and then adding inside
                                                    // the same transaction. The delete comes first so
                                                    // the key and application type never exist twice,
                                                    // because the lookup above treats two matches as an
                                                    // error.
                                                    this.DeleteBO(existingLoky);
                                                    this.AddBO(loky);
                                                }
                                                else
                                                {
                                                    if (progressMessageDelegate != null)
                                                    {
                                                        progressMessageDelegate(string.Format("Delete {0}", loky.LocalizationKey));
                                                    }
                                                    this.DeleteBO(existingLoky);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A canceled key that is not in the database changes
                                            // nothing, but its transaction is still completed.
                                            if (loky.Canceled == false)
                                            {
                                                if (progressMessageDelegate != null)
                                                {
                                                    progressMessageDelegate(string.Format("Add {0}", loky.LocalizationKey));
                                                }
                                                this.AddBO(loky);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // The loaded database copy is disposed even when the
                                        // delete or add throws. The object added is always the
                                        // deserialized key, never this copy.
                                        if (existingLoky != null)
                                        {
                                            existingLoky.Dispose();
                                        }
                                    }
                                    transactionScope.Complete();
                                    // Deserialize has already moved the reader past the element,
                                    // so calling Read here would skip the following node, which
                                    // could be the next key.
                                    continue;
                                }
                            }
                        }
                        // Nodes that are not key elements are stepped over one at a time.
                        reader.Read();
                    }
                }
            }
        }

        /// <summary>
        /// ProgressMessageDelegate is used to display messages about the progress of the AddUpdateLocalizations method
        /// </summary>
        public delegate void ProgressMessageDelegate(string msg);
    }
}
