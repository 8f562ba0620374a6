namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// A typed row built from the current record of a view; ICreateDataRow creates rows of this kind.
    /// </summary>
    public interface IGenericDataRow
    {
    }
}
