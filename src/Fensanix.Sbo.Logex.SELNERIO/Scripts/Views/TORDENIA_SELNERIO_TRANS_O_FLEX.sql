-- The carrier export of SELNERIO's sales delivery interface (ExportAll, one fixed-width record per row, read by
-- DocDate and ordered by DeliveryNumber): one row per delivery (ODLN, type P), shipped to its ship-to address (CRD1 of
-- type S), with the parcel and pallet counts of the delivery's user fields, the weight of its lines (DLN1.Weight1) and
-- no cash on delivery (nothing in the tree marks a delivery as one). In SQL Server's form, as SELNERIO's data program
-- (a program of a SQL Server company) runs it: made again on each run.
IF OBJECT_ID(N'[dbo].[TORDENIA_SELNERIO_TRANS_O_FLEX]', N'V') IS NOT NULL DROP VIEW [dbo].[TORDENIA_SELNERIO_TRANS_O_FLEX]
GO
CREATE VIEW [dbo].[TORDENIA_SELNERIO_TRANS_O_FLEX] AS
SELECT D0.[DocEntry], D0.[DocNum] AS [DeliveryNumber], 'P' AS [DeliveryType], D0.[DocDate], D0.[CardCode], D0.[NumAtCard],
	D0.[CardName] AS [Name1], A0.[Address2] AS [Name2], A0.[Street], A0.[StreetNo], A0.[ZipCode], A0.[City],
	A0.[Country], A0.[Country] AS [CountryPrefix],
	ISNULL(D0.[U_TORDENIA_SELNERIO_NCOL], 0) AS [NumberOfColli], ISNULL(D0.[U_TORDENIA_SELNERIO_NHPA], 0) AS [NumberOfHalfPallets],
	ISNULL(D0.[U_TORDENIA_SELNERIO_NPAL], 0) AS [NumberOfPallets],
	CAST((SELECT ISNULL(SUM(L0.[Weight1]), 0) FROM [dbo].[DLN1] L0 WHERE L0.[DocEntry] = D0.[DocEntry]) AS FLOAT) AS [TotalWeight],
	CAST(0 AS FLOAT) AS [RemboursInCent], D0.[Comments] AS [ExtraComment]
FROM [dbo].[ODLN] D0
LEFT JOIN [dbo].[CRD1] A0 ON A0.[CardCode] = D0.[CardCode] AND A0.[Address] = D0.[ShipToCode] AND A0.[AdresType] = 'S'
WHERE D0.[CANCELED] = 'N'
