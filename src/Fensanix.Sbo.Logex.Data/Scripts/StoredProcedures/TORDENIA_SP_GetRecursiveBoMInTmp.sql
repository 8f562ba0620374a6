-- The bill of materials of a managed item over all its levels: the item itself at level 0 with its bill's
-- quantity, then each managed component with the quantity of its father times its line's (Father, Code,
-- Quantity, Level), in TMP_RecursiveBoM for the statement after the CALL.
CREATE PROCEDURE "TORDENIA_SP_GetRecursiveBoMInTmp" (IN item_code NVARCHAR(50))
LANGUAGE SQLSCRIPT
AS
BEGIN
    DECLARE lvl INTEGER := 0;
    DECLARE found INTEGER := 0;
    DELETE FROM "TMP_RecursiveBoM";
    INSERT INTO "TMP_RecursiveBoM" ("Father", "Code", "Quantity", "Level")
    SELECT NULL, I."ItemCode", B."Qauntity", 0
    FROM "OITM" I
    INNER JOIN "OITT" B ON B."Code" = I."ItemCode"
    WHERE I."ItemCode" = :item_code AND I."U_TORDENIA_IMBP" = 'Y';
    SELECT COUNT(*) INTO found FROM "TMP_RecursiveBoM";
    WHILE :found > 0 DO
        INSERT INTO "TMP_RecursiveBoM" ("Father", "Code", "Quantity", "Level")
        SELECT L."Father", L."Code", P."Quantity" * L."Quantity", :lvl + 1
        FROM "TMP_RecursiveBoM" P
        INNER JOIN "ITT1" L ON L."Father" = P."Code"
        INNER JOIN "OITM" I ON I."ItemCode" = L."Code" AND I."U_TORDENIA_IMBP" = 'Y'
        WHERE P."Level" = :lvl;
        lvl := :lvl + 1;
        SELECT COUNT(*) INTO found FROM "TMP_RecursiveBoM" WHERE "Level" = :lvl;
    END WHILE;
END
