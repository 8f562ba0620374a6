using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Reflection = System.Reflection;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	/// <summary>
	/// Provider for user-defined table metadata. Table names are handled without the leading '@',
	/// and descriptions are limited to 30 characters.
	/// </summary>
	public class SboUserTableMDProvider : SboBOProviderBase<SboUserTableMD>
	{
		#region Constructors
		public SboUserTableMDProvider(SboConnection conn): base()
		{
			Connection = conn;
		}

		public SboUserTableMDProvider() : base()
		{}
		#endregion

		#region Methods
		public override SboUserTableMD GetNewBO()
		{
			try
			{
				s_log.Debug("Getting new user table");

				// The new BO takes ownership of the COM object, so it is not released here.
				return new SboUserTableMD(SboHelper.GetSBOBusinessObject<IUserTablesMD>(SboConnection, BoObjectTypes.oUserTables));
			}
			catch (FensanixException)
			{ throw; }
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(SboUserTableMD).ToString(), exc), exc);
			}
		}

		public override SboUserTableMD GetBO(string key)
		{
			s_log.DebugFormat("Getting user table with name '{0}'", key);

			Validate.IsNotNullOrEmpty(key, "UserTableMDKey");
			// Lookups use the table name with the '@' removed, so "@ABC" and "ABC" find the same
			// table.
			string tableName = SboUserMDHelper.GetUserTableNameWithoutAt(key);
			s_log.DebugFormat("Getting user table with name '{0}'(Without @)", tableName);
			IUserTablesMD userTableMD = null;
			bool clearObj = true;
			try
			{
				userTableMD = SboHelper.GetSBOBusinessObject<IUserTablesMD>(SboConnection, BoObjectTypes.oUserTables);
				if (userTableMD.GetByKey(tableName))
				{
					s_log.DebugFormat("Found user table with name '{0}'(Without @).", tableName);
					// When a table is found, the returned BO keeps the COM object. Only a lookup
					// that misses, or one that throws, releases the object here.
					clearObj = false;
					return new SboUserTableMD(userTableMD);
				}
				else
				{
					s_log.InfoFormat("No user table found with name '{0}'(Without @).", tableName);
					clearObj = true;
					return null;
				}
			}
			catch (FensanixException)
			{ throw; }
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(SboUserTableMD).ToString(), key, exc), exc);
			}
			finally
			{
				if (clearObj)
				{
					if (userTableMD != null)
					{
						Marshal.ReleaseComObject(userTableMD);
						userTableMD = null;
						// A forced collection follows the release, so that the COM metadata object
						// is let go before any further metadata call is made.
						GC.Collect();
					}
				}
			}
		}

		/// <summary>
		/// Unlike the permission tree provider, update and add do not require an open transaction.
		/// Delete does.
		/// </summary>
		public override void UpdateBO(SboUserTableMD bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			s_log.DebugFormat("Updating user table");

			Validate.IsNotNull(bo, "UserTableMD");

			try
			{
				if (s_log.IsDebugEnabled)
					s_log.DebugFormat("Updating user table with table name '{0}'(Without @). Setting the values table description '{1}' and SBO user table type '{2}'", bo.TableName, bo.TableDescription, bo.TableType);

				if (bo.SboObject.Update() != 0)
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(SboUserTableMD).ToString(), bo.TableName,
																	SboConnection.Company.GetLastErrorCode(),
																	SboConnection.Company.GetLastErrorDescription()));
			}
			catch (FensanixException)
			{ throw; }
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(SboUserTableMD).ToString(), bo.TableName, exc), exc);
			}
		}

		public override string AddBO(SboUserTableMD bo)
		{
			s_log.DebugFormat("Adding user table");

			Validate.IsNotNull(bo, "UserTableMD");

			if (s_log.IsDebugEnabled)
				s_log.DebugFormat("Adding user table with table name '{0}'(without @), table description '{1}' and SBO user table type '{2}'", bo.TableName, bo.TableDescription, bo.TableType);

			try
			{
				if (bo.SboObject.Add() != 0)
					throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(SboUserTableMD).ToString(), bo.TableName,
																		SboConnection.Company.GetLastErrorCode(),
																		SboConnection.Company.GetLastErrorDescription()));

				// This returns the key the company reports for the object just added, not the name
				// that was passed in.
				return SboConnection.Company.GetNewObjectKey();
			}
			catch (FensanixException)
			{ throw; }
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(SboUserTableMD).ToString(), bo.TableName, exc), exc);
			}
		}

		public override void DeleteBO(SboUserTableMD bo)
		{
			s_log.DebugFormat("Deleting user table");

			Validate.IsNotNull(bo, "UserTableMD");

			if (!Connection.InTransaction)
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));

			try
			{
				if (s_log.IsDebugEnabled)
					s_log.DebugFormat("Deleting user table with name '{0}'(Without @)", bo.TableName);

				if (bo.SboObject.Remove() != 0)
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(SboUserTableMD).ToString(), bo.TableName,
																		SboConnection.Company.GetLastErrorCode(),
																		SboConnection.Company.GetLastErrorDescription()));
			}
			catch (FensanixException)
			{ throw; }
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(SboUserTableMD).ToString(), bo.TableName, exc), exc);
			}
		}

		/// <summary>
		/// Checks if the SBO user table for the given business oject type already exists. If it does not exist, it is added.
		/// Otherwise the table type is checked and a changed table description is updated. Then the missing or changed user fields are added/updated.
		/// </summary>
		/// <param name="boType">The business object type for which the database user tables and user fields must be checked.</param>
		public void AddUpdateBO(Type boType)
		{
			// The table check or add and the user field sync run in one transaction scope. If
			// either throws, Complete is never reached and the scope is rolled back.
			using (System.Transactions.TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// The BO is disposed at the end of this block, so it must not be used after the
				// user fields are processed.
				using (SboUserTableMD userTableMD = this.GetBO(boType))
				{
					if (userTableMD == null)
					{
						this.AddBO(boType);
					}
					else
					{
						SboTableDefinitionAttribute tableDefinitionAttribute = SboAttributeHelper.GetSboTableDefinitionAttribute(boType);
						// A table type cannot be changed once the table exists. A mismatch stops
						// the whole sync before any fields are touched.
						if (tableDefinitionAttribute.SboUserTableType != userTableMD.TableType)
						{
							throw new FensanixException(FensanixErrors.UserTableTypeCanNotBeChanged(s_log, userTableMD.TableName, userTableMD.TableType, tableDefinitionAttribute.SboUserTableType));
						}
						else
						{
							string tableDescription = tableDefinitionAttribute.TableDescription;
							// The description is cut to 30 characters before it is compared, in
							// the same way AddBO(Type) cuts it. Otherwise a long description would
							// never match and would cause an update on every run.
							if (tableDescription.Length > 30)
							{
								tableDescription = tableDescription.Remove(30);
							}
							if (!tableDescription.Equals(userTableMD.TableDescription))
							{
								userTableMD.TableDescription = tableDescription;
								if (s_log.IsDebugEnabled)
								{
									s_log.DebugFormat("Setting a new table description '{0}' for the user table '{1}' (without @)", userTableMD.TableDescription, userTableMD.TableName);
								}
								this.UpdateBO(userTableMD, false, false);
							}
							else if (s_log.IsDebugEnabled)
							{
								s_log.DebugFormat("The table description '{0}' of the user table '{1}'(without @) is not changed. The user table will NOT be updated.", userTableMD.TableDescription, userTableMD.TableName);
							}
						}
					}
				}
				// The field provider shares this connection, so its work stays inside the same
				// transaction scope.
				SboUserFieldMDProvider userFieldMDProvider = new SboUserFieldMDProvider(this.SboConnection);
				userFieldMDProvider.AddUpdateUserFields(boType);
				transactionScope.Complete();
			}
		}

		/// <summary>
		/// Check if the given type can be used to create a user table for it. First the type is check to see if it exists. Next is checked to see if the type has a
		/// SboTableDefinitionAttribute which is valid. Then the SboTableDefinitionAttribute of the type is returned
		/// </summary>
		/// <param name="boType">The type for which the Sbo table and user fields are created</param>
		/// <returns>SboTableDefinitionAttribute of the business object type</returns>
		private static SboTableDefinitionAttribute CheckIfBOTypeValid(Type boType)
		{
			Validate.IsNotNull(boType, "SboBusinessObjectType");

			SboTableDefinitionAttribute attr = SboAttributeHelper.GetSboTableDefinitionAttribute(boType);
			if (attr == null)
			{
				throw new FensanixException(FensanixErrors.NoSboTableDefinitionAttributeOnBusinessObject(s_log, boType.ToString()));
			}

			// The attribute must be present and must also describe a user table that has a
			// non-empty description.
			return CheckIfTableDefinitionAttributeValid(attr);
		}

		/// <summary>
		/// Checks if the give SboTableDefinitionAttribute is not null and checks if the attribute describes a user table with a table description.
		/// After that the SboTableDefinitionAttribute is returned
		/// </summary>
		/// <param name="attr">The SboTableDefinitionAttribute which will be checked</param>
		/// <returns>SboTableDefinitionAttribute when it is valid</returns>
		private static SboTableDefinitionAttribute CheckIfTableDefinitionAttributeValid(SboTableDefinitionAttribute attr)
		{
			Validate.IsNotNull(attr, "SboTableDefinitionAttribute");
			if (!attr.IsSboUserTable)
			{
				throw new FensanixException(FensanixErrors.IsNoSboUserTable(s_log, attr.TableName));
			}
			if (string.IsNullOrEmpty(attr.TableDescription))
			{
				throw new FensanixException(FensanixErrors.HasNoTableDescription(s_log, attr.TableName));
			}
			return attr;
		}

		/// <summary>
		/// Gets the user table of the given SboTableDefinitionAttribute. If this is not valid an exception is thrown.
		/// Then it checks if there exist a user table and then returns it. If no one exist it returns null.
		/// </summary>
		/// <param name="attr">The SboTableDefinitionAttribute for which the user table must be given</param>
		/// <returns>the user table BO if exists. Otherwise null</returns>
		public SboUserTableMD GetBO(SboTableDefinitionAttribute attr)
		{
			Validate.IsNotNull(attr, "SboTableDefinitionAttribute");
			CheckIfTableDefinitionAttributeValid(attr);
			s_log.DebugFormat("Checking if the user table of the business object type '{0}' exists", attr.TableName);
			// The attribute's table name may include '@'. GetBO(string) removes it.
			return this.GetBO(attr.TableName);
		}

		/// <summary>
		/// Gets the user table of the given type. If this type is not valid an exception is thrown.
		/// </summary>
		/// <param name="boType">The business object type for which the user table must be given</param>
		/// <returns>the user table BO if exists. Otherwise null</returns>
		public SboUserTableMD GetBO(Type boType)
		{
			SboTableDefinitionAttribute attr = CheckIfBOTypeValid(boType);
			// CheckIfBOTypeValid never returns null, so this check cannot fail.
			Validate.IsNotNull(attr, "SboTableDefinitionAttribute");
			s_log.DebugFormat("Checking if the user table of the business object type '{0}' exists", boType);
			return this.GetBO(attr);
		}

		/// <summary>
		/// Checks if the given SboTableDefinitionAttribute is valid.  If this is not valid an exception is thrown.
		/// Then the table name, table description and user table type are determined and checked for validity.
		/// At last a new BO is created and this one is added to the database.
		/// </summary>
		/// <param name="attr">The SboTableDefinitionAttribute for which the user table will be added</param>
		public void AddBO(SboTableDefinitionAttribute attr)
		{
			Validate.IsNotNull(attr, "SboTableDefinitionAttribute");

			CheckIfTableDefinitionAttributeValid(attr);
			s_log.DebugFormat("Adding user table with name '{0}'", attr.TableName);

			// The name is stored without '@'. A name that consists only of "@" ends up empty and
			// fails the check below.
			string tableName = SboUserMDHelper.GetUserTableNameWithoutAt(attr.TableName);
			string tableDescription = attr.TableDescription;
			SboUserTableType tableType = attr.SboUserTableType;

			Validate.IsNotNullOrEmpty(tableName, "TableName");
			Validate.IsNotNullOrEmpty(tableDescription, "TableDescription");

			// The using block disposes the metadata BO, and with it the COM object, after the add,
			// whether the add succeeds or fails.
			using (SboUserTableMD newTableMD = this.GetNewBO())
			{
				newTableMD.TableName = tableName;
				newTableMD.TableDescription = tableDescription;
				newTableMD.TableType = tableType;
				this.AddBO(newTableMD);
			}
		}

		/// <summary>
		/// Checks if the given type is valid by calling CheckIfBOTypeValid() and if the given type is valid it will add the user table by calling AddBO().
		/// </summary>
		/// <param name="boType">The business object type for which the user table will be created.</param>
		public void AddBO(Type boType)
		{
			SboTableDefinitionAttribute attr = CheckIfBOTypeValid(boType);
			Validate.IsNotNull(attr, "SboTableDefinitionAttribute");
			s_log.DebugFormat("Adding user table for the business object type '{0}'", boType);
			// This cuts the description on the attribute instance itself. The shortened value
			// therefore stays on that instance for any later reads in the process.
			if (attr.TableDescription.Length > 30)
			{
				// Database field can contain 30 charachters only
				attr.TableDescription = attr.TableDescription.Remove(30);
			}
			this.AddBO(attr);
		}

		/// <summary>
		/// Create an sboUserTable BO from an ISboObject
		/// </summary>
		/// <param name="obj">an object of type ISboObject or inherited</param>
		/// <returns>sboUserTable BO</returns>
		protected override SboUserTableMD ConvertSboObjectToBO(object obj)
		{
			if (obj == null) return null;

			Validate.IsNotNull(obj, "SboObject");
			Validate.IsOfType(obj, "SboObject", typeof(IUserTablesMD));

			return new SboUserTableMD((IUserTablesMD)obj);
		}

		#region Fields
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion
		#endregion
	}
}
