-- TNT export (pack file): the packages: one package per sales delivery; the columns TordeniaGeneralProvider.ExportFile reads, the rest empty.
-- SQL Server's form: the view's query as SelvoRix's set-up hands it to the connection's CreateUpdateView on its SQL Server company.
SELECT
    T0."CardCode" AS "Account number",
    T0."DocEntry" AS "Delivery ID",
    '' AS "Depth",
    T0."DocEntry" AS "DocEntry",
    '' AS "Free Format 1",
    '' AS "Free Format 2",
    '' AS "Free Format 3",
    '' AS "Free Format 4",
    '' AS "Free Format 5",
    '' AS "Height",
    '' AS "Markings",
    '' AS "Package Code",
    1 AS "Package Seq",
    1 AS "Quantity Nr",
    ISNULL(T0."NumAtCard", '') AS "Reference",
    '' AS "Scan Ref ID",
    (SELECT CONVERT(NVARCHAR(50), COUNT(*)) FROM "DLN1" L WHERE L."DocEntry" = T0."DocEntry") AS "Total Article Count",
    '' AS "Type Description",
    '' AS "Volume",
    (SELECT CONVERT(NVARCHAR(50), ISNULL(SUM(L."Weight1"), 0)) FROM "DLN1" L WHERE L."DocEntry" = T0."DocEntry") AS "Weight",
    '' AS "Width"
FROM "ODLN" T0
