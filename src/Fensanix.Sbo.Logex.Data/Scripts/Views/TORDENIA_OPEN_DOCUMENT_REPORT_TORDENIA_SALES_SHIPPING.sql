-- The open documents report's sales-shipping grid: the open sales shipping documents (TORDENIA_SSHH), all their header
-- columns; the report narrows them by an item of their lines.
SELECT T0.*
FROM "TORDENIA_SSHH" T0
WHERE T0."DocStatus" = 'O'
