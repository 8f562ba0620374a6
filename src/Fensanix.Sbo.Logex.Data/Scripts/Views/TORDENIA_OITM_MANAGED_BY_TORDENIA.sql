-- The item master as the product reads it: every column of the company's items (OITM) whose
-- "Is Fensanix Managed Item?" field (U_TORDENIA_IMBP, indexed just before this view is made) is Y.
SELECT T0.*
FROM "OITM" T0
WHERE T0."U_TORDENIA_IMBP" = 'Y'
