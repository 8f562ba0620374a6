-- The route editor's lines: each line of a route (RouteDocEntry, RouteLineNum, Sequence) with the pick list or
-- pick list proposal it carries (DocEntry, DocType: the proposal that names the line, RouteLineDocEntry and
-- RouteLineLineNum, and the pick list made from it, PickListProposalEntry, where there is one), its customer and
-- ship-to address (Street, ZipCode, City, Country of the customer's ship-to address), the proposal's shipping ID,
-- the number of logistic units picked for the pick list (NrOfLogUnits: those the moves of its picking put the stock
-- on, TORDENIA_LPLM to TORDENIA_MVLI) and the pick list's status.
SELECT R."DocEntry" AS "RouteDocEntry", R."LineNum" AS "RouteLineNum", R."Sequence", COALESCE(PL."DocEntry", PP."DocEntry") AS "DocEntry", COALESCE(PL."ObjType", PP."ObjType") AS "DocType",
	COALESCE(PL."CardCode", PP."CardCode") AS "CardCode", COALESCE(PL."CardName", PP."CardName") AS "CardName",
	A."Street", A."ZipCode", A."City", A."Country", PP."ShippingID",
	(SELECT COUNT(DISTINCT M."DestLogUnitIdentKey") FROM "TORDENIA_LPLM" K INNER JOIN "TORDENIA_MVLI" M
		ON M."DocEntry" = K."MoveDocEntry" AND M."LineNum" = K."MoveLineNum" WHERE K."PickListDocEntry" = PL."DocEntry") AS "NrOfLogUnits",
	PL."PickListStatus"
FROM "TORDENIA_RTLI" R
LEFT JOIN "TORDENIA_PLPH" PP ON PP."RouteLineDocEntry" = R."DocEntry" AND PP."RouteLineLineNum" = R."LineNum"
LEFT JOIN "TORDENIA_PLHE" PL ON PL."PickListProposalEntry" = PP."DocEntry"
LEFT JOIN "CRD1" A ON A."CardCode" = COALESCE(PL."CardCode", PP."CardCode") AND A."AdresType" = 'S'
	AND A."Address" = COALESCE(PL."ShipToCode", PP."ShipToCode")
