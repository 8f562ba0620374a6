/*
 * Binds the generic product tree base to SboProductTreeLine as its line type and links the class
 * to SboProductTreeProvider through its attribute.
 */
using System;
using SAPbobsCOM;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the SAP Business One Product Tree entity.
  /// </summary>
  [SboBusinessObject(typeof(SboProductTreeProvider))]
  public class SboProductTree : SboProductTree<SboProductTreeLine>
  {
    /// <summary>
    /// Only code in this assembly or a subclass can construct it; the DI API object and new-record
    /// flag pass unchanged to the base.
    /// </summary>
    [CLSCompliant(false)]
    protected internal SboProductTree(IProductTrees productTree, bool isNewProductTree)
      : base(productTree, isNewProductTree)
    {

    }
  }
}
