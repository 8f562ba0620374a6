-- The open documents report's container grid: the open containers (TORDENIA_COHE), all their header columns, ordered by
-- ContainerType and DocEntry.
SELECT T0.*
FROM "TORDENIA_COHE" T0
WHERE T0."DocStatus" = 'O'
