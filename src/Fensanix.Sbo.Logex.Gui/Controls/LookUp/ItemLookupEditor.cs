using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.SqlClient;
using System.Globalization;
using SAPB1 = SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Gui.Controls.LookUp
{
    /// <summary>
    /// Class to select an item.
    /// </summary>
    public class ItemLookupEditor : BaseLookUpEditor
    {
        /// <summary>
        /// Sets the item object type and the key and description column names. The three search
        /// columns are ItemCode, ItemName and U_TORDENIA_CUDE.
        /// </summary>
        public ItemLookupEditor()
            : base()
        {
            InitializeComponent();

            ObjType = ((int)SAPB1.BoObjectTypes.oItems).ToString();
            m_descriptionColumnName = "ItemName";
            m_keyColumnName = "ItemCode";

            SearchColumnDefinitions = new Collection<ColumnDefinition>();
            SearchColumnDefinitions.Add(new ColumnDefinition("ItemCode", typeof(String)));
            SearchColumnDefinitions.Add(new ColumnDefinition("ItemName", typeof(String)));
            SearchColumnDefinitions.Add(new ColumnDefinition("U_TORDENIA_CUDE", typeof(String)));
        }

        /// <summary>
        /// Filters on the inventory item flag when set.
        /// </summary>
        public bool? OnlyInventoryItems
        {
            get;
            set;
        }

        /// <summary>
        /// Filters on the sales item flag when set.
        /// </summary>
        public bool? OnlySalesItems
        {
            get;
            set;
        }

        /// <summary>
        /// Filters on the purchase item flag when set.
        /// </summary>
        public bool? OnlyPurchaseItems
        {
            get;
            set;
        }

        /// <summary>
        /// When true, only item groups listed in LogexGuiData.GI.VisibleItemGroups are allowed.
        /// This has no effect while that list is empty.
        /// </summary>
        public bool FilterOnVisibleItemGroups
        {
            get;
            set;
        }

        /// <summary>
        /// Value of the control
        /// </summary>
        public String ItemCode
        {
            get
            {
                return this.Key;
            }
            set
            {
                this.Key = value;
            }
        }

        /// <summary>
        /// Description of selected value
        /// </summary>
        public String ItemName
        {
            get
            {
                return this.Description;
            }
            set
            {
                this.Description = value;
            }
        }


        /// <summary>
        /// Builds only the condition text, without a WHERE keyword. Each nullable flag adds a
        /// condition only when it has a value: true matches the "Y" value and false matches the "N"
        /// value. With every flag null and no group filter, the clause stays an empty string. For
        /// example, OnlyInventoryItems = true and OnlySalesItems = false give an InvntItem
        /// condition AND a SellItem condition.
        /// </summary>
        protected override void SetWhereClause()
        {
            // Cleared first so that an exception while building leaves no stale clause from an
            // earlier call.
            this.m_whereClause = "";
            // Empty until the first condition is appended, so the clause never starts with " AND
            // ".
            String andText = "";

            StringBuilder whereClauseSb = new StringBuilder();

            if (this.OnlyInventoryItems.HasValue)
            {
                whereClauseSb.Append(andText);
                whereClauseSb.Append(SqlCommandHelper.EscapeColumnName("InvntItem"));
                whereClauseSb.Append(" = ");
                whereClauseSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(this.OnlyInventoryItems.Value ? "Y" : "N", CultureInfo.InvariantCulture));
                andText = " AND ";
            }

            if (this.OnlyPurchaseItems.HasValue)
            {
                whereClauseSb.Append(andText);
                whereClauseSb.Append(SqlCommandHelper.EscapeColumnName("PrchseItem"));
                whereClauseSb.Append(" = ");
                whereClauseSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(this.OnlyPurchaseItems.Value ? "Y" : "N", CultureInfo.InvariantCulture));
                andText = " AND ";
            }

            if (this.OnlySalesItems.HasValue)
            {
                whereClauseSb.Append(andText);
                whereClauseSb.Append(SqlCommandHelper.EscapeColumnName("SellItem"));
                whereClauseSb.Append(" = ");
                whereClauseSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(this.OnlySalesItems.Value ? "Y" : "N", CultureInfo.InvariantCulture));
                andText = " AND ";
            }

            // With zero visible groups the IN list would be empty, which is not valid SQL. In that
            // case no group restriction is added at all.
            if (this.FilterOnVisibleItemGroups && LogexGuiData.GI.VisibleItemGroups.Count > 0 )
            {
                whereClauseSb.Append(andText);
                whereClauseSb.Append(SqlCommandHelper.EscapeColumnName("ItmsGrpCod"));
                whereClauseSb.Append(" IN (");
                String inElementSeparator = "";

                // The dictionary keys are the group numbers. Two groups give two values joined by
                // ", ", for example "IN (100, 102 )".
                foreach(int lItemGroupNum in LogexGuiData.GI.VisibleItemGroups.Keys)
                {
                    whereClauseSb.Append(inElementSeparator);
                    whereClauseSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lItemGroupNum, CultureInfo.InvariantCulture));
                    inElementSeparator = ", ";
                }

                whereClauseSb.Append(" )");
                andText = " AND ";
            }

            this.m_whereClause = whereClauseSb.ToString();
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ItemLookupEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ItemLookupEditor";
            this.Size = new System.Drawing.Size(68, 20);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
