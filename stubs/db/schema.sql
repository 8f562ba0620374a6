-- Stand-in for the ERP host's company database (see setup.sh): the ERP's own tables that the project's
-- code reads, with the columns it quotes, and the objects that let PostgreSQL take the host's HANA SQL.
-- Loaded into the company's schema (the search path of the company database names it first), so that
-- CURRENT_SCHEMA is the company as on HANA. Safe to load again: nothing is dropped.

SET client_min_messages = warning;

-- Company settings (one row) and users. "PASSWORD" holds the md5 of the password that the DI log-on compares, in a
-- column as wide as the host's (the support tool's Reset Manager Password writes the product's encryption there).
CREATE TABLE IF NOT EXISTS "OADM" (
    "CompnyName" VARCHAR(100),
    "MainCurncy" VARCHAR(3),
    "SysCurrncy" VARCHAR(3),
    "DecSep" VARCHAR(1),
    "ThousSep" VARCHAR(1),
    "DateSep" VARCHAR(1),
    "DateFormat" VARCHAR(1),
    "TimeFormat" VARCHAR(1),
    "CurOnRight" VARCHAR(1),
    "QtyDec" INTEGER,
    "PriceDec" INTEGER,
    "SumDec" INTEGER,
    "RateDec" INTEGER,
    "PercentDec" INTEGER,
    "MeasureDec" INTEGER,
    "QueryDec" INTEGER,
    "ContInvnt" VARCHAR(1),
    "Version" INTEGER
);

CREATE TABLE IF NOT EXISTS "OUSR" (
    "INTERNAL_K" INTEGER PRIMARY KEY,
    "USERID" INTEGER,
    "USER_CODE" VARCHAR(25) NOT NULL UNIQUE,
    "U_NAME" VARCHAR(155),
    "PASSWORD" VARCHAR(254),
    "SUPERUSER" VARCHAR(1) DEFAULT 'N',
    "GROUPS" INTEGER,
    "DfltsGroup" VARCHAR(8),
    "Language" INTEGER,
    "PrsWkCntEb" VARCHAR(1),
    "Locked" VARCHAR(1) DEFAULT 'N'
);

