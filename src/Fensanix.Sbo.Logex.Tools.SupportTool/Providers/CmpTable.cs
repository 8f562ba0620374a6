/*
 * Holds side-by-side entries for two compared databases. Each Comp keeps one object per database
 * in slot 0 or 1, and counts as differing while either slot is still null. CmpTable groups such
 * entries by name for fields, indexes and foreign keys, and CmpField describes one column.
 */
using Fensanix.Foundation.Collections;
using System;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
  public class Comp
  {
    public bool Differs => Dbs[0] == null || Dbs[1] == null;
    public bool Comparable => !Differs;
    public object[] Dbs = new object[2];
    public Comp(int dbIdx, Object dbObj)
    {
      // dbIdx must be 0 or 1, and any other value throws IndexOutOfRangeException; the other slot
      // stays null until it is filled through Dbs.
      Dbs[dbIdx] = dbObj;
    }
  }

  public class CmpTable
  {
    public TordeniaDictionary<string, Comp> Fields = new TordeniaDictionary<string, Comp>();
    public TordeniaDictionary<string, Comp> Indexes = new TordeniaDictionary<string, Comp>();
    public TordeniaDictionary<string, Comp> FKeys = new TordeniaDictionary<string, Comp>();
  }

  public class CmpField
  {
    public Int32 Position;
    public string Type;
    public Boolean IsNullable;

    public CmpField(Int32 fpos, string ftype, Boolean isNullable)
    {
      Position = fpos;
      Type = ftype;
      IsNullable = isNullable;
    }

    public override string ToString() => Type;
  }
}
