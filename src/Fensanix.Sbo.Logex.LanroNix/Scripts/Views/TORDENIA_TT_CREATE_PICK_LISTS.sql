-- The pick list robot's proposals to make pick lists of (parameter PR-CPL): each open pick list proposal made from a
-- sales order with a line not yet on a pick list, one row a proposal, with its quantity (Quantity, OpenQty), the
-- warehouse of its order lines (WhsCode), its first order (soDocEntry) with the order's completion rule
-- (U_completion), the partner's shipping frequency and completion percentages (U_EVBERA_*), and how complete the
-- order is with the proposal picked (soCompletion: what is delivered or on the proposal, as a share of what was
-- ordered). The robot filters on WhsCode and CardCode and makes a pick list of each proposal.
-- SQL Server's form: the view's query as LanroNix's set-up hands it to its SQL Server connection's CreateUpdateView.
SELECT H."DocEntry", H."CardCode", H."ShipToAddress", P."WhsCode", P."Quantity", P."OpenQty", P."soDocEntry", O."U_completion",
    C."U_EVBERA_ShipFrequency", C."U_EVBERA_NotReqd", C."U_EVBERA_AsPossible", C."U_EVBERA_Complete", C."U_EVBERA_BO_Min",
    CASE WHEN S."Ordered" > 0 THEN (S."Delivered" + P."Quantity") / S."Ordered" ELSE 0 END AS "soCompletion"
FROM "TORDENIA_PLPH" H
INNER JOIN (
    SELECT P1."DocEntry", MIN(P1."BaseEntry") AS "soDocEntry", MIN(R."WhsCode") AS "WhsCode",
        SUM(P1."Quantity") AS "Quantity", SUM(P1."OpenQty") AS "OpenQty"
    FROM "TORDENIA_PLPL" P1
    INNER JOIN "RDR1" R ON R."DocEntry" = P1."BaseEntry" AND R."LineNum" = P1."BaseLine"
    WHERE P1."BaseType" = '17' AND P1."LineStatus" = 'O' AND P1."Quantity" > 0 AND ISNULL(P1."PickListQuantity", 0) = 0
    GROUP BY P1."DocEntry"
) P ON P."DocEntry" = H."DocEntry"
INNER JOIN "ORDR" O ON O."DocEntry" = P."soDocEntry"
INNER JOIN "OCRD" C ON C."CardCode" = H."CardCode"
INNER JOIN (
    SELECT "DocEntry", SUM("Quantity") AS "Ordered", SUM("Quantity" - "OpenQty") AS "Delivered"
    FROM "RDR1"
    GROUP BY "DocEntry"
) S ON S."DocEntry" = P."soDocEntry"
WHERE H."DocStatus" = 'O'
