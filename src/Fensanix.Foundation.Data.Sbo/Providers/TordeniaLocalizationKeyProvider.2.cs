/*
 * Maintains localization keys in user tables addressed by internal key; each key holds
 * localization properties, and each property holds per-language values. CheckBO requires all three
 * levels to be filled, the GetNewAdded methods grow them, and the query methods find keys by text
 * and application type. AddUpdateLocalizations loads keys from an XML resource. For each key it
 * adds, replaces or deletes the stored copy inside its own transaction, depending on whether the
 * key differs from the file or is marked canceled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Common.Interfaces;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities.Messages;
using System.Transactions;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class TordeniaLocalizationKeyProvider : 
        TordeniaDataInternalKeyProvider<TordeniaLocalizationKey>
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        static List<int> s_cacheExistingLanguagesCodes = new List<int>();

        public TordeniaLocalizationKeyProvider()
        {
        }

        public TordeniaLocalizationKeyProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        #region Validator functions

        /// <summary>
        /// Errors are collected rather than thrown, so one call reports every problem found.
        /// </summary>
        protected override void CheckBO(System.Collections.ObjectModel.Collection<FensanixError> errors, TordeniaLocalizationKey bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            //Required fields
            if (string.IsNullOrEmpty(bo.LocalizationKey))
            {
                errors.Add(FensanixErrors.LocalizationKeyNotFilledIn(s_log));
            }

            //Required fields
            if (string.IsNullOrEmpty(bo.ApplicationTypeCode))
            {
                errors.Add(FensanixErrors.ApplicationTypeCodeIsNotFilledIn(s_log));
            }

            // An empty property list is reported once and skips the per-property checks. Otherwise
            // each property is checked separately for a null name and for an empty value list, so
            // one property can add two errors.
            if (bo.LocalizationProperties.Count < 1)
            {
                errors.Add(FensanixErrors.LocalizationKeyHasNoLocalizationProperties(s_log, bo.LocalizationKey));
            }
            else
            {
                foreach (TordeniaLocalizationProperty lopr in bo.LocalizationProperties)
                {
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
        }
        #endregion
        #region TordeniaLocalization

        /// <summary>
        /// Creates the line through the inherited GetNewLineOfBO for this key and adds it to the
        /// key's collection before returning, so the caller fills a line that already belongs to
        /// the key.
        /// </summary>
        public TordeniaLocalizationProperty GetNewAddedLocalizationProperty(TordeniaLocalizationKey loky)
        {
            TordeniaLocalizationProperty newLOPR = GetNewLineOfBO<TordeniaLocalizationProperty>(loky);
            loky.LocalizationProperties.Add(newLOPR);

            return newLOPR;
        }

        /// <summary>
        /// The same pattern one level down: the value is created from the property through
        /// GetNewLineOfLine and added to its LocalizationValues.
        /// </summary>
        public TordeniaLocalizationValue GetNewAddedLocalizationValue(TordeniaLocalizationProperty lopr)
        {
            TordeniaLocalizationValue newLovl = GetNewLineOfLine<TordeniaLocalizationValue>(lopr);
            lopr.LocalizationValues.Add(newLovl);

            return newLovl;
        }

        /// <summary>
        /// The query text is built from all the given application type codes with the connection's
        /// culture, and every resulting row is mapped into one view.
        /// </summary>
        public TordeniaLocalizationView GetAllLocalizationData(string[] applicationTypeCodes)
        {
            var provider = new TordeniaCommandProviderInternal(Connection);

            string query = SboCommands.GetAllLocalizationData(applicationTypeCodes, Connection.DbCultureInfo);

            TordeniaLocalizationView tordeniaLocalizationView = provider.RunQuery<TordeniaLocalizationView>(query);

            return tordeniaLocalizationView;
        }

        /// <summary>
        /// Builds the lookup query from the key text and application type, passes ignoreThisCode
        /// through to the query builder, and then acts on the row count.
        /// </summary>
        public TordeniaLocalizationKey GetLocalizationKeyByLocalizationKey(string localizationKey, string applicationTypeCode, int? ignoreThisCode)
        {
            s_log.DebugFormat("Getting localization key with loacalizationkey '{0}' for application type code '{1}'", localizationKey, applicationTypeCode);

            string query = SboCommands.GetQueryGetLocalizationKeyByLocalizationKey(localizationKey, applicationTypeCode, ignoreThisCode, Connection.DbCultureInfo);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                int count = rs.RecordCount;

                switch (count)
                {
                    case 0:
                        s_log.DebugFormat("No localization key found with localization key '{0}' for application type code '{1}'", localizationKey, applicationTypeCode);
                        return null;
                    case 1:
                        s_log.DebugFormat("Localization key found with localization key '{0}' for application type code '{1}'", localizationKey, applicationTypeCode);
                        // A single match is reloaded through GetBO by its InternalKey, so the
                        // caller receives a full TordeniaLocalizationKey instead of the recordset
                        // row.
                        return GetBO((int)rs["InternalKey"]);
                    // Two or more matches throw instead of one being picked; with three rows, the
                    // error reports a count of 3.
                    default:
                        s_log.DebugFormat("'{0}' localization keys found with localization key '{1}' for application type code '{2}'", count, localizationKey, applicationTypeCode);
                        throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log,
                            typeof(TordeniaLocalizationKey).ToString(), count));
                }

            }
        }

        /// <summary>
        /// Lets AddUpdateLocalizations report each add, replace or delete as it happens; a null
        /// delegate simply turns reporting off.
        /// </summary>
        public delegate void ProgressMessageDelegate(string msg);

        /// <summary>
        /// Reads the named manifest resource of the assembly as XML. Each TordeniaLocalizationKey
        /// element gets its own TransactionScope, which is completed before the next element is
        /// read.
        /// </summary>
        public void AddUpdateLocalizations(Assembly assembly, string resourceName, ProgressMessageDelegate progressMessageDelegate)
        {
            using (System.IO.Stream stream = (assembly.GetManifestResourceStream(resourceName)))
            {
                    using (XmlTextReader xmlReader = new XmlTextReader(stream))
                    {
                        // A null resolver keeps the reader from loading external DTDs or entities
                        // that the document references.
                        xmlReader.XmlResolver = null;
                        while (!xmlReader.EOF)
                        {

                            // Only TordeniaLocalizationKey elements are deserialized; every other node
                            // is skipped by the Read at the end of the loop.
                            if ((xmlReader.MoveToContent() == XmlNodeType.Element) &&
                                (xmlReader.LocalName == "TordeniaLocalizationKey"))
                            {
                                XmlSerializer xmlSerializer =
                                    new XmlSerializer(typeof(TordeniaLocalizationKey));
                                // Deserialize reads the whole element, including its nested
                                // properties and values, and leaves the reader past the end tag.
                                using (TordeniaLocalizationKey kodo = (TordeniaLocalizationKey)xmlSerializer.Deserialize(xmlReader))
                                {
                                    // The connection is enlisted in the scope's ambient
                                    // transaction, so the lookup, delete and add for this key
                                    // commit or roll back together.
                                    using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                                    {
                                        Connection.EnlistTransaction(Transaction.Current);
                                        // No code is excluded from the lookup. If the key is
                                        // stored more than once, the lookup throws and the scope
                                        // is never completed.
                                        TordeniaLocalizationKey existingKodo = GetLocalizationKeyByLocalizationKey(kodo.LocalizationKey, kodo.ApplicationTypeCode, null);

                                        try
                                        {
                                            if (existingKodo != null)
                                            {
                                                bool changes = false;
                                                // A canceled file key, or a different number of
                                                // properties, counts as a change without further
                                                // comparison. A canceled key that is already stored
                                                // is therefore always deleted.
                                                if (!kodo.Canceled && existingKodo.LocalizationProperties.Count == kodo.LocalizationProperties.Count)
                                                {
                                                    foreach (TordeniaLocalizationProperty fileProp in kodo.LocalizationProperties)
                                                    {
                                                        // Properties are matched by name, not by position; a
                                                        // file property that the stored key lacks marks a
                                                        // change.
                                                        TordeniaLocalizationProperty existingProp = existingKodo.LocalizationProperties.FirstOrDefault(x => x.LocalizationProperty == fileProp.LocalizationProperty);
                                                        if (existingProp != null)
                                                        {
                                                            if (existingProp.LocalizationValues.Count == fileProp.LocalizationValues.Count)
                                                            {
                                                                // Counts the stored values that have a file value
                                                                // with the same language code; only the first such
                                                                // file value is compared. Example: stored languages
                                                                // 1 and 2, file languages 1 and 3, with equal text
                                                                // for language 1. Only language 1 is found,
                                                                // valuesFound is 1 against a count of 2, and the
                                                                // property counts as changed.
                                                                int valuesFound = 0;
                                                                foreach (TordeniaLocalizationValue existingVal in existingProp.LocalizationValues)
                                                                {
                                                                    foreach (TordeniaLocalizationValue fileVal in fileProp.LocalizationValues)
                                                                    {
                                                                        if (existingVal.LanguageCode == fileVal.LanguageCode)
                                                                        {
                                                                            if (existingVal.LocalizationValue != fileVal.LocalizationValue)
                                                                            {
                                                                                changes = true;
                                                                            }
                                                                            valuesFound += 1;
                                                                            break;
                                                                        }

                                                                    }
                                                                }
                                                                if (valuesFound != existingProp.LocalizationValues.Count)
                                                                {
                                                                    changes = true;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                changes = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            changes = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    changes = true;
                                                }
                                                // A key without changes is left untouched, but the
                                                // scope is still completed.
                                                if (changes)
                                                {
                                                    if (!kodo.Canceled)
                                                    {
                                                        if (progressMessageDelegate != null)
                                                        {
                                                            progressMessageDelegate(
                                                                string.Format("Replace {0}",
                                                                    kodo.LocalizationKey));
                                                        }
                                                        // The stored key is deleted before the file version
                                                        // is added, and both steps run in the same
                                                        // transaction.
                                                        DeleteBO(existingKodo);
                                                        AddBO(kodo);
                                                    }
                                                    else
                                                    {
                                                        if (progressMessageDelegate != null)
                                                        {
                                                            progressMessageDelegate(
                                                                string.Format("Delete {0}",
                                                                    kodo.LocalizationKey));
                                                        }
                                                        // A canceled key is only removed; its file content
                                                        // is not added.
                                                        DeleteBO(existingKodo);
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                // A canceled key with no stored copy needs no
                                                // action.
                                                if (!kodo.Canceled)
                                                {
                                                    if (progressMessageDelegate != null)
                                                    {
                                                        progressMessageDelegate(
                                                            string.Format("Add {0}",
                                                                kodo.LocalizationKey));
                                                    }
                                                    AddBO(kodo);
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            // The stored copy is disposed even when deleting or
                                            // adding throws. An exception also skips ts.Complete,
                                            // so disposing the scope rolls back this key's
                                            // changes.
                                            if (existingKodo != null)
                                            {
                                                existingKodo.Dispose();
                                            }
                                        }
                                        ts.Complete();
                                    }
                                    // Skips the Read below because Deserialize has already moved
                                    // the reader; another Read would skip the node that follows
                                    // the element.
                                    continue;
                                }
                            }
                            xmlReader.Read();
                        }
                        // Reached once the reader hits end of file; the using blocks then dispose
                        // the reader and the resource stream.
                        return;
                    }
            }
        }
        #endregion
    }
}
