/*
 * Document provider with one added member, GetNewAddedBaseDocumentLine, which returns an
 * SboDocumentLine for a given ISboDocument.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	[CLSCompliant(false)]
	public interface ISboDocumentProvider : ISboBOProvider, ISboProvider
	{
		[CLSCompliant(false)]
		SboDocumentLine GetNewAddedBaseDocumentLine(ISboDocument doc);
	}
}
