/*
 * Creates, updates and removes user-defined object definitions through SAPbobsCOM IUserObjectsMD
 * objects, and writes and deletes the data rows of the tables behind them. AddBO(Type) and
 * AddUpdateBO(Type) read the table-definition, user-defined-object and column attributes on a
 * business object type, then fill a definition through SetFieldsForAddUpdate (header flags) and
 * SetDetailsForAddUpdate (form and find columns) before saving it. AddUpdateData and DeleteData
 * use the object's GeneralService when one can be obtained and otherwise build SQL by hand. Each
 * COM object handed out by these methods is released with Marshal.ReleaseComObject, followed by
 * GC.Collect, unless a returned wrapper takes ownership.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Transactions;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;


namespace Fensanix.Foundation.Data.Sbo.Providers {
	/// <summary>
	/// Provider for SboUserObjectMD wrappers; every method logs through the shared static s_log and
	/// works on the connection given to the constructor or set through the base.
	/// </summary>
	public class SboUserObjectMDProvider : SboBOProviderBase<SboUserObjectMD> {
		public SboUserObjectMDProvider(SboConnection conn) {
			Connection = conn;
		}
		
		public SboUserObjectMDProvider() : base() {
		}
		
		/// <summary>
		/// The caller owns the returned wrapper; AddBO(Type) disposes it with a using block. A
		/// FensanixException passes through unchanged and any other exception is wrapped with the
		/// type name.
		/// </summary>
		public override SboUserObjectMD GetNewBO() {
			try {
				s_log.Debug("Getting new user object definition");
				return new SboUserObjectMD(SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUserObjectsMD>(this.SboConnection,SAPbobsCOM.BoObjectTypes.oUserObjectsMD));
			} catch(FensanixException) {
				throw;
			} catch(Exception ex) {
				throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log,typeof(SboUserObjectMD).ToString(),ex),ex);
			}
		}
		
		/// <summary>
		/// Returns null, not an exception, when GetByKey finds no definition with this code; the
		/// key must be non-empty.
		/// </summary>
		public override SboUserObjectMD GetBO(string key) {
			s_log.DebugFormat("Getting BO of a user defined object definition data with code '{0}'",key);
			Validate.IsNotNullOrEmpty(key,"Code");
			SAPbobsCOM.IUserObjectsMD sboObject = null;
			// The finally block releases the COM object unless it has been handed to a returned
			// wrapper, so it is released on not-found and on every exception.
			bool disposeObject = true;
			try {
				sboObject = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUserObjectsMD>(this.SboConnection,SAPbobsCOM.BoObjectTypes.oUserObjectsMD);
				if(sboObject.GetByKey(key)) {
					s_log.DebugFormat("User defined object definition found with code '{0}'",key);
					// Cleared just before the wrapper takes the COM object, so the finally block
					// does not release an object that is still in use.
					disposeObject = false;
					return new SboUserObjectMD(sboObject);
				} else {
					s_log.InfoFormat("No User defined object definition found with code '{0}'",key);
					disposeObject = true;
					return null;
				}
			} catch(FensanixException) {
				throw;
			} catch(Exception ex) {
				throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log,typeof(SboUserObjectMD).ToString(),key,ex),ex);
			} finally {
				if(disposeObject) {
					if(sboObject != null) {
						Marshal.ReleaseComObject(sboObject);
						sboObject = null;
						GC.Collect();
					}
				}
			}
		}
		
		/// <summary>
		/// Update returns a non-zero result on failure; the company's last error code and
		/// description are then thrown, and the first catch rethrows that FensanixException without
		/// wrapping it again.
		/// </summary>
		public override void UpdateBO(SboUserObjectMD bo,bool onlyUpdateHeader,bool baseDocumentIsClosing) {
			Validate.IsNotNull(bo,"SboUserObjectMD");
			try {
				if(s_log.IsDebugEnabled) {
					s_log.DebugFormat("Updating user defined object definition with code '{0}'",bo.Code);
				}
				int result = bo.SboObject.Update();
				if(result != 0) {
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log,typeof(SboUserObjectMD).ToString(),bo.TableName,this.SboConnection.Company.GetLastErrorCode(),this.SboConnection.Company.GetLastErrorDescription()));
				}
			} catch(FensanixException) {
				throw;
			} catch(Exception ex) {
				throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log,typeof(SboUserObjectMD).ToString(),bo.TableName,ex),ex);
			}
		}
		
		/// <summary>
		/// After a successful Add the new key is read from the company at once, before any other
		/// call on it; a non-zero result throws with the company's last error.
		/// </summary>
		public override string AddBO(SboUserObjectMD bo) {
			Validate.IsNotNull(bo,"SboUserObjectMD");
			try {
				if(s_log.IsDebugEnabled) {
					s_log.DebugFormat("Adding user defined object definition with code '{0}'",bo.Code);
				}
				int result = bo.SboObject.Add();
				if(result != 0) {
					throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log,typeof(SboUserObjectMD).ToString(),bo.TableName,this.SboConnection.Company.GetLastErrorCode(),this.SboConnection.Company.GetLastErrorDescription()));
				}
				return this.SboConnection.Company.GetNewObjectKey();
			} catch(FensanixException) {
				throw;
			} catch(Exception ex) {
				throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log,typeof(SboUserObjectMD).ToString(),bo.TableName,ex),ex);
			}
		}
		
		/// <summary>
		/// The base delete path always throws; DeleteBOForEver is the only way this provider
		/// removes a definition.
		/// </summary>
		public override void DeleteBO(SboUserObjectMD bo) {
			throw new NotSupportedException("Deleting a user defined object not supported");
		}
		
		/// <summary>
		/// Remove returns non-zero on failure, which is turned into a FensanixException carrying
		/// the company's last error code and description.
		/// </summary>
		public void DeleteBOForEver(SboUserObjectMD bo) {
			Validate.IsNotNull(bo,"SboUserObjectMD");
			try {
				if(s_log.IsDebugEnabled) {
					s_log.DebugFormat("Deleting user defined object definition with code '{0}'",bo.Code);
				}
				int result = bo.SboObject.Remove();
				if(result != 0) {
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log,typeof(SboUserObjectMD).ToString(),bo.TableName,this.SboConnection.Company.GetLastErrorCode(),this.SboConnection.Company.GetLastErrorDescription()));
				}
			} catch(FensanixException) {
				throw;
			} catch(Exception ex) {
				throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log,typeof(SboUserObjectMD).ToString(),bo.Code,ex),ex);
			}
		}
		
		/// <summary>
		/// Checks in a fixed order and throws on the first failure: type not null, table-definition
		/// attribute present with a table name, table marked as a user table of type MasterData or
		/// Document, and a user-defined-object attribute with Code and Name. No COM work happens
		/// before these pass.
		/// </summary>
		private static void CheckIfBOTypeValid(Type boType) {
			Validate.IsNotNull(boType,"SboBusinessObjectType");
			SboTableDefinitionAttribute attrTableDefinition = SboAttributeHelper.GetSboTableDefinitionAttribute(boType);
			if(attrTableDefinition == null) {
				throw new FensanixException(FensanixErrors.NoSboTableDefinitionAttributeOnBusinessObject(s_log,boType.ToString()));
			}
			Validate.IsNotNullOrEmpty(attrTableDefinition.TableName,"TableName");
			if(!attrTableDefinition.IsSboUserTable) {
				throw new FensanixException(FensanixErrors.IsNoSboUserTable(s_log,boType.ToString()));
			}
			if((attrTableDefinition.SboUserTableType!=SboUserTableType.MasterData)&&(attrTableDefinition.SboUserTableType!=SboUserTableType.Document)) {
				throw new FensanixException(FensanixErrors.WrongUserTableTypeForUdo(s_log,attrTableDefinition.SboUserTableType));
			}
			SboUserDefinedObjectAttribute attrUserDefinedObject = SboAttributeHelper.GetSboUserDefinedObjectAttribute(boType);
			if(attrUserDefinedObject == null) {
				throw new FensanixException(FensanixErrors.NoSboUserDefinedObjectAttributeOnBusinessObject(s_log,boType.ToString()));
			}
			Validate.IsNotNullOrEmpty(attrUserDefinedObject.Code,"UdoCode");
			Validate.IsNotNullOrEmpty(attrUserDefinedObject.Name,"UdoName");
		}
		
		/// <summary>
		/// Finds the definition by the Code on the type's user-defined-object attribute; a missing
		/// attribute fails validation, and a missing definition gives null.
		/// </summary>
		public SboUserObjectMD GetBO(Type boType) {
			SboUserDefinedObjectAttribute attrUserDefinedObject = SboAttributeHelper.GetSboUserDefinedObjectAttribute(boType);
			Validate.IsNotNull(attrUserDefinedObject,"SboUserDefinedObjectAttribute");
			return GetBO(attrUserDefinedObject.Code);
		}
		
		/// <summary>
		/// Validates the type first, so the table type below is always MasterData or Document and
		/// each switch case sets ObjectType.
		/// </summary>
		public void AddBO(Type boType) {
			CheckIfBOTypeValid(boType);
			SboTableDefinitionAttribute attrTableDefinition = SboAttributeHelper.GetSboTableDefinitionAttribute(boType);
			SboUserDefinedObjectAttribute attrUserDefinedObject = SboAttributeHelper.GetSboUserDefinedObjectAttribute(boType);
			Validate.IsNotNull(attrTableDefinition,"SboTableDefinitionAttribute");
			Validate.IsNotNull(attrUserDefinedObject,"SboUserDefinedObjectAttribute");
			s_log.DebugFormat("Adding user defined object definition for the business object type '{0}'",boType);
			using(SboUserObjectMD uoForAdd = GetNewBO()) {
				// The stored table name is the attribute's name passed through
				// GetUserTableNameWithoutAt.
				uoForAdd.TableName = SboUserMDHelper.GetUserTableNameWithoutAt(attrTableDefinition.TableName);
				uoForAdd.Code = attrUserDefinedObject.Code;
				switch(attrTableDefinition.SboUserTableType) {
					case SboUserTableType.MasterData:
						uoForAdd.ObjectType = SboUserDefinedObjectType.MasterDataExtended;
						break;
					case SboUserTableType.Document:
						uoForAdd.ObjectType = SboUserDefinedObjectType.GeneralData;
						break;
				}
				// With newUO true every header field is written, whatever the fresh object already
				// holds.
				SetFieldsForAddUpdate(uoForAdd,attrUserDefinedObject,true);
				// The flag is needed by the ref signature only; an add follows whatever
				// SetDetailsForAddUpdate reports.
				bool bDummySetDetailsDummyUpdated = false;
				SetDetailsForAddUpdate(uoForAdd,BusinessObjectsInfo.Instance[boType],ref bDummySetDetailsDummyUpdated);
				// Calls the SboUserObjectMD overload; the returned key is not used and the using
				// block disposes the wrapper afterwards.
				AddBO(uoForAdd);
			}
		}
		
		/// <summary>
		/// Runs at most two passes in one TransactionScope and returns true when the first pass had
		/// to clear CanCreateDefaultForm and CanFind because old form or find columns could not be
		/// reused. The second pass reloads the definition and applies the attribute values and
		/// columns again; if it still reports such columns it ends without saving.
		/// </summary>
		public bool AddUpdateBO(Type boType) {
			bool rebuildSboUid = false;
			using(TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope()) {
				for(int i = 0; i < 2; i++) {
					using(SboUserObjectMD uoForUpdate = GetBO(boType)) {
						// No definition yet: the table's rows are loaded into memory, the table is
						// emptied, the definition is added, and the saved rows are inserted back
						// with every original column. An empty table gives no inserts.
						if(uoForUpdate == null) {
							SboTableDefinitionAttribute attrTD = SboAttributeHelper.GetSboTableDefinitionAttribute(boType);
							DbQueryBuilder qb = Connection.DbTool.GetQueryBuilder(false);
							DataTable oldTable = new DataTable();
							string sqlSelect = string.Format("SELECT * FROM {0}",qb.AsIdentifier(attrTD.TableName));
							DbCommand sqlCommand = Connection.CreateCommand(sqlSelect);
							using(DbDataReader reader = sqlCommand.ExecuteReader()) {
								oldTable.Load(reader);
							}
							sqlCommand.CommandText = string.Format("DELETE FROM {0}",qb.AsIdentifier(attrTD.TableName));
							sqlCommand.ExecuteNonQuery();
							AddBO(boType);
							// The column list is built once; each row's value list is cleared and
							// rebuilt, so for columns Code and Name a row gives one INSERT with
							// both values formatted by the query builder.
							StringBuilder oldTableColumns = new StringBuilder();
							for(int c = 0; c < oldTable.Columns.Count; c++) {
								if(c > 0) oldTableColumns.Append(',');
								oldTableColumns.Append(qb.AsIdentifier(oldTable.Columns[c].ColumnName));
							}
							StringBuilder oldTableValues = new StringBuilder();
							foreach(DataRow dr in oldTable.Rows) {
								oldTableValues.Remove(0,oldTableValues.Length);
								for(int c = 0; c < oldTable.Columns.Count; c++) {
									if(c > 0) oldTableValues.Append(',');
									oldTableValues.Append(qb.AsOwnType(dr[oldTable.Columns[c]]));
								}
								sqlCommand.CommandText = string.Format(@"INSERT INTO {0} ( {1} ) VALUES ( {2} )",qb.AsIdentifier(attrTD.TableName),oldTableColumns.ToString(),oldTableValues.ToString());
								sqlCommand.ExecuteNonQuery();
							}
							// After recreating the definition and rows nothing more is checked, so
							// the second pass never runs on this path.
							break;
						} else {
							bool update = false;
							SboTableDefinitionAttribute attrTD = SboAttributeHelper.GetSboTableDefinitionAttribute(boType);
							SboUserDefinedObjectAttribute attrUD = SboAttributeHelper.GetSboUserDefinedObjectAttribute(boType);
							Validate.IsNotNull(attrTD,"SboTableDefinitionAttribute");
							Validate.IsNotNull(attrUD,"SboUserDefinedObjectAttribute");
							s_log.DebugFormat("Updating user defined object definition for the business object type '{0}'",boType);
							// Each header value is compared with the stored one and written only
							// when it differs, so update stays false when nothing changed.
							string tableName = SboUserMDHelper.GetUserTableNameWithoutAt(attrTD.TableName);
							if(!string.Equals(tableName,uoForUpdate.TableName,StringComparison.InvariantCulture)) {
								uoForUpdate.TableName = tableName;
								update = true;
							}
							string code = attrUD.Code;
							if(!string.Equals(code,uoForUpdate.Code,StringComparison.InvariantCulture)) {
								uoForUpdate.Code = code;
								update = true;
							}
							// This path does not call CheckIfBOTypeValid; a table type other than
							// MasterData or Document keeps the MasterDataExtended default.
							SboUserDefinedObjectType objectType = SboUserDefinedObjectType.MasterDataExtended;
							switch(attrTD.SboUserTableType) {
								case SboUserTableType.MasterData:
									objectType = SboUserDefinedObjectType.MasterDataExtended;
									break;
								case SboUserTableType.Document:
									objectType = SboUserDefinedObjectType.GeneralData;
									break;
							}
							if(objectType != uoForUpdate.ObjectType) {
								uoForUpdate.ObjectType = objectType;
								update = true;
							}
							// newUO is false, so only fields that differ from the stored
							// definition are written.
							if(SetFieldsForAddUpdate(uoForUpdate,attrUD,false)) {
								update = true;
							}
							// update is passed by reference because SetDetailsForAddUpdate sets it
							// when it appends a column. A false result means the columns were
							// written and the save can happen now.
							if(!SetDetailsForAddUpdate(uoForUpdate,BusinessObjectsInfo.Instance[boType],ref update)) {
								if(update) UpdateBO(uoForUpdate,false,false);
								break;
							} else {
								// A second pass that still cannot place its columns stops here
								// without saving.
								if(i > 0) {
									break;
								} else {
									// First pass only: these two flags are cleared and saved, and
									// rebuildSboUid tells the caller so, before the loop reloads
									// the definition.
									if(uoForUpdate.CanCreateDefaultForm) {
										uoForUpdate.CanCreateDefaultForm = false;
										update = true;
									}
									if(uoForUpdate.CanFind) {
										uoForUpdate.CanFind = false;
										update = true;
									}
									if(update) UpdateBO(uoForUpdate,false,false);
									rebuildSboUid = true;
								}
							}
						}
					}
				}
				// Reached only when both passes finish without an exception; otherwise the scope
				// is disposed uncompleted.
				ts.Complete();
			}
			return rebuildSboUid;
		}
		
		/// <summary>
		/// Skips null and empty entries so no separator is doubled; for ", " and {"a", "", "b"} the
		/// result is "a, b", and an empty list gives "".
		/// </summary>
		public string Join(string separator,IList<string> values) {
			var sb = new StringBuilder();
			for (int i = 0; i < values.Count; ++i) {
				if (!string.IsNullOrEmpty(values[i])) {
					if (sb.Length > 0)
						sb.Append(separator);
					sb.Append(values[i]);
				}
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// With onlyAdd false an existing record is updated as well as a missing one added.
		/// </summary>
		public void AddUpdateData(object bo,string[] searchColumns = null,object[] searchValues = null) {
			AddUpdateData(bo,searchColumns,searchValues,false);
		}
		
		/// <summary>
		/// Every public property of bo is read through its column-definition attribute, so each one
		/// needs that attribute. If getting the GeneralService for the object's code throws, the
		/// SQL path below is used instead.
		/// </summary>
		public void AddUpdateData(object bo,string[] searchColumns,object[] searchValues,bool onlyAdd) {
			SboUserDefinedObjectAttribute attrUD = SboAttributeHelper.GetSboUserDefinedObjectAttribute(bo.GetType());
			Validate.IsNotNull(attrUD,"SboUserDefinedObjectAttribute");
			PropertyInfo[] propertiesInfo = bo.GetType().GetProperties();
			bool useGeneralSservice = true;
			SAPbobsCOM.CompanyService compService = null;
			SAPbobsCOM.GeneralService generalService = null;
			try {
				compService = this.SboConnection.Company.GetCompanyService();
				generalService = compService.GetGeneralService(attrUD.Code);
			}
			catch (Exception e) {
				useGeneralSservice = false;
				s_log.Warn(@"GeneralService for UDO not available, reverting to inserts", e);
			}
			SAPbobsCOM.GeneralDataParams generalParams = null;
			SAPbobsCOM.GeneralData generalData = null;
			try {
				if(useGeneralSservice) {
					generalParams = generalService.GetDataInterface(SAPbobsCOM.GeneralServiceDataInterfaces.gsGeneralDataParams) as SAPbobsCOM.GeneralDataParams;
					// searchColumns and searchValues are paired by index, so searchValues must be
					// at least as long; without them the primary-key properties of bo form the
					// lookup key.
					if(searchColumns != null) {
						for(int i = 0; i < searchColumns.Length; i++) {
							generalParams.SetProperty(searchColumns[i],searchValues[i]);
						}
					} else {
						foreach(PropertyInfo pi in propertiesInfo) {
							SboColumnDefinitionAttribute attrCD = SboAttributeHelper.GetSboColumnDefinitionAttribute(pi);
							if(attrCD.IsPrimaryKey) {
								generalParams.SetProperty(attrCD.ColumnName,pi.GetValue(bo,null));
							}
						}
					}
					// A COMException with error code -2028 leaves generalData null and leads to
					// the add branch; any other COM error propagates.
					try {
						generalData = generalService.GetByParams(generalParams);
					} catch(COMException comex) {
						if(comex.ErrorCode != -2028) {
							throw;
						}
					}
					bool add = false;
					if(generalData == null) {
						generalData = generalService.GetDataInterface(SAPbobsCOM.GeneralServiceDataInterfaces.gsGeneralData) as SAPbobsCOM.GeneralData;
						add = true;
					}
					// Skips auto-increment columns, IsChanged function fields and, on update,
					// primary keys. A null value, including one returned by the converter, is
					// skipped, so that field is left as stored rather than cleared.
					foreach(PropertyInfo pi in propertiesInfo) {
						SboColumnDefinitionAttribute attrCD = SboAttributeHelper.GetSboColumnDefinitionAttribute(pi);
						if(attrCD.IsAutoIncrement) continue;
						if(attrCD.FieldFunctionType == TordeniaFieldFunctionType.IsChanged) continue;
						if(!add && attrCD.IsPrimaryKey) continue;
						object value = pi.GetValue(bo,null);
						if((attrCD.SboBOColumnConverter != null) && (attrCD.SboBOColumnConverter != null)){
							value = attrCD.SboBOColumnConverter.ConvertBOPropertyToColumn(value);
						}
						if(value == null) continue;
						generalData.SetProperty(attrCD.ColumnName,value);
					}
					// A missing record is always added; an existing record is left untouched when
					// onlyAdd is true.
					if(add) {
						generalService.Add(generalData);
					} else if(!onlyAdd) {
						generalService.Update(generalData);
					}
				} else {
					// Fallback SQL: column and value lists take every property, while SET and
					// WHERE parts leave out IsChanged fields, and primary keys go only into WHERE.
					SboTableDefinitionAttribute attrTD = SboAttributeHelper.GetSboTableDefinitionAttribute(bo.GetType());
					var a_columns = new Collection<string>(); // for INSERT INTO (column1,column2...) VALUES (columnValue1,columnValue2
					var a_values = new Collection<string>();   // for INSERT INTO (column1,column2...) VALUES (columnValue1,columnValue2
					var a_updates = new Collection<string>(); // for Update  SET column1=columnValue1,column2=columnValue2
					var a_primaryKeys = new Collection<string>(); // for Update  WHERE pk1=columnValue1 and pk2=columnValue2					
					foreach(PropertyInfo pi in propertiesInfo) {
						SboColumnDefinitionAttribute attrCD = SboAttributeHelper.GetSboColumnDefinitionAttribute(pi);
						a_columns.Add(SqlCommandHelper.EscapeColumnName(attrCD.ColumnName));
						a_values.Add(SqlCommandHelper.FormatAndEscapeColumnValue(pi.GetValue(bo,null),Connection.DbCultureInfo));
						if(attrCD.FieldFunctionType!=TordeniaFieldFunctionType.IsChanged) {
							if(!attrCD.IsPrimaryKey) {
								a_updates.Add(string.Format("{0} = {1}",SqlCommandHelper.EscapeColumnName(attrCD.ColumnName),SqlCommandHelper.FormatAndEscapeColumnValue(pi.GetValue(bo,null),Connection.DbCultureInfo)));
							} else {
								a_primaryKeys.Add(string.Format("{0} = {1}",SqlCommandHelper.EscapeColumnName(attrCD.ColumnName),SqlCommandHelper.FormatAndEscapeColumnValue(pi.GetValue(bo,null),Connection.DbCultureInfo)));
							}
						}
					}
					// With onlyAdd, a row already matching the primary keys means nothing is
					// written; otherwise an UPDATE runs first and its @@ROWCOUNT decides the
					// insert.
					var doInsert = true;
					if(onlyAdd) {
						string selectSql = string.Format("SELECT TOP(1) * FROM {0} WHERE {1}; ",SqlCommandHelper.EscapeTableName(attrTD.TableName),Join(" AND ",a_primaryKeys));
						using(ISboRecordset rec = SboRecordsetHelper.RunQuery(s_log,selectSql,this.Connection)) {
							if(!rec.EoF) doInsert = false;
						}
					}
					if(doInsert) {
						string sql = string.Format(@"UPDATE {0} SET {1} WHERE {2}; SELECT @@ROWCOUNT;",SqlCommandHelper.EscapeTableName(attrTD.TableName),Join(", ",a_updates),Join(" AND ",a_primaryKeys));
						using(ISboRecordset rec = SboRecordsetHelper.RunQuery(s_log,sql,this.Connection)) {
							// Example: no matching row, so the UPDATE affects 0 rows, the SELECT
							// returns 0, and the INSERT with all columns runs.
							if(rec.GetTypedValue<int>(0) < 1) {
								sql = string.Format(@"INSERT INTO {0} ( {1} ) VALUES ( {2} )",SqlCommandHelper.EscapeTableName(attrTD.TableName),Join(", ",a_columns),Join(", ",a_values));
								SboRecordsetHelper.RunQueryNoReturn(s_log,sql,this.Connection);
							}
						}
					}
				}
			} finally {
				// Runs on every exit, including the SQL path; compService may be set there too
				// when GetCompanyService succeeded but GetGeneralService threw.
				if(generalData != null) Marshal.ReleaseComObject(generalData);
				if(generalParams != null) Marshal.ReleaseComObject(generalParams);
				if(generalService != null) Marshal.ReleaseComObject(generalService);
				if(compService != null) Marshal.ReleaseComObject(compService);
				GC.Collect();
			}
		}
		
		/// <summary>
		/// Uses the same GeneralService-or-SQL choice as AddUpdateData; in both paths the key comes
		/// from the primary-key properties of bo only.
		/// </summary>
		public void DeleteData(object bo) {
			SboUserDefinedObjectAttribute attrUD = SboAttributeHelper.GetSboUserDefinedObjectAttribute(bo.GetType());
			Validate.IsNotNull(attrUD,"SboUserDefinedObjectAttribute");
			PropertyInfo[] propertiesInfo = bo.GetType().GetProperties();
			bool useGeneralSservice = true;
			SAPbobsCOM.CompanyService compService = null;
			SAPbobsCOM.GeneralService generalService = null;
			try {
				compService = this.SboConnection.Company.GetCompanyService();
				generalService = compService.GetGeneralService(attrUD.Code);
			}
			catch (Exception e) {
				useGeneralSservice = false;
				s_log.Warn(@"GeneralService for UDO not available, reverting to inserts", e);
			}
			SAPbobsCOM.GeneralDataParams generalParams = null;
			SAPbobsCOM.GeneralData generalData = null;
			try {
				if(useGeneralSservice) {
					generalParams = generalService.GetDataInterface(SAPbobsCOM.GeneralServiceDataInterfaces.gsGeneralDataParams) as SAPbobsCOM.GeneralDataParams;
					foreach(PropertyInfo pi in propertiesInfo) {
						SboColumnDefinitionAttribute attrCD = SboAttributeHelper.GetSboColumnDefinitionAttribute(pi);
						if(attrCD.IsPrimaryKey) {
							generalParams.SetProperty(attrCD.ColumnName,pi.GetValue(bo,null));
						}
					}
					try {
						generalData = generalService.GetByParams(generalParams);
					} catch(COMException comex) {
						if(comex.ErrorCode != -2028) {
							throw;
						}
					}
					// No record found (null or error code -2028) returns without deleting; the
					// finally block still releases the COM objects.
					if(generalData == null) return;
					generalService.Delete(generalParams);
				} else {
					SboTableDefinitionAttribute attrTD = SboAttributeHelper.GetSboTableDefinitionAttribute(bo.GetType());
					var a_primaryKeys = new Collection<string>(); // for Delete  WHERE pk1=columnValue1 and pk2=columnValue2
					foreach(PropertyInfo pi in propertiesInfo) {
						SboColumnDefinitionAttribute attrCD = SboAttributeHelper.GetSboColumnDefinitionAttribute(pi);
						if(attrCD.IsPrimaryKey) {
							a_primaryKeys.Add(string.Format("{0} = {1}",SqlCommandHelper.EscapeColumnName(attrCD.ColumnName),SqlCommandHelper.FormatAndEscapeColumnValue(pi.GetValue(bo,null),Connection.DbCultureInfo)));
						}
					}
					// Without primary-key properties no DELETE is issued, so an empty WHERE clause
					// is never produced.
					if(a_primaryKeys.Count > 0) {
						string deleteSql = string.Format("DELETE FROM {0} WHERE {1};",SqlCommandHelper.EscapeTableName(attrTD.TableName),Join(" AND ",a_primaryKeys));
						SboRecordsetHelper.RunQueryNoReturn(s_log,deleteSql,this.Connection);
					}
				}
			} finally {
				if(generalData != null) Marshal.ReleaseComObject(generalData);
				if(generalParams != null) Marshal.ReleaseComObject(generalParams);
				if(generalService != null) Marshal.ReleaseComObject(generalService);
				if(compService != null) Marshal.ReleaseComObject(compService);
				GC.Collect();
			}
		}
		
		/// <summary>
		/// Returns true if any header field was written. The name is cut to its first 100
		/// characters before comparing, so a 120-character name whose first 100 characters match
		/// the stored name causes no write.
		/// </summary>
		private static bool SetFieldsForAddUpdate(SboUserObjectMD uo,SboUserDefinedObjectAttribute attrUdo,bool newUO) {
			bool update = false;
			string name = attrUdo.Name.Substring(0,Math.Min(100,attrUdo.Name.Length));
			if(newUO || !string.Equals(name,uo.Name)) {
				uo.Name = name;
				update = true;
			}
			if(newUO || (attrUdo.CanCancel != uo.CanCancel)) {
				uo.CanCancel = attrUdo.CanCancel;
				update = true;
			}
			if(newUO || (attrUdo.CanCreateDefaultForm != uo.CanCreateDefaultForm)) {
				uo.CanCreateDefaultForm = attrUdo.CanCreateDefaultForm;
				update = true;
			}
			if(newUO || (attrUdo.CanDelete != uo.CanDelete)) {
				uo.CanDelete = attrUdo.CanDelete;
				update = true;
			}
			if(newUO || (attrUdo.CanFind != uo.CanFind)) {
				uo.CanFind = attrUdo.CanFind;
				update = true;
			}
			if(newUO || (attrUdo.CanLog != uo.CanLog)) {
				uo.CanLog = attrUdo.CanLog;
				update = true;
			}
			if(newUO || (attrUdo.CanYearTransfer != uo.CanYearTransfer)) {
				uo.CanYearTransfer = attrUdo.CanYearTransfer;
				update = true;
			}
			if(newUO || !string.Equals(attrUdo.LogTableName,uo.LogTableName,StringComparison.InvariantCulture)) {
				uo.LogTableName = attrUdo.LogTableName;
				update = true;
			}
			if(newUO || (attrUdo.EnableEnhancedForm != uo.EnableEnhancedForm)) {
				uo.EnableEnhancedForm = attrUdo.EnableEnhancedForm;
				update = true;
			}
			return update;
		}
		
		/// <summary>
		/// Returns true, after setting update, when more old aliased form columns (or find columns,
		/// if CanFind) are now unwanted than new columns can take their place; nothing is changed
		/// in that case. Otherwise it writes the columns and returns false.
		/// </summary>
		private static bool SetDetailsForAddUpdate(SboUserObjectMD uo,BusinessObjectInfo boi,ref bool update) {
			var formColumnWasFoundInOldAsRegular = new TordeniaSortedDictionary<string,int>();
			var oldFormColumnToBeDeleted = new List<bool>(uo.SboObject.FormColumns.Count);
			// Old lines with an alias are indexed by alias; lines with a blank alias are marked
			// free so a new column can reuse them.
			for(int i = 0; i < uo.SboObject.FormColumns.Count; ++i) {
				uo.SboObject.FormColumns.SetCurrentLine(i);
				if(!string.IsNullOrEmpty(uo.SboObject.FormColumns.FormColumnAlias)) {
					formColumnWasFoundInOldAsRegular.Add(uo.SboObject.FormColumns.FormColumnAlias,i);
					oldFormColumnToBeDeleted.Add(false);
				} else {
					oldFormColumnToBeDeleted.Add(true);
				}
			}
			var findColumnWasFoundInOldAsRegular = new TordeniaSortedDictionary<string,int>();
			var oldFindColumnToBeDeleted = new List<bool>(uo.SboObject.FindColumns.Count);
			for(int i = 0; i < uo.SboObject.FindColumns.Count; ++i) {
				uo.SboObject.FindColumns.SetCurrentLine(i);
				if(!string.IsNullOrEmpty(uo.SboObject.FindColumns.ColumnAlias)) {
					findColumnWasFoundInOldAsRegular.Add(uo.SboObject.FindColumns.ColumnAlias,i);
					oldFindColumnToBeDeleted.Add(false);
				} else {
					oldFindColumnToBeDeleted.Add(true);
				}
			}
			int formNewColumnCount = 0;
			int findNewColumnCount = 0;
			// Each counter drops once per property whose column matches an old aliased line, so
			// Count minus the counter is the number of old lines matched by any property.
			int toCheckFormColumnCountBeforeUpdate = formColumnWasFoundInOldAsRegular.Count;
			int toCheckFindColumnCountBeforeUpdate = findColumnWasFoundInOldAsRegular.Count;
			foreach(BusinessObjectPropertyInfo bopi in boi.Properties) {
				s_log.DebugFormat("Checking {0} on {1}",bopi.ColumnDefinition.ColumnName,uo.Code);
				int oldIndex;
				var foundInOld = formColumnWasFoundInOldAsRegular.TryGetValue(bopi.ColumnDefinition.ColumnName,out oldIndex);
				if((bopi.UserDefinedObjectField != null) && bopi.UserDefinedObjectField.ShowInDefaultForm) {
					formNewColumnCount++;
					if(foundInOld) toCheckFormColumnCountBeforeUpdate--;
				} else {
					if(foundInOld) {
						oldFormColumnToBeDeleted[oldIndex] = true;
						toCheckFormColumnCountBeforeUpdate--;
					}
				}
				foundInOld = findColumnWasFoundInOldAsRegular.TryGetValue(bopi.ColumnDefinition.ColumnName,out oldIndex);
				if((bopi.UserDefinedObjectField != null) && bopi.UserDefinedObjectField.ShowInFindForm) {
					findNewColumnCount++;
					if(foundInOld) toCheckFindColumnCountBeforeUpdate--;
				} else {
					if(foundInOld) {
						oldFindColumnToBeDeleted[oldIndex] = true;
						toCheckFindColumnCountBeforeUpdate--;
					}
				}
			}
			// Example: old form lines A, B, C, with A shown and B and C hidden, gives 3 matched
			// against 1 wanted, so it returns true. With A and D shown and B hidden, 2 matched
			// against 2 wanted, so D reuses B's line.
			if((formColumnWasFoundInOldAsRegular.Count-toCheckFormColumnCountBeforeUpdate>formNewColumnCount)||((findColumnWasFoundInOldAsRegular.Count-toCheckFindColumnCountBeforeUpdate>findNewColumnCount)&&uo.CanFind)) {
				update = true;
				return true;
			}
			// Each wanted column goes to, in order: its old line with the same alias, the first
			// line marked free, or a new line appended with Add, which is the only case that sets
			// update.
			foreach(BusinessObjectPropertyInfo bopi in boi.Properties) {
				if(bopi.UserDefinedObjectField != null) {
					if(bopi.UserDefinedObjectField.ShowInDefaultForm) {
						int oldIndex = -1;
						if(formColumnWasFoundInOldAsRegular.TryGetValue(bopi.ColumnDefinition.ColumnName,out oldIndex)) {
							uo.SboObject.FormColumns.SetCurrentLine(oldIndex);
							s_log.DebugFormat("Updating {0} on {1}",bopi.ColumnDefinition.ColumnName,uo.Code);
						} else {
							for(oldIndex = 0; oldIndex < oldFormColumnToBeDeleted.Count; ++oldIndex) {
								if(oldFormColumnToBeDeleted[oldIndex]) {
									uo.SboObject.FormColumns.SetCurrentLine(oldIndex);
									s_log.DebugFormat("Adding {0} on {1}",bopi.ColumnDefinition.ColumnName,uo.Code);
									oldFormColumnToBeDeleted[oldIndex] = false;
									break;
								}
							}
							// The search loop stops at Count only when no free line was found, and
							// that is when a line is appended.
							if(oldIndex == oldFormColumnToBeDeleted.Count) {
								uo.SboObject.FormColumns.Add();
								update = true;
								s_log.DebugFormat("Adding {0} on {1}",bopi.ColumnDefinition.ColumnName,uo.Code);
							}
						}
						// Writing any form column sets RebuildEnhancedForm when the enhanced form
						// is enabled.
						if(uo.EnableEnhancedForm) {
							uo.SboObject.RebuildEnhancedForm = SAPbobsCOM.BoYesNoEnum.tYES;
						}
						uo.SboObject.FormColumns.FormColumnAlias = bopi.ColumnDefinition.ColumnName;
						// Descriptions are cut to 30 characters; the Canceled column is the only
						// one not set editable here.
						uo.SboObject.FormColumns.FormColumnDescription = bopi.ColumnDefinition.ColumnDescription.Substring(0,Math.Min(30,bopi.ColumnDefinition.ColumnDescription.Length));
						if(bopi.ColumnDefinition.ColumnName != "Canceled") {
							uo.SboObject.FormColumns.Editable = SAPbobsCOM.BoYesNoEnum.tYES;
						}
					}
					if(bopi.UserDefinedObjectField.ShowInFindForm) {
						int oldIndex = -1;
						if(findColumnWasFoundInOldAsRegular.TryGetValue(bopi.ColumnDefinition.ColumnName,out oldIndex)) {
							uo.SboObject.FindColumns.SetCurrentLine(oldIndex);
						} else {
							for(oldIndex = 0; oldIndex < oldFindColumnToBeDeleted.Count; ++oldIndex) {
								if(oldFindColumnToBeDeleted[oldIndex]) {
									uo.SboObject.FindColumns.SetCurrentLine(oldIndex);
									oldFindColumnToBeDeleted[oldIndex] = false;
									break;
								}
							}
							if(oldIndex == oldFindColumnToBeDeleted.Count) {
								uo.SboObject.FindColumns.Add();
								update = true;
							}
						}
						uo.SboObject.FindColumns.ColumnAlias = bopi.ColumnDefinition.ColumnName;
						uo.SboObject.FindColumns.ColumnDescription = bopi.ColumnDefinition.ColumnDescription.Substring(0,Math.Min(30,bopi.ColumnDefinition.ColumnDescription.Length));
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A null object gives null; any other object must implement IUserObjectsMD.
		/// </summary>
		protected override SboUserObjectMD ConvertSboObjectToBO(object obj) {
			if(obj == null) return null;
			Validate.IsNotNull(obj,"SboObject");
			Validate.IsOfType(obj,"SboObject",typeof(SAPbobsCOM.IUserObjectsMD));
			SAPbobsCOM.IUserObjectsMD sboObject = obj as SAPbobsCOM.IUserObjectsMD;
			return new SboUserObjectMD(sboObject);
		}
		/// <summary>
		/// The logger is named after the declaring type, found through reflection on the
		/// initializer's method.
		/// </summary>
		private static readonly ILog s_log =	LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
