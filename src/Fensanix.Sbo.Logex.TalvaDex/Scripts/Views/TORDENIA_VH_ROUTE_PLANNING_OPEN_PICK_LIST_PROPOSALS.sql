-- TalvaDex's pick lists and pick list proposals that no route carries yet, for route planning (the route controller's
-- view parameter RC-VNOP names it; its query joins the product warehouse TordeniaWhsCode to the user's warehouses):
-- the open ones (DocType, DocEntry) with their customer, ship-to, due date and the warehouse of their destination. A
-- route line carries the proposal that names it (RouteLineDocEntry, RouteLineLineNum) and the pick lists made from it.
-- Run by TalvaDex's set-up as written (SQL Server's form): each batch between GO lines on its own.
IF OBJECT_ID(N'[dbo].[TORDENIA_VH_ROUTE_PLANNING_OPEN_PICK_LIST_PROPOSALS]', N'V') IS NOT NULL
	DROP VIEW [dbo].[TORDENIA_VH_ROUTE_PLANNING_OPEN_PICK_LIST_PROPOSALS]
GO
CREATE VIEW [dbo].[TORDENIA_VH_ROUTE_PLANNING_OPEN_PICK_LIST_PROPOSALS] AS
SELECT PL.[ObjType] AS [DocType], PL.[DocEntry], PL.[CardCode], PL.[CardName], PL.[ShipToCode], PL.[DueDate], E.[TordeniaWhsCode]
FROM [dbo].[TORDENIA_PLHE] PL
INNER JOIN [dbo].[TORDENIA_OSEL] E ON E.[Code] = PL.[DestStorLocCode]
WHERE PL.[DocStatus] = 'O'
	AND NOT EXISTS (SELECT 1 FROM [dbo].[TORDENIA_RTLI] R INNER JOIN [dbo].[TORDENIA_PLPH] P ON P.[RouteLineDocEntry] = R.[DocEntry]
		AND P.[RouteLineLineNum] = R.[LineNum] WHERE P.[DocEntry] = PL.[PickListProposalEntry])
UNION ALL
SELECT PP.[ObjType], PP.[DocEntry], PP.[CardCode], PP.[CardName], PP.[ShipToCode], PP.[DueDate], E.[TordeniaWhsCode]
FROM [dbo].[TORDENIA_PLPH] PP
INNER JOIN [dbo].[TORDENIA_OSEL] E ON E.[Code] = PP.[DestStorLocCode]
WHERE PP.[DocStatus] = 'O'
	AND NOT EXISTS (SELECT 1 FROM [dbo].[TORDENIA_RTLI] R WHERE R.[DocEntry] = PP.[RouteLineDocEntry] AND R.[LineNum] = PP.[RouteLineLineNum])
