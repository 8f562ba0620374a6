/*
 * Declares a named block with string attributes, reachable by name or position, plus child blocks
 * and text content; IDataParser converts such blocks to and from byte buffers.
 */
using System.Collections.Generic;

namespace Fensanix.Foundation.HWInterfacing.Data
{
    public interface IDataBlock
    {
        string GetName();
        string GetAttribute(string name);
        KeyValuePair<string, string> GetAttribute(int index);
        int GetAttributeCount();
        void SetAttribute(string name, string value);
        IDataBlock GetChild(string name, ref int index);
        IDataBlock GetNewChild(string name);
        string GetContentAsString();
    }
}
