-- Selbenix's delivery creation: the open lines of the open sales shippings (TORDENIA_SSHH/SSHL), one row per line, with
-- the SSCC of the line's logistic unit and the carrier's shipping record of that package (@EVBERA_SHIPPING by its SSCC)
-- where the carrier has sent one. A shipping with a record the controller gave up on (U_EVBERA_PROCESS F) is left out.
SELECT
    T1."DocEntry",
    T1."LineNum",
    T1."InternalKey",
    T1."Version",
    T1."BaseType",
    T1."BaseEntry",
    T1."BaseLine",
    T1."ItemCode",
    T1."Dscription",
    T1."StorLocCode",
    T1."ItriKey",
    T1."QualityStatusCode",
    T1."LogUnitIdentKey",
    T1."Quantity",
    T1."OpenQty",
    T1."Uom",
    T1."QuantityPerUom",
    T1."QuantityUom2",
    T1."OpenQtyUom2",
    T1."Uom2",
    T1."Price",
    T1."U_TORDENIA_RIPI",
    T2."SSCC",
    T3."Code",
    T3."U_EVBERA_TRACK",
    T3."U_EVBERA_CARRIER",
    T3."U_EVBERA_CLASS",
    IFNULL(T3."U_EVBERA_FREIGHT", 0) AS "U_EVBERA_FREIGHT",
    IFNULL(T3."U_EVBERA_WEIGHT", 0) AS "U_EVBERA_WEIGHT",
    T3."U_EVBERA_DIM",
    T3."U_EVBERA_SHIPACCT"
FROM "TORDENIA_SSHH" T0
INNER JOIN "TORDENIA_SSHL" T1 ON T1."DocEntry" = T0."DocEntry"
LEFT JOIN "TORDENIA_LUID" T2 ON T2."InternalKey" = T1."LogUnitIdentKey"
LEFT JOIN "@EVBERA_SHIPPING" T3 ON T3."U_EVBERA_SSCC" = T2."SSCC"
WHERE T0."DocStatus" = 'O' AND T1."LineStatus" = 'O'
  AND NOT EXISTS (SELECT 1 FROM "TORDENIA_SSHL" L
      INNER JOIN "TORDENIA_LUID" U ON U."InternalKey" = L."LogUnitIdentKey"
      INNER JOIN "@EVBERA_SHIPPING" S ON S."U_EVBERA_SSCC" = U."SSCC"
      WHERE L."DocEntry" = T0."DocEntry" AND S."U_EVBERA_PROCESS" = 'F')
