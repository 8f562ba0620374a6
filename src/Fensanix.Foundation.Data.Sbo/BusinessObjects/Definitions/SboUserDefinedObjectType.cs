namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    /// <summary>
    /// Type of a user defined object: one over a master data table or one over a document table.
    /// </summary>
    public enum SboUserDefinedObjectType
    {
        MasterDataExtended = (int)SAPbobsCOM.BoUDOObjType.boud_MasterData,
        GeneralData = (int)SAPbobsCOM.BoUDOObjType.boud_Document
    }
}
