-- The serial numbers a sales document line can be linked to (the add-on's serial number selection): the
-- product's serial numbers (TORDENIA_SENU) in stock and free (status F), not linked to an open sales order
-- or delivery line (TORDENIA_SELD, link status other than C), with the item's name and bar code, the
-- batch data of their transactional info (TORDENIA_ITRI) and the ERP warehouse of their warehouse.
SELECT S."InternalKey" AS "SerialKey", S."ItemCode", I."ItemName", I."CodeBars", S."SerialNumber",
	S."Information1", S."Information2", S."ItriKey", T."BatchNumber", T."InternalBatchNumber", T."BestBeforeDate",
	S."TordeniaWhsCode", W."SboWhsCode"
FROM "TORDENIA_SENU" S
INNER JOIN "OITM" I ON I."ItemCode" = S."ItemCode"
LEFT JOIN "TORDENIA_ITRI" T ON T."InternalKey" = S."ItriKey"
LEFT JOIN "TORDENIA_OSWH" W ON W."Code" = S."TordeniaWhsCode"
WHERE S."InStock" = 'Y' AND S."Status" = 'F'
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_SELD" L WHERE L."SerialKey" = S."InternalKey"
		AND L."BaseType" IN ('17', '15') AND L."LinkStatus" <> 'C')
