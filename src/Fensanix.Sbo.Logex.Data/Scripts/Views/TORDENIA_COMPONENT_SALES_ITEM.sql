-- The components of each sales item (a sales bill of materials) on sales orders and invoices: for the line of
-- the sales item (TreeType S, SalesItemLineNum) each component line (TreeType I) that follows it before the
-- next line of another kind (ComponentLineNum, its VisOrder), with the component's quantity per sales item
-- (ComponentQuantity); and the sales item's own line (ComponentLineNum, its VisOrder, ComponentQuantity 1),
-- which is no component (SalesItemLineNum null): the sales item quantity's queries read it by its
-- ComponentLineNum, before its components, while the component lists by SalesItemLineNum leave it out.
SELECT P."ObjType", P."DocEntry", P."LineNum" AS "SalesItemLineNum", C."LineNum" AS "ComponentLineNum", C."VisOrder",
	C."Quantity" / NULLIF(P."Quantity", 0) AS "ComponentQuantity"
FROM "RDR1" P
INNER JOIN "RDR1" C ON C."DocEntry" = P."DocEntry" AND C."TreeType" = 'I' AND C."VisOrder" > P."VisOrder"
WHERE P."TreeType" = 'S'
	AND NOT EXISTS (SELECT 1 FROM "RDR1" X WHERE X."DocEntry" = P."DocEntry" AND X."VisOrder" > P."VisOrder" AND X."VisOrder" < C."VisOrder" AND X."TreeType" <> 'I')
UNION ALL
SELECT P."ObjType", P."DocEntry", NULL, P."LineNum", P."VisOrder", 1 FROM "RDR1" P WHERE P."TreeType" = 'S'
UNION ALL
SELECT P."ObjType", P."DocEntry", P."LineNum", C."LineNum", C."VisOrder", C."Quantity" / NULLIF(P."Quantity", 0)
FROM "INV1" P
INNER JOIN "INV1" C ON C."DocEntry" = P."DocEntry" AND C."TreeType" = 'I' AND C."VisOrder" > P."VisOrder"
WHERE P."TreeType" = 'S'
	AND NOT EXISTS (SELECT 1 FROM "INV1" X WHERE X."DocEntry" = P."DocEntry" AND X."VisOrder" > P."VisOrder" AND X."VisOrder" < C."VisOrder" AND X."TreeType" <> 'I')
UNION ALL
SELECT P."ObjType", P."DocEntry", NULL, P."LineNum", P."VisOrder", 1 FROM "INV1" P WHERE P."TreeType" = 'S'
