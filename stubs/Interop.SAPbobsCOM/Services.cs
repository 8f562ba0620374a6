// Stand-in for the ERP host's DI API: the company service, the services it creates, their data objects and the bridge (SBObob).
// Layout: for each object an interface with its members, the interface the code casts to, and a class
// keeping what is set on it (see Core.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace SAPbobsCOM
{
    /// <summary>
    /// Declares only four of the company service's calls. The host's CompanyService has more, such
    /// as GetCompanyInfo, and code that calls one of the others will not compile against this stub.
    /// </summary>
    public interface ICompanyService
    {
        object GetBusinessService(ServiceTypes serviceCode);
        GeneralService GetGeneralService(string pServiceCode);
        AdminInfo GetAdminInfo();
        void UpdateAdminInfo(AdminInfo pIAdminInfo);
    }

    public interface CompanyService : ICompanyService { }

    internal partial class CompanyServiceObject : DiObject, CompanyService
    {
    }

    /// <summary>
    /// Holds only these administration settings. The host's AdminInfo has many more, so code that
    /// reads any other setting will not compile against this stub.
    /// </summary>
    public interface IAdminInfo
    {
        string CompanyName { get; set; }
        string LocalCurrency { get; set; }
        string SystemCurrency { get; set; }
        string DecimalSeparator { get; set; }
        string ThousandsSeparator { get; set; }
        string DateSeparator { get; set; }
        BoDateTemplate DateTemplate { get; set; }
        BoTimeTemplate TimeTemplate { get; set; }
        int AccuracyofQuantities { get; set; }
        int MeasuringAccuracy { get; set; }
        int PercentageAccuracy { get; set; }
        int PriceAccuracy { get; set; }
        int RateAccuracy { get; set; }
        int TotalsAccuracy { get; set; }
        int StandardUnitofLength { get; set; }
        int WeightUnitDefault { get; set; }
        BoYesNoEnum ContinuousStockManagement { get; set; }
    }

    public interface AdminInfo : IAdminInfo { }

    internal partial class AdminInfoObject : DiObject, AdminInfo
    {
        public string CompanyName { get => Get<string>(); set => Set(value); }
        public string LocalCurrency { get => Get<string>(); set => Set(value); }
        public string SystemCurrency { get => Get<string>(); set => Set(value); }
        public string DecimalSeparator { get => Get<string>(); set => Set(value); }
        public string ThousandsSeparator { get => Get<string>(); set => Set(value); }
        public string DateSeparator { get => Get<string>(); set => Set(value); }
        public BoDateTemplate DateTemplate { get => Get<BoDateTemplate>(); set => Set(value); }
        public BoTimeTemplate TimeTemplate { get => Get<BoTimeTemplate>(); set => Set(value); }
        public int AccuracyofQuantities { get => Get<int>(); set => Set(value); }
        public int MeasuringAccuracy { get => Get<int>(); set => Set(value); }
        public int PercentageAccuracy { get => Get<int>(); set => Set(value); }
        public int PriceAccuracy { get => Get<int>(); set => Set(value); }
        public int RateAccuracy { get => Get<int>(); set => Set(value); }
        public int TotalsAccuracy { get => Get<int>(); set => Set(value); }
        public int StandardUnitofLength { get => Get<int>(); set => Set(value); }
        public int WeightUnitDefault { get => Get<int>(); set => Set(value); }
        public BoYesNoEnum ContinuousStockManagement { get => Get<BoYesNoEnum>(); set => Set(value); }
    }

    /// <summary>
    /// Lists only five of the bridge's queries. The host's SBObob offers more, such as
    /// GetLocalCurrency and GetSystemCurrency.
    /// </summary>
    public interface ISBObob
    {
        Recordset Format_DateToString(DateTime Date);
        Recordset Format_StringToDate(string Date);
        Recordset GetCurrencyRate(string Currency, DateTime Date);
        Recordset GetItemPrice(string CardCode, string ItemCode, double Amount, DateTime Date);
        Recordset GetSystemPermission(string UserName, string PermissionID);
    }

    public interface SBObob : ISBObob { }

    internal partial class SBObobObject : DiObject, SBObob
    {
    }

    public interface IBarCodesService
    {
        object GetDataInterface(BarCodesServiceDataInterfaces Interface);
        BarCodeParams Add(BarCode pIBarCode);
        void Update(BarCode pIBarCode);
        BarCode Get(BarCodeParams pIBarCodeParams);
        void Delete(BarCodeParams pIBarCodeParams);
    }

    public interface BarCodesService : IBarCodesService { }

    internal partial class BarCodesServiceObject : DiService, BarCodesService
    {
    }

    public interface IBarCode
    {
        int AbsEntry { get; }
        string ItemNo { get; set; }
        int UoMEntry { get; set; }
        string BarCode { get; set; }
        string FreeText { get; set; }
    }

    public interface BarCode : IBarCode { }

    internal partial class BarCodeObject : DiObject, BarCode
    {
        public int AbsEntry => Get<int>();
        public string ItemNo { get => Get<string>(); set => Set(value); }
        public int UoMEntry { get => Get<int>(); set => Set(value); }
        public string BarCode { get => Get<string>(); set => Set(value); }
        public string FreeText { get => Get<string>(); set => Set(value); }
    }

    public interface IBarCodeParams
    {
        int AbsEntry { get; set; }
    }

    public interface BarCodeParams : IBarCodeParams { }

    internal partial class BarCodeParamsObject : DiObject, BarCodeParams
    {
        public int AbsEntry { get => Get<int>(); set => Set(value); }
    }

    public interface IUnitOfMeasurementGroupsService
    {
        object GetDataInterface(UnitOfMeasurementGroupsServiceDataInterfaces Interface);
        UnitOfMeasurementGroupParams Add(UnitOfMeasurementGroup pIUnitOfMeasurementGroup);
        void Update(UnitOfMeasurementGroup pIUnitOfMeasurementGroup);
        UnitOfMeasurementGroup Get(UnitOfMeasurementGroupParams pIUnitOfMeasurementGroupParams);
        void Delete(UnitOfMeasurementGroupParams pIUnitOfMeasurementGroupParams);
    }

    public interface UnitOfMeasurementGroupsService : IUnitOfMeasurementGroupsService { }

    internal partial class UnitOfMeasurementGroupsServiceObject : DiService, UnitOfMeasurementGroupsService
    {
    }

    public interface IUnitOfMeasurementGroup
    {
        int AbsEntry { get; }
        string Code { get; set; }
        string Name { get; set; }
        int BaseUoM { get; set; }
        UoMGroupDefinitionCollection GroupDefinitions { get; }
    }

    public interface UnitOfMeasurementGroup : IUnitOfMeasurementGroup { }

    internal partial class UnitOfMeasurementGroupObject : DiObject, UnitOfMeasurementGroup
    {
        public int AbsEntry => Get<int>();
        public string Code { get => Get<string>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
        public int BaseUoM { get => Get<int>(); set => Set(value); }
        public UoMGroupDefinitionCollection GroupDefinitions => Child<UoMGroupDefinitionCollectionObject>();
    }

    public interface IUnitOfMeasurementGroupParams
    {
        int AbsEntry { get; set; }
        string Code { get; set; }
    }

    public interface UnitOfMeasurementGroupParams : IUnitOfMeasurementGroupParams { }

    internal partial class UnitOfMeasurementGroupParamsObject : DiObject, UnitOfMeasurementGroupParams
    {
        public int AbsEntry { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }

    public interface IUnitOfMeasurementsService
    {
        object GetDataInterface(UnitOfMeasurementsServiceDataInterfaces Interface);
        UnitOfMeasurementParams Add(UnitOfMeasurement pIUnitOfMeasurement);
        void Update(UnitOfMeasurement pIUnitOfMeasurement);
        UnitOfMeasurement Get(UnitOfMeasurementParams pIUnitOfMeasurementParams);
        void Delete(UnitOfMeasurementParams pIUnitOfMeasurementParams);
    }

    public interface UnitOfMeasurementsService : IUnitOfMeasurementsService { }

    internal partial class UnitOfMeasurementsServiceObject : DiService, UnitOfMeasurementsService
    {
    }

    public interface IUnitOfMeasurement
    {
        int AbsEntry { get; }
        string Code { get; set; }
        string Name { get; set; }
    }

    public interface UnitOfMeasurement : IUnitOfMeasurement { }

    internal partial class UnitOfMeasurementObject : DiObject, UnitOfMeasurement
    {
        public int AbsEntry => Get<int>();
        public string Code { get => Get<string>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
    }

    public interface IUnitOfMeasurementParams
    {
        int AbsEntry { get; set; }
        string Code { get; set; }
    }

    public interface UnitOfMeasurementParams : IUnitOfMeasurementParams { }

    internal partial class UnitOfMeasurementParamsObject : DiObject, UnitOfMeasurementParams
    {
        public int AbsEntry { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }

    public interface IResourcesService
    {
        object GetDataInterface(ResourcesServiceDataInterfaces Interface);
        ResourceParams Add(Resource pIResource);
        void Update(Resource pIResource);
        Resource Get(ResourceParams pIResourceParams);
        void Delete(ResourceParams pIResourceParams);
    }

    public interface ResourcesService : IResourcesService { }

    internal partial class ResourcesServiceObject : DiService, ResourcesService
    {
    }

    public interface IResource
    {
        string Code { get; set; }
        string Name { get; set; }
        UserFields UserFields { get; }
    }

    public interface Resource : IResource { }

    internal partial class ResourceObject : DiObject, Resource
    {
        public string Code { get => Get<string>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IResourceParams
    {
        string Code { get; set; }
    }

    public interface ResourceParams : IResourceParams { }

    internal partial class ResourceParamsObject : DiObject, ResourceParams
    {
        public string Code { get => Get<string>(); set => Set(value); }
    }

    public interface IBatchNumberDetailsService
    {
        object GetDataInterface(BatchNumberDetailsServiceDataInterfaces Interface);
        BatchNumberDetail Get(BatchNumberDetailParams pIBatchNumberDetailParams);
        void Update(BatchNumberDetail pIBatchNumberDetail);
    }

    public interface BatchNumberDetailsService : IBatchNumberDetailsService { }

    internal partial class BatchNumberDetailsServiceObject : DiService, BatchNumberDetailsService
    {
    }

    public interface IBatchNumberDetail
    {
        int DocEntry { get; set; }
        string ItemCode { get; set; }
        string Batch { get; set; }
        DateTime ExpirationDate { get; set; }
        BoDefaultBatchStatus Status { get; set; }
    }

    public interface BatchNumberDetail : IBatchNumberDetail { }

    internal partial class BatchNumberDetailObject : DiObject, BatchNumberDetail
    {
        public int DocEntry { get => Get<int>(); set => Set(value); }
        public string ItemCode { get => Get<string>(); set => Set(value); }
        public string Batch { get => Get<string>(); set => Set(value); }
        public DateTime ExpirationDate { get => Get<DateTime>(); set => Set(value); }
        public BoDefaultBatchStatus Status { get => Get<BoDefaultBatchStatus>(); set => Set(value); }
    }

    public interface IBatchNumberDetailParams
    {
        int DocEntry { get; set; }
    }

    public interface BatchNumberDetailParams : IBatchNumberDetailParams { }

    internal partial class BatchNumberDetailParamsObject : DiObject, BatchNumberDetailParams
    {
        public int DocEntry { get => Get<int>(); set => Set(value); }
    }

    public interface ISerialNumberDetailsService
    {
        object GetDataInterface(SerialNumberDetailsServiceDataInterfaces Interface);
        SerialNumberDetail Get(SerialNumberDetailParams pISerialNumberDetailParams);
        void Update(SerialNumberDetail pISerialNumberDetail);
    }

    public interface SerialNumberDetailsService : ISerialNumberDetailsService { }

    internal partial class SerialNumberDetailsServiceObject : DiService, SerialNumberDetailsService
    {
    }

    public interface ISerialNumberDetail
    {
        int DocEntry { get; set; }
        string ItemCode { get; set; }
        string SerialNumber { get; set; }
    }

    public interface SerialNumberDetail : ISerialNumberDetail { }

    internal partial class SerialNumberDetailObject : DiObject, SerialNumberDetail
    {
        public int DocEntry { get => Get<int>(); set => Set(value); }
        public string ItemCode { get => Get<string>(); set => Set(value); }
        public string SerialNumber { get => Get<string>(); set => Set(value); }
    }

    public interface ISerialNumberDetailParams
    {
        int DocEntry { get; set; }
    }

    public interface SerialNumberDetailParams : ISerialNumberDetailParams { }

    internal partial class SerialNumberDetailParamsObject : DiObject, SerialNumberDetailParams
    {
        public int DocEntry { get => Get<int>(); set => Set(value); }
    }

    public interface IMessagesService
    {
        object GetDataInterface(MessagesServiceDataInterfaces Interface);
        void SendMessage(Message pIMessage);
    }

    public interface MessagesService : IMessagesService { }

    internal partial class MessagesServiceObject : DiService, MessagesService
    {
    }

    public interface IMessage
    {
        int User { get; set; }
        string Subject { get; set; }
        string Text { get; set; }
        BoMsgPriorities Priority { get; set; }
        RecipientCollection RecipientCollection { get; }
    }

    public interface Message : IMessage { }

    internal partial class MessageObject : DiObject, Message
    {
        public int User { get => Get<int>(); set => Set(value); }
        public string Subject { get => Get<string>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }
        public BoMsgPriorities Priority { get => Get<BoMsgPriorities>(); set => Set(value); }
        public RecipientCollection RecipientCollection => Child<RecipientCollectionObject>();
    }

    public interface IRecipient
    {
        string UserCode { get; set; }
        BoYesNoEnum SendInternal { get; set; }
        BoYesNoEnum SendEmail { get; set; }
    }

    public interface Recipient : IRecipient { }

    internal partial class RecipientObject : DiObject, Recipient
    {
        public string UserCode { get => Get<string>(); set => Set(value); }
        public BoYesNoEnum SendInternal { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum SendEmail { get => Get<BoYesNoEnum>(); set => Set(value); }
    }

    public interface IGeneralService
    {
        object GetDataInterface(GeneralServiceDataInterfaces Interface);
        GeneralDataParams Add(GeneralData Data);
        void Update(GeneralData Data);
        GeneralData GetByParams(GeneralDataParams Params);
        void Delete(GeneralDataParams Params);
    }

    public interface GeneralService : IGeneralService { }

    internal partial class GeneralServiceObject : DiService, GeneralService
    {
    }

    public interface IUoMGroupDefinition
    {
        int AlternateUoM { get; set; }
        double AlternateQuantity { get; set; }
        double BaseQuantity { get; set; }
    }

    public interface UoMGroupDefinition : IUoMGroupDefinition { }

    internal partial class UoMGroupDefinitionObject : DiObject, UoMGroupDefinition
    {
        public int AlternateUoM { get => Get<int>(); set => Set(value); }
        public double AlternateQuantity { get => Get<double>(); set => Set(value); }
        public double BaseQuantity { get => Get<double>(); set => Set(value); }
    }

    public interface IDocument
    {
    }

    public interface Document : IDocument { }

    internal partial class DocumentObject : DiObject, Document
    {
    }

}
