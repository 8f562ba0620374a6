-- Open lines of open purchase orders (OPOR/POR1), one row per line, for the open purchase order lines form
-- (PAR_OPOL), which filters them by due date, supplier and document number.
SELECT H."DocEntry", H."DocNum", H."DocDate", H."DocDueDate", H."NumAtCard", H."CardCode", H."CardName",
	L."ItemCode", L."Dscription" AS "ItemName", L."WhsCode", L."LineNum", L."VisOrder", L."OpenQty", L."Price",
	L."Quantity", L."LineTotal"
FROM "OPOR" H
	INNER JOIN "POR1" L ON L."DocEntry" = H."DocEntry"
WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O'
