-- CalvaRex's pick list controller, select wave (its parameter PC-SWVN names this view): the open waves (TORDENIA_WAVE)
-- a picker may choose from, by priority and due date.
SELECT W."InternalKey", W."Description", W."Priority", W."DueDate", W."LockedBy"
FROM "TORDENIA_WAVE" W
WHERE W."DocStatus" = 'O' AND W."Canceled" = 'N'
