namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    /// <summary>
    /// A stored query text paired with its name.
    /// </summary>
    public class UserQuery
    {
        public string Name { get; set; }
        public string Query { get; set; }
    }
}
