/*
 * Wraps an SAP Business One SDK user permission tree entry and, at construction, builds a
 * collection of SboUserPermissionForm wrappers for its form lines. The SDK lines object is
 * positioned with SetCurrentLine rather than enumerated, so each wrapper stores its line index and
 * repositions the shared lines object before every access. Scalar properties pass through to the
 * COM object, with IsItem and Options translated between SDK enums and managed values. Dispose
 * releases only the tree's own COM reference before calling the base implementation.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    using System;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
    using Fensanix.Foundation.Data.Sbo.Providers;

    using SapBusinessObjects = SAPbobsCOM;

    /// <summary>
    /// This class is a wrapper around SAP Business One SDK SAPbobsCOM.IUserPermissionTree interface
    /// </summary>
    [SboObjectType(SboObjectType.UserPermissionTree)]
    [SboTableDefinition("OUPT")]
    [SboBusinessObject(typeof(SboUserPermissionTreeProvider), false)]
    public class SboUserPermissionTree : SboBusinessObject
    {
        private SapBusinessObjects.IUserPermissionTree m_userPermissionTree;
        /// <summary>
        /// Filled once, in the constructor; nothing in this class adds or removes entries
        /// afterwards, so lines added to the SDK object later do not appear in it.
        /// </summary>
        private SboUserPermissionFormCollection<SboUserPermissionForm> m_userPermissionForms;

        [System.CLSCompliant(false)]
        protected internal SboUserPermissionTree(SapBusinessObjects.IUserPermissionTree userPermissionTree)
        {
            this.m_userPermissionTree = userPermissionTree;
            // Must be created before AddAllItemsToCollection runs, because that method adds into
            // this field.
            this.m_userPermissionForms = new SboUserPermissionFormCollection<SboUserPermissionForm>(userPermissionTree.UserPermissionForms);
            this.AddAllItemsToCollection(userPermissionTree);
        }

        /// <summary>
        /// Has to use the workaround so every wrapper class is added to collection (this object doesn't have the functionality to iterate through the object)
        /// </summary>
        void AddAllItemsToCollection(SapBusinessObjects.IUserPermissionTree upt)
        {
            SapBusinessObjects.UserPermissionForms userPermForms = upt.UserPermissionForms;

            for (int i = 0; i < userPermForms.Count; ++i)
            {
                // Positions the lines object so the FormType read below refers to line i.
                userPermForms.SetCurrentLine(i);

                if (!string.IsNullOrEmpty(userPermForms.FormType))
                {
                    SboUserPermissionForm userPermForm = new SboUserPermissionForm(userPermForms, i);
                    this.m_userPermissionForms.Add(userPermForm);
                }
            }
        }

        public SboUserPermissionFormCollection<SboUserPermissionForm> UserPermissionForms
        {
            get { return this.m_userPermissionForms; }
        }

        [CLSCompliant(false)]
        protected internal SapBusinessObjects.IUserPermissionTree SboObject
        {
            get { return this.m_userPermissionTree; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is item.
        /// </summary>
        public bool IsItem
        {
            // Only tYES counts as true; any other enum value reads as false.
            get { return this.m_userPermissionTree.IsItem == SapBusinessObjects.BoYesNoEnum.tYES; }
            set { this.m_userPermissionTree.IsItem = value ? SapBusinessObjects.BoYesNoEnum.tYES : SapBusinessObjects.BoYesNoEnum.tNO; }
        }

        /// <summary>
        /// Gets the levels.
        /// </summary>
        public int Levels
        {
            get { return this.m_userPermissionTree.Levels; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get { return this.m_userPermissionTree.Name; }
            set { this.m_userPermissionTree.Name = value; }
        }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        public SboUserPermissionOptions Options
        {
            get
            {
                // Only bou_FullNone and FullNone correspond; everything else collapses. Any SDK
                // value other than bou_FullNone reads as FullReadNone, and setting any value other
                // than FullNone writes bou_FullReadNone.
                if (this.m_userPermissionTree.Options == SapBusinessObjects.BoUPTOptions.bou_FullNone)
                {
                    return SboUserPermissionOptions.FullNone;
                }

                return SboUserPermissionOptions.FullReadNone;
            }
            set
            {
                if (value == SboUserPermissionOptions.FullNone)
                {
                    this.m_userPermissionTree.Options = SapBusinessObjects.BoUPTOptions.bou_FullNone;
                }
                else
                {
                    this.m_userPermissionTree.Options = SapBusinessObjects.BoUPTOptions.bou_FullReadNone;
                }
            }
        }

        /// <summary>
        /// Gets or sets the parent ID.
        /// </summary>
        public string ParentID
        {
            get { return this.m_userPermissionTree.ParentID; }
            set { this.m_userPermissionTree.ParentID = value; }
        }

        /// <summary>
        /// Gets or sets the permission ID.
        /// </summary>
        public string PermissionID
        {
            get { return this.m_userPermissionTree.PermissionID; }
            set { this.m_userPermissionTree.PermissionID = value; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.m_userPermissionTree != null)
                {
                    Marshal.ReleaseComObject(this.m_userPermissionTree);
                    this.m_userPermissionTree = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
