using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Manages OSE Attributes.
    /// </summary>
    public class TordeniaOseAttributesProvider : TordeniaDataInternalKeyProvider<TordeniaOseAttributes>
    {
        #region Private members

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Valid values per attribute code, loaded in full on first use and kept for the life of
        /// this provider instance, so later changes in the database are not seen by it.
        /// </summary>
        TordeniaDictionary<string, Collection<string>> m_listOfValidValues;

        #region Provider definitions

        private static class Definitions
        {
            /// <summary>The OSE BIN type</summary>
            public const string OSETYPE_BIN = "BIN";

            /// <summary>The OSE ZONE type</summary>
            public const string OSETYPE_ZONE = "ZONE";
        }

        #endregion

        #endregion

        #region Public methods

        /// <summary>
        /// Instantiates a new instance of the <see cref="TordeniaOseAttributesProvider"/> class.
        /// </summary>
        public TordeniaOseAttributesProvider() { }

        /// <summary>
        /// Instantiates a new instance of the <see cref="TordeniaOseAttributesProvider"/> class.
        /// </summary>
        /// <param name="conn">The <see cref="TordeniaDbConnection"/> instance to work with.</param>
        public TordeniaOseAttributesProvider(TordeniaDbConnection conn) { this.Connection = conn; }

        /// <summary>
        /// Returns the list of valid values for an OSE attribute.
        /// </summary>
        /// <param name="attributeCode">The attribute code.</param>
        /// <returns>The list of valid values for an OSE attribute.</returns>
        public Collection<string> GetListOfValidValues(string attributeCode)
        {
            // One query loads the valid values of every attribute type at once, instead of one
            // query per attribute code.
            if (this.m_listOfValidValues == null)
            {
                this.m_listOfValidValues = new TordeniaDictionary<string, Collection<string>>();
                // QUERY
                // Prepares the Database Query object.
                DbQueryBuilder query = SboCommands.GetAllOseAttributeValidValues(this.Connection.DbTool);
                // Runs Database Query
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    // ITERATE THROUGH RESULT
                    while (!rs.EoF)
                    {
                        // REFERENCES TO RS COLUMNS
                        string attributeCode1 = rs.GetTypedValue<string>("U_OseAttributeType");
                        string validValue = rs.GetTypedValue<string>("U_Value");
                        // FILLS COLLECTION
                        if (!this.m_listOfValidValues.ContainsKey(attributeCode1))
                        {
                            this.m_listOfValidValues.Add(attributeCode1, new Collection<string>());
                        }
                        // The same value listed twice for one attribute type is stored only once.
                        if (!this.m_listOfValidValues[attributeCode1].Contains(validValue))
                        {
                            this.m_listOfValidValues[attributeCode1].Add(validValue);
                        }
                        rs.MoveNext();
                    }
                }
            }
            // An unknown code gets an empty list, which is also cached, so "Contains" on the
            // result simply returns false.
            if (!this.m_listOfValidValues.ContainsKey(attributeCode))
            {
                this.m_listOfValidValues.Add(attributeCode, new Collection<string>());
            }
            // The cached collection itself is returned, so a caller that adds to or removes from
            // it changes what later validations see.
            return this.m_listOfValidValues[attributeCode];
        }

        #endregion

        #region Implemented abstract methods

        /// <summary>
        /// Checks the business object.
        /// </summary>
        /// <param name="errors">The errors to fill with validation errors.</param><param name="bo">The business object to check.</param><param name="baseDocumentIsClosing">Indicates whether the base document of the business object is closing.</param>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaOseAttributes bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(this.Connection);

            // An empty or null value is never checked, neither against the format nor against the
            // valid value list.
            if (!string.IsNullOrEmpty(bo.AttributeValue))
            {
                try
                {
                    // The string is converted to an object and back only so that a value the
                    // convertor cannot parse throws; the result is discarded.
                    convertorProvider.GetConvertor(bo.ValueConvertor).ConvertObjectToString(convertorProvider.GetConvertor(bo.ValueConvertor).ConvertStringToObject(Convert.ToString(bo.AttributeValue)));
                    // If an attribute type (bo.ValueConvertor) has a defined list of valid values
                    // we check if the new value for an attribute is in the list of valid values.
                    if (bo.ValueConvertor == "CONVVL" &&
                        !this.GetListOfValidValues(bo.AttributeCode).Contains(bo.AttributeValue))
                    {
                        // Only attributes using the "CONVVL" convertor are checked against the
                        // list; any other convertor only has to parse the value.
                        errors.Add(FensanixErrors.OseAttributeValueNotInValidValueList(s_log, bo.AttributeCode, bo.AttributeValue));
                    }
                }
                catch
                {
                    // Any exception in the try block, including one from loading the valid value
                    // list, is reported as a format error.
                    errors.Add(FensanixErrors.OseAttributeValueNotInCorrectFormat(s_log, bo.AttributeCode, bo.ValueConvertor, bo.AttributeValue));
                }
            }
        }

        #region BO static validation

        /// <summary>
        /// Checks the business object.
        /// </summary>
        /// <param name="errors">The errors to fill with validation errors.</param><param name="bo">The business object to check.</param>
        /// <returns>
        /// True if check is successful otherwise false.
        /// </returns>
        public bool CheckBO(Collection<FensanixError> errors, TordeniaOseAttributes bo)
        {
            // The errors collection may already hold items from the caller, in which case this
            // returns false even when this object is valid.
            this.CheckBO(errors, bo, false);
            // True only when the collection is empty after the check, whatever it held before.
            return errors.Count == 0;
        }

        #endregion

        #endregion

        #region Provider specific methods

        /// <summary>
        /// Returns a specific OSE attribute by it's OSE code and attribute code.
        /// </summary>
        /// <param name="oseCode">The OSE code.</param>
        /// <param name="attributeCode">The attribute code.</param>
        /// <returns>The specific OSE attribute or <see langword="null"/> if it's not found.</returns>
        public TordeniaOseAttributes GetBO(string oseCode, string attributeCode)
        {
            Collection<TordeniaOseAttributes> results = new Collection<TordeniaOseAttributes>();
            string where = SboCommands.GetWhereClauseGetOseAttribute(oseCode, attributeCode, this.Connection.DbTool);
            // If more than one record matches, the first one returned is used.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, this.Connection, typeof(TordeniaOseAttributes), where, string.Empty, false, results);
            if (results.Count > 0)
            {
                return results[0];
            }
            return null;
        }

        /// <summary>
        /// Returns a parent OSE attribute by a child OSE code and attribute code.
        /// </summary>
        /// <param name="childOseCode">The OSE code.</param>
        /// <param name="attributeCode">The attribute code.</param>
        /// <returns>The specific parent OSE attribute or <see langword="null"/> if it's not found.</returns>
        public TordeniaOseAttributes GetParentBO(string childOseCode, string attributeCode)
        {
            Collection<TordeniaOseAttributes> results = new Collection<TordeniaOseAttributes>();
            TordeniaOseProvider oseProvider = new TordeniaOseProvider(this.Connection);
            TordeniaOseBase oseItem = oseProvider.GetOseItemByCode(childOseCode);
            // The zone code is compared to the child code so that an element recorded as its own
            // zone is not treated as its own parent.
            if (!string.IsNullOrEmpty(oseItem.TordeniaZoneCode) && oseItem.TordeniaZoneCode != childOseCode) // just to be double safe
            {
                string where = SboCommands.GetWhereClauseGetOseAttribute(oseItem.TordeniaZoneCode, attributeCode, this.Connection.DbTool);
                TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, this.Connection, typeof(TordeniaOseAttributes), where, string.Empty, false, results);
            }
            // Null also when the element has no zone, or when the zone does not have this
            // attribute.
            if (results.Count > 0)
            {
                return results[0];
            }
            return null;
        }

        /// <summary>
        /// Returns all OSE attributes of an OSE element.
        /// </summary>
        /// <param name="oseCode">The OSE code.</param>
        /// <returns>A collection of OSE attributes with values</returns>
        public Collection<TordeniaOseAttributes> GetBOs(string oseCode)
        {
            Collection<TordeniaOseAttributes> results = new Collection<TordeniaOseAttributes>();
            // A null attribute code is passed so that all attributes of the element are returned.
            string where = SboCommands.GetWhereClauseGetOseAttribute(oseCode, null, this.Connection.DbTool);
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, this.Connection, typeof(TordeniaOseAttributes), where, string.Empty, false, results);
            return results;
        }

        /// <summary>
        /// Returns all OSE attribute types.
        /// </summary>
        /// <returns>A collection of OSE attribute types.</returns>
        public Collection<TordeniaOseAttributeType> GetAttributeTypes()
        {
            Collection<TordeniaOseAttributeType> results = new Collection<TordeniaOseAttributeType>();
            var convertor = new TordeniaValueConvertorConvertor();
            DbQueryBuilder query = SboCommands.GetQueryGetAllOseAttributeTypes(this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                while (!rs.EoF)
                {
                    results.Add(new TordeniaOseAttributeType
                        {
                            Code = rs.GetTypedValue<string>("Code"),
                            Name = rs.GetTypedValue<string>("Name"),
                            Convertor = (TordeniaValueConvertor)convertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("U_Convertor")),
                        }
                    );
                    rs.MoveNext();
                }
            }
            return results;
        }

        public TordeniaDictionary<string, string> GetAttributeCodesAndConvertors()
        {
            TordeniaDictionary<string, string> results = new TordeniaDictionary<string, string>();
            DbQueryBuilder query = SboCommands.GetQueryGetAllOseAttributeTypes(this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                while (!rs.EoF)
                {
                    results.Add(rs.GetTypedValue<string>("Code"), rs.GetTypedValue<string>("U_Convertor"));
                    rs.MoveNext();
                }
            }
            return results;
        }

        /// <summary>
        /// Only these element types hold attribute records; other child types are either passed
        /// through or ignored during propagation.
        /// </summary>
        private static List<string> s_acceptableOseTypes = new List<string>() {
            Definitions.OSETYPE_BIN,
            Definitions.OSETYPE_ZONE
        };

        /// <summary>
        /// Set while changes are passed down the tree, so that the add, update and delete calls
        /// made on child records skip their own propagation instead of starting a nested one.
        /// </summary>
        private bool m_isRecursiveMode = false;

        #region CRUD

        /// <summary>
        /// Checks whether the business object is valid to be added or not.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns>
        /// Empty collection of <see cref="FensanixError"/> items if the object is valid otherwise a collection with items.
        /// </returns>
        public override Collection<FensanixError> IsNewBOValid(TordeniaOseAttributes bo)
        {
            Collection<FensanixError> errors = base.IsNewBOValid(bo);
            if (errors.Count == 0 && !this.m_isRecursiveMode)
            {
                this.m_isRecursiveMode = true;
                try
                {
                    // Propagation to the children runs during validation, before the record itself has
                    // been saved.
                    this.AddUpdateAttributesRecursively(bo, new List<string>());
                }
                finally
                {
                    this.m_isRecursiveMode = false;
                }
            }

            return errors;
        }

        /// <summary>
        /// Checks whether the business object is valid to be modified or not.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns>
        /// Empty collection of <see cref="FensanixError"/> items if the object is valid otherwise a collection with items.
        /// </returns>
        public override Collection<FensanixError> IsBOValid(TordeniaOseAttributes bo)
        {
            Collection<FensanixError> errors = base.IsBOValid(bo);
            if (errors.Count == 0 && !this.m_isRecursiveMode)
            {
                this.m_isRecursiveMode = true;
                try
                {
                    TordeniaOseAttributes oldBo = this.GetBO(bo.OseCode, bo.AttributeCode);
                    // Children are updated only when the value actually changed; if no stored record
                    // exists yet, nothing is passed down.
                    if (oldBo != null && bo.AttributeValue != oldBo.AttributeValue)
                    {
                        this.AddUpdateAttributesRecursively(bo, new List<string>());
                    }
                }
                finally
                {
                    this.m_isRecursiveMode = false;
                }
            }

            return errors;
        }

        private void AddUpdateAttributesRecursively(TordeniaOseAttributes bo, List<string> checkRecursivity)
        {
            // The visited list is shared by the whole walk, so an element reached a second time by
            // any path, and not only a loop, stops the walk with an exception.
            if (checkRecursivity.Contains(bo.OseCode))
            {
                throw new Exception("The OSE Structure is corrupted!");
            }
            checkRecursivity.Add(bo.OseCode);

            TordeniaDictionary<string, string> childZones = this.GetChildOseElements(bo.OseCode);
            if (childZones.Count > 0)
            {
                foreach (KeyValuePair<string, string> childZone in childZones)
                {
                    if (s_acceptableOseTypes.Contains(childZone.Value))
                    {
                        TordeniaOseAttributes childBO = this.GetBO(childZone.Key, bo.AttributeCode);
                        if (childBO != null)
                        {
                            // A child that already has this attribute is marked as inherited, but
                            // its value is replaced only if it still takes the value from its
                            // parent; an overridden value is kept.
                            childBO.IsInheritedAttribute = true;
                            if (childBO.IsInheritedAttributeValue)
                            {
                                childBO.AttributeValue = bo.AttributeValue;
                            }
                            // The walk goes deeper only through zones whose value is inherited;
                            // bins are leaves, and a zone with its own value shields its subtree.
                            if (childZone.Value == Definitions.OSETYPE_ZONE && childBO.IsInheritedAttributeValue)
                            {
                                // Grandchildren are handled before this child is saved.
                                this.AddUpdateAttributesRecursively(childBO, checkRecursivity);
                            }
                            this.UpdateBO(childBO);
                        }
                        else
                        {
                            childBO = this.GetNewBO();
                            childBO.OseCode = childZone.Key;
                            childBO.AttributeCode = bo.AttributeCode;
                            childBO.IsInheritedAttribute = true;
                            childBO.AttributeValue = bo.AttributeValue;
                            childBO.IsInheritedAttributeValue = true;
                            childBO.ValueConvertor = bo.ValueConvertor;
                            // A newly created zone record always inherits, so the walk always goes
                            // on below it.
                            if (childZone.Value == Definitions.OSETYPE_ZONE)
                            {
                                this.AddUpdateAttributesRecursively(childBO, checkRecursivity);
                            }
                            this.AddBO(childBO);
                        }
                    }
                    else if (this.GetSpecialParentTypes().Contains(childZone.Value))
                    {
                        // If the parent item is smth not supported (like parent OSE item type), need to go further.
                        TordeniaOseAttributes intertwiningBO = new TordeniaOseAttributes();
                        intertwiningBO.OseCode = childZone.Key;
                        intertwiningBO.AttributeCode = bo.AttributeCode;
                        intertwiningBO.AttributeValue = bo.AttributeValue;
                        this.AddUpdateAttributesRecursively(intertwiningBO, checkRecursivity);
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the business object is valid to be deleted or not.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns>
        /// Empty collection of <see cref="FensanixError"/> items if the object is valid otherwise a collection with items.
        /// </returns>
        public override Collection<FensanixError> IsDeleteBOValid(TordeniaOseAttributes bo)
        {
            Collection<FensanixError> errors = base.IsDeleteBOValid(bo);
            if (errors.Count == 0 && !this.m_isRecursiveMode)
            {
                this.m_isRecursiveMode = true;
                try
                {
                    // In case the attribute code is the same as parent OSE attribute code, we cannot delete it.
                    TordeniaOseAttributes parentOseAttribute = this.GetParentBO(bo.OseCode, bo.AttributeCode);
                    // An attribute that the parent zone also has is inherited and cannot be deleted on
                    // its own; it disappears only when the parent's attribute is deleted.
                    if (parentOseAttribute != null)
                    {
                        errors.Add(FensanixErrors.OseAttributeCannotBeDeletedBecauseOfParent(s_log, bo.OseCode, parentOseAttribute.OseCode, bo.AttributeCode));
                    }
                    else
                    {
                        // Deletion is passed down only when the parent zone does not hold the
                        // attribute.
                        this.DeleteAttributesRecursively(bo, new List<string>());
                    }
                }
                finally
                {
                    this.m_isRecursiveMode = false;
                }
            }

            return errors;
        }

        private void DeleteAttributesRecursively(TordeniaOseAttributes bo, List<string> checkRecursivity)
        {
            if (checkRecursivity.Contains(bo.OseCode))
            {
                throw new Exception("The OSE Structure is corrupted!");
            }
            checkRecursivity.Add(bo.OseCode);

            TordeniaDictionary<string, string> childZones = this.GetChildOseElements(bo.OseCode);
            if (childZones.Count > 0)
            {
                foreach (KeyValuePair<string, string> childZone in childZones)
                {
                    if (s_acceptableOseTypes.Contains(childZone.Value))
                    {
                        TordeniaOseAttributes childBO = this.GetBO(childZone.Key, bo.AttributeCode);
                        if (childBO != null)
                        {
                            // Children that only inherited the value are deleted, zones after
                            // their own subtree; a child with its own value keeps its record and
                            // stops being inherited, and the walk does not go below it.
                            if (childBO.IsInheritedAttributeValue)
                            {
                                if (childZone.Value == Definitions.OSETYPE_ZONE)
                                {
                                    this.DeleteAttributesRecursively(childBO, checkRecursivity);
                                }
                                this.DeleteBO(childBO);
                            }
                            else
                            {
                                childBO.IsInheritedAttribute = false;
                                this.UpdateBO(childBO);
                            }
                        }
                    }
                    else if (this.GetSpecialParentTypes().Contains(childZone.Value))
                    {
                        // If the parent item is smth not supported (like parent OSE item type), need to go further.
                        TordeniaOseAttributes intertwiningBO = new TordeniaOseAttributes();
                        intertwiningBO.OseCode = childZone.Key;
                        intertwiningBO.AttributeCode = bo.AttributeCode;
                        intertwiningBO.AttributeValue = bo.AttributeValue;
                        this.DeleteAttributesRecursively(intertwiningBO, checkRecursivity);
                    }
                }
            }
        }

        #endregion

        #region Data Repair

        /// <summary>
        /// Gets only the child zones from an OSE structure.
        /// </summary>
        /// <param name="parentZoneCode">The parent zone code.</param>
        /// <returns>Children zones with their types.</returns>
        private TordeniaDictionary<string, string> GetChildOseElements(string parentZoneCode)
        {
            TordeniaDictionary<string, string> results = new TordeniaDictionary<string, string>();
            DbQueryBuilder query = SboCommands.GetQueryGetAllOseChild(parentZoneCode, this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                while (!rs.EoF)
                {
                    results.Add(rs.GetTypedValue<string>("Code"), rs.GetTypedValue<string>("TypeCode"));
                    rs.MoveNext();
                }
            }
            return results;
        }

        /// <summary>
        /// Child types that are neither bin nor zone but may still have zones or bins below them;
        /// they are loaded once.
        /// </summary>
        private List<string> GetSpecialParentTypes()
        {
            // The list is static, so it is loaded on the first call from any instance or
            // connection and never refreshed.
            if (s_specialParentTypes == null)
            {
                s_specialParentTypes = new List<string>();
                DbQueryBuilder query = SboCommands.GetQueryGetSpecialParentTypesForZonesAndBins(s_acceptableOseTypes, this.Connection.DbTool);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    while (!rs.EoF)
                    {
                        s_specialParentTypes.Add(rs.GetTypedValue<string>("TypeCode"));
                        rs.MoveNext();
                    }
                }
            }
            return s_specialParentTypes;
        }

        /// <summary>
        /// Shared by all instances of this provider.
        /// </summary>
        private static List<string> s_specialParentTypes = null;

        /// <summary>
        /// Repairs the attribute inheritance structure.
        /// </summary>
        /// <param name="parentBOs">The parent BOs - if it is filled, the method removes those and creates from the new ones - USE null if not needed!</param>
        /// <param name="oseCode">The OSE code.</param>
        /// <param name="newParentZoneCode">The new parent zone code.</param>
        public void RepairAttributes(Collection<TordeniaOseAttributes> parentBOs, string oseCode, string newParentZoneCode = null)
        {
            // Removes all inherited values withing the OSE hierarchy of the ose element
            if (parentBOs == null || parentBOs.Count == 0)
            {
                // Runs when no parent attributes are given, or when the collection is empty:
                // everything the element took from its former parent is removed first.
                Collection<TordeniaOseAttributes> ownBOs = this.GetBOs(oseCode);
                // A transaction wrapper is needed in order to make # of operation atomic so as to keep DB consistency in case of a failure.
                using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    foreach (TordeniaOseAttributes ownBO in ownBOs)
                    {
                        // An inherited attribute whose value was also inherited is removed
                        // together with the copies below it; one with its own value is kept and
                        // becomes a plain, non-inherited attribute.
                        if (ownBO.IsInheritedAttribute)
                        {
                            if (ownBO.IsInheritedAttributeValue)
                            {
                                // The guard is set so that this delete does not again check for a
                                // parent attribute and propagate on its own.
                                this.m_isRecursiveMode = true;
                                try
                                {
                                    this.DeleteAttributesRecursively(ownBO, new List<string>());
                                    this.DeleteBO(ownBO);
                                }
                                finally
                                {
                                    this.m_isRecursiveMode = false;
                                }
                            }
                            else
                            {
                                ownBO.IsInheritedAttribute = false;
                                this.UpdateBO(ownBO);
                            }
                        }
                        else if (ownBO.IsInheritedAttributeValue) // This is here for further flexibility if there is any bug
                        {
                            // A value marked as inherited on an attribute that is not inherited is
                            // inconsistent; it is turned into the element's own value.
                            ownBO.IsInheritedAttributeValue = false;
                            this.UpdateBO(ownBO);
                        }
                    }
                    // The removal is committed on its own, so a failure while adding the new
                    // parent's attributes leaves the element with the old ones already removed.
                    transactionScope.Complete();
                }
            }

            // Gets the parent BOs
            if (parentBOs == null && !string.IsNullOrEmpty(newParentZoneCode) && oseCode != newParentZoneCode)
            {
                parentBOs = this.GetBOs(newParentZoneCode);
            }

            // Adds / re-enables all inherited values from the parent zone
            if (parentBOs != null && parentBOs.Count > 0)
            {
                // A transaction wrapper is needed in order to make # of operation atomic so as to keep DB consistency in case of a failure.
                using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    foreach (TordeniaOseAttributes parentBO in parentBOs)
                    {
                        // Each attribute of the parent is made present on the element, but the
                        // change is not passed further down to the element's children.
                        TordeniaOseAttributes ownBO = this.GetBO(oseCode, parentBO.AttributeCode);
                        if (ownBO == null)
                        {
                            ownBO = this.GetNewBO();
                            ownBO.OseCode = oseCode;
                            ownBO.AttributeCode = parentBO.AttributeCode;
                            ownBO.IsInheritedAttribute = true;
                            ownBO.AttributeValue = parentBO.AttributeValue;
                            ownBO.IsInheritedAttributeValue = true;
                            ownBO.ValueConvertor = parentBO.ValueConvertor;
                            this.AddBO(ownBO);
                        }
                        else if (!ownBO.IsInheritedAttribute)
                        {
                            ownBO.IsInheritedAttribute = true;
                            this.UpdateBO(ownBO);
                        }
                    }
                    transactionScope.Complete();
                }
            }
        }

        /// <summary>
        /// Changes the OSE Zone of an OSE element.
        /// </summary>
        /// <param name="oseCode">The OSE code.</param>
        /// <param name="newParentZoneCode">The paret zone code.</param>
        public void ChangeParentZone(string oseCode, string newParentZoneCode)
        {
            // Passing null makes the inherited attributes of the former parent be removed before
            // those of the new parent are added.
            this.RepairAttributes(null, oseCode, newParentZoneCode);
        }

        #endregion

        #endregion
    }
}
