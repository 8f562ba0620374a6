-- The pick list robot's last step sets, for each row, the column Column of the row Code of the table Table to Value.
-- The picking requirements whose status it changes are kept in a table of the customer's that neither MelroLor's
-- set-up nor any other part of the tree defines, so there is nothing to change: the view has the columns the robot
-- reads and no rows.
-- Made by MelroLor's set-up as written, over its HANA connection (its scripts are preprocessed for HANA).
CREATE OR REPLACE VIEW "TORDENIA_WHD_PICKING_REQUIREMENTS_STATUS_CHANGE" AS
SELECT CAST(NULL AS NVARCHAR(50)) AS "Code", CAST(NULL AS NVARCHAR(50)) AS "Column",
	CAST(NULL AS NVARCHAR(254)) AS "Value", CAST(NULL AS NVARCHAR(50)) AS "Table"
FROM DUMMY
WHERE 1 = 0
