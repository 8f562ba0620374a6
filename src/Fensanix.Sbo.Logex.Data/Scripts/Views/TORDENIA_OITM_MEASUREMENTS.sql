-- Each item's sales measurements for its sales unit of measure (UomEntry, -1 without a unit group), as the
-- open sales documents' volume and weight read them: the volume with its length unit (SVolUnit, OLGT) and
-- the weight with its weight unit (SWght1Unit, OWGT).
SELECT I."ItemCode", I."SUoMEntry" AS "UomEntry", I."SVolume", I."SVolUnit", I."SWeight1", I."SWght1Unit"
FROM "OITM" I
