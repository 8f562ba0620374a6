-- The open documents report's move-order grid: the open move orders (TORDENIA_MOHE), all their header columns; the report
-- narrows them by the warehouse they move from or to (FromTordeniaWhsCode, ToTordeniaWhsCode) and an item.
SELECT T0.*
FROM "TORDENIA_MOHE" T0
WHERE T0."DocStatus" = 'O'
