/*
 * Pairs a code with a name; the parameterless constructor leaves both null, the other sets both.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class CodeNameInfo
    {
        public CodeNameInfo() { }
        public CodeNameInfo(string code, string name)
        {
            this.Code = code;
            this.Name = name;
        }

        public string Code { get; set; }
        public string Name { get; set; }
    }
}
