/*
 * Binds the generic SAPbobsCOM product-tree provider to SboProductTree and SboProductTreeLine.
 * Each IProductTrees object it reads is wrapped in an SboProductTree business object.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	public class SboProductTreeProvider : Generics.SboProductTreeProvider<SboProductTree, SboProductTreeLine>
	{
        public SboProductTreeProvider()
		{
		}

		public SboProductTreeProvider(TordeniaDbConnection conn)
		{
			Connection = conn;
		}

		[System.CLSCompliant(false)]
        protected override SboProductTree ConvertSboObjectToBO(IProductTrees obj, bool isNewDocument)
		{
		    // A null SDK object yields null instead of a wrapper. Otherwise the new-document flag
		    // is passed to the wrapper unchanged.
		    if (obj == null)
		        return null;

			return new SboProductTree(obj, isNewDocument);
		}
	}
}
