-- The pick list robot's partial quantities (parameter PR-MPQ): the stock left on logistic units on the locations
-- picking brings goods to (docks: IsDestinationForPicking), with the product warehouse of the location
-- (TordeniaWhsCode), when neither the stock row nor its logistic unit is locked. The robot moves each row's free
-- quantity (ActualFreeQuantity, QuantityUom2) off its logistic unit to its warehouse's lost & found location.
-- SQL Server's form: the view's query as LanroNix's set-up hands it to its SQL Server connection's CreateUpdateView.
SELECT I."InternalKey", I."ItemCode", I."StorLocCode", I."LogUnitIdentKey", I."SSCC", I."QualityStatusCode",
    I."Quantity" AS "ActualFreeQuantity", I."QuantityUom2", E."TordeniaWhsCode"
FROM "TORDENIA_INVT" I
INNER JOIN "TORDENIA_OSEL" E ON E."Code" = I."StorLocCode" AND E."IsDestinationForPicking" = 'Y'
WHERE I."LogUnitIdentKey" IS NOT NULL AND I."Quantity" > 0
    AND NOT EXISTS (SELECT 1 FROM "TORDENIA_INLD" D
        WHERE D."ItemCode" = I."ItemCode" AND D."InvLockLevel" IN ('D', 'L') AND D."LogUnitIdentKey" = I."LogUnitIdentKey")
