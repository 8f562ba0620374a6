-- The open documents report's weigh-order grid: the lines of the weigh orders (TORDENIA_WOHE, all its header
-- columns) with their item (ItemCode), quantity, open and weighed quantity; the report keeps the open
-- orders (DocStatus O) and narrows them by the item.
SELECT T0.*, T1."LineNum", T1."ItemCode", T1."Dscription", T1."Quantity", T1."OpenQty", T1."QuantityWeighed", T1."Uom"
FROM "TORDENIA_WOHE" T0
INNER JOIN "TORDENIA_WOLI" T1 ON T1."DocEntry" = T0."DocEntry"
