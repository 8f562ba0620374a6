-- TalvaDex's route lines for the route editor (the route controller's view parameter RC-VNRD names it): each line of
-- a route (RouteDocEntry, RouteLineNum, Sequence) with the pick list or pick list proposal it carries (DocEntry,
-- DocType: the proposal that names the line, RouteLineDocEntry and RouteLineLineNum, and the pick list made from it,
-- PickListProposalEntry, where there is one), its customer and ship-to address, the proposal's shipping ID, the
-- number of logistic units picked for the pick list (NrOfLogUnits: those the moves of its picking put the stock on,
-- TORDENIA_LPLM to TORDENIA_MVLI) and the pick list's status, as the product's route details.
-- Run by TalvaDex's set-up as written (SQL Server's form): each batch between GO lines on its own.
IF OBJECT_ID(N'[dbo].[TORDENIA_VH_ROUTE_PLANNING_DETAILS]', N'V') IS NOT NULL
	DROP VIEW [dbo].[TORDENIA_VH_ROUTE_PLANNING_DETAILS]
GO
CREATE VIEW [dbo].[TORDENIA_VH_ROUTE_PLANNING_DETAILS] AS
SELECT R.[DocEntry] AS [RouteDocEntry], R.[LineNum] AS [RouteLineNum], R.[Sequence], ISNULL(PL.[DocEntry], PP.[DocEntry]) AS [DocEntry], ISNULL(PL.[ObjType], PP.[ObjType]) AS [DocType],
	ISNULL(PL.[CardCode], PP.[CardCode]) AS [CardCode], ISNULL(PL.[CardName], PP.[CardName]) AS [CardName],
	A.[Street], A.[ZipCode], A.[City], A.[Country], PP.[ShippingID],
	(SELECT COUNT(DISTINCT M.[DestLogUnitIdentKey]) FROM [dbo].[TORDENIA_LPLM] K INNER JOIN [dbo].[TORDENIA_MVLI] M
		ON M.[DocEntry] = K.[MoveDocEntry] AND M.[LineNum] = K.[MoveLineNum] WHERE K.[PickListDocEntry] = PL.[DocEntry]) AS [NrOfLogUnits],
	PL.[PickListStatus]
FROM [dbo].[TORDENIA_RTLI] R
LEFT JOIN [dbo].[TORDENIA_PLPH] PP ON PP.[RouteLineDocEntry] = R.[DocEntry] AND PP.[RouteLineLineNum] = R.[LineNum]
LEFT JOIN [dbo].[TORDENIA_PLHE] PL ON PL.[PickListProposalEntry] = PP.[DocEntry]
LEFT JOIN [dbo].[CRD1] A ON A.[CardCode] = ISNULL(PL.[CardCode], PP.[CardCode]) AND A.[AdresType] = 'S'
	AND A.[Address] = ISNULL(PL.[ShipToCode], PP.[ShipToCode])
