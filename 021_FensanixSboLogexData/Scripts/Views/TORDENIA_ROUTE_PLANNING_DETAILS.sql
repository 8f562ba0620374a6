-- The route editor's lines: each line of a route (RouteDocEntry, RouteLineNum, Sequence) with the pick list or
-- pick list proposal it carries (DocEntry, DocType), its customer and ship-to address (Street, ZipCode, City,
-- Country of the customer's ship-to address), its shipping ID (the proposal's, or the pick list's proposal's),
-- the number of logistic units picked for the pick list (NrOfLogUnits: those the moves of its picking put the stock
-- on, TORDENIA_LPLM to TORDENIA_MVLI) and the pick list's status.
SELECT R."DocEntry" AS "RouteDocEntry", R."LineNum" AS "RouteLineNum", R."Sequence", R."BaseEntry" AS "DocEntry", R."BaseType" AS "DocType",
	COALESCE(PL."CardCode", PP."CardCode") AS "CardCode", COALESCE(PL."CardName", PP."CardName") AS "CardName",
	A."Street", A."ZipCode", A."City", A."Country", COALESCE(PP."ShippingID", PX."ShippingID") AS "ShippingID",
	(SELECT COUNT(DISTINCT M."DestLogUnitIdentKey") FROM "TORDENIA_LPLM" K INNER JOIN "TORDENIA_MVLI" M
		ON M."DocEntry" = K."MoveDocEntry" AND M."LineNum" = K."MoveLineNum" WHERE K."PickListDocEntry" = PL."DocEntry") AS "NrOfLogUnits",
	PL."PickListStatus"
FROM "TORDENIA_RTLI" R
LEFT JOIN "TORDENIA_PLHE" PL ON PL."ObjType" = R."BaseType" AND PL."DocEntry" = R."BaseEntry"
LEFT JOIN "TORDENIA_PLPH" PP ON PP."ObjType" = R."BaseType" AND PP."DocEntry" = R."BaseEntry"
LEFT JOIN "TORDENIA_PLPH" PX ON PX."DocEntry" = PL."PickListProposalEntry"
LEFT JOIN "CRD1" A ON A."CardCode" = COALESCE(PL."CardCode", PP."CardCode") AND A."AdresType" = 'S'
	AND A."Address" = COALESCE(PL."ShipToCode", PP."ShipToCode")
