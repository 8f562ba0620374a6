namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
    /// <summary>
    /// The two databases to compare and which kinds of objects to compare.
    /// </summary>
    public class CompareDbSettings
    {
        public string Db1 { get; set; }
        public string Db2 { get; set; }
        public bool Tables { get; set; }
        public bool Views { get; set; }
        public bool Columns { get; set; }
        public bool Keys { get; set; }
        public bool StoredProcedures { get; set; }
        public bool Functions { get; set; }
        public bool Synonyms { get; set; }
        public bool AddOnFiles { get; set; }
        public bool WfFiles { get; set; }
        public bool ParameterSettings { get; set; }
    }
}
