// Stand-in for the ERP host's DI API: what the company service, the services it creates and the bridge
// (SBObob) do. Services keep the data objects added through them in the company's store; like the DI
// API's services they throw a COMException (-2028 when nothing matches) instead of returning codes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace SAPbobsCOM
{
    /// <summary>Base of the services: keeps copies of data objects in a table of the company's store.</summary>
    internal abstract class DiService : DiObject
    {
        internal const int NotFound = -2028;

        protected static string KeyString(object key)
        {
            return Convert.ToString(key, CultureInfo.InvariantCulture);
        }

        /// <summary>Adds a copy of the data; numbers the key property first when autoKey is set. Returns the key.</summary>
        protected object AddData(string table, DiObject data, string keyProperty, bool autoKey)
        {
            if (autoKey)
            {
                data.Values[keyProperty] = Company.NextNumber(table);
            }
            object key;
            if (!data.Values.TryGetValue(keyProperty, out key) || KeyString(key) == string.Empty)
            {
                throw new COMException("The " + keyProperty + " of the " + table + " is not set.", -5002);
            }
            var rows = Company.Table(table);
            if (rows.ContainsKey(KeyString(key)))
            {
                throw new COMException("This entry already exists in the " + table + " table.", -2035);
            }
            rows[KeyString(key)] = data.Clone();
            return key;
        }

        protected void UpdateData(string table, DiObject data, string keyProperty)
        {
            object key;
            data.Values.TryGetValue(keyProperty, out key);
            var rows = Company.Table(table);
            if (key == null || !rows.ContainsKey(KeyString(key)))
            {
                throw new COMException("No matching records found.", NotFound);
            }
            rows[KeyString(key)] = data.Clone();
        }

        protected T GetData<T>(string table, object key) where T : DiObject
        {
            DiObject stored;
            if (key == null || !Company.Table(table).TryGetValue(KeyString(key), out stored))
            {
                throw new COMException("No matching records found.", NotFound);
            }
            return (T)stored.Clone();
        }

        protected void DeleteData(string table, object key)
        {
            if (key == null || !Company.Table(table).Remove(KeyString(key)))
            {
                throw new COMException("No matching records found.", NotFound);
            }
        }

        protected T New<T>() where T : DiObject, new()
        {
            return new T { Company = Company };
        }
    }

    internal partial class CompanyServiceObject
    {
        private const string AdminInfoTable = "AdminInfo";

        public object GetBusinessService(ServiceTypes serviceCode)
        {
            DiService service;
            switch (serviceCode)
            {
                case ServiceTypes.BarCodesService:
                    service = new BarCodesServiceObject();
                    break;
                case ServiceTypes.BatchNumberDetailsService:
                    service = new BatchNumberDetailsServiceObject();
                    break;
                case ServiceTypes.MessagesService:
                    service = new MessagesServiceObject();
                    break;
                case ServiceTypes.ResourcesService:
                    service = new ResourcesServiceObject();
                    break;
                case ServiceTypes.SerialNumberDetailsService:
                    service = new SerialNumberDetailsServiceObject();
                    break;
                case ServiceTypes.UnitOfMeasurementGroupsService:
                    service = new UnitOfMeasurementGroupsServiceObject();
                    break;
                case ServiceTypes.UnitOfMeasurementsService:
                    service = new UnitOfMeasurementsServiceObject();
                    break;
                default:
                    // Any service type other than the seven above throws
                    // ArgumentOutOfRangeException in this stub, whereas the DI API's company
                    // service returns a service object for many more service types.
                    throw new ArgumentOutOfRangeException(nameof(serviceCode), serviceCode, "The stand-in has no such service.");
            }
            service.Company = Company;
            return service;
        }

        /// <summary>The service of a user-defined object, by the object's code.</summary>
        public GeneralService GetGeneralService(string pServiceCode)
        {
            return new GeneralServiceObject { Company = Company, ObjectCode = pServiceCode };
        }

        /// <summary>The OADM columns behind the administration settings (a connected company keeps them there).</summary>
        private static readonly string[][] s_adminColumns =
        {
            new[] { "CompanyName", "CompnyName" }, new[] { "LocalCurrency", "MainCurncy" }, new[] { "SystemCurrency", "SysCurrncy" },
            new[] { "DecimalSeparator", "DecSep" }, new[] { "ThousandsSeparator", "ThousSep" }, new[] { "DateSeparator", "DateSep" },
            new[] { "DateTemplate", "DateFormat" }, new[] { "TimeTemplate", "TimeFormat" }, new[] { "AccuracyofQuantities", "QtyDec" },
            new[] { "MeasuringAccuracy", "MeasureDec" }, new[] { "PercentageAccuracy", "PercentDec" }, new[] { "PriceAccuracy", "PriceDec" },
            new[] { "RateAccuracy", "RateDec" }, new[] { "TotalsAccuracy", "SumDec" }, new[] { "ContinuousStockManagement", "ContInvnt" },
        };

        /// <summary>The company's administration settings (a copy; UpdateAdminInfo keeps changes).</summary>
        public AdminInfo GetAdminInfo()
        {
            if (Company.HasDatabase)
            {
                var rows = Company.InDatabase(db => Company.Rows(db, "SELECT * FROM \"OADM\""), false);
                var info = new AdminInfoObject { Company = Company };
                // Only these fifteen OADM columns reach the AdminInfo object here, and an enum
                // column holding a single digit becomes that enum member; the DI API's AdminInfo
                // exposes many more administration settings.
                foreach (var column in s_adminColumns)
                {
                    object value;
                    if (rows.Count > 0 && rows[0].TryGetValue(column[1], out value))
                    {
                        var property = typeof(AdminInfoObject).GetProperty(column[0]);
                        info.Values[column[0]] = property.PropertyType.IsEnum && value is string && ((string)value).Length == 1 && char.IsDigit(((string)value)[0])
                            ? Enum.ToObject(property.PropertyType, int.Parse((string)value, CultureInfo.InvariantCulture))
                            : DiTables.FromDb(value, property.PropertyType);
                    }
                }
                return info;
            }
            // Without a database this stub gives back what the last UpdateAdminInfo stored, or an
            // AdminInfoObject with no values set if nothing was stored; the DI API always reads
            // the connected company's own settings.
            DiObject stored;
            if (Company.Table(AdminInfoTable).TryGetValue(string.Empty, out stored))
            {
                return (AdminInfo)stored.Clone();
            }
            return new AdminInfoObject { Company = Company };
        }

        public void UpdateAdminInfo(AdminInfo pIAdminInfo)
        {
            if (Company.HasDatabase)
            {
                var row = new Dictionary<string, object>();
                foreach (var column in s_adminColumns)
                {
                    object value;
                    if (((DiObject)pIAdminInfo).Values.TryGetValue(column[0], out value))
                    {
                        // Only the same fifteen settings are written back, with date and time
                        // templates stored as their enum number in text, so changes to any other
                        // AdminInfo property are dropped by this stub.
                        row[column[1]] = value is BoDateTemplate || value is BoTimeTemplate ? Convert.ToInt32(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) : value;
                    }
                }
                Company.InDatabase(db => Company.Update(db, "OADM", row), true);
                return;
            }
            Company.Table(AdminInfoTable)[string.Empty] = ((DiObject)pIAdminInfo).Clone();
        }
    }

    internal partial class BarCodesServiceObject
    {
        private const string Table = "BarCodes";

        public object GetDataInterface(BarCodesServiceDataInterfaces Interface)
        {
            return Interface == BarCodesServiceDataInterfaces.bcsBarCode ? New<BarCodeObject>() : New<BarCodeParamsObject>();
        }

        public BarCodeParams Add(BarCode pIBarCode)
        {
            var key = AddData(Table, (DiObject)pIBarCode, "AbsEntry", true);
            var result = New<BarCodeParamsObject>();
            result.AbsEntry = (int)key;
            return result;
        }

        public void Update(BarCode pIBarCode) => UpdateData(Table, (DiObject)pIBarCode, "AbsEntry");

        public BarCode Get(BarCodeParams pIBarCodeParams) => GetData<BarCodeObject>(Table, pIBarCodeParams.AbsEntry);

        public void Delete(BarCodeParams pIBarCodeParams) => DeleteData(Table, pIBarCodeParams.AbsEntry);
    }

    internal partial class UnitOfMeasurementGroupsServiceObject
    {
        private const string Table = "UnitOfMeasurementGroups";

        public object GetDataInterface(UnitOfMeasurementGroupsServiceDataInterfaces Interface)
        {
            return Interface == UnitOfMeasurementGroupsServiceDataInterfaces.uomgsUnitOfMeasurementGroup
                ? New<UnitOfMeasurementGroupObject>()
                : New<UnitOfMeasurementGroupParamsObject>();
        }

        public UnitOfMeasurementGroupParams Add(UnitOfMeasurementGroup pIUnitOfMeasurementGroup)
        {
            var key = AddData(Table, (DiObject)pIUnitOfMeasurementGroup, "AbsEntry", true);
            var result = New<UnitOfMeasurementGroupParamsObject>();
            result.AbsEntry = (int)key;
            result.Code = pIUnitOfMeasurementGroup.Code;
            return result;
        }

        public void Update(UnitOfMeasurementGroup pIUnitOfMeasurementGroup) => UpdateData(Table, (DiObject)pIUnitOfMeasurementGroup, "AbsEntry");

        public UnitOfMeasurementGroup Get(UnitOfMeasurementGroupParams pIUnitOfMeasurementGroupParams) => GetData<UnitOfMeasurementGroupObject>(Table, pIUnitOfMeasurementGroupParams.AbsEntry);

        public void Delete(UnitOfMeasurementGroupParams pIUnitOfMeasurementGroupParams) => DeleteData(Table, pIUnitOfMeasurementGroupParams.AbsEntry);
    }

    internal partial class UnitOfMeasurementsServiceObject
    {
        private const string Table = "UnitOfMeasurements";

        public object GetDataInterface(UnitOfMeasurementsServiceDataInterfaces Interface)
        {
            return Interface == UnitOfMeasurementsServiceDataInterfaces.uomsdiUnitOfMeasurement
                ? New<UnitOfMeasurementObject>()
                : New<UnitOfMeasurementParamsObject>();
        }

        public UnitOfMeasurementParams Add(UnitOfMeasurement pIUnitOfMeasurement)
        {
            var key = AddData(Table, (DiObject)pIUnitOfMeasurement, "AbsEntry", true);
            var result = New<UnitOfMeasurementParamsObject>();
            result.AbsEntry = (int)key;
            result.Code = pIUnitOfMeasurement.Code;
            return result;
        }

        public void Update(UnitOfMeasurement pIUnitOfMeasurement) => UpdateData(Table, (DiObject)pIUnitOfMeasurement, "AbsEntry");

        public UnitOfMeasurement Get(UnitOfMeasurementParams pIUnitOfMeasurementParams) => GetData<UnitOfMeasurementObject>(Table, pIUnitOfMeasurementParams.AbsEntry);

        public void Delete(UnitOfMeasurementParams pIUnitOfMeasurementParams) => DeleteData(Table, pIUnitOfMeasurementParams.AbsEntry);
    }

    internal partial class ResourcesServiceObject
    {
        private const string Table = "Resources";

        public object GetDataInterface(ResourcesServiceDataInterfaces Interface)
        {
            return Interface == ResourcesServiceDataInterfaces.rsResource ? New<ResourceObject>() : New<ResourceParamsObject>();
        }

        public ResourceParams Add(Resource pIResource)
        {
            var key = AddData(Table, (DiObject)pIResource, "Code", false);
            var result = New<ResourceParamsObject>();
            result.Code = (string)key;
            return result;
        }

        public void Update(Resource pIResource) => UpdateData(Table, (DiObject)pIResource, "Code");

        public Resource Get(ResourceParams pIResourceParams) => GetData<ResourceObject>(Table, pIResourceParams.Code);

        public void Delete(ResourceParams pIResourceParams) => DeleteData(Table, pIResourceParams.Code);
    }

    /// <summary>Batch details are created by the host with the batches; the service reads and updates them.</summary>
    internal partial class BatchNumberDetailsServiceObject
    {
        private const string Table = "BatchNumberDetails";

        public object GetDataInterface(BatchNumberDetailsServiceDataInterfaces Interface) => New<BatchNumberDetailParamsObject>();

        public BatchNumberDetail Get(BatchNumberDetailParams pIBatchNumberDetailParams) => GetData<BatchNumberDetailObject>(Table, pIBatchNumberDetailParams.DocEntry);

        public void Update(BatchNumberDetail pIBatchNumberDetail) => UpdateData(Table, (DiObject)pIBatchNumberDetail, "DocEntry");
    }

    /// <summary>Serial number details are created by the host with the serial numbers; the service reads and updates them.</summary>
    internal partial class SerialNumberDetailsServiceObject
    {
        private const string Table = "SerialNumberDetails";

        public object GetDataInterface(SerialNumberDetailsServiceDataInterfaces Interface) => New<SerialNumberDetailParamsObject>();

        public SerialNumberDetail Get(SerialNumberDetailParams pISerialNumberDetailParams) => GetData<SerialNumberDetailObject>(Table, pISerialNumberDetailParams.DocEntry);

        public void Update(SerialNumberDetail pISerialNumberDetail) => UpdateData(Table, (DiObject)pISerialNumberDetail, "DocEntry");
    }

    /// <summary>Sent messages are kept in the company's store, numbered in the order they are sent.</summary>
    internal partial class MessagesServiceObject
    {
        private const string Table = "Messages";

        public object GetDataInterface(MessagesServiceDataInterfaces Interface) => New<MessageObject>();

        public void SendMessage(Message pIMessage)
        {
            // The message is only stored under the next number in the company's store; nothing is
            // delivered to the recipients here, unlike the DI API's messages service, which sends
            // it to them.
            AddData(Table, (DiObject)pIMessage, "Code", true);
        }
    }

    /// <summary>A collection whose items are objects of their own (recipients, unit-of-measure definitions...).</summary>
    internal abstract class DiList<T> : DiObject where T : DiObject, new()
    {
        private List<T> m_items = new List<T>();

        public int Count => m_items.Count;

        protected T AddItem()
        {
            var item = new T { Company = Company };
            m_items.Add(item);
            return item;
        }

        protected T ItemAt(object index)
        {
            var position = Convert.ToInt32(index, CultureInfo.InvariantCulture);
            if (position < 0 || position >= m_items.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index), index, "The collection holds " + m_items.Count + " items.");
            }
            return m_items[position];
        }

        public void Remove(int Index)
        {
            ItemAt(Index);
            m_items.RemoveAt(Index);
        }

        public IEnumerator GetEnumerator() => m_items.GetEnumerator();

        internal override void CopyFrom(DiObject other)
        {
            base.CopyFrom(other);
            m_items = ((DiList<T>)other).m_items.ConvertAll(item => (T)item.Clone());
        }
    }

    public interface IRecipientCollection : IEnumerable
    {
        int Count { get; }
        Recipient Add();
        Recipient Item(object Index);
        void Remove(int Index);
    }

    public interface RecipientCollection : IRecipientCollection { }

    internal class RecipientCollectionObject : DiList<RecipientObject>, RecipientCollection
    {
        public Recipient Add() => AddItem();

        public Recipient Item(object Index) => ItemAt(Index);
    }

    public interface IUoMGroupDefinitionCollection : IEnumerable
    {
        int Count { get; }
        UoMGroupDefinition Add();
        UoMGroupDefinition Item(object Index);
        void Remove(int Index);
    }

    public interface UoMGroupDefinitionCollection : IUoMGroupDefinitionCollection { }

    internal class UoMGroupDefinitionCollectionObject : DiList<UoMGroupDefinitionObject>, UoMGroupDefinitionCollection
    {
        public UoMGroupDefinition Add() => AddItem();

        public UoMGroupDefinition Item(object Index) => ItemAt(Index);
    }

    #region User-defined objects (general service)

    /// <summary>The data of a user-defined object: properties by name and child tables by name.</summary>
    public interface IGeneralData
    {
        object GetProperty(string Name);
        void SetProperty(string Name, object Value);
        GeneralDataCollection Child(string Name);
    }

    public interface GeneralData : IGeneralData { }

    internal class GeneralDataObject : DiObject, GeneralData
    {
        private const string ChildPrefix = "\u0001";

        public object GetProperty(string Name)
        {
            object value;
            if (!Values.TryGetValue(Name, out value))
            {
                throw new COMException("The property '" + Name + "' is not set.", -5002);
            }
            return value;
        }

        public void SetProperty(string Name, object Value)
        {
            Values[Name] = Value;
        }

        /// <summary>Reads a child table's rows the first time the child is asked for (data read from the database).</summary>
        internal Action<string> LoadChild;

        public GeneralDataCollection Child(string Name)
        {
            var load = LoadChild != null && !Values.ContainsKey(ChildPrefix + Name);
            var child = Child<GeneralDataCollectionObject>(ChildPrefix + Name);
            if (load)
            {
                LoadChild(Name);
            }
            return child;
        }

        /// <summary>The child collections by name.</summary>
        internal IEnumerable<KeyValuePair<string, GeneralDataCollectionObject>> Children()
        {
            foreach (var pair in Values)
            {
                if (pair.Key.StartsWith(ChildPrefix, StringComparison.Ordinal))
                {
                    yield return new KeyValuePair<string, GeneralDataCollectionObject>(pair.Key.Substring(ChildPrefix.Length), (GeneralDataCollectionObject)pair.Value);
                }
            }
        }

        /// <summary>The property values (child tables left out).</summary>
        internal IEnumerable<KeyValuePair<string, object>> Properties()
        {
            foreach (var pair in Values)
            {
                if (!pair.Key.StartsWith(ChildPrefix, StringComparison.Ordinal))
                {
                    yield return pair;
                }
            }
        }
    }

    public interface IGeneralDataCollection : IEnumerable
    {
        int Count { get; }
        GeneralData Add();
        GeneralData Item(object Index);
        void Remove(int Index);
    }

    public interface GeneralDataCollection : IGeneralDataCollection { }

    internal class GeneralDataCollectionObject : DiList<GeneralDataObject>, GeneralDataCollection
    {
        public GeneralData Add() => AddItem();

        public GeneralData Item(object Index) => ItemAt(Index);
    }

    /// <summary>The values a user-defined object is looked up by (its key, or other properties).</summary>
    public interface IGeneralDataParams
    {
        object GetProperty(string Name);
        void SetProperty(string Name, object Value);
    }

    public interface GeneralDataParams : IGeneralDataParams { }

    internal class GeneralDataParamsObject : GeneralDataObject, GeneralDataParams
    {
    }

    /// <summary>
    /// The service of one user-defined object. Data is keyed by its Code, or numbered by DocEntry when
    /// it has no Code; GetByParams returns the first data whose properties equal all the parameters.
    /// </summary>
    internal partial class GeneralServiceObject
    {
        internal string ObjectCode { get; set; }

        private string Table => "UDO:" + ObjectCode;

        public object GetDataInterface(GeneralServiceDataInterfaces Interface)
        {
            return Interface == GeneralServiceDataInterfaces.gsGeneralData ? (object)New<GeneralDataObject>() : New<GeneralDataParamsObject>();
        }

        private static string KeyProperty(DiObject data)
        {
            return data.Values.ContainsKey("Code") ? "Code" : "DocEntry";
        }

        /// <summary>The object's main table in the company database ("@" + its OUDO TableName); null without a database or registration.</summary>
        private string DbTable()
        {
            var name = Company.HasDatabase
                ? Company.InDatabase(db => Company.Scalar(db, "SELECT \"TableName\" FROM \"OUDO\" WHERE \"Code\" = @p0", ObjectCode), false) as string
                : null;
            return name == null ? null : "@" + name;
        }

        private static Dictionary<string, object> Row(GeneralDataObject data)
        {
            var row = new Dictionary<string, object>();
            foreach (var pair in data.Properties())
            {
                row[pair.Key] = pair.Value;
            }
            return row;
        }

        /// <summary>Writes the data's row and its child rows (child table "@" + name, lines numbered by LineId).</summary>
        private void Write(Npgsql.NpgsqlConnection db, string table, GeneralDataObject data, string keyProperty, bool add)
        {
            var key = data.Values[keyProperty];
            if (add)
            {
                Company.Insert(db, table, Row(data));
            }
            else if (Company.Update(db, table, Row(data), keyProperty) == 0)
            {
                throw new COMException("No matching records found.", NotFound);
            }
            foreach (var child in data.Children())
            {
                var childTable = "@" + child.Key;
                Company.Execute(db, "DELETE FROM \"" + childTable + "\" WHERE \"" + keyProperty + "\" = @p0", key);
                int line = 0;
                foreach (GeneralDataObject item in child.Value)
                {
                    var row = Row(item);
                    row[keyProperty] = key;
                    row["LineId"] = ++line;
                    Company.Insert(db, childTable, row);
                }
            }
        }

        public GeneralDataParams Add(GeneralData Data)
        {
            var data = (GeneralDataObject)Data;
            var keyProperty = KeyProperty(data);
            var table = DbTable();
            if (table != null)
            {
                Company.InDatabase(db =>
                {
                    if (keyProperty == "DocEntry")
                    {
                        data.Values["DocEntry"] = Company.NextKey(db, table, "DocEntry");
                    }
                    if (Company.Scalar(db, "SELECT 1 FROM \"" + table + "\" WHERE \"" + keyProperty + "\" = @p0", data.Values[keyProperty]) != null)
                    {
                        throw new COMException("This entry already exists in the " + table + " table.", -2035);
                    }
                    Write(db, table, data, keyProperty, true);
                    return 0;
                }, true);
                var added = New<GeneralDataParamsObject>();
                added.SetProperty(keyProperty, data.Values[keyProperty]);
                return added;
            }
            // Without a registered table the data goes to the in-memory store, keyed by Code when
            // the data has one and otherwise numbered by DocEntry; the DI API always writes a
            // user-defined object to its tables in the company database.
            var key = AddData(Table, data, keyProperty, keyProperty == "DocEntry");
            var result = New<GeneralDataParamsObject>();
            result.SetProperty(keyProperty, key);
            return result;
        }

        public void Update(GeneralData Data)
        {
            var data = (GeneralDataObject)Data;
            var table = DbTable();
            if (table != null)
            {
                Company.InDatabase(db => { Write(db, table, data, KeyProperty(data), false); return 0; }, true);
                return;
            }
            UpdateData(Table, data, KeyProperty(data));
        }

        public GeneralData GetByParams(GeneralDataParams Params)
        {
            var table = DbTable();
            if (table != null)
            {
                return Company.InDatabase(db => Read(db, table, (GeneralDataParamsObject)Params), false);
            }
            return (GeneralData)Find((GeneralDataParamsObject)Params).Clone();
        }

        public void Delete(GeneralDataParams Params)
        {
            var table = DbTable();
            if (table != null)
            {
                Company.InDatabase(db =>
                {
                    var stored = Read(db, table, (GeneralDataParamsObject)Params);
                    var keyProperty = KeyProperty(stored);
                    return Company.Execute(db, "DELETE FROM \"" + table + "\" WHERE \"" + keyProperty + "\" = @p0", stored.Values[keyProperty]);
                }, true);
                return;
            }
            var found = Find((GeneralDataParamsObject)Params);
            DeleteData(Table, found.Values[KeyProperty(found)]);
        }

        /// <summary>The first row whose columns equal all the parameters; its child rows are read when asked for.</summary>
        private GeneralDataObject Read(Npgsql.NpgsqlConnection db, string table, GeneralDataParamsObject parameters)
        {
            var wheres = new List<string>();
            var values = new List<object>();
            foreach (var parameter in parameters.Properties())
            {
                wheres.Add("\"" + parameter.Key + "\" = @p" + values.Count.ToString(CultureInfo.InvariantCulture));
                values.Add(parameter.Value);
            }
            var rows = Company.Rows(db, "SELECT * FROM \"" + table + "\"" + (wheres.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", wheres)), values.ToArray());
            if (rows.Count == 0)
            {
                throw new COMException("No matching records found.", NotFound);
            }
            var data = New<GeneralDataObject>();
            foreach (var pair in rows[0])
            {
                data.Values[pair.Key] = pair.Value;
            }
            var keyProperty = KeyProperty(data);
            data.LoadChild = name =>
            {
                var lines = Company.InDatabase(c => Company.Rows(c, "SELECT * FROM \"@" + name + "\" WHERE \"" + keyProperty + "\" = @p0 ORDER BY \"LineId\"", data.Values[keyProperty]), false);
                var collection = (GeneralDataCollectionObject)data.Child(name);
                foreach (var line in lines)
                {
                    var item = (GeneralDataObject)collection.Add();
                    foreach (var pair in line)
                    {
                        item.Values[pair.Key] = pair.Value;
                    }
                }
            };
            return data;
        }

        private GeneralDataObject Find(GeneralDataParamsObject parameters)
        {
            foreach (GeneralDataObject data in Company.Table(Table).Values)
            {
                bool matches = true;
                foreach (var parameter in parameters.Properties())
                {
                    object value;
                    if (!data.Values.TryGetValue(parameter.Key, out value) || KeyString(value) != KeyString(parameter.Value))
                    {
                        matches = false;
                        break;
                    }
                }
                if (matches)
                {
                    return data;
                }
            }
            throw new COMException("No matching records found.", NotFound);
        }
    }

    #endregion

    /// <summary>
    /// The bridge: formats dates the company's way, and answers the questions the host answers from its
    /// database (rates, prices, permissions) through the company's RunQuery; until the company is backed
    /// by a database those answers have no rows.
    /// </summary>
    internal partial class SBObobObject
    {
        private RecordsetObject SingleValue(string name, BoFieldTypes type, object value)
        {
            var result = new RecordsetObject { Company = Company };
            result.Load(new[] { name }, new[] { type }, new[] { new[] { value } });
            return result;
        }

        private AdminInfo AdminInfo => Company.GetCompanyService().GetAdminInfo();

        private string DateFormat()
        {
            var separator = AdminInfo.DateSeparator;
            if (string.IsNullOrEmpty(separator))
            {
                separator = ".";
            }
            switch (AdminInfo.DateTemplate)
            {
                case BoDateTemplate.dt_DDMMCCYY:
                    return "dd" + separator + "MM" + separator + "yyyy";
                case BoDateTemplate.dt_MMDDYY:
                    return "MM" + separator + "dd" + separator + "yy";
                case BoDateTemplate.dt_MMDDCCYY:
                    return "MM" + separator + "dd" + separator + "yyyy";
                case BoDateTemplate.dt_CCYYMMDD:
                    return "yyyy" + separator + "MM" + separator + "dd";
                case BoDateTemplate.dt_DDMonthYYYY:
                    return "dd" + separator + "MMMM" + separator + "yyyy";
                case BoDateTemplate.dt_YYMMDD:
                    return "yy" + separator + "MM" + separator + "dd";
                default:
                    return "dd" + separator + "MM" + separator + "yy";
            }
        }

        /// <summary>The date as text in the company's date template.</summary>
        public Recordset Format_DateToString(DateTime Date)
        {
            return SingleValue("Date", BoFieldTypes.db_Alpha, Date.ToString(DateFormat(), CultureInfo.InvariantCulture));
        }

        /// <summary>A date given as text in the company's date template (or as yyyyMMdd).</summary>
        public Recordset Format_StringToDate(string Date)
        {
            DateTime date;
            if (!DateTime.TryParseExact(Date, new[] { DateFormat(), "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                throw new COMException("'" + Date + "' is not a date in the company's date format.", -5002);
            }
            return SingleValue("Date", BoFieldTypes.db_Date, date);
        }

        public Recordset GetCurrencyRate(string Currency, DateTime Date)
        {
            return Ask(nameof(GetCurrencyRate), Currency, Date);
        }

        public Recordset GetItemPrice(string CardCode, string ItemCode, double Amount, DateTime Date)
        {
            return Ask(nameof(GetItemPrice), CardCode, ItemCode, Amount, Date);
        }

        public Recordset GetSystemPermission(string UserName, string PermissionID)
        {
            return Ask(nameof(GetSystemPermission), UserName, PermissionID);
        }

        private RecordsetObject Ask(string question, params object[] arguments)
        {
            var result = new RecordsetObject { Company = Company };
            Company.RunBridgeQuestion(question, arguments, result);
            return result;
        }
    }
}
