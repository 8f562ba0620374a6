-- The product's part of the ERP's transaction notification: the company's SBO_SP_TransactionNotification
-- calls it for every add (A), update (U), close (L), cancel (C) and removal (D) of a business object, in
-- the transaction of the change. It keeps the product's stock per storage location
-- (TORDENIA_SP_TransactionNotificationStock, whose error refuses the change), queues the change in
-- TORDENIA_NOTQ for the notification service (Source S: written by the stored procedure) and answers 666666
-- to the probe TORDENIA_TEST, by which the add-on and the clients see that it is installed.
CREATE PROCEDURE "TORDENIA_SP_TransactionNotification"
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
	error := 0;
	error_message := N'Ok';

	IF :object_type = N'TORDENIA_TEST' THEN
		error := 666666;
		error_message := N'TORDENIA_SP_TransactionNotification is installed';
	ELSE
		CALL "TORDENIA_SP_TransactionNotificationStock"(:object_type, :transaction_type, :num_of_cols_in_key,
			:list_of_key_cols_tab_del, :list_of_cols_val_tab_del, error, error_message);
	END IF;

	IF :object_type <> N'TORDENIA_TEST' AND :error = 0 THEN
		INSERT INTO "TORDENIA_NOTQ" ("InternalKey", "Canceled", "CreateDateTime", "Version", "SenderType",
			"Action", "ObjectType", "Key", "Column", "Source", "BlockEffects")
		SELECT "TORDENIA_NOTQ_S".NEXTVAL, 'N', CURRENT_TIMESTAMP, 1, N'SboToTordenia',
			:transaction_type, :object_type, :list_of_cols_val_tab_del, :list_of_key_cols_tab_del, 'S', N''
		FROM DUMMY;
	END IF;
END;
