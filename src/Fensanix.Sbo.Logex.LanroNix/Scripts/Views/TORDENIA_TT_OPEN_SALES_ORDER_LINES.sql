-- The pick list robot's open sales order lines (parameter PR-OSOLV): the open lines of open sales orders on items
-- the product manages, with the quantity not yet on an open pick list proposal (OpenQuantity), when there is
-- some. The robot filters on WhsCode and CardCode, sorts by its PR-OSOLO columns (DocEntry, DocLineShipDate,
-- ItemCode) and makes proposals for the lines of each order, a warehouse at a time.
-- SQL Server's form: the view's query as LanroNix's set-up hands it to its SQL Server connection's CreateUpdateView.
SELECT T."ObjType", T."DocEntry", T."DocNum", T."LineNum", T."CardCode", T."CardName", T."DocDueDate", T."DocLineShipDate",
    T."ItemCode", T."ItemName", T."WhsCode", T."ShipToCode", T."OpenQty" - T."QuantityOnProposals" AS "OpenQuantity"
FROM (
    SELECT H."ObjType", H."DocEntry", H."DocNum", L."LineNum", H."CardCode", H."CardName", H."DocDueDate",
        L."ShipDate" AS "DocLineShipDate", L."ItemCode", L."Dscription" AS "ItemName", L."WhsCode", H."ShipToCode", L."OpenQty",
        (SELECT ISNULL(SUM(P1."OpenQty"), 0) FROM "TORDENIA_PLPH" P0
            INNER JOIN "TORDENIA_PLPL" P1 ON P1."DocEntry" = P0."DocEntry"
            WHERE P0."DocStatus" = 'O' AND P1."LineStatus" = 'O'
            AND P1."BaseType" = H."ObjType" AND P1."BaseEntry" = H."DocEntry" AND P1."BaseLine" = L."LineNum") AS "QuantityOnProposals"
    FROM "ORDR" H
    INNER JOIN "RDR1" L ON L."DocEntry" = H."DocEntry"
    INNER JOIN "OITM" I ON I."ItemCode" = L."ItemCode" AND I."U_TORDENIA_IMBP" = 'Y'
    WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O'
) T
WHERE T."OpenQty" - T."QuantityOnProposals" > 0
