-- The pick list robot's sales order lines to close (parameter PR-SOLTC): the backorders too small to ship, the open
-- lines of open sales orders that were partly delivered and whose open quantity is below the partner's backorder
-- minimum (U_EVBERA_BO_Min), on no open pick list proposal. The robot closes them (the order when no other line
-- stays open), an order at a time, on the warehouse (WhsCode) it runs for.
-- SQL Server's form: the view's query as LanroNix's set-up hands it to its SQL Server connection's CreateUpdateView.
SELECT H."DocEntry", H."DocNum", L."LineNum", L."WhsCode"
FROM "ORDR" H
INNER JOIN "RDR1" L ON L."DocEntry" = H."DocEntry"
INNER JOIN "OCRD" C ON C."CardCode" = H."CardCode"
WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O'
    AND L."OpenQty" > 0 AND L."OpenQty" < L."Quantity"
    AND L."OpenQty" < ISNULL(C."U_EVBERA_BO_Min", 0)
    AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLPH" P0
        INNER JOIN "TORDENIA_PLPL" P1 ON P1."DocEntry" = P0."DocEntry"
        WHERE P0."DocStatus" = 'O' AND P1."LineStatus" = 'O'
        AND P1."BaseType" = H."ObjType" AND P1."BaseEntry" = H."DocEntry" AND P1."BaseLine" = L."LineNum")