-- User defaults (a user's OUSR.DfltsGroup): the form colour the add-on's embedded screens take.
CREATE TABLE IF NOT EXISTS "OUDG" (
    "Code" VARCHAR(8) PRIMARY KEY,
    "Name" VARCHAR(100),
    "Color" INTEGER
);

-- User tables, user fields and their valid values, user-defined objects (written by the metadata objects).
CREATE TABLE IF NOT EXISTS "OUTB" (
    "TableName" VARCHAR(20) PRIMARY KEY,
    "Descr" VARCHAR(30),
    "ObjectType" VARCHAR(1)
);

CREATE TABLE IF NOT EXISTS "CUFD" (
    "TableID" VARCHAR(50),
    "FieldID" INTEGER,
    "AliasID" VARCHAR(50),
    "Descr" VARCHAR(80),
    "TypeID" VARCHAR(1),
    "EditType" VARCHAR(1),
    "EditSize" INTEGER,
    "Dflt" VARCHAR(254),
    "NotNull" VARCHAR(1),
    "RTable" VARCHAR(20),
    PRIMARY KEY ("TableID", "FieldID")
);

CREATE TABLE IF NOT EXISTS "UFD1" (
    "TableID" VARCHAR(50),
    "FieldID" INTEGER,
    "IndexID" INTEGER,
    "FldValue" VARCHAR(254),
    "Descr" VARCHAR(254),
    PRIMARY KEY ("TableID", "FieldID", "IndexID")
);

CREATE TABLE IF NOT EXISTS "OUDO" (
    "Code" VARCHAR(50) PRIMARY KEY,
    "Name" VARCHAR(100),
    "TableName" VARCHAR(20),
    "LogTable" VARCHAR(20),
    "TYPE" VARCHAR(1),
    "CanCancel" VARCHAR(1),
    "CanClose" VARCHAR(1),
    "CanDelete" VARCHAR(1),
    "CanFind" VARCHAR(1),
    "CanLog" VARCHAR(1),
    "CanYrTrnsf" VARCHAR(1),
    "MngSeries" VARCHAR(1)
);

CREATE TABLE IF NOT EXISTS "OITM" (
    "ItemCode" VARCHAR(254),
    "ItemName" VARCHAR(254),
    "FrgnName" VARCHAR(254),
    "ItmsGrpCod" INTEGER,
    "InvntItem" VARCHAR(254),
    "SellItem" VARCHAR(254),
    "PrchseItem" VARCHAR(254),
    "validFor" VARCHAR(254),
    "frozenFor" VARCHAR(254),
    "frozenFrom" TIMESTAMP,
    "frozenTo" TIMESTAMP,
    "ManBtchNum" VARCHAR(254),
    "ManSerNum" VARCHAR(254),
    "MngMethod" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "CardCode" VARCHAR(254),
    "OnHand" NUMERIC(19,6),
    "IsCommited" NUMERIC(19,6),
    "OnOrder" NUMERIC(19,6),
    "InvntryUom" VARCHAR(254),
    "SalUnitMsr" VARCHAR(254),
    "BuyUnitMsr" VARCHAR(254),
    "UgpEntry" INTEGER,
    "SLen1Unit" VARCHAR(254),
    "SWdth1Unit" VARCHAR(254),
    "SHght1Unit" VARCHAR(254),
    "CodeBars" VARCHAR(254),
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    PRIMARY KEY ("ItemCode")
);

CREATE TABLE IF NOT EXISTS "OITW" (
    "ItemCode" VARCHAR(254),
    "WhsCode" VARCHAR(254),
    "OnHand" NUMERIC(19,6),
    "IsCommited" NUMERIC(19,6),
    "OnOrder" NUMERIC(19,6),
    "MidalinPrice" NUMERIC(19,6),
    "Locked" VARCHAR(254),
    PRIMARY KEY ("ItemCode", "WhsCode")
);

CREATE TABLE IF NOT EXISTS "OWHS" (
    "WhsCode" VARCHAR(254),
    "WhsName" VARCHAR(254),
    "BPLid" VARCHAR(254),
    "Inactive" VARCHAR(254),
    "BinActivat" VARCHAR(254),
    "Locked" VARCHAR(254),
    PRIMARY KEY ("WhsCode")
);

CREATE TABLE IF NOT EXISTS "OCRD" (
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "CardType" VARCHAR(254),
    "Address" VARCHAR(254),
    "BillToDef" VARCHAR(254),
    "ShipToDef" VARCHAR(254),
    "CntctPrsn" VARCHAR(254),
    "Country" VARCHAR(254),
    "Currency" VARCHAR(254),
    "GlblLocNum" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "ListNum" INTEGER,
    "GroupNum" INTEGER,
    "validFor" VARCHAR(254),
    "validFrom" TIMESTAMP,
    "validTo" TIMESTAMP,
    "frozenFor" VARCHAR(254),
    "frozenFrom" TIMESTAMP,
    "frozenTo" TIMESTAMP,
    PRIMARY KEY ("CardCode")
);

CREATE TABLE IF NOT EXISTS "CRD1" (
    "CardCode" VARCHAR(254),
    "Address" VARCHAR(254),
    "AdresType" VARCHAR(254),
    "Address2" VARCHAR(254),
    "Address3" VARCHAR(254),
    "Street" VARCHAR(254),
    "StreetNo" VARCHAR(254),
    "Block" VARCHAR(254),
    "Building" VARCHAR(254),
    "City" VARCHAR(254),
    "ZipCode" VARCHAR(254),
    "County" VARCHAR(254),
    "State" VARCHAR(254),
    "Country" VARCHAR(254),
    "GlblLocNum" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "TaxCode" VARCHAR(254),
    PRIMARY KEY ("CardCode", "Address", "AdresType")
);

CREATE TABLE IF NOT EXISTS "OCPR" (
    "CntctCode" INTEGER,
    "CardCode" VARCHAR(254),
    "Name" VARCHAR(254),
    "E_MailL" VARCHAR(254),
    PRIMARY KEY ("CntctCode")
);

CREATE TABLE IF NOT EXISTS "OWOR" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "Series" INTEGER,
    "ItemCode" VARCHAR(254),
    "ProdName" VARCHAR(254),
    "Status" VARCHAR(254),
    "Type" VARCHAR(254),
    "PlannedQty" NUMERIC(19,6),
    "CmpltQty" NUMERIC(19,6),
    "RjctQty" NUMERIC(19,6),
    "PostDate" TIMESTAMP,
    "DueDate" TIMESTAMP,
    "StartDate" TIMESTAMP,
    "CloseDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "ReleaseDate" TIMESTAMP,
    "UserSign" INTEGER,
    "Warehouse" VARCHAR(254),
    "CardCode" VARCHAR(254),
    "Comments" VARCHAR(254),
    "OriginAbs" INTEGER,
    "OriginType" VARCHAR(254),
    "OriginNum" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "Project" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "WOR1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ItemCode" VARCHAR(254),
    "ItemType" INTEGER,
    "BaseQty" NUMERIC(19,6),
    "PlannedQty" NUMERIC(19,6),
    "IssuedQty" NUMERIC(19,6),
    "wareHouse" VARCHAR(254),
    "IssueType" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "OBTN" (
    "AbsEntry" INTEGER,
    "ItemCode" VARCHAR(254),
    "SysNumber" INTEGER,
    "DistNumber" VARCHAR(254),
    "MnfSerial" VARCHAR(254),
    "LotNumber" VARCHAR(254),
    "ExpDate" TIMESTAMP,
    "MnfDate" TIMESTAMP,
    "InDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "Location" VARCHAR(254),
    "Notes" VARCHAR(254),
    "Status" VARCHAR(254),
    "ObjType" VARCHAR(254),
    PRIMARY KEY ("AbsEntry"),
    UNIQUE ("ItemCode", "SysNumber")
);

CREATE TABLE IF NOT EXISTS "OBTQ" (
    "AbsEntry" INTEGER,
    "ItemCode" VARCHAR(254),
    "SysNumber" INTEGER,
    "WhsCode" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "CommitQty" NUMERIC(19,6),
    "MdAbsEntry" VARCHAR(254),
    PRIMARY KEY ("AbsEntry"),
    UNIQUE ("ItemCode", "SysNumber", "WhsCode")
);

CREATE TABLE IF NOT EXISTS "OSRN" (
    "AbsEntry" INTEGER,
    "ItemCode" VARCHAR(254),
    "SysNumber" INTEGER,
    "DistNumber" VARCHAR(254),
    "MnfSerial" VARCHAR(254),
    "LotNumber" VARCHAR(254),
    "ExpDate" TIMESTAMP,
    "MnfDate" TIMESTAMP,
    "InDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "Location" VARCHAR(254),
    "Notes" VARCHAR(254),
    "Status" VARCHAR(254),
    "ObjType" VARCHAR(254),
    PRIMARY KEY ("AbsEntry"),
    UNIQUE ("ItemCode", "SysNumber")
);

CREATE TABLE IF NOT EXISTS "OSRQ" (
    "AbsEntry" INTEGER,
    "ItemCode" VARCHAR(254),
    "SysNumber" INTEGER,
    "WhsCode" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "CommitQty" NUMERIC(19,6),
    "MdAbsEntry" VARCHAR(254),
    PRIMARY KEY ("AbsEntry"),
    UNIQUE ("ItemCode", "SysNumber", "WhsCode")
);

CREATE TABLE IF NOT EXISTS "OIBT" (
    "ItemCode" VARCHAR(254),
    "BatchNum" VARCHAR(254),
    "WhsCode" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "ExpDate" TIMESTAMP,
    "InDate" TIMESTAMP,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLinNum" VARCHAR(254),
    PRIMARY KEY ("ItemCode", "BatchNum", "WhsCode")
);

-- The batch numbers of each document line (the print SSCC form reads a purchase order line's batch).
CREATE TABLE IF NOT EXISTS "IBT1" (
    "ItemCode" VARCHAR(254),
    "BatchNum" VARCHAR(254),
    "WhsCode" VARCHAR(254),
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLinNum" INTEGER,
    "Quantity" NUMERIC(19,6),
    "Direction" INTEGER
);

CREATE TABLE IF NOT EXISTS "OITL" (
    "LogEntry" INTEGER PRIMARY KEY,
    "ItemCode" VARCHAR(254),
    "DocEntry" INTEGER,
    "DocLine" INTEGER,
    "DocType" INTEGER,
    "DocNum" INTEGER,
    "ApplyEntry" INTEGER,
    "ApplyLine" INTEGER,
    "ApplyType" VARCHAR(20),
    "AllocatEnt" INTEGER,
    "AllocateLn" INTEGER,
    "AllocateTp" VARCHAR(20),
    "StockEff" INTEGER,
    "LocCode" VARCHAR(254),
    "DocQty" NUMERIC(19,6),
    "DefinedQty" NUMERIC(19,6),
    "CreateDate" TIMESTAMP
);
-- the partner of the document that moved or allocated the batches (the sample generator's allocations)
ALTER TABLE "OITL" ADD COLUMN IF NOT EXISTS "CardCode" VARCHAR(254);
-- the company's default warehouse and an item's own (a document line given none is in the item's, else
-- in the company's)
ALTER TABLE "OADM" ADD COLUMN IF NOT EXISTS "DfltWhs" VARCHAR(8);
ALTER TABLE "OITM" ADD COLUMN IF NOT EXISTS "DfltWH" VARCHAR(8);

CREATE TABLE IF NOT EXISTS "ITL1" (
    "LogEntry" INTEGER,
    "ItemCode" VARCHAR(254),
    "SysNumber" INTEGER,
    "Quantity" NUMERIC(19,6),
    "AllocQty" NUMERIC(19,6),
    PRIMARY KEY ("LogEntry", "ItemCode", "SysNumber")
);

-- Exchange rates and user permissions (the bridge's questions).
CREATE TABLE IF NOT EXISTS "ORTT" (
    "RateDate" TIMESTAMP,
    "Currency" VARCHAR(3),
    "Rate" NUMERIC(19,6),
    PRIMARY KEY ("RateDate", "Currency")
);

CREATE TABLE IF NOT EXISTS "USR3" (
    "UserLink" INTEGER,
    "PermId" VARCHAR(20),
    "Permission" VARCHAR(1),
    PRIMARY KEY ("UserLink", "PermId")
);

CREATE TABLE IF NOT EXISTS "OITB" (
    "ItmsGrpCod" INTEGER,
    "ItmsGrpNam" VARCHAR(254),
    PRIMARY KEY ("ItmsGrpCod")
);

CREATE TABLE IF NOT EXISTS "OUOM" (
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "UomName" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "WghtUnit" VARCHAR(254),
    PRIMARY KEY ("UomEntry")
);
-- An item's inventory, sales and purchase units of measure (OUOM; -1 when the item has no unit group), the
-- items per sales and purchase unit, and its picture's file name.
ALTER TABLE "OITM" ADD COLUMN IF NOT EXISTS "IUoMEntry" INTEGER DEFAULT -1, ADD COLUMN IF NOT EXISTS "SUoMEntry" INTEGER DEFAULT -1,
    ADD COLUMN IF NOT EXISTS "PUoMEntry" INTEGER DEFAULT -1, ADD COLUMN IF NOT EXISTS "NumInSale" NUMERIC(19,6) DEFAULT 1,
    ADD COLUMN IF NOT EXISTS "NumInBuy" NUMERIC(19,6) DEFAULT 1, ADD COLUMN IF NOT EXISTS "PicturName" VARCHAR(200);
-- An item added without them is managed neither by batch nor by serial number, on every transaction (A).
ALTER TABLE "OITM" ALTER COLUMN "ManBtchNum" SET DEFAULT 'N', ALTER COLUMN "ManSerNum" SET DEFAULT 'N',
    ALTER COLUMN "MngMethod" SET DEFAULT 'A';
-- The items' bar codes per unit of measure (OBCD).
CREATE TABLE IF NOT EXISTS "OBCD" ("BcdEntry" INTEGER PRIMARY KEY, "BcdCode" VARCHAR(254), "ItemCode" VARCHAR(50),
    "BcdName" VARCHAR(100), "UomEntry" INTEGER);
-- The company's path settings (OADP, one row): the folder of the item pictures.
CREATE TABLE IF NOT EXISTS "OADP" ("BitmapPath" VARCHAR(254));
INSERT INTO "OADP" ("BitmapPath") SELECT '' WHERE NOT EXISTS (SELECT 1 FROM "OADP");

CREATE TABLE IF NOT EXISTS "OUGP" (
    "UgpEntry" INTEGER,
    "UgpCode" VARCHAR(254),
    "UgpName" VARCHAR(254),
    "BaseUom" INTEGER,
    PRIMARY KEY ("UgpEntry")
);

CREATE TABLE IF NOT EXISTS "UGP1" (
    "UgpEntry" INTEGER,
    "UomEntry" INTEGER,
    "AltQty" NUMERIC(19,6),
    "BaseQty" NUMERIC(19,6),
    PRIMARY KEY ("UgpEntry", "UomEntry")
);

CREATE TABLE IF NOT EXISTS "OBPL" (
    "BPLId" INTEGER,
    "BPLName" VARCHAR(254),
    PRIMARY KEY ("BPLId")
);

CREATE TABLE IF NOT EXISTS "OSHP" (
    "TrnspCode" INTEGER,
    "TrnspName" VARCHAR(254),
    PRIMARY KEY ("TrnspCode")
);

CREATE TABLE IF NOT EXISTS "OPLN" (
    "ListNum" INTEGER,
    "ListName" VARCHAR(254),
    PRIMARY KEY ("ListNum")
);

CREATE TABLE IF NOT EXISTS "ITM1" (
    "ItemCode" VARCHAR(254),
    "PriceList" INTEGER,
    "Price" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    PRIMARY KEY ("ItemCode", "PriceList")
);

CREATE TABLE IF NOT EXISTS "ORDR" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "RDR1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "ODLN" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "DLN1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "OINV" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "INV1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "ORIN" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "RIN1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "ORDN" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "RDN1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "OQUT" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "QUT1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "OPOR" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "POR1" (
    -- The host's first columns in its order (the purchase order form reads item and quantity by position).
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "BaseRef" VARCHAR(254),
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "LineStatus" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "OPDN" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "PDN1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "OPCH" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "PCH1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "ORPC" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "RPC1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "ORPD" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "RPD1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "OIGN" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "IGN1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "OIGE" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "IGE1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "ODRF" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "DRF1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "OWTR" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "WTR1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

CREATE TABLE IF NOT EXISTS "OWTQ" (
    "DocEntry" INTEGER,
    "DocNum" INTEGER,
    "ObjType" VARCHAR(254),
    "DocStatus" VARCHAR(254),
    "CANCELED" VARCHAR(254),
    "Series" INTEGER,
    "CardCode" VARCHAR(254),
    "CardName" VARCHAR(254),
    "Address" VARCHAR(254),
    "Address2" VARCHAR(254),
    "LicTradNum" VARCHAR(254),
    "NumAtCard" VARCHAR(254),
    "Comments" VARCHAR(254),
    "PickRmrk" VARCHAR(254),
    "DocCur" VARCHAR(254),
    "DocRate" NUMERIC(19,6),
    "DocTotal" NUMERIC(19,6),
    "DocDate" TIMESTAMP,
    "DocDueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP,
    "CancelDate" TIMESTAMP,
    "CreateDate" TIMESTAMP,
    "UpdateDate" TIMESTAMP,
    "UserSign" INTEGER,
    "OwnerCode" INTEGER,
    "CntctCode" INTEGER,
    "LangCode" INTEGER,
    "GroupNum" INTEGER,
    "SlpCode" INTEGER,
    "PayToCode" VARCHAR(254),
    "ShipToCode" VARCHAR(254),
    "PartSupply" VARCHAR(254),
    "Confirmed" VARCHAR(254),
    "isIns" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    "AtcEntry" INTEGER,
    "BPLId" INTEGER,
    "TrackNo" VARCHAR(254),
    "TrnspCode" INTEGER,
    "Filler" VARCHAR(254),
    "ToWhsCode" VARCHAR(254),
    PRIMARY KEY ("DocEntry")
);

CREATE TABLE IF NOT EXISTS "WTQ1" (
    "DocEntry" INTEGER,
    "LineNum" INTEGER,
    "VisOrder" INTEGER,
    "ObjType" VARCHAR(254),
    "ItemCode" VARCHAR(254),
    "Dscription" VARCHAR(254),
    "Quantity" NUMERIC(19,6),
    "InvQty" NUMERIC(19,6),
    "OpenQty" NUMERIC(19,6),
    "OpenInvQty" NUMERIC(19,6),
    "Price" NUMERIC(19,6),
    "PriceBefDi" NUMERIC(19,6),
    "DiscPrcnt" NUMERIC(19,6),
    "LineTotal" NUMERIC(19,6),
    "Currency" VARCHAR(254),
    "Rate" NUMERIC(19,6),
    "WhsCode" VARCHAR(254),
    "FromWhsCod" VARCHAR(254),
    "AcctCode" VARCHAR(254),
    "OcrCode" VARCHAR(254),
    "Project" VARCHAR(254),
    "VatGroup" VARCHAR(254),
    "FreeTxt" VARCHAR(254),
    "unitMsr" VARCHAR(254),
    "NumPerMsr" NUMERIC(19,6),
    "UomEntry" INTEGER,
    "UomCode" VARCHAR(254),
    "SubCatNum" VARCHAR(254),
    "Usage" VARCHAR(254),
    "ShipDate" TIMESTAMP,
    "ShipToCode" VARCHAR(254),
    "ShipToDesc" VARCHAR(254),
    "TrnsCode" INTEGER,
    "BaseType" INTEGER,
    "BaseEntry" INTEGER,
    "BaseLine" INTEGER,
    "TargetType" INTEGER,
    "TrgetEntry" INTEGER,
    "LineStatus" VARCHAR(254),
    "TreeType" VARCHAR(254),
    "BackOrdr" VARCHAR(254),
    "Volume" NUMERIC(19,6),
    "VolUnit" VARCHAR(254),
    "Weight1" NUMERIC(19,6),
    "Wght1Unit" VARCHAR(254),
    "InvntSttus" VARCHAR(254),
    PRIMARY KEY ("DocEntry", "LineNum")
);

-- ---------------------------------------------------------------------------------------------------
-- HANA forms PostgreSQL does not take as written. Unquoted names fold to lower case in PostgreSQL, so
-- the functions and DUMMY are lower case; the SYS catalogue stands twice: as sys.x (lower-case columns)
-- for SQL that writes it unquoted and as "SYS"."X" (upper-case columns) for SQL that quotes it.
-- ---------------------------------------------------------------------------------------------------

CREATE OR REPLACE VIEW dummy AS SELECT CAST('X' AS VARCHAR(1)) AS "DUMMY";

CREATE OR REPLACE FUNCTION ifnull(anycompatible, anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION add_days(TIMESTAMP, NUMERIC) RETURNS TIMESTAMP
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 + $2 * INTERVAL ''1 day''';
CREATE OR REPLACE FUNCTION add_seconds(TIMESTAMP, NUMERIC) RETURNS TIMESTAMP
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 + $2 * INTERVAL ''1 second''';
-- HANA's CURRENT_TIMESTAMP is a local TIMESTAMP, PostgreSQL's has a time zone (ADD_SECONDS(CURRENT_TIMESTAMP, n)).
CREATE OR REPLACE FUNCTION add_seconds(TIMESTAMPTZ, NUMERIC) RETURNS TIMESTAMP
    LANGUAGE sql STABLE AS 'SELECT CAST($1 AS TIMESTAMP) + $2 * INTERVAL ''1 second''';
CREATE OR REPLACE FUNCTION add_months(TIMESTAMP, INTEGER) RETURNS TIMESTAMP
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 + $2 * INTERVAL ''1 month''';
CREATE OR REPLACE FUNCTION add_years(TIMESTAMP, INTEGER) RETURNS TIMESTAMP
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 + $2 * INTERVAL ''1 year''';
CREATE OR REPLACE FUNCTION days_between(TIMESTAMP, TIMESTAMP) RETURNS INTEGER
    LANGUAGE sql IMMUTABLE AS 'SELECT CAST($2 AS DATE) - CAST($1 AS DATE)';
CREATE OR REPLACE FUNCTION seconds_between(TIMESTAMP, TIMESTAMP) RETURNS BIGINT
    LANGUAGE sql IMMUTABLE AS 'SELECT CAST(EXTRACT(EPOCH FROM $2 - $1) AS BIGINT)';
CREATE OR REPLACE FUNCTION to_varchar(anyelement) RETURNS VARCHAR
    LANGUAGE sql IMMUTABLE AS 'SELECT CAST($1 AS VARCHAR)';
CREATE OR REPLACE FUNCTION to_varchar(TIMESTAMP, VARCHAR) RETURNS VARCHAR
    LANGUAGE sql IMMUTABLE AS 'SELECT to_char($1, $2)';
-- TO_VARCHAR(CURRENT_TIMESTAMP, format): HANA's CURRENT_TIMESTAMP is a local TIMESTAMP.
CREATE OR REPLACE FUNCTION to_varchar(TIMESTAMPTZ, VARCHAR) RETURNS VARCHAR
    LANGUAGE sql STABLE AS 'SELECT to_char(CAST($1 AS TIMESTAMP), $2)';
CREATE OR REPLACE FUNCTION to_nvarchar(anyelement) RETURNS VARCHAR
    LANGUAGE sql IMMUTABLE AS 'SELECT CAST($1 AS VARCHAR)';
CREATE OR REPLACE FUNCTION to_nvarchar(TIMESTAMP, VARCHAR) RETURNS VARCHAR
    LANGUAGE sql IMMUTABLE AS 'SELECT to_char($1, $2)';
CREATE OR REPLACE FUNCTION to_date(TIMESTAMP) RETURNS DATE
    LANGUAGE sql IMMUTABLE AS 'SELECT CAST($1 AS DATE)';
-- TO_DATS: a date as ABAP's date text, YYYYMMDD.
CREATE OR REPLACE FUNCTION to_dats(TIMESTAMP) RETURNS VARCHAR
    LANGUAGE sql IMMUTABLE AS $$ SELECT to_char($1, 'YYYYMMDD') $$;
CREATE OR REPLACE FUNCTION to_int(anyelement) RETURNS INTEGER
    LANGUAGE sql IMMUTABLE AS 'SELECT CAST(CAST($1 AS VARCHAR) AS NUMERIC)::INTEGER';
CREATE OR REPLACE FUNCTION to_integer(anyelement) RETURNS INTEGER
    LANGUAGE sql IMMUTABLE AS 'SELECT CAST(CAST($1 AS VARCHAR) AS NUMERIC)::INTEGER';
CREATE OR REPLACE FUNCTION to_bigint(anyelement) RETURNS BIGINT
    LANGUAGE sql IMMUTABLE AS 'SELECT CAST(CAST($1 AS VARCHAR) AS NUMERIC)::BIGINT';
CREATE OR REPLACE FUNCTION to_decimal(anyelement) RETURNS NUMERIC
    LANGUAGE sql IMMUTABLE AS 'SELECT CAST(CAST($1 AS VARCHAR) AS NUMERIC)';
CREATE OR REPLACE FUNCTION to_double(anyelement) RETURNS DOUBLE PRECISION
    LANGUAGE sql IMMUTABLE AS 'SELECT CAST(CAST($1 AS VARCHAR) AS DOUBLE PRECISION)';
CREATE OR REPLACE FUNCTION to_binary(anyelement) RETURNS BYTEA
    LANGUAGE sql IMMUTABLE AS 'SELECT convert_to(CAST($1 AS TEXT), ''UTF8'')';
-- HANA's SUBSTR_BEFORE / SUBSTR_AFTER: the text before / after the first occurrence of the pattern, empty
-- when the pattern is not in it.
CREATE OR REPLACE FUNCTION substr_before(VARCHAR, VARCHAR) RETURNS VARCHAR
    LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN strpos($1, $2) > 0 THEN left($1, strpos($1, $2) - 1) ELSE '' END $$;
CREATE OR REPLACE FUNCTION substr_after(VARCHAR, VARCHAR) RETURNS VARCHAR
    LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN strpos($1, $2) > 0 THEN substr($1, strpos($1, $2) + length($2)) ELSE '' END $$;
-- HANA casts the binary hash to its upper-case hex text; here the function gives that text itself.
CREATE OR REPLACE FUNCTION hash_md5(BYTEA) RETURNS VARCHAR
    LANGUAGE sql IMMUTABLE AS 'SELECT upper(md5($1))';

-- HANA compares text with numbers by converting the text; PostgreSQL needs the operators for it.
CREATE OR REPLACE FUNCTION hana_text_number(VARCHAR) RETURNS NUMERIC
    LANGUAGE sql IMMUTABLE AS $$ SELECT CAST(NULLIF(TRIM($1), '') AS NUMERIC) $$;
DO $do$
DECLARE
    text_type VARCHAR;
    number_type VARCHAR;
    op VARCHAR;
    name VARCHAR;
BEGIN
    FOREACH text_type IN ARRAY ARRAY['text', 'bpchar'] LOOP
        FOREACH number_type IN ARRAY ARRAY['integer', 'bigint', 'numeric'] LOOP
            FOREACH op IN ARRAY ARRAY['=', '<>', '<', '>', '<=', '>='] LOOP
                name := 'hana_cmp_' || md5(text_type || number_type || op);
                EXECUTE format('CREATE OR REPLACE FUNCTION %I(%s, %s) RETURNS BOOLEAN LANGUAGE sql IMMUTABLE AS %L',
                    name || '_tn', text_type, number_type, 'SELECT hana_text_number($1) ' || op || ' $2');
                EXECUTE format('CREATE OR REPLACE FUNCTION %I(%s, %s) RETURNS BOOLEAN LANGUAGE sql IMMUTABLE AS %L',
                    name || '_nt', number_type, text_type, 'SELECT $1 ' || op || ' hana_text_number($2)');
                IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = op AND oprnamespace =
                        (SELECT oid FROM pg_namespace WHERE nspname = current_schema())
                        AND oprleft = CAST(text_type AS regtype) AND oprright = CAST(number_type AS regtype)) THEN
                    EXECUTE format('CREATE OPERATOR %s (LEFTARG = %s, RIGHTARG = %s, FUNCTION = %I)',
                        op, text_type, number_type, name || '_tn');
                    EXECUTE format('CREATE OPERATOR %s (LEFTARG = %s, RIGHTARG = %s, FUNCTION = %I)',
                        op, number_type, text_type, name || '_nt');
                END IF;
            END LOOP;
        END LOOP;
    END LOOP;
END
$do$;

-- The HANA type names the project's code compares DATA_TYPE_NAME with.
CREATE OR REPLACE FUNCTION hana_type_name(VARCHAR) RETURNS VARCHAR LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE $1
        WHEN 'character varying' THEN 'NVARCHAR' WHEN 'character' THEN 'NCHAR' WHEN 'text' THEN 'NCLOB'
        WHEN 'integer' THEN 'INTEGER' WHEN 'smallint' THEN 'SMALLINT' WHEN 'bigint' THEN 'BIGINT'
        WHEN 'numeric' THEN 'DECIMAL' WHEN 'double precision' THEN 'DOUBLE' WHEN 'real' THEN 'REAL'
        WHEN 'timestamp without time zone' THEN 'TIMESTAMP' WHEN 'date' THEN 'DATE' WHEN 'bytea' THEN 'BLOB'
        ELSE UPPER($1) END
$$;

CREATE SCHEMA IF NOT EXISTS sys;
CREATE SCHEMA IF NOT EXISTS "SYS";

CREATE OR REPLACE VIEW sys.schemas AS
    SELECT CAST(nspname AS VARCHAR) AS schema_name, CAST(pg_get_userbyid(nspowner) AS VARCHAR) AS schema_owner
    FROM pg_namespace;

-- Tables, and the table types (CREATE TYPE ... AS TABLE, composite types here) as user-defined types.
CREATE OR REPLACE VIEW sys.tables AS
    SELECT CAST(table_schema AS VARCHAR) AS schema_name, CAST(table_name AS VARCHAR) AS table_name,
           CAST('COLUMN' AS VARCHAR) AS table_type, CAST('TRUE' AS VARCHAR) AS is_column_table,
           CAST('FALSE' AS VARCHAR) AS is_user_defined_type
    FROM information_schema.tables WHERE table_type = 'BASE TABLE'
    UNION ALL
    SELECT CAST(n.nspname AS VARCHAR), CAST(t.typname AS VARCHAR), CAST('COLUMN' AS VARCHAR), CAST('TRUE' AS VARCHAR),
           CAST('TRUE' AS VARCHAR)
    FROM pg_type t
    JOIN pg_namespace n ON n.oid = t.typnamespace
    JOIN pg_class c ON c.oid = t.typrelid AND c.relkind = 'c';

CREATE OR REPLACE VIEW sys.m_tables AS
    SELECT schema_name, table_name, CAST(0 AS BIGINT) AS record_count, CAST(0 AS BIGINT) AS table_size
    FROM sys.tables;

-- (a default as HANA gives it, without PostgreSQL's literal quotes and type cast; the schema also in upper
-- case, as SQL that quotes the column of the view written unquoted names it)
CREATE OR REPLACE VIEW sys.table_columns AS
    SELECT CAST(c.table_schema AS VARCHAR) AS schema_name, CAST(c.table_name AS VARCHAR) AS table_name,
           CAST(c.column_name AS VARCHAR) AS column_name, CAST(c.ordinal_position AS INTEGER) AS position,
           hana_type_name(CAST(c.data_type AS VARCHAR)) AS data_type_name,
           CAST(COALESCE(c.character_maximum_length, c.numeric_precision) AS INTEGER) AS length,
           CAST(c.numeric_scale AS INTEGER) AS scale,
           CAST(CASE c.is_nullable WHEN 'YES' THEN 'TRUE' ELSE 'FALSE' END AS VARCHAR) AS is_nullable,
           CAST(replace(regexp_replace(regexp_replace(c.column_default, '^''(.*)''::[a-z ]+$', '\1'),
                '^\(?(-?[0-9.]+)\)?::[a-z ]+$', '\1'), '''''', '''') AS VARCHAR) AS default_value,
           CAST(c.generation_expression AS VARCHAR) AS generated_always_as,
           CAST(NULL AS VARCHAR) AS comments,
           CAST(CAST(to_regclass(quote_ident(c.table_schema) || '.' || quote_ident(c.table_name)) AS OID) AS BIGINT) AS table_oid,
           CAST(c.table_schema AS VARCHAR) AS "SCHEMA_NAME"
    FROM information_schema.columns c;

-- HANA's ODBC-typed twin of TABLE_COLUMNS, under its ODBC column names; the stand-in keeps one set of types.
DROP VIEW IF EXISTS sys.table_columns_odbc;
CREATE VIEW sys.table_columns_odbc AS
    SELECT schema_name, table_name, column_name, position, data_type_name, is_nullable AS nullable,
           default_value AS column_def, length AS column_size, scale AS decimal_digits
    FROM sys.table_columns;

-- The company's sequences (HANA's SEQUENCES); a sequence's RESET BY query is not kept.
CREATE OR REPLACE VIEW sequences AS
    SELECT CAST(sequence_schema AS VARCHAR) AS schema_name, CAST(sequence_name AS VARCHAR) AS sequence_name,
           CAST(NULL AS VARCHAR) AS reset_by_query
    FROM information_schema.sequences;

-- HANA's REFERENTIAL_CONSTRAINTS: one row per column of each foreign key, with the column it refers to
-- (from PostgreSQL's own catalogue: a key that refers to a unique index has no unique constraint to name;
-- the referenced key's constraint is named as its index, which a primary key or unique constraint shares).
DROP VIEW IF EXISTS referential_constraints CASCADE;
CREATE VIEW referential_constraints AS
    SELECT CAST(n.nspname AS VARCHAR) AS schema_name, CAST(t.relname AS VARCHAR) AS table_name,
           CAST(c.conname AS VARCHAR) AS constraint_name, CAST(a.attname AS VARCHAR) AS column_name,
           CAST(k.ord AS INTEGER) AS position,
           CAST(rn.nspname AS VARCHAR) AS referenced_schema_name, CAST(rt.relname AS VARCHAR) AS referenced_table_name,
           CAST(ra.attname AS VARCHAR) AS referenced_column_name,
           CAST(CASE c.confupdtype WHEN 'c' THEN 'CASCADE' WHEN 'n' THEN 'SET NULL' WHEN 'd' THEN 'SET DEFAULT'
                WHEN 'r' THEN 'RESTRICT' ELSE 'NO ACTION' END AS VARCHAR) AS update_rule,
           CAST(CASE c.confdeltype WHEN 'c' THEN 'CASCADE' WHEN 'n' THEN 'SET NULL' WHEN 'd' THEN 'SET DEFAULT'
                WHEN 'r' THEN 'RESTRICT' ELSE 'NO ACTION' END AS VARCHAR) AS delete_rule,
           CAST(ri.relname AS VARCHAR) AS referenced_constraint_name
    FROM pg_constraint c
    JOIN pg_class ri ON ri.oid = c.conindid
    JOIN pg_class t ON t.oid = c.conrelid
    JOIN pg_namespace n ON n.oid = t.relnamespace
    JOIN pg_class rt ON rt.oid = c.confrelid
    JOIN pg_namespace rn ON rn.oid = rt.relnamespace
    CROSS JOIN LATERAL unnest(c.conkey, c.confkey) WITH ORDINALITY AS k(attnum, refattnum, ord)
    JOIN pg_attribute a ON a.attrelid = c.conrelid AND a.attnum = k.attnum
    JOIN pg_attribute ra ON ra.attrelid = c.confrelid AND ra.attnum = k.refattnum
    WHERE c.contype = 'f';
-- ... also as the SQL writes it unquoted in HANA's upper case (the stand-ins quote it).
CREATE VIEW "REFERENTIAL_CONSTRAINTS" AS SELECT * FROM referential_constraints;

CREATE OR REPLACE VIEW sys.constraints AS
    SELECT CAST(tc.table_schema AS VARCHAR) AS schema_name, CAST(tc.table_name AS VARCHAR) AS table_name,
           CAST(k.column_name AS VARCHAR) AS column_name, CAST(k.ordinal_position AS INTEGER) AS position,
           CAST(tc.constraint_name AS VARCHAR) AS constraint_name,
           CAST(CASE tc.constraint_type WHEN 'PRIMARY KEY' THEN 'TRUE' ELSE 'FALSE' END AS VARCHAR) AS is_primary_key,
           CAST(CASE tc.constraint_type WHEN 'UNIQUE' THEN 'TRUE' ELSE 'FALSE' END AS VARCHAR) AS is_unique_key
    FROM information_schema.table_constraints tc
    JOIN information_schema.key_column_usage k
      ON k.constraint_schema = tc.constraint_schema AND k.constraint_name = tc.constraint_name
    WHERE tc.constraint_type IN ('PRIMARY KEY', 'UNIQUE');

CREATE OR REPLACE VIEW sys.indexes AS
    SELECT CAST(n.nspname AS VARCHAR) AS schema_name, CAST(t.relname AS VARCHAR) AS table_name,
           CAST(i.relname AS VARCHAR) AS index_name,
           CAST(CASE WHEN x.indisprimary THEN 'PRIMARY KEY' WHEN x.indisunique THEN 'UNIQUE' END AS VARCHAR) AS "constraint",
           CAST('CPBTREE' AS VARCHAR) AS index_type,
           CAST(t.oid AS BIGINT) AS table_oid, CAST(i.oid AS BIGINT) AS index_oid
    FROM pg_index x
    JOIN pg_class i ON i.oid = x.indexrelid
    JOIN pg_class t ON t.oid = x.indrelid
    JOIN pg_namespace n ON n.oid = t.relnamespace;

CREATE OR REPLACE VIEW sys.index_columns AS
    SELECT CAST(n.nspname AS VARCHAR) AS schema_name, CAST(t.relname AS VARCHAR) AS table_name,
           CAST(i.relname AS VARCHAR) AS index_name, CAST(a.attname AS VARCHAR) AS column_name,
           CAST(k.ord AS INTEGER) AS position,
           CAST(CASE WHEN x.indisprimary THEN 'PRIMARY KEY' WHEN x.indisunique THEN 'UNIQUE' END AS VARCHAR) AS "constraint",
           CAST(t.oid AS BIGINT) AS table_oid, CAST(i.oid AS BIGINT) AS index_oid
    FROM pg_index x
    JOIN pg_class i ON i.oid = x.indexrelid
    JOIN pg_class t ON t.oid = x.indrelid
    JOIN pg_namespace n ON n.oid = t.relnamespace
    CROSS JOIN LATERAL unnest(x.indkey) WITH ORDINALITY AS k(attnum, ord)
    JOIN pg_attribute a ON a.attrelid = t.oid AND a.attnum = k.attnum;

-- HANA's OBJECTS: the schema's tables, views, sequences and indices with their object ids (the OIDs of
-- TABLE_COLUMNS, INDEXES and INDEX_COLUMNS).
CREATE OR REPLACE VIEW sys.objects AS
    SELECT CAST(n.nspname AS VARCHAR) AS schema_name, CAST(c.relname AS VARCHAR) AS object_name,
           CAST(CASE c.relkind WHEN 'v' THEN 'VIEW' WHEN 'm' THEN 'VIEW' WHEN 'S' THEN 'SEQUENCE' WHEN 'i' THEN 'INDEX'
                ELSE 'TABLE' END AS VARCHAR) AS object_type,
           CAST(c.oid AS BIGINT) AS object_oid
    FROM pg_class c
    JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE c.relkind IN ('r', 'p', 'v', 'm', 'S', 'i');

CREATE OR REPLACE VIEW "SYS"."SCHEMAS" AS
    SELECT schema_name AS "SCHEMA_NAME", schema_owner AS "SCHEMA_OWNER" FROM sys.schemas;
CREATE OR REPLACE VIEW "SYS"."TABLES" AS
    SELECT schema_name AS "SCHEMA_NAME", table_name AS "TABLE_NAME", table_type AS "TABLE_TYPE",
           is_column_table AS "IS_COLUMN_TABLE", is_user_defined_type AS "IS_USER_DEFINED_TYPE" FROM sys.tables;
CREATE OR REPLACE VIEW "SYS"."M_TABLES" AS
    SELECT schema_name AS "SCHEMA_NAME", table_name AS "TABLE_NAME", record_count AS "RECORD_COUNT",
           table_size AS "TABLE_SIZE" FROM sys.m_tables;
CREATE OR REPLACE VIEW "SYS"."TABLE_COLUMNS" AS
    SELECT schema_name AS "SCHEMA_NAME", table_name AS "TABLE_NAME", column_name AS "COLUMN_NAME",
           position AS "POSITION", data_type_name AS "DATA_TYPE_NAME", length AS "LENGTH", scale AS "SCALE",
           is_nullable AS "IS_NULLABLE", default_value AS "DEFAULT_VALUE",
           generated_always_as AS "GENERATED_ALWAYS_AS", comments AS "COMMENTS" FROM sys.table_columns;
CREATE OR REPLACE VIEW "SYS"."CONSTRAINTS" AS
    SELECT schema_name AS "SCHEMA_NAME", table_name AS "TABLE_NAME", column_name AS "COLUMN_NAME",
           position AS "POSITION", constraint_name AS "CONSTRAINT_NAME", is_primary_key AS "IS_PRIMARY_KEY",
           is_unique_key AS "IS_UNIQUE_KEY" FROM sys.constraints;
CREATE OR REPLACE VIEW "SYS"."INDEXES" AS
    SELECT schema_name AS "SCHEMA_NAME", table_name AS "TABLE_NAME", index_name AS "INDEX_NAME",
           "constraint" AS "CONSTRAINT", index_type AS "INDEX_TYPE" FROM sys.indexes;
CREATE OR REPLACE VIEW "SYS"."INDEX_COLUMNS" AS
    SELECT schema_name AS "SCHEMA_NAME", table_name AS "TABLE_NAME", index_name AS "INDEX_NAME",
           column_name AS "COLUMN_NAME", position AS "POSITION", "constraint" AS "CONSTRAINT" FROM sys.index_columns;

-- HANA's catalogue views are also reached without SYS. (SELECT * FROM "CONSTRAINTS" … AND SCHEMA_NAME =
-- CURRENT_SCHEMA): upper-case columns, and the schema's name also lower case for SQL that writes it unquoted.
CREATE OR REPLACE VIEW "CONSTRAINTS" AS SELECT c.*, c."SCHEMA_NAME" AS schema_name FROM "SYS"."CONSTRAINTS" c;
-- HANA's M_DATABASE (a public synonym on the host): the database, its host and a version string in the
-- host's form (the start-up reads its parts).
DROP VIEW IF EXISTS "M_DATABASE";
CREATE VIEW "M_DATABASE" AS
    SELECT CAST(current_database() AS VARCHAR) AS "DATABASE_NAME", CAST(COALESCE(inet_server_addr()::TEXT, 'localhost') AS VARCHAR) AS "HOST",
           CAST(pg_postmaster_start_time() AS TIMESTAMP) AS "START_TIME", CAST('2.00.070.00.0' AS VARCHAR) AS "VERSION";

-- Further ERP tables the product adds user fields to (their key columns and names).
CREATE TABLE IF NOT EXISTS "OSCN" ("ItemCode" VARCHAR(50), "CardCode" VARCHAR(15), "Substitute" VARCHAR(50), PRIMARY KEY ("ItemCode", "CardCode", "Substitute"));
CREATE TABLE IF NOT EXISTS "OITT" ("Code" VARCHAR(50) PRIMARY KEY, "TreeType" VARCHAR(1), "Qauntity" NUMERIC(19,6), "ToWH" VARCHAR(8));
CREATE TABLE IF NOT EXISTS "ITT1" ("Father" VARCHAR(50), "ChildNum" INTEGER, "VisOrder" INTEGER, "Code" VARCHAR(50), "Quantity" NUMERIC(19,6), "Warehouse" VARCHAR(8), PRIMARY KEY ("Father", "ChildNum"));
CREATE TABLE IF NOT EXISTS "ORSC" ("VisResCode" VARCHAR(50) PRIMARY KEY, "ResName" VARCHAR(100));
CREATE TABLE IF NOT EXISTS "OINC" ("DocEntry" INTEGER PRIMARY KEY, "DocNum" INTEGER);
CREATE TABLE IF NOT EXISTS "OLNG" ("Code" INTEGER PRIMARY KEY, "Name" VARCHAR(100));
-- The company's languages with their short names; the first user's language (3) is there from the start.
ALTER TABLE "OLNG" ADD COLUMN IF NOT EXISTS "ShortName" VARCHAR(10);
INSERT INTO "OLNG" ("Code", "Name", "ShortName") VALUES (3, 'English (United States)', 'EN') ON CONFLICT DO NOTHING;
CREATE TABLE IF NOT EXISTS "MRV1" ("DocEntry" INTEGER, "LineNum" INTEGER, "ItemCode" VARCHAR(50), PRIMARY KEY ("DocEntry", "LineNum"));
CREATE TABLE IF NOT EXISTS "MRV3" ("DocEntry" INTEGER, "LineNum" INTEGER, PRIMARY KEY ("DocEntry", "LineNum"));
CREATE TABLE IF NOT EXISTS "DLN7" ("DocEntry" INTEGER, "PackageNum" INTEGER, "PackageTyp" VARCHAR(30), PRIMARY KEY ("DocEntry", "PackageNum"));
CREATE TABLE IF NOT EXISTS "OCTG" ("GroupNum" INTEGER PRIMARY KEY, "PymntGroup" VARCHAR(100));
CREATE TABLE IF NOT EXISTS "OCRY" ("Code" VARCHAR(3) PRIMARY KEY, "Name" VARCHAR(100));
-- The user's Windows account, which the user lookup of a direct connection also matches.
ALTER TABLE "OUSR" ADD COLUMN IF NOT EXISTS "DomainUser" VARCHAR(100);

-- User queries and their categories (written by the DI API's UserQueries and QueryCategories objects).
CREATE TABLE IF NOT EXISTS "OQCN" ("CategoryId" INTEGER PRIMARY KEY, "CatName" VARCHAR(100), "PermMask" VARCHAR(254));
CREATE TABLE IF NOT EXISTS "OUQR" ("IntrnalKey" INTEGER, "QCategory" INTEGER, "QName" VARCHAR(100), "QString" TEXT,
    PRIMARY KEY ("IntrnalKey", "QCategory"));
-- Formatted searches (the DI API's FormattedSearches object): a user query run on a form's item or matrix column.
CREATE TABLE IF NOT EXISTS "CSHS" ("IndexID" INTEGER PRIMARY KEY, "FormID" VARCHAR(20), "ItemID" VARCHAR(50),
    "ColID" VARCHAR(50), "Action" INTEGER, "QueryID" INTEGER, "Refresh" VARCHAR(1), "FieldID" VARCHAR(50),
    "ForceRefresh" VARCHAR(1), "ByField" VARCHAR(1));

-- The kind of a product tree's component (4: item, the only kind the DI API stand-in adds).
ALTER TABLE "ITT1" ADD COLUMN IF NOT EXISTS "Type" INTEGER DEFAULT 4;
-- A component's price and currency, and the item's purchase and sales tax groups (the returnable items of a
-- bill of materials read them).
ALTER TABLE "ITT1" ADD COLUMN IF NOT EXISTS "Price" NUMERIC(19,6), ADD COLUMN IF NOT EXISTS "Currency" VARCHAR(3);
ALTER TABLE "OITM" ADD COLUMN IF NOT EXISTS "VatGroupPu" VARCHAR(8), ADD COLUMN IF NOT EXISTS "VatGourpSa" VARCHAR(8);
-- The business partner's group (the stock allocation screen filters and shows it).
ALTER TABLE "OCRD" ADD COLUMN IF NOT EXISTS "GroupCode" SMALLINT;

-- The item's bar code on the document lines (the host copies OITM."CodeBars" into the line).
DO $do$
DECLARE
    line_table TEXT;
BEGIN
    FOREACH line_table IN ARRAY ARRAY['RDR1', 'DLN1', 'INV1', 'RIN1', 'RDN1', 'QUT1', 'POR1', 'PDN1', 'PCH1', 'RPC1',
                                      'RPD1', 'IGN1', 'IGE1', 'DRF1', 'WTR1', 'WTQ1'] LOOP
        EXECUTE format('ALTER TABLE %I ADD COLUMN IF NOT EXISTS "CodeBars" VARCHAR(254)', line_table);
    END LOOP;
END
$do$;

-- The attachments (OATC, one per attached set; ATC1, its files: folder, name and extension) a document
-- names in AtcEntry; a purchase or sales order or a sales invoice added without approval is confirmed.
CREATE TABLE IF NOT EXISTS "OATC" ("AbsEntry" INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS "ATC1" ("AbsEntry" INTEGER, "Line" INTEGER, "srcPath" VARCHAR(254), "trgtPath" VARCHAR(254),
    "FileName" VARCHAR(254), "FileExt" VARCHAR(8), "Date" TIMESTAMP, PRIMARY KEY ("AbsEntry", "Line"));
ALTER TABLE "OPOR" ALTER COLUMN "Confirmed" SET DEFAULT 'Y';
ALTER TABLE "ORDR" ALTER COLUMN "Confirmed" SET DEFAULT 'Y';
ALTER TABLE "OINV" ALTER COLUMN "Confirmed" SET DEFAULT 'Y';

-- The company's default length and weight units (OLGT/OWGT codes), branches, batch unit display and
-- whether item costs are kept per warehouse (PriceSys).
ALTER TABLE "OADM" ADD COLUMN IF NOT EXISTS "DefLengthU" INTEGER DEFAULT 1;
ALTER TABLE "OADM" ADD COLUMN IF NOT EXISTS "DefWeightU" INTEGER DEFAULT 3;
ALTER TABLE "OADM" ADD COLUMN IF NOT EXISTS "MltpBrnchs" VARCHAR(1) DEFAULT 'N';
-- The company's form colour (SboFormHelper.GetBackColor when the user's defaults name none).
ALTER TABLE "OADM" ADD COLUMN IF NOT EXISTS "Color" INTEGER;
ALTER TABLE "OADM" ADD COLUMN IF NOT EXISTS "DspBUoM" VARCHAR(1) DEFAULT 'N';
ALTER TABLE "OADM" ADD COLUMN IF NOT EXISTS "PriceSys" VARCHAR(1) DEFAULT 'N';
-- The length units (OLGT: display, volume display, size in millimetres) and weight units (OWGT: weight in
-- milligrams) those codes name, as the container management form and the wave workload read them.
CREATE TABLE IF NOT EXISTS "OLGT" ("UnitCode" INTEGER PRIMARY KEY, "UnitDisply" VARCHAR(20), "VolDisply" VARCHAR(20),
    "SizeInMM" NUMERIC(19,6));
INSERT INTO "OLGT" ("UnitCode", "UnitDisply", "VolDisply", "SizeInMM") VALUES (1, 'mm', 'mm3', 1), (2, 'cm', 'cm3', 10),
    (3, 'dm', 'dm3', 100), (4, 'm', 'm3', 1000) ON CONFLICT DO NOTHING;
CREATE TABLE IF NOT EXISTS "OWGT" ("UnitCode" INTEGER PRIMARY KEY, "UnitDisply" VARCHAR(20), "WightInMG" NUMERIC(19,6));
INSERT INTO "OWGT" ("UnitCode", "UnitDisply", "WightInMG") VALUES (1, 'mg', 1), (2, 'g', 1000), (3, 'kg', 1000000)
    ON CONFLICT DO NOTHING;

-- Document settings per object type (ADP1: stock costs set on the document), user groups (OUGR) and the
-- users' membership in them (USR7), each with its validity.
CREATE TABLE IF NOT EXISTS "ADP1" ("ObjType" VARCHAR(20) PRIMARY KEY, "EnSetCost" VARCHAR(1) DEFAULT 'N',
    "Enitemcost" VARCHAR(1) DEFAULT 'N');
CREATE TABLE IF NOT EXISTS "OUGR" ("GroupId" INTEGER PRIMARY KEY, "GroupName" VARCHAR(100), "StartDate" TIMESTAMP,
    "DueDate" TIMESTAMP);
CREATE TABLE IF NOT EXISTS "USR7" ("UserId" INTEGER, "GroupId" INTEGER, "StartDate" TIMESTAMP, "DueDate" TIMESTAMP,
    PRIMARY KEY ("UserId", "GroupId"));

-- The installation's information (CINF: its number, database version, localisation, serial-number and
-- user-counting switches), one row.
CREATE TABLE IF NOT EXISTS "CINF" ("InstallNo" VARCHAR(32), "Version" INTEGER, "LawsSet" VARCHAR(2),
    "SPNEnabled" VARCHAR(1), "PrsWkCntEb" VARCHAR(1));
INSERT INTO "CINF" ("InstallNo", "Version", "LawsSet", "SPNEnabled", "PrsWkCntEb")
SELECT '0', 1000000, 'DE', 'Y', 'N' WHERE NOT EXISTS (SELECT 1 FROM "CINF");

-- The add-ons registered in the company (SARI), with the columns the support tool reads and sets: its name, its
-- code and whether the client starts it by itself.
CREATE TABLE IF NOT EXISTS "SARI" ("AddOnName" VARCHAR(100) NOT NULL, "Code" INTEGER PRIMARY KEY,
    "AutoStart" VARCHAR(1) DEFAULT 'Y');
-- The company's password policy and its switch for the licence information, which the support tool sets.
ALTER TABLE "OADM" ADD COLUMN IF NOT EXISTS "PwdPolicy" VARCHAR(1);
ALTER TABLE "OADM" ADD COLUMN IF NOT EXISTS "LicInfo" VARCHAR(1) DEFAULT 'Y';

-- The documents' tax and discount amounts (header: VatSum, DiscSum; line: VatPrcnt, LineVat) and a line's
-- base document number (BaseRef, BaseDocNum), which the interface exports write.
DO $do$
DECLARE
    doc TEXT;
BEGIN
    FOREACH doc IN ARRAY ARRAY['RDR', 'DLN', 'INV', 'RIN', 'RDN', 'POR', 'PDN', 'PCH', 'RPC', 'RPD'] LOOP
        EXECUTE format('ALTER TABLE %I ADD COLUMN IF NOT EXISTS "VatSum" NUMERIC(19, 6) DEFAULT 0, '
            'ADD COLUMN IF NOT EXISTS "DiscSum" NUMERIC(19, 6) DEFAULT 0', 'O' || doc);
        EXECUTE format('ALTER TABLE %I ADD COLUMN IF NOT EXISTS "VatPrcnt" NUMERIC(19, 6) DEFAULT 0, '
            'ADD COLUMN IF NOT EXISTS "LineVat" NUMERIC(19, 6) DEFAULT 0, ADD COLUMN IF NOT EXISTS "BaseRef" VARCHAR(16), '
            'ADD COLUMN IF NOT EXISTS "BaseDocNum" INTEGER',
            doc || '1');
    END LOOP;
END
$do$;

-- The documents' address and tax extension (<line table>12): the bill-to and ship-to address each
-- document keeps, one row per document.
DO $do$
DECLARE
    address_table TEXT;
BEGIN
    FOREACH address_table IN ARRAY ARRAY['RDR12', 'DLN12', 'INV12', 'RIN12', 'RDN12', 'POR12', 'PDN12', 'PCH12', 'RPC12',
                                         'RPD12'] LOOP
        EXECUTE format('CREATE TABLE IF NOT EXISTS %I ("DocEntry" INTEGER PRIMARY KEY, "StreetB" VARCHAR(100), '
            '"StreetNoB" VARCHAR(100), "CityB" VARCHAR(100), "ZipCodeB" VARCHAR(20), "CountryB" VARCHAR(3), '
            '"GlbLocNumB" VARCHAR(50), "StreetS" VARCHAR(100), "StreetNoS" VARCHAR(100), "CityS" VARCHAR(100), '
            '"ZipCodeS" VARCHAR(20), "CountryS" VARCHAR(3), "GlbLocNumS" VARCHAR(50))', address_table);
    END LOOP;
END
$do$;

-- The ERP's transaction notification: the host calls it in the transaction of every add, update, close,
-- cancel and removal of a business object (transaction_type A, U, L, C, D) and rolls the change back
-- when error is not 0. A procedure with the host's parameters; its error and error_message (HANA's result
-- row "SELECT :error, :error_message FROM DUMMY") come back as the row CALL returns. Partners change its
-- body, as on the host: this company's calls the product's part once the product's updater has installed
-- it. An older company's function of that name is replaced.
DO $do$
BEGIN
    IF EXISTS (SELECT 1 FROM pg_proc WHERE proname = 'SBO_SP_TRANSACTIONNOTIFICATION' AND prokind = 'f'
               AND pronamespace = (SELECT oid FROM pg_namespace WHERE nspname = current_schema())) THEN
        DROP FUNCTION "SBO_SP_TRANSACTIONNOTIFICATION"(VARCHAR, VARCHAR, INTEGER, VARCHAR, VARCHAR);
    END IF;
    IF NOT EXISTS (SELECT 1 FROM pg_proc WHERE proname = 'SBO_SP_TRANSACTIONNOTIFICATION'
                   AND pronamespace = (SELECT oid FROM pg_namespace WHERE nspname = current_schema())) THEN
        CREATE PROCEDURE "SBO_SP_TRANSACTIONNOTIFICATION"(
            object_type VARCHAR, transaction_type VARCHAR, num_of_cols_in_key INTEGER,
            list_of_key_cols_tab_del VARCHAR, list_of_cols_val_tab_del VARCHAR,
            INOUT error INTEGER DEFAULT NULL, INOUT error_message VARCHAR DEFAULT NULL)
            LANGUAGE plpgsql AS $$
        BEGIN
            error := 0;
            error_message := 'Ok';
            IF to_regproc(quote_ident(current_schema()) || '."TORDENIA_SP_TransactionNotification"') IS NOT NULL THEN
                CALL "TORDENIA_SP_TransactionNotification"(object_type, transaction_type, num_of_cols_in_key,
                    list_of_key_cols_tab_del, list_of_cols_val_tab_del, error, error_message);
            END IF;
        END
        $$;
    END IF;
END
$do$;

-- HANA's BITXOR.
CREATE OR REPLACE FUNCTION bitxor(BIGINT, BIGINT) RETURNS BIGINT LANGUAGE sql IMMUTABLE AS 'SELECT $1 # $2';

-- The catalogue of the company's views, procedures and functions (HANA's VIEWS, PROCEDURES, FUNCTIONS).
CREATE OR REPLACE VIEW sys.views AS
    SELECT CAST(schemaname AS VARCHAR) AS schema_name, CAST(viewname AS VARCHAR) AS view_name,
           CAST(definition AS VARCHAR) AS definition
    FROM pg_views;
CREATE OR REPLACE VIEW sys.procedures AS
    SELECT CAST(n.nspname AS VARCHAR) AS schema_name, CAST(p.proname AS VARCHAR) AS procedure_name
    FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace WHERE p.prokind = 'p';
CREATE OR REPLACE VIEW sys.functions AS
    SELECT CAST(n.nspname AS VARCHAR) AS schema_name, CAST(p.proname AS VARCHAR) AS function_name
    FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace WHERE p.prokind = 'f';
CREATE OR REPLACE VIEW "SYS"."VIEWS" AS
    SELECT schema_name AS "SCHEMA_NAME", view_name AS "VIEW_NAME", definition AS "DEFINITION" FROM sys.views;
CREATE OR REPLACE VIEW "SYS"."PROCEDURES" AS
    SELECT schema_name AS "SCHEMA_NAME", procedure_name AS "PROCEDURE_NAME" FROM sys.procedures;
CREATE OR REPLACE VIEW "SYS"."FUNCTIONS" AS
    SELECT schema_name AS "SCHEMA_NAME", function_name AS "FUNCTION_NAME" FROM sys.functions;

-- An item's sales and purchase measurements (length, width, volume, weight, each with its unit: OLGT codes
-- for length and volume, OWGT codes for weight; the units are above).
ALTER TABLE "OITM" ADD COLUMN IF NOT EXISTS "SLength1" NUMERIC(19,6) DEFAULT 0, ADD COLUMN IF NOT EXISTS "SWidth1" NUMERIC(19,6) DEFAULT 0,
    ADD COLUMN IF NOT EXISTS "SVolume" NUMERIC(19,6) DEFAULT 0, ADD COLUMN IF NOT EXISTS "SVolUnit" INTEGER,
    ADD COLUMN IF NOT EXISTS "SWeight1" NUMERIC(19,6) DEFAULT 0, ADD COLUMN IF NOT EXISTS "SWght1Unit" INTEGER,
    ADD COLUMN IF NOT EXISTS "BVolume" NUMERIC(19,6) DEFAULT 0, ADD COLUMN IF NOT EXISTS "BVolUnit" INTEGER,
    ADD COLUMN IF NOT EXISTS "BWeight1" NUMERIC(19,6) DEFAULT 0, ADD COLUMN IF NOT EXISTS "BWght1Unit" INTEGER;
-- The item's shipping type (OSHP code), which a delivery made from a sales shipping carries.
ALTER TABLE "OITM" ADD COLUMN IF NOT EXISTS "ShipType" SMALLINT;

-- A sales order's expenses per line (RDR2, per expense group GroupNum) and per document (RDR3), each open (Status
-- O) until copied to a delivery: the product's additional expenses carry the open ones over to the delivery.
CREATE TABLE IF NOT EXISTS "RDR2" ("DocEntry" INTEGER, "LineNum" INTEGER, "GroupNum" INTEGER, "ObjType" VARCHAR(20) DEFAULT '17',
    "ExpnsCode" INTEGER, "LineTotal" NUMERIC(19,6), "Status" VARCHAR(1) DEFAULT 'O', PRIMARY KEY ("DocEntry", "LineNum", "GroupNum"));
CREATE TABLE IF NOT EXISTS "RDR3" ("DocEntry" INTEGER, "LineNum" INTEGER, "ObjType" VARCHAR(20) DEFAULT '17', "ExpnsCode" INTEGER,
    "LineTotal" NUMERIC(19,6), "Status" VARCHAR(1) DEFAULT 'O', PRIMARY KEY ("DocEntry", "LineNum"));
-- A sales invoice's alike (INV2, INV3), which the additional expenses read for a delivery's lines not copied from an order.
CREATE TABLE IF NOT EXISTS "INV2" ("DocEntry" INTEGER, "LineNum" INTEGER, "GroupNum" INTEGER, "ObjType" VARCHAR(20) DEFAULT '13',
    "ExpnsCode" INTEGER, "LineTotal" NUMERIC(19,6), "Status" VARCHAR(1) DEFAULT 'O', PRIMARY KEY ("DocEntry", "LineNum", "GroupNum"));
CREATE TABLE IF NOT EXISTS "INV3" ("DocEntry" INTEGER, "LineNum" INTEGER, "ObjType" VARCHAR(20) DEFAULT '13', "ExpnsCode" INTEGER,
    "LineTotal" NUMERIC(19,6), "Status" VARCHAR(1) DEFAULT 'O', PRIMARY KEY ("DocEntry", "LineNum"));
-- A purchase order's expenses per line and per document, likewise (the goods receipt of notified lines carries the
-- open ones over).
CREATE TABLE IF NOT EXISTS "POR2" ("DocEntry" INTEGER, "LineNum" INTEGER, "GroupNum" INTEGER, "ObjType" VARCHAR(20) DEFAULT '22',
    "ExpnsCode" INTEGER, "LineTotal" NUMERIC(19,6), "Status" VARCHAR(1) DEFAULT 'O', PRIMARY KEY ("DocEntry", "LineNum", "GroupNum"));
CREATE TABLE IF NOT EXISTS "POR3" ("DocEntry" INTEGER, "LineNum" INTEGER, "ObjType" VARCHAR(20) DEFAULT '22', "ExpnsCode" INTEGER,
    "LineTotal" NUMERIC(19,6), "Status" VARCHAR(1) DEFAULT 'O', PRIMARY KEY ("DocEntry", "LineNum"));
-- A business partner added without them is neither limited in time nor frozen (the open sales order queries
-- keep a partner unless one of the two is Y).
ALTER TABLE "OCRD" ALTER COLUMN "validFor" SET DEFAULT 'N', ALTER COLUMN "frozenFor" SET DEFAULT 'N';
-- The rest of the documents' address columns a delivery made from picked stock copies from its order's (<line table>12).
DO $do$
DECLARE
    address_table TEXT;
BEGIN
    FOREACH address_table IN ARRAY ARRAY['RDR12', 'DLN12', 'INV12', 'RIN12', 'RDN12', 'POR12', 'PDN12', 'PCH12', 'RPC12',
                                         'RPD12'] LOOP
        EXECUTE format('ALTER TABLE %I ADD COLUMN IF NOT EXISTS "Address2B" VARCHAR(50), ADD COLUMN IF NOT EXISTS "Address2S" VARCHAR(50), '
            'ADD COLUMN IF NOT EXISTS "Address3B" VARCHAR(50), ADD COLUMN IF NOT EXISTS "Address3S" VARCHAR(50), '
            'ADD COLUMN IF NOT EXISTS "AddrTypeB" VARCHAR(100), ADD COLUMN IF NOT EXISTS "AddrTypeS" VARCHAR(100), '
            'ADD COLUMN IF NOT EXISTS "BlockB" VARCHAR(100), ADD COLUMN IF NOT EXISTS "BlockS" VARCHAR(100), '
            'ADD COLUMN IF NOT EXISTS "BuildingB" VARCHAR(100), ADD COLUMN IF NOT EXISTS "BuildingS" VARCHAR(100), '
            'ADD COLUMN IF NOT EXISTS "CountyB" VARCHAR(100), ADD COLUMN IF NOT EXISTS "CountyS" VARCHAR(100), '
            'ADD COLUMN IF NOT EXISTS "StateB" VARCHAR(3), ADD COLUMN IF NOT EXISTS "StateS" VARCHAR(3)', address_table);
    END LOOP;
END
$do$;
-- A sales document line's sales employee (OSLP code; -1: none), which the delivery of picked stock carries over.
DO $do$
DECLARE
    line_table TEXT;
BEGIN
    FOREACH line_table IN ARRAY ARRAY['RDR1', 'DLN1', 'INV1', 'RIN1', 'RDN1', 'QUT1'] LOOP
        EXECUTE format('ALTER TABLE %I ADD COLUMN IF NOT EXISTS "SlpCode" INTEGER DEFAULT -1', line_table);
    END LOOP;
END
$do$;
-- An item added without a unit-of-measure group is in the host's manual group (-1).
ALTER TABLE "OITM" ALTER COLUMN "UgpEntry" SET DEFAULT -1;
-- The sales employees, with the host's "no sales employee" (-1) from the start.
CREATE TABLE IF NOT EXISTS "OSLP" ("SlpCode" INTEGER PRIMARY KEY, "SlpName" VARCHAR(155));
INSERT INTO "OSLP" ("SlpCode", "SlpName") VALUES (-1, '-No Sales Employee-') ON CONFLICT DO NOTHING;
-- A document line's number of packages (the print SSCC form offers a purchase order line's as its units) and
-- its quantity still open for target documents (the goods receipt of notified lines reads a purchase order line's).
DO $do$
DECLARE
    line_table TEXT;
BEGIN
    FOREACH line_table IN ARRAY ARRAY['RDR1', 'DLN1', 'INV1', 'RIN1', 'RDN1', 'QUT1', 'POR1', 'PDN1', 'PCH1', 'RPC1', 'RPD1', 'IGN1', 'IGE1', 'DRF1', 'WTR1', 'WTQ1'] LOOP
        EXECUTE format('ALTER TABLE %I ADD COLUMN IF NOT EXISTS "PackQty" NUMERIC(19,6)', line_table);
        EXECUTE format('ALTER TABLE %I ADD COLUMN IF NOT EXISTS "OpenCreQty" NUMERIC(19,6) GENERATED ALWAYS AS ("OpenQty") STORED', line_table);
    END LOOP;
END
$do$;
-- The currencies (OCRN), with the company's local currency (setup.sh: EUR) from the start; the business
-- partner master data's default currency lists them.
CREATE TABLE IF NOT EXISTS "OCRN" ("CurrCode" VARCHAR(3) PRIMARY KEY, "CurrName" VARCHAR(20));
INSERT INTO "OCRN" ("CurrCode", "CurrName") VALUES ('EUR', 'Euro') ON CONFLICT DO NOTHING;
-- A warehouse's address (the route map's start of each route).
ALTER TABLE "OWHS" ADD COLUMN IF NOT EXISTS "Street" VARCHAR(100), ADD COLUMN IF NOT EXISTS "StreetNo" VARCHAR(100),
    ADD COLUMN IF NOT EXISTS "ZipCode" VARCHAR(20), ADD COLUMN IF NOT EXISTS "City" VARCHAR(100),
    ADD COLUMN IF NOT EXISTS "State" VARCHAR(3), ADD COLUMN IF NOT EXISTS "Country" VARCHAR(3);
-- A production order is standard unless given another type, its components issued manually (the items'
-- default issue method).
ALTER TABLE "OWOR" ALTER COLUMN "Type" SET DEFAULT 'S';
ALTER TABLE "WOR1" ALTER COLUMN "IssueType" SET DEFAULT 'M';
-- A sales credit note line's "without inventory movement" (Y/N), which the credit note export reads.
ALTER TABLE "RIN1" ADD COLUMN IF NOT EXISTS "NoInvtryMv" VARCHAR(1) DEFAULT 'N';
