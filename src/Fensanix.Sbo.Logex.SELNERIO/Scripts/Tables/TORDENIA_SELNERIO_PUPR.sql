-- SELNERIO's purchase prices (TordeniaPurchasePricesSELNERIO), in SQL Server's form, as SELNERIO's data program
-- (AddUpdateData.SELNERIO, a program of a SQL Server company) runs it: made once, the key an identity as the product's
-- own tables have it on SQL Server (its provider reads the new key with @@IDENTITY).
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[TORDENIA_SELNERIO_PUPR]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
CREATE TABLE [dbo].[TORDENIA_SELNERIO_PUPR] (
    [InternalKey] int IDENTITY(1,1) NOT NULL,
    [CardCode] nvarchar(15) NOT NULL,
    [Sequence] int NOT NULL,
    [ItemCode] nvarchar(50) NOT NULL,
    [ValidFrom] datetime NULL,
    [ValidTo] datetime NULL,
    [GrossPurchasePrice] float NOT NULL,
    [NetPurchasePrice] float NOT NULL,
    [QtyDiscQuantity] float NOT NULL,
    [QtyDiscDiscount] float NOT NULL,
    [QtyDiscCost] float NOT NULL,
    [Transport] float NOT NULL,
    [ExtraCosts] float NOT NULL,
    [LandedCost] float NOT NULL,
    [IsDefault] nchar(1) NOT NULL DEFAULT ('N'),
    [ExchangeRate] float NOT NULL,
    [Canceled] nchar(1) NOT NULL DEFAULT ('N'),
    [UserSign] int NULL,
    [CreateDateTime] datetime NOT NULL,
    [UpdateDateTime] datetime NULL,
    [Version] int NOT NULL,
    CONSTRAINT [PK_TORDENIA_SELNERIO_PUPR] PRIMARY KEY CLUSTERED ([InternalKey])
)
