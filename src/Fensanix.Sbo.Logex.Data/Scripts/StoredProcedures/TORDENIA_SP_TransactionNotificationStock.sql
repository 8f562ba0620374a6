-- The product's stock per storage location, kept by the transaction notification: when an ERP stock document
-- is added (transaction A), each line's storage-location segments (the '|'-separated U_TORDENIA_LOCO,
-- U_TORDENIA_QUAN, U_TORDENIA_LUID, U_TORDENIA_SSCC, U_TORDENIA_QYSC, U_TORDENIA_BATC/BAT2/BBDT,
-- U_TORDENIA_PQY2 the providers write before the DI API adds the document) become inventory detail rows
-- (TORDENIA_INVD: TransType, DocEntry, DocLineNum, the document's creator; quantity in the inventory unit, positive in, negative out)
-- and change the inventory totals (TORDENIA_INVT, one row per item, location, LUID, batch and quality status;
-- a row reaching 0 is removed). Goods receipt PO (20), goods receipt (59) and sales return (16) put stock on
-- U_TORDENIA_LOCO; delivery (15), goods issue (60) and goods return (21) take it from there; an inventory
-- transfer (67) takes it from U_TORDENIA_SLOC (source LUID U_TORDENIA_SLUI, quality status U_TORDENIA_SQSC)
-- and puts it on U_TORDENIA_LOCO, on the LUID and quality status of U_TORDENIA_LUID/QYSC or else those it
-- had; a transfer without a source location only puts, one without a destination location only takes
-- (from or to a warehouse the product does not manage). A move of the product (TORDENIA_MVHE, which its provider passes on when added) takes each line's
-- quantity from its source location, LUID, batch and quality status and puts it on its destination ones.
-- Stock taken is taken from the matching inventory rows in their order; what is not there refuses the
-- document (error 666001). A line without a storage location is left alone; a LUID 0 is none (the DI API
-- reads an empty key as 0). An incoming segment without a
-- quality status takes the location's, else the company's reception default; its batch (number, second
-- number, best-before date as YYYYMMDD) is found or made in TORDENIA_ITRI.
CREATE PROCEDURE "TORDENIA_SP_TransactionNotificationStock"
(
	in object_type nvarchar(30),
	in transaction_type nchar(1),
	in num_of_cols_in_key int,
	in list_of_key_cols_tab_del nvarchar(255),
	in list_of_cols_val_tab_del nvarchar(255),
	out error int,
	out error_message nvarchar(200)
)
LANGUAGE SQLSCRIPT
AS
BEGIN
	DECLARE doc_entry INTEGER;
	DECLARE doc_num INTEGER;
	DECLARE doc_date TIMESTAMP;
	DECLARE card_code NVARCHAR(15);
	DECLARE card_name NVARCHAR(100);
	DECLARE line_num INTEGER;
	DECLARE item_code NVARCHAR(50);
	DECLARE item_name NVARCHAR(200);
	DECLARE uom NVARCHAR(20);
	DECLARE base_type NVARCHAR(20);
	DECLARE base_entry INTEGER;
	DECLARE base_line INTEGER;
	DECLARE direction INTEGER;
	DECLARE r_loco NVARCHAR(5000);
	DECLARE r_quan NVARCHAR(5000);
	DECLARE r_luid NVARCHAR(5000);
	DECLARE r_sscc NVARCHAR(5000);
	DECLARE r_qysc NVARCHAR(5000);
	DECLARE r_batc NVARCHAR(5000);
	DECLARE r_bat2 NVARCHAR(5000);
	DECLARE r_bbdt NVARCHAR(5000);
	DECLARE r_pqy2 NVARCHAR(5000);
	DECLARE r_sloc NVARCHAR(5000);
	DECLARE r_slui NVARCHAR(5000);
	DECLARE r_sqsc NVARCHAR(5000);
	DECLARE s_loco NVARCHAR(50);
	DECLARE s_quan NVARCHAR(50);
	DECLARE s_luid NVARCHAR(50);
	DECLARE s_sscc NVARCHAR(50);
	DECLARE s_qysc NVARCHAR(50);
	DECLARE s_batc NVARCHAR(50);
	DECLARE s_bat2 NVARCHAR(50);
	DECLARE s_bbdt NVARCHAR(50);
	DECLARE s_pqy2 NVARCHAR(50);
	DECLARE s_sloc NVARCHAR(50);
	DECLARE s_slui NVARCHAR(50);
	DECLARE s_sqsc NVARCHAR(50);
	DECLARE qty DECIMAL(19,6);
	DECLARE qty_uom2 DECIMAL(19,6);
	DECLARE qty_left DECIMAL(19,6);
	DECLARE qty_take DECIMAL(19,6);
	DECLARE luid INTEGER;
	DECLARE itri INTEGER;
	DECLARE p_luid INTEGER;
	DECLARE p_itri INTEGER;
	DECLARE p_qs NVARCHAR(8);
	DECLARE sscc NVARCHAR(18);
	DECLARE from_loc NVARCHAR(50);
	DECLARE from_luid INTEGER;
	DECLARE from_qs NVARCHAR(8);
	DECLARE inv_key INTEGER;
	DECLARE inv_qty DECIMAL(19,6);
	DECLARE inv_luid INTEGER;
	DECLARE inv_itri INTEGER;
	DECLARE inv_qs NVARCHAR(8);
	DECLARE inv_sscc NVARCHAR(18);
	DECLARE create_time INTEGER;
	DECLARE created_by INTEGER;
	DECLARE line_itri INTEGER;
	DECLARE moving INTEGER;

	error := 0;
	error_message := N'Ok';

	IF :transaction_type = N'A' AND :object_type IN (N'15', N'16', N'20', N'21', N'59', N'60', N'67', N'TORDENIA_MVHE') THEN
		doc_entry := TO_INTEGER(:list_of_cols_val_tab_del);
		direction := 1;
		IF :object_type IN (N'15', N'21', N'60') THEN
			direction := -1;
		END IF;
		-- a transfer or move takes from its source and puts on its destination
		moving := 0;
		IF :object_type IN (N'67', N'TORDENIA_MVHE') THEN
			moving := 1;
		END IF;
		create_time := TO_INTEGER(TO_VARCHAR(CURRENT_TIMESTAMP, 'HH24MI'));

		SELECT MAX(H."DocNum"), MAX(H."DocDate"), MAX(H."CardCode"), MAX(H."CardName"), MAX(H."UserSign") INTO doc_num, doc_date, card_code, card_name, created_by
		FROM (
			SELECT N'15' AS "ObjType", "DocEntry", "DocNum", "DocDate", "CardCode", "CardName", "UserSign" FROM "ODLN"
			UNION ALL SELECT N'16', "DocEntry", "DocNum", "DocDate", "CardCode", "CardName", "UserSign" FROM "ORDN"
			UNION ALL SELECT N'20', "DocEntry", "DocNum", "DocDate", "CardCode", "CardName", "UserSign" FROM "OPDN"
			UNION ALL SELECT N'21', "DocEntry", "DocNum", "DocDate", "CardCode", "CardName", "UserSign" FROM "ORPD"
			UNION ALL SELECT N'59', "DocEntry", "DocNum", "DocDate", "CardCode", "CardName", "UserSign" FROM "OIGN"
			UNION ALL SELECT N'60', "DocEntry", "DocNum", "DocDate", "CardCode", "CardName", "UserSign" FROM "OIGE"
			UNION ALL SELECT N'67', "DocEntry", "DocNum", "DocDate", "CardCode", "CardName", "UserSign" FROM "OWTR"
			UNION ALL SELECT N'TORDENIA_MVHE', "DocEntry", "DocEntry", "CreateDate", NULL, NULL, "CreatedBy" FROM "TORDENIA_MVHE"
		) H
		WHERE H."ObjType" = :object_type AND H."DocEntry" = :doc_entry;

		SELECT MIN(L."LineNum") INTO line_num
		FROM (
			SELECT N'15' AS "ObjType", "DocEntry", "LineNum" FROM "DLN1"
			UNION ALL SELECT N'16', "DocEntry", "LineNum" FROM "RDN1"
			UNION ALL SELECT N'20', "DocEntry", "LineNum" FROM "PDN1"
			UNION ALL SELECT N'21', "DocEntry", "LineNum" FROM "RPD1"
			UNION ALL SELECT N'59', "DocEntry", "LineNum" FROM "IGN1"
			UNION ALL SELECT N'60', "DocEntry", "LineNum" FROM "IGE1"
			UNION ALL SELECT N'67', "DocEntry", "LineNum" FROM "WTR1"
			UNION ALL SELECT N'TORDENIA_MVHE', "DocEntry", "LineNum" FROM "TORDENIA_MVLI"
		) L
		WHERE L."ObjType" = :object_type AND L."DocEntry" = :doc_entry;

		WHILE :line_num IS NOT NULL AND :error = 0 DO
			SELECT MAX(L."ItemCode"), MAX(L."Dscription"), MAX(L."BaseType"), MAX(L."BaseEntry"), MAX(L."BaseLine"),
				MAX(L."LOCO"), MAX(L."QUAN"), MAX(L."LUID"), MAX(L."SSCC"), MAX(L."QYSC"), MAX(L."BATC"), MAX(L."BAT2"), MAX(L."BBDT"),
				MAX(L."PQY2"), MAX(L."SLOC"), MAX(L."SLUI"), MAX(L."SQSC"), MAX(L."ITRI")
			INTO item_code, item_name, base_type, base_entry, base_line, r_loco, r_quan, r_luid, r_sscc, r_qysc, r_batc, r_bat2, r_bbdt,
				r_pqy2, r_sloc, r_slui, r_sqsc, line_itri
			FROM (
				SELECT N'15' AS "ObjType", "DocEntry", "LineNum", "ItemCode", "Dscription", TO_NVARCHAR("BaseType") AS "BaseType", "BaseEntry", "BaseLine",
					"U_TORDENIA_LOCO" AS "LOCO", "U_TORDENIA_QUAN" AS "QUAN", "U_TORDENIA_LUID" AS "LUID", NULL AS "SSCC",
					"U_TORDENIA_QYSC" AS "QYSC", "U_TORDENIA_BATC" AS "BATC", "U_TORDENIA_BAT2" AS "BAT2", "U_TORDENIA_BBDT" AS "BBDT",
					"U_TORDENIA_PQY2" AS "PQY2", NULL AS "SLOC", NULL AS "SLUI", NULL AS "SQSC", CAST(NULL AS INTEGER) AS "ITRI" FROM "DLN1"
				UNION ALL SELECT N'16', "DocEntry", "LineNum", "ItemCode", "Dscription", TO_NVARCHAR("BaseType") AS "BaseType", "BaseEntry", "BaseLine",
					"U_TORDENIA_LOCO", "U_TORDENIA_QUAN", "U_TORDENIA_LUID", NULL, "U_TORDENIA_QYSC", "U_TORDENIA_BATC",
					"U_TORDENIA_BAT2", "U_TORDENIA_BBDT", NULL, NULL, NULL, NULL, NULL FROM "RDN1"
				UNION ALL SELECT N'20', "DocEntry", "LineNum", "ItemCode", "Dscription", TO_NVARCHAR("BaseType") AS "BaseType", "BaseEntry", "BaseLine",
					"U_TORDENIA_LOCO", "U_TORDENIA_QUAN", "U_TORDENIA_LUID", "U_TORDENIA_SSCC", "U_TORDENIA_QYSC", "U_TORDENIA_BATC",
					"U_TORDENIA_BAT2", "U_TORDENIA_BBDT", "U_TORDENIA_PQY2", NULL, NULL, NULL, NULL FROM "PDN1"
				UNION ALL SELECT N'21', "DocEntry", "LineNum", "ItemCode", "Dscription", TO_NVARCHAR("BaseType") AS "BaseType", "BaseEntry", "BaseLine",
					"U_TORDENIA_LOCO", "U_TORDENIA_QUAN", "U_TORDENIA_LUID", NULL, "U_TORDENIA_QYSC", "U_TORDENIA_BATC",
					"U_TORDENIA_BAT2", "U_TORDENIA_BBDT", NULL, NULL, NULL, NULL, NULL FROM "RPD1"
				UNION ALL SELECT N'59', "DocEntry", "LineNum", "ItemCode", "Dscription", TO_NVARCHAR("BaseType") AS "BaseType", "BaseEntry", "BaseLine",
					"U_TORDENIA_LOCO", "U_TORDENIA_QUAN", "U_TORDENIA_LUID", NULL, "U_TORDENIA_QYSC", "U_TORDENIA_BATC",
					"U_TORDENIA_BAT2", "U_TORDENIA_BBDT", NULL, NULL, NULL, NULL, NULL FROM "IGN1"
				UNION ALL SELECT N'60', "DocEntry", "LineNum", "ItemCode", "Dscription", TO_NVARCHAR("BaseType") AS "BaseType", "BaseEntry", "BaseLine",
					"U_TORDENIA_LOCO", "U_TORDENIA_QUAN", "U_TORDENIA_LUID", NULL, "U_TORDENIA_QYSC", "U_TORDENIA_BATC",
					"U_TORDENIA_BAT2", "U_TORDENIA_BBDT", NULL, NULL, NULL, NULL, NULL FROM "IGE1"
				UNION ALL SELECT N'67', "DocEntry", "LineNum", "ItemCode", "Dscription", TO_NVARCHAR("BaseType") AS "BaseType", "BaseEntry", "BaseLine",
					"U_TORDENIA_LOCO", "U_TORDENIA_QUAN", "U_TORDENIA_LUID", NULL, "U_TORDENIA_QYSC", "U_TORDENIA_BATC",
					"U_TORDENIA_BAT2", "U_TORDENIA_BBDT", "U_TORDENIA_PQY2", "U_TORDENIA_SLOC", "U_TORDENIA_SLUI", "U_TORDENIA_SQSC", NULL FROM "WTR1"
				UNION ALL SELECT N'TORDENIA_MVHE', "DocEntry", "LineNum", "ItemCode", "Dscription", "BaseType", "BaseEntry", "BaseLine",
					"DestStorLocCode", TO_NVARCHAR("Quantity" * IFNULL("QuantityPerUom", 1)), TO_NVARCHAR("DestLogUnitIdentKey"), NULL,
					"DestQualityStatusCode", NULL, NULL, NULL, TO_NVARCHAR("QuantityUom2"), "SrcStorLocCode", TO_NVARCHAR("SrcLogUnitIdentKey"),
					"SrcQualityStatusCode", "ItemTransactionalInfoKey" FROM "TORDENIA_MVLI"
			) L
			WHERE L."ObjType" = :object_type AND L."DocEntry" = :doc_entry AND L."LineNum" = :line_num;

			SELECT MAX("InvntryUom") INTO uom FROM "OITM" WHERE "ItemCode" = :item_code;

			-- Each column gets a closing separator, so that every segment, the last included, ends in one.
			r_loco := IFNULL(:r_loco, N'') || N'|';
			r_quan := IFNULL(:r_quan, N'') || N'|';
			r_luid := IFNULL(:r_luid, N'') || N'|';
			r_sscc := IFNULL(:r_sscc, N'') || N'|';
			r_qysc := IFNULL(:r_qysc, N'') || N'|';
			r_batc := IFNULL(:r_batc, N'') || N'|';
			r_bat2 := IFNULL(:r_bat2, N'') || N'|';
			r_bbdt := IFNULL(:r_bbdt, N'') || N'|';
			r_pqy2 := IFNULL(:r_pqy2, N'') || N'|';
			r_sloc := IFNULL(:r_sloc, N'') || N'|';
			r_slui := IFNULL(:r_slui, N'') || N'|';
			r_sqsc := IFNULL(:r_sqsc, N'') || N'|';

			WHILE LENGTH(:r_quan) > 0 AND :error = 0 DO
				s_loco := SUBSTR_BEFORE(:r_loco, N'|'); r_loco := SUBSTR_AFTER(:r_loco, N'|');
				s_quan := SUBSTR_BEFORE(:r_quan, N'|'); r_quan := SUBSTR_AFTER(:r_quan, N'|');
				s_luid := SUBSTR_BEFORE(:r_luid, N'|'); r_luid := SUBSTR_AFTER(:r_luid, N'|');
				s_sscc := SUBSTR_BEFORE(:r_sscc, N'|'); r_sscc := SUBSTR_AFTER(:r_sscc, N'|');
				s_qysc := SUBSTR_BEFORE(:r_qysc, N'|'); r_qysc := SUBSTR_AFTER(:r_qysc, N'|');
				s_batc := SUBSTR_BEFORE(:r_batc, N'|'); r_batc := SUBSTR_AFTER(:r_batc, N'|');
				s_bat2 := SUBSTR_BEFORE(:r_bat2, N'|'); r_bat2 := SUBSTR_AFTER(:r_bat2, N'|');
				s_bbdt := SUBSTR_BEFORE(:r_bbdt, N'|'); r_bbdt := SUBSTR_AFTER(:r_bbdt, N'|');
				s_pqy2 := SUBSTR_BEFORE(:r_pqy2, N'|'); r_pqy2 := SUBSTR_AFTER(:r_pqy2, N'|');
				s_sloc := SUBSTR_BEFORE(:r_sloc, N'|'); r_sloc := SUBSTR_AFTER(:r_sloc, N'|');
				s_slui := SUBSTR_BEFORE(:r_slui, N'|'); r_slui := SUBSTR_AFTER(:r_slui, N'|');
				s_sqsc := SUBSTR_BEFORE(:r_sqsc, N'|'); r_sqsc := SUBSTR_AFTER(:r_sqsc, N'|');

				IF :s_quan <> N'' AND (:s_loco <> N'' OR (:moving = 1 AND :s_sloc <> N'')) THEN
					qty := TO_DECIMAL(:s_quan);
					qty_uom2 := NULL;
					IF :s_pqy2 <> N'' THEN
						qty_uom2 := TO_DECIMAL(:s_pqy2);
					END IF;
					luid := NULL;
					IF :s_luid <> N'' AND :s_luid <> N'0' THEN
						luid := TO_INTEGER(:s_luid);
					END IF;
					itri := :line_itri;
					IF :s_batc <> N'' OR :s_bat2 <> N'' OR :s_bbdt <> N'' THEN
						SELECT MIN("InternalKey") INTO itri FROM "TORDENIA_ITRI"
						WHERE "ItemCode" = :item_code AND IFNULL("BatchNumber", N'') = :s_batc AND IFNULL("InternalBatchNumber", N'') = :s_bat2
							AND IFNULL(TO_VARCHAR("BestBeforeDate", 'YYYYMMDD'), N'') = :s_bbdt;
						IF :itri IS NULL AND :direction = 1 THEN
							SELECT "TORDENIA_ITRI_S".NEXTVAL INTO itri FROM DUMMY;
							INSERT INTO "TORDENIA_ITRI" ("InternalKey", "Canceled", "CreateDate", "CreateTime", "Version", "ItemCode",
								"BatchNumber", "InternalBatchNumber", "BestBeforeDate")
							VALUES (:itri, 'N', CURRENT_DATE, :create_time, 1, :item_code, NULLIF(:s_batc, N''), NULLIF(:s_bat2, N''),
								CASE WHEN :s_bbdt = N'' THEN NULL ELSE TO_DATE(:s_bbdt, 'YYYYMMDD') END);
						END IF;
					END IF;

					-- Stock is taken from the location itself, or for a transfer from its source location, portion by
					-- portion of the inventory rows it is on; stock is put on the location (a transfer puts each portion).
					from_loc := :s_loco;
					from_luid := :luid;
					from_qs := :s_qysc;
					IF :moving = 1 THEN
						from_loc := :s_sloc;
						from_luid := NULL;
						IF :s_slui <> N'' AND :s_slui <> N'0' THEN
							from_luid := TO_INTEGER(:s_slui);
						END IF;
						from_qs := :s_sqsc;
					END IF;
					qty_left := :qty;
					WHILE :qty_left > 0 AND :error = 0 DO
						qty_take := :qty_left;
						p_luid := :luid;
						p_itri := :itri;
						p_qs := NULLIF(:s_qysc, N'');
						IF :direction = -1 OR (:moving = 1 AND :from_loc <> N'') THEN
							SELECT MIN("InternalKey") INTO inv_key FROM "TORDENIA_INVT"
							WHERE "ItemCode" = :item_code AND "StorLocCode" = :from_loc AND "Quantity" > 0
								AND (:from_luid IS NULL OR "LogUnitIdentKey" = :from_luid)
								AND (:itri IS NULL OR "ItemTransactionalInfoKey" = :itri)
								AND (:from_qs = N'' OR "QualityStatusCode" = :from_qs);
							IF :inv_key IS NULL THEN
								error := 666001;
								error_message := LEFT(N'Not enough stock of item ' || :item_code || N' on storage location ' || IFNULL(:from_loc, N'') || N'.', 200);
							ELSE
								SELECT "Quantity", "LogUnitIdentKey", "ItemTransactionalInfoKey", "QualityStatusCode", "SSCC"
								INTO inv_qty, inv_luid, inv_itri, inv_qs, inv_sscc
								FROM "TORDENIA_INVT" WHERE "InternalKey" = :inv_key;
								IF :inv_qty < :qty_take THEN
									qty_take := :inv_qty;
								END IF;
								INSERT INTO "TORDENIA_INVD" ("InternalKey", "TransType", "DocEntry", "DocNum", "DocDate", "DocLineNum", "BaseType",
									"BaseEntry", "BaseLine", "CardCode", "CardName", "ItemCode", "ItemName", "Quantity", "StorLocCode", "LogUnitIdentKey", "CreatedBy",
									"CreateDate", "CreateTime", "SSCC", "QualityStatusCode", "Uom", "QuantityPerUom", "QuantityUom2", "ItemTransactionalInfoKey")
								VALUES ("TORDENIA_INVD_S".NEXTVAL, :object_type, :doc_entry, :doc_num, :doc_date, :line_num, :base_type,
									:base_entry, :base_line, :card_code, :card_name, :item_code, :item_name, -:qty_take, :from_loc, :inv_luid, :created_by,
									CURRENT_DATE, :create_time, :inv_sscc, :inv_qs, :uom, 1, -:qty_uom2, :inv_itri);
								IF :inv_qty = :qty_take THEN
									DELETE FROM "TORDENIA_INVT" WHERE "InternalKey" = :inv_key;
								ELSE
									UPDATE "TORDENIA_INVT" SET "Quantity" = "Quantity" - :qty_take WHERE "InternalKey" = :inv_key;
								END IF;
								-- A transfer keeps the LUID, batch and quality status the segment does not change.
								p_luid := IFNULL(:luid, :inv_luid);
								IF :object_type = N'TORDENIA_MVHE' THEN
									p_luid := :luid;
								END IF;
								p_itri := :inv_itri;
								p_qs := IFNULL(NULLIF(:s_qysc, N''), :inv_qs);
							END IF;
						END IF;

						IF :direction = 1 AND :s_loco <> N'' AND :error = 0 THEN
							IF :p_qs IS NULL THEN
								SELECT MAX("QualityStatusCode") INTO p_qs FROM "TORDENIA_OSSL" WHERE "Code" = :s_loco;
							END IF;
							IF :p_qs IS NULL THEN
								SELECT MAX("DefaultQSCodeReception") INTO p_qs FROM "TORDENIA_OSCO";
							END IF;
							sscc := NULLIF(:s_sscc, N'');
							IF :sscc IS NULL AND :p_luid IS NOT NULL THEN
								SELECT MAX("SSCC") INTO sscc FROM "TORDENIA_LUID" WHERE "InternalKey" = :p_luid;
							END IF;
							INSERT INTO "TORDENIA_INVD" ("InternalKey", "TransType", "DocEntry", "DocNum", "DocDate", "DocLineNum", "BaseType",
								"BaseEntry", "BaseLine", "CardCode", "CardName", "ItemCode", "ItemName", "Quantity", "StorLocCode", "LogUnitIdentKey", "CreatedBy",
								"CreateDate", "CreateTime", "SSCC", "QualityStatusCode", "Uom", "QuantityPerUom", "QuantityUom2", "ItemTransactionalInfoKey")
							VALUES ("TORDENIA_INVD_S".NEXTVAL, :object_type, :doc_entry, :doc_num, :doc_date, :line_num, :base_type,
								:base_entry, :base_line, :card_code, :card_name, :item_code, :item_name, :qty_take, :s_loco, :p_luid, :created_by,
								CURRENT_DATE, :create_time, :sscc, :p_qs, :uom, 1, :qty_uom2, :p_itri);
							SELECT MIN("InternalKey") INTO inv_key FROM "TORDENIA_INVT"
							WHERE "ItemCode" = :item_code AND "StorLocCode" = :s_loco AND "SerialNum" IS NULL
								AND IFNULL("LogUnitIdentKey", -1) = IFNULL(:p_luid, -1)
								AND IFNULL("ItemTransactionalInfoKey", -1) = IFNULL(:p_itri, -1)
								AND IFNULL("QualityStatusCode", N'') = IFNULL(:p_qs, N'');
							IF :inv_key IS NULL THEN
								INSERT INTO "TORDENIA_INVT" ("InternalKey", "ItemCode", "StorLocCode", "LogUnitIdentKey", "Quantity", "SSCC",
									"QualityStatusCode", "QuantityUom2", "Uom", "ItemTransactionalInfoKey")
								VALUES ("TORDENIA_INVT_S".NEXTVAL, :item_code, :s_loco, :p_luid, :qty_take, :sscc, :p_qs, :qty_uom2, :uom, :p_itri);
							ELSE
								UPDATE "TORDENIA_INVT" SET "Quantity" = "Quantity" + :qty_take,
									"QuantityUom2" = CASE WHEN :qty_uom2 IS NULL THEN "QuantityUom2" ELSE IFNULL("QuantityUom2", 0) + :qty_uom2 END
								WHERE "InternalKey" = :inv_key;
							END IF;
						END IF;
						qty_left := :qty_left - :qty_take;
					END WHILE;
				END IF;
			END WHILE;

			SELECT MIN(L."LineNum") INTO line_num
			FROM (
				SELECT N'15' AS "ObjType", "DocEntry", "LineNum" FROM "DLN1"
				UNION ALL SELECT N'16', "DocEntry", "LineNum" FROM "RDN1"
				UNION ALL SELECT N'20', "DocEntry", "LineNum" FROM "PDN1"
				UNION ALL SELECT N'21', "DocEntry", "LineNum" FROM "RPD1"
				UNION ALL SELECT N'59', "DocEntry", "LineNum" FROM "IGN1"
				UNION ALL SELECT N'60', "DocEntry", "LineNum" FROM "IGE1"
				UNION ALL SELECT N'67', "DocEntry", "LineNum" FROM "WTR1"
				UNION ALL SELECT N'TORDENIA_MVHE', "DocEntry", "LineNum" FROM "TORDENIA_MVLI"
			) L
			WHERE L."ObjType" = :object_type AND L."DocEntry" = :doc_entry AND L."LineNum" > :line_num;
		END WHILE;
	END IF;
END;
